namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
    using nuevoProteo.Proteo.Arquitectura.clases;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
    using nuevoProteo.Proteo.Arquitectura.clases.objetos;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Segundo nivel: artículos de un lote y las características del artículo elegido
    /// </summary>
    public class frmSegundoNivel : Form
    {
        private ListBox lbArticulos;
        private DataGridView dgvCaracteristicas;
        private Button btnGuardar;
        private List<articulo> _articulos;
        private PROT_CONCURSO_CLASES _lote;
        private Enumerador.TipoAccion _accion;

        public frmSegundoNivel()
        {
            this.InitializeComponent();
        }

        public void cargaInfArticulos(List<articulo> articulos, articulo articuloSeleccionado, PROT_CONCURSO_CLASES lote, Enumerador.TipoAccion accion)
        {
            this._lote = lote;
            this._accion = accion;
            this._articulos = articulos ?? new negocioPropuesta(AppManager.acuerdoMarco, lote.CODIGO_INTERNO).ObtenerPropuesta() ?? new List<articulo>();
            this.Text = "Artículos de " + lote.CODIGO_INTERNO + " - " + lote.DESCRIPCION;
            this.lbArticulos.DataSource = null;
            this.lbArticulos.DisplayMember = "descripcion_corta";
            this.lbArticulos.DataSource = this._articulos;
            if (articuloSeleccionado != null)
                this.lbArticulos.SelectedItem = this._articulos.FirstOrDefault(a => a.codigo_articulo == articuloSeleccionado.codigo_articulo);
            this.lbArticulos_SelectedIndexChanged(this, EventArgs.Empty);
            this.Show();
            Cursor.Current = Cursors.Default;
        }

        private void lbArticulos_SelectedIndexChanged(object sender, EventArgs e)
        {
            articulo seleccionado = this.lbArticulos.SelectedItem as articulo;
            this.dgvCaracteristicas.DataSource = seleccionado?.caracteristicas;
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            this.dgvCaracteristicas.EndEdit();
            bool resultado = this._lote != null && new negocioPropuesta(AppManager.acuerdoMarco, this._lote.CODIGO_INTERNO).NuevaPropuesta(this._articulos);
            if (this._accion == Enumerador.TipoAccion.RevisionArticulo)
            {
                ClaseGlobal.vieneDeRevision = false;
                this.MdiParent.MdiChildren.OfType<frmPrimerNivel>().First().Enabled = true;
            }
            MessageBox.Show(resultado ? "Artículos guardados." : "No se han podido guardar los artículos.", AppManager.descriptivoAplicacion() + "Aviso de aplicación.");
        }

        private void InitializeComponent()
        {
            this.lbArticulos = new ListBox { Dock = DockStyle.Top, Height = 150 };
            this.dgvCaracteristicas = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            this.btnGuardar = new Button { Text = "Guardar", Dock = DockStyle.Bottom };
            this.lbArticulos.SelectedIndexChanged += new EventHandler(this.lbArticulos_SelectedIndexChanged);
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            this.Controls.Add(this.dgvCaracteristicas);
            this.Controls.Add(this.lbArticulos);
            this.Controls.Add(this.btnGuardar);
            this.ControlBox = false;
            this.Text = "Artículos";
        }
    }
}
