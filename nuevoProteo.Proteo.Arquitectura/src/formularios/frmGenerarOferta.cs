/*
 * Lets the user pick a folder and generate the offer file into it, or the form file when the
 * loaded processing type is not AcuerdoMarco. On load the target folder defaults to C:\Temp, and
 * the captions switch "oferta" to "formulario" for SDA. Accepting checks that the folder exists
 * and warns when any article in ClaseGlobal.Global_propuesta failed validation. It then calls
 * negocioOferta.GenerarOferta, and either reports a non-OK result or opens the folder in the shell
 * and closes. Private helpers update the progress bar, the percentage label and the group caption,
 * and force a repaint.
 */
namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using nuevoProteo.Proteo.Arquitectura.clases;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Oferta;
    using nuevoProteo.Proteo.Arquitectura.clases.objetos;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public class frmGenerarOferta : Form
    {
        private const string DIRECTORIO_INICIAL_EXPORTACION = "C:\\Temp";
        private const string DIRECTORIO_PROPUESTA = "propuesta";
        private IContainer components;
        private Button btnCancelar;
        private GroupBox gbContenedorPrincipal;
        private Button btnDirectorioExportacion;
        private TextBox txtDirectorioExportacion;
        private Button btnAceptar;
        private ProgressBar gbContenedorSecundario_pbEstadoExportacion;
        private SaveFileDialog sfdFicheroExportable;
        private FolderBrowserDialog fbdDirectorioFichero;
        private GroupBox gbContenedorSecundario;
        private Label gbContenedorSecundario_lblGradoAvance;
        /// <summary>
        /// This initializer runs when the form is constructed, so the wording reflects the
        /// processing type loaded at that moment. Every type other than AcuerdoMarco reads
        /// "formulario".
        /// </summary>
        private string AVISO_USUARIO_SELECCION_DIRECTORIO = ("Seleccione el directorio/carpeta sobre el que desea generar el fichero de " + ((ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.AcuerdoMarco) ? "oferta" : "formulario") + ".");
        private string directorioDePropuesta = string.Empty;

        public frmGenerarOferta()
        {
            this.InitializeComponent();
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The text box is read-only, so it holds either the C:\Temp default or a folder picked
            // in the browser dialog. This check mainly catches a default that does not exist on
            // this machine.
            if (!Directory.Exists(this.txtDirectorioExportacion.Text))
            {
                MessageBox.Show("El directorio por defecto, no existe en su equipo. Por favor, seleccione otro directorio.", AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                try
                {
                    // The prompt appears only if some lot has at least one article that is
                    // validated-incomplete or not validated. Answering No returns before
                    // generating and skips the final cursor reset.
                    if (ClaseGlobal.Global_propuesta.Any(delegate (ClaseGlobal.Global_lotesPropuesta a) {
                        return a.articulos.Any(delegate (articulo b) {
                            return (b.resultado_validacion == (int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto) || (b.resultado_validacion == (int)articulo.enumResultado_validacion.articuloNOValidado);
                        });
                    }) && MessageBox.Show("El borrador de " + ((ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.AcuerdoMarco) ? "oferta" : "formulario") + " tiene artículos incorrectos." + Environment.NewLine + Environment.NewLine + "¿Quiere seguir generando el fichero de " + ((ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.AcuerdoMarco) ? "oferta" : "formulario") + "?", AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.No))
                    {
                        return;
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    this.gbContenedorSecundario_pbEstadoExportacion.Value = 0;
                    Cursor.Current = Cursors.WaitCursor;
                    FuncionesAuxiliares.Sleep(DateTime.Now.Ticks.ToString());
                    string directorioOferta = this.txtDirectorioExportacion.Text;
                    // GenerarOferta writes into the chosen folder. Any value other than
                    // resultadoGeneracionOfertaOK is turned into user text by
                    // formatearResultadoOferta, and the form stays open.
                    Enumerador.ResultadoGeneracionOferta resultado = new negocioOferta().GenerarOferta(directorioOferta);
                    Thread.Sleep(500);
                    Cursor.Current = Cursors.Default;
                    if (resultado != Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaOK)
                    {
                        MessageBox.Show(FuncionesAuxiliares.formatearResultadoOferta(resultado), AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("Proceso de generación de " + ((ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.AcuerdoMarco) ? "oferta" : "formulario") + ", finalizado correctamente.", AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Starting a directory path opens it in the shell's file browser. The
                        // dialog then closes only on success.
                        Process.Start(directorioOferta);
                        base.Close();
                    }
                }
                catch (Exception)
                {
                    // This catches any exception from the validation query, the generation or the
                    // shell launch. It shows a generic message and leaves the form open so the
                    // user can retry.
                    MessageBox.Show("Ha habido un problema que ha impedido realizar el proceso de generación de " + ((ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.AcuerdoMarco) ? "oferta" : "formulario") + " correctamente.", AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            // Restores the cursor after the missing-folder, non-OK and exception paths.
            Cursor.Current = Cursors.Default;
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnDirectorioExportacion_Click(object sender, EventArgs e)
        {
            this.fbdDirectorioFichero.Description = this.AVISO_USUARIO_SELECCION_DIRECTORIO;
            // The browser opens on the current folder, and cancelling it keeps the previous path.
            this.fbdDirectorioFichero.SelectedPath = this.txtDirectorioExportacion.Text;
            if (this.fbdDirectorioFichero.ShowDialog() == DialogResult.OK)
            {
                this.txtDirectorioExportacion.Text = this.fbdDirectorioFichero.SelectedPath;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmGenerarOferta_Load(object sender, EventArgs e)
        {
            // Example: with StartupPath "C:\App" and a code "X1", the result is
            // "C:\App\propuesta\X1".
            this.directorioDePropuesta = Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA, negocioConcurso.obtenerCodigoConcurso(AppManager.acuerdoMarco));
            this.txtDirectorioExportacion.Text = DIRECTORIO_INICIAL_EXPORTACION;
            // Replace is case-sensitive and applies only for SDA. "Generar oferta." becomes
            // "Generar formulario.", and the group caption ends in "de formulario."
            if (ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.SDA)
            {
                this.Text = this.Text.Replace("oferta", "formulario");
                this.gbContenedorPrincipal.Text = this.gbContenedorPrincipal.Text.Replace("oferta", "formulario");
            }
        }

        /// <summary>
        /// valorProgreso must lie within the bar's Minimum and Maximum, otherwise the Value setter
        /// throws. For example, 7 shows as "7 %". Refresh repaints immediately, so progress is
        /// visible while work runs synchronously on the UI thread.
        /// </summary>
        private void gbContenedorSecundario_pbEstadoExportacion_actualizarInfo(string informacion, int valorProgreso)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.gbContenedorSecundario_pbEstadoExportacion.Value = valorProgreso;
            this.gbContenedorSecundario_lblGradoAvance.Text = $"{valorProgreso} %";
            this.gbContenedorSecundario.Text = informacion;
            this.Refresh();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Each call flips the cursor between wait and default, so the cursor state depends on how
        /// many calls came before.
        /// </summary>
        private void gbContenedorSecundario_pbEstadoImportacion_actualizarInfo(string informacion)
        {
            if (Cursor.Current == Cursors.WaitCursor)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            this.gbContenedorSecundario.Text = informacion;
            this.Refresh();
        }

        /// <summary>
        /// This uses the same cursor toggle, but pads the label to three digits: 7 shows as "007
        /// %". The bar is refreshed before the whole form.
        /// </summary>
        private void gbContenedorSecundario_pbEstadoImportacion_actualizarInfo(string informacion, int valorProgreso)
        {
            if (Cursor.Current == Cursors.WaitCursor)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            this.gbContenedorSecundario_pbEstadoExportacion.Value = valorProgreso;
            this.gbContenedorSecundario_lblGradoAvance.Text = $"{valorProgreso:000} %";
            this.gbContenedorSecundario.Text = informacion;
            this.gbContenedorSecundario_pbEstadoExportacion.Refresh();
            this.Refresh();
        }

        /// <summary>
        /// btnAceptar is the AcceptButton and btnCancelar is the CancelButton, so Enter starts
        /// generation and Esc closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmGenerarOferta));
            this.btnCancelar = new Button();
            this.gbContenedorPrincipal = new GroupBox();
            this.btnDirectorioExportacion = new Button();
            this.txtDirectorioExportacion = new TextBox();
            this.btnAceptar = new Button();
            this.gbContenedorSecundario_pbEstadoExportacion = new ProgressBar();
            this.sfdFicheroExportable = new SaveFileDialog();
            this.fbdDirectorioFichero = new FolderBrowserDialog();
            this.gbContenedorSecundario = new GroupBox();
            this.gbContenedorSecundario_lblGradoAvance = new Label();
            this.gbContenedorPrincipal.SuspendLayout();
            this.gbContenedorSecundario.SuspendLayout();
            base.SuspendLayout();
            this.btnCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.Location = new Point(470, 117);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 3;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            this.gbContenedorPrincipal.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.gbContenedorPrincipal.Controls.Add(this.btnDirectorioExportacion);
            this.gbContenedorPrincipal.Controls.Add(this.txtDirectorioExportacion);
            this.gbContenedorPrincipal.Location = new Point(12, 12);
            this.gbContenedorPrincipal.Name = "gbContenedorPrincipal";
            this.gbContenedorPrincipal.Size = new Size(533, 49);
            this.gbContenedorPrincipal.TabIndex = 5;
            this.gbContenedorPrincipal.TabStop = false;
            this.gbContenedorPrincipal.Text = "Directorio de generación de oferta.";
            this.btnDirectorioExportacion.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.btnDirectorioExportacion.Location = new Point(458, 17);
            this.btnDirectorioExportacion.Name = "btnDirectorioExportacion";
            this.btnDirectorioExportacion.Size = new Size(69, 23);
            this.btnDirectorioExportacion.TabIndex = 1;
            this.btnDirectorioExportacion.Text = ".&..";
            this.btnDirectorioExportacion.UseVisualStyleBackColor = true;
            this.btnDirectorioExportacion.Click += new EventHandler(this.btnDirectorioExportacion_Click);
            this.txtDirectorioExportacion.AcceptsTab = true;
            this.txtDirectorioExportacion.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.txtDirectorioExportacion.BackColor = SystemColors.GradientActiveCaption;
            this.txtDirectorioExportacion.Location = new Point(6, 19);
            this.txtDirectorioExportacion.MaxLength = 50;
            this.txtDirectorioExportacion.Name = "txtDirectorioExportacion";
            this.txtDirectorioExportacion.ReadOnly = true;
            this.txtDirectorioExportacion.Size = new Size(432, 20);
            this.txtDirectorioExportacion.TabIndex = 1;
            this.btnAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAceptar.Location = new Point(389, 117);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(75, 23);
            this.btnAceptar.TabIndex = 2;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            this.gbContenedorSecundario_pbEstadoExportacion.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Bottom;
            this.gbContenedorSecundario_pbEstadoExportacion.Location = new Point(6, 16);
            this.gbContenedorSecundario_pbEstadoExportacion.Name = "gbContenedorSecundario_pbEstadoExportacion";
            this.gbContenedorSecundario_pbEstadoExportacion.Size = new Size(432, 23);
            this.gbContenedorSecundario_pbEstadoExportacion.TabIndex = 8;
            this.gbContenedorSecundario.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.gbContenedorSecundario.Controls.Add(this.gbContenedorSecundario_lblGradoAvance);
            this.gbContenedorSecundario.Controls.Add(this.gbContenedorSecundario_pbEstadoExportacion);
            this.gbContenedorSecundario.Location = new Point(12, 67);
            this.gbContenedorSecundario.Name = "gbContenedorSecundario";
            this.gbContenedorSecundario.Size = new Size(533, 45);
            this.gbContenedorSecundario.TabIndex = 9;
            this.gbContenedorSecundario.TabStop = false;
            this.gbContenedorSecundario.Text = "Exportando...";
            this.gbContenedorSecundario_lblGradoAvance.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.gbContenedorSecundario_lblGradoAvance.BorderStyle = BorderStyle.FixedSingle;
            this.gbContenedorSecundario_lblGradoAvance.Location = new Point(458, 16);
            this.gbContenedorSecundario_lblGradoAvance.Name = "gbContenedorSecundario_lblGradoAvance";
            this.gbContenedorSecundario_lblGradoAvance.Size = new Size(69, 24);
            this.gbContenedorSecundario_lblGradoAvance.TabIndex = 10;
            this.gbContenedorSecundario_lblGradoAvance.Text = "0%";
            this.gbContenedorSecundario_lblGradoAvance.TextAlign = ContentAlignment.MiddleCenter;
            base.AcceptButton = this.btnAceptar;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancelar;
            base.ClientSize = new Size(557, 151);
            base.Controls.Add(this.gbContenedorSecundario);
            base.Controls.Add(this.btnCancelar);
            base.Controls.Add(this.gbContenedorPrincipal);
            base.Controls.Add(this.btnAceptar);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmGenerarOferta";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Generar oferta.";
            base.Load += new EventHandler(this.frmGenerarOferta_Load);
            this.gbContenedorPrincipal.ResumeLayout(false);
            this.gbContenedorPrincipal.PerformLayout();
            this.gbContenedorSecundario.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
