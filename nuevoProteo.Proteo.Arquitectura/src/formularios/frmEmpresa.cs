/*
 * Dialog that edits the bidding company's data. The constructor fills the fields from the stored
 * company, or from a new one if none is stored. Changing the province reloads the municipality
 * list. Aceptar copies every field back, saves through negocioEmpresa, and on the first access
 * clears the first-access flag in the configuration.
 */
namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using nuevoProteo.Proteo.Arquitectura.clases;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
    using nuevoProteo.Proteo.Arquitectura.clases.objetos;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Datos de la empresa licitante (empresa.xml del borrador). País y provincia salen de las listas de la aplicación;
    /// los municipios siguen a la provincia elegida
    /// </summary>
    public class frmEmpresa : Form
    {
        private TextBox txtNombre, txtCif, txtDireccion, txtCodigoPostal, txtTelefono, txtFax, txtCorreo, txtWeb;
        private ComboBox cmbPais, cmbProvincia, cmbMunicipio;
        private CheckBox chkUte, chkPyme;
        private Button btnAceptar, btnCancelar;
        /// <summary>
        /// The company being edited. Aceptar writes into this same object before saving it.
        /// </summary>
        private empresa _empresa;
        /// <summary>
        /// Row counter used by añadirFila to place each label and control vertically.
        /// </summary>
        private int _fila;

        public frmEmpresa()
        {
            this.InitializeComponent();
            negocioEmpresa negocio = new negocioEmpresa(AppManager.acuerdoMarco);
            // If no company data exists for the agreement, the form starts empty.
            this._empresa = negocio.existeDatosDeEmpresaEnAcuerdoMarco() ? negocio.obtenerEmpresa() : new empresa();
            negocioComun comun = new negocioComun();
            this.cmbPais.Items.AddRange(comun.obtenerPaises().ToArray());
            this.cmbProvincia.Items.AddRange(comun.obtenerProvincias().ToArray());
            this.txtNombre.Text = this._empresa.nombre;
            this.txtCif.Text = this._empresa.cif;
            this.chkUte.Checked = this._empresa.indicador_ute;
            this.txtDireccion.Text = this._empresa.direccion;
            this.cmbPais.SelectedItem = this.cmbPais.Items.Cast<pais>().FirstOrDefault(p => p.id == this._empresa.CodigoPais);
            // InitializeComponent has already attached the province handler, so this selection
            // triggers it and the municipality list loads for the stored province.
            this.cmbProvincia.SelectedItem = this.cmbProvincia.Items.Cast<provincia>().FirstOrDefault(p => p.id == this._empresa.codProvincia);
            // This must come after the province is selected, because the province handler clears
            // the municipality text.
            this.cmbMunicipio.Text = this._empresa.municipio;
            this.txtCodigoPostal.Text = this._empresa.codigo_postal;
            this.txtTelefono.Text = this._empresa.telefono;
            this.txtFax.Text = this._empresa.fax;
            this.txtCorreo.Text = this._empresa.correoElectronicoNotificaciones;
            this.txtWeb.Text = this._empresa.web;
            this.chkPyme.Checked = this._empresa.PYME;
        }

        /// <summary>
        /// Clears the municipality list and text, then loads the municipalities of the selected
        /// province. With no province selected, the list stays empty.
        /// </summary>
        private void cmbProvincia_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.cmbMunicipio.Items.Clear();
            this.cmbMunicipio.Text = string.Empty;
            provincia provincia = this.cmbProvincia.SelectedItem as provincia;
            if (provincia != null)
                this.cmbMunicipio.Items.AddRange(new negocioComun().obtenerMunicipios(provincia.id).ToArray());
        }

        /// <summary>
        /// Copies every field into _empresa and saves it. On a save failure it shows a warning and
        /// returns without setting DialogResult, so the dialog stays open.
        /// </summary>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            pais pais = this.cmbPais.SelectedItem as pais;
            provincia provincia = this.cmbProvincia.SelectedItem as provincia;
            this._empresa.acuerdoMarco = negocioConcurso.obtenerCodigoConcurso(AppManager.acuerdoMarco);
            this._empresa.nombre = this.txtNombre.Text;
            this._empresa.cif = this.txtCif.Text;
            this._empresa.indicador_ute = this.chkUte.Checked;
            this._empresa.direccion = this.txtDireccion.Text;
            // With no country or province selected, both the code and the description are set to
            // null.
            this._empresa.CodigoPais = pais?.id;
            this._empresa.pais = pais?.descripcion;
            this._empresa.codProvincia = provincia?.id;
            this._empresa.provincia = provincia?.descripcion;
            // The municipality combo is not a DropDownList, so free text typed by the user is
            // saved too.
            this._empresa.municipio = this.cmbMunicipio.Text;
            this._empresa.codigo_postal = this.txtCodigoPostal.Text;
            this._empresa.telefono = this.txtTelefono.Text;
            this._empresa.fax = this.txtFax.Text;
            this._empresa.correoElectronicoNotificaciones = this.txtCorreo.Text;
            this._empresa.web = this.txtWeb.Text;
            this._empresa.PYME = this.chkPyme.Checked;
            if (!new negocioEmpresa(AppManager.acuerdoMarco).guardarEmpresa(this._empresa))
            {
                MessageBox.Show("No se han podido guardar los datos de la empresa.", AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            //Tras el primer acceso la ventana sólo se abre sola si faltan los datos de la empresa
            if (AppManager.configuracion.acceso1eraVez == 1)
            {
                // The flag is cleared and the configuration saved only once, on the first
                // successful save.
                AppManager.configuracion.acceso1eraVez = 0;
                AppManager.getInstance(Application.StartupPath).guardarConfiguracion(AppManager.configuracion);
            }
            // Setting DialogResult closes the modal dialog with OK. btnAceptar itself has no
            // DialogResult, so this happens only after a successful save.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Places a label and control on the next row and advances _fila. Row 3, for example, puts
        /// the label at y 96 and the control at y 93.
        /// </summary>
        private T añadirFila<T>(string etiqueta, T control) where T : Control
        {
            this.Controls.Add(new Label { Text = etiqueta, Location = new Point(12, 15 + this._fila * 27), AutoSize = true });
            // The control sits 3 pixels above its label, and each row is 27 pixels high.
            control.Location = new Point(215, 12 + this._fila++ * 27);
            control.Width = 330;
            this.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// There are 13 rows, so _fila ends at 13. The buttons go at y 24 + 351 = 375 and the
        /// client height is 60 + 351 = 411.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtNombre = this.añadirFila("Nombre o razón social:", new TextBox { Name = "txtNombre" });
            this.txtCif = this.añadirFila("CIF:", new TextBox { Name = "txtCif" });
            this.chkUte = this.añadirFila("", new CheckBox { Name = "chkUte", Text = "Unión temporal de empresas (UTE)" });
            this.txtDireccion = this.añadirFila("Dirección:", new TextBox { Name = "txtDireccion" });
            this.cmbPais = this.añadirFila("País:", new ComboBox { Name = "cmbPais", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "descripcion" });
            this.cmbProvincia = this.añadirFila("Provincia:", new ComboBox { Name = "cmbProvincia", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "descripcion" });
            this.cmbProvincia.SelectedIndexChanged += new EventHandler(this.cmbProvincia_SelectedIndexChanged);
            this.cmbMunicipio = this.añadirFila("Municipio:", new ComboBox { Name = "cmbMunicipio", DisplayMember = "descripcion" });
            this.txtCodigoPostal = this.añadirFila("Código postal:", new TextBox { Name = "txtCodigoPostal" });
            this.txtTelefono = this.añadirFila("Teléfono:", new TextBox { Name = "txtTelefono" });
            this.txtFax = this.añadirFila("Fax:", new TextBox { Name = "txtFax" });
            this.txtCorreo = this.añadirFila("Correo electrónico de notificaciones:", new TextBox { Name = "txtCorreo" });
            this.txtWeb = this.añadirFila("Sede web:", new TextBox { Name = "txtWeb" });
            this.chkPyme = this.añadirFila("", new CheckBox { Name = "chkPyme", Text = "PYME" });
            this.btnAceptar = new Button { Name = "btnAceptar", Text = "&Aceptar", Location = new Point(389, 24 + this._fila * 27), Size = new Size(75, 23) };
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            this.btnCancelar = new Button { Name = "btnCancelar", Text = "&Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(470, 24 + this._fila * 27), Size = new Size(75, 23) };
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.AcceptButton = this.btnAceptar;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(557, 60 + this._fila * 27);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Datos de la empresa";
        }
    }
}
