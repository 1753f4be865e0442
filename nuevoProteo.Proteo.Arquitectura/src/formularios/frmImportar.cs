using nuevoProteo.Proteo.Arquitectura.clases;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
using System;
using System.Windows.Forms;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;

namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    /// <summary>
    /// Ventana de operativa para Importar una propuesta Proteo desde fichero *.proteo
    /// </summary>
    public partial class frmImportar : Form
    {
        #region Declaraciones
        /// <summary>
        /// Ruta inicial en la que se puede encontrar el fichero *.proteo que queramos seleccionar para importar la propuesta con un tipo de importación que se elija.
        /// </summary>
        private const string DIRECTORIO_INICIAL_FICHERO_PROTEO = @"C:\";

        /// <summary>
        /// Aviso al usuario sobre el tipo de fichero que debe seleccionar.
        /// </summary>
        string AVISO_USUARIO_SELECCION_DIRECTORIO = "Seleccione el fichero de propuesta de " +  (ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.AcuerdoMarco ? "oferta" : "formulario") +" que queremos importar.";                                                                                   
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor de la clase.
        /// </summary>
        public frmImportar()
        {
            InitializeComponent();
        }
        #endregion

        #region Funciones / Eventos / Delegados
        /// <summary>
        /// Tipo de importación seleccionado por el usuario.
        /// </summary>
        private negocioImportacion.TIPO_IMPORTACION _tipoImportacionSeleccionado;

        /// <summary>
        /// Carga de la ventana
        /// </summary>
        /// <param name="sender">Objeto emisor.</param>
        /// <param name="e">Parámetros.</param>
        private void frmImportar_Load(object sender, EventArgs e)
        {
            //Inicialmente la ruta donde buscar es la siguiente.
            txtPathFicheroImportable.Text = DIRECTORIO_INICIAL_FICHERO_PROTEO;
            _tipoImportacionSeleccionado = negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR;
          

            //Por defecto carga en Acuerdo Marco
            if (ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.SDA)
            {
                //Cambios en los labels para SDA
                 this.Text =  this.Text.Replace("oferta", "formulario");                                                                                    
                 gbContenedorPrincipal.Text = gbContenedorPrincipal.Text.Replace("oferta", "formulario");                                                                                                        
                 lblReemplazar.Text =  lblReemplazar.Text.Replace("oferta", "formulario");                                                                                                                           
                 rbMerge_PreservarYAñadir.Text =  rbMerge_PreservarYAñadir.Text.Replace("de la actual oferta", "del actual formulario");                                                                                                                                                      
                 rbMerge_PreservarYNoAñadir.Text =  rbMerge_PreservarYNoAñadir.Text.Replace("de la actual oferta", "del actual formulario");                                                                                                  
                 lblDescripcion.Text =   lblDescripcion.Text.Replace("oferta", "formulario");                                                                                                                                                            
                 lblMerge.Text =  lblMerge.Text.Replace("oferta", "formulario");            
            }                                                                                                                                
        }

        /// <summary>
        /// Pulsar cancelar para salir de la ventana.
        /// </summary>
        /// <param name="sender">Objeto emisor.</param>
        /// <param name="e">Parámetros.</param>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Selección del directorio donde se encuentra el fichero *.proteo
        /// </summary>
        /// <param name="sender">Objeto emisor.</param>
        /// <param name="e">Parámetros.</param>
        private void btnFicheroImportable_Click(object sender, EventArgs e)
        {
            ofdFicheroImportable.Title = this.AVISO_USUARIO_SELECCION_DIRECTORIO;
            ofdFicheroImportable.InitialDirectory = txtPathFicheroImportable.Text;
            ofdFicheroImportable.CheckFileExists = true;
            ofdFicheroImportable.CheckPathExists = true;
            if (ofdFicheroImportable.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtPathFicheroImportable.Text = ofdFicheroImportable.FileName;
            }
            else
            {
                txtPathFicheroImportable.Text = String.Empty;
            }

            if (!String.IsNullOrEmpty(txtPathFicheroImportable.Text))
            {
                gbContenedorPrincipal_gbOperativaImportacion.Enabled = true;
                btnAceptar.Enabled = true;
            }
            else
            {
                gbContenedorPrincipal_gbOperativaImportacion.Enabled = false;
                btnAceptar.Enabled = false;
            }
        }

        /// <summary>
        /// Se cambia el radiobutton de tipo de importacion que se va a realizar.
        /// </summary>
        /// <param name="sender">Objeto emisor.</param>
        /// <param name="e">Parámetros.</param>
        private void rbMerge_CheckedChanged(object sender, EventArgs e)
        {
            gbContenedorPrincipal_gbOperativaImportacion_Merge.Enabled = rbMerge.Checked;
            //Si misma política usuario -no hay merge sino reemplaza-. Por este motivo.
            rbMerge_PreservarYAñadir.Checked = rbMerge.Checked;
            _tipoImportacionSeleccionado = negocioImportacion.TIPO_IMPORTACION.MEZCLAR_AÑADIRARTICULOS;
            rbMerge_PreservarYNoAñadir.Checked = false;
            rbMezclar_Reemplazar.Checked = false;
        }

        /// <summary>
        /// Delegado para el uso por parte del programador para informar al usuario de dónde está -en informe- y qué hace en cada momento de la importación.
        /// </summary>
        /// <param name="informacion">Información a mostrar -en label- al usuario.</param>
        /// <param name="valorProgreso">Valor de la barra de progreso.</param>
        private void gbContenedorSecundario_pbEstadoImportacion_actualizarInfo(string informacion, int valorProgreso)
        {
            //El mouse debe estar apuntando a WAIT ya que está procesándose -los que llaman a este evento-.
            Cursor.Current = Cursors.WaitCursor;
            this.gbContenedorSecundario_pbEstadoImportacion.Value = valorProgreso;
            this.gbContenedorSecundario_lblGradoAvance.Text = String.Format("{0} {1}", valorProgreso, "%");
            this.gbContenedorSecundario.Text = informacion;
            this.gbContenedorSecundario_pbEstadoImportacion.Refresh();
            this.Refresh();                   
        }

        /// <summary>
        /// Delegado para el uso por parte del programador para informar al usuario de dónde está -en informe- y qué hace en cada momento de la importación.
        /// </summary>
        /// <param name="informacion">Información a mostrar -en label- al usuario.</param>
        private void gbContenedorSecundario_pbEstadoImportacion_actualizarInfo(string informacion)
        {
            //El mouse debe estar apuntando a WAIT ya que está procesándose -los que llaman a este evento-.
            Cursor.Current = Cursors.WaitCursor;
            this.gbContenedorSecundario.Text = informacion;
            this.Refresh();                   
        }        

        /// <summary>
        /// Se cambia el radiobutton Reemplazar.
        /// </summary>
        /// <param name="sender">Objeto emisor.</param>
        /// <param name="e">Parámetros.</param>
        private void rbReemplazar_CheckedChanged(object sender, EventArgs e)
        {
            _tipoImportacionSeleccionado = negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR;
        }

        /// <summary>
        /// Se cambia el radiobutton de Tipo de importación en Merge, Preservar y Añadir.
        /// </summary>
        /// <param name="sender">Objeto emisor.</param>
        /// <param name="e">Parámetros.</param>
        private void rbMerge_PreservarYAñadir_CheckedChanged(object sender, EventArgs e)
        {
            _tipoImportacionSeleccionado = negocioImportacion.TIPO_IMPORTACION.MEZCLAR_AÑADIRARTICULOS;
        }

        /// <summary>
        /// Se cambia el radiobutton de Tipo de importación en Merge, Preservar y No Añadir.
        /// </summary>
        /// <param name="sender">Objeto emisor.</param>
        /// <param name="e">Parámetros.</param>
        private void rbMerge_PreservarYNoAñadir_CheckedChanged(object sender, EventArgs e)
        {
            _tipoImportacionSeleccionado = negocioImportacion.TIPO_IMPORTACION.MEZCLAR_NOAÑADIR;
        }

        /// <summary>
        /// Se cambia el radiobutton del tipo de importación en Merge, Preservar y Reemplazar.
        /// </summary>
        /// <param name="sender">Objeto emisor.</param>
        /// <param name="e">Parámetros.</param>
        private void rbMezclar_Reemplazar_CheckedChanged(object sender, EventArgs e)
        {
            _tipoImportacionSeleccionado = negocioImportacion.TIPO_IMPORTACION.MEZCLAR_REEMPLAZAR;
        }

        /// <summary>
        /// Se pulsa el botón Aceptar. Se realiza la operativa de Importación.
        /// </summary>
        /// <param name="sender">Objeto emisor.</param>
        /// <param name="e">Parámetros.</param>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            //Cursor en espera.
            Cursor.Current = Cursors.WaitCursor;
            if (MessageBox.Show("¿Está seguro de realizar una importación sobre la propuesta actual?" + Environment.NewLine
                + Environment.NewLine +
                "Una vez realizada la importación debe reiniciar el programa para consolidar los cambios.",
                AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes))
            {
                try
                {
                    this.gbContenedorSecundario_pbEstadoImportacion.Value = 0;

                    //Cursor en espera.
                    Cursor.Current = Cursors.WaitCursor;

                    #region Actualización de tablas para la tipología de import leida.
                    //LLamada a función de importación, en función del tipo -radiobuttons que haya pulsado el usuario-.
                    negocioImportacion oNegocio = new negocioImportacion(AppManager.acuerdoMarco, _tipoImportacionSeleccionado);

                    //Delegado que informa al usuario de la etapa de importación en la que nos encontramos.
                    oNegocio.realizandoOperacion += new negocioImportacion.realizandoOperacionDelegate(gbContenedorSecundario_pbEstadoImportacion_actualizarInfo);
                    oNegocio.realizandoOperacionDetalle += new negocioImportacion.realizandoOperacionDetalleDelegate(gbContenedorSecundario_pbEstadoImportacion_actualizarInfo);

                    //Iniciamos la importación con un fichero físico, de un tipo específico -Mezclar, Merge, etc..-.
                    Enumerador.RESULTADO_IMPORTACION resultadoImportacion = oNegocio.importarPropuesta(txtPathFicheroImportable.Text);

                    //Cursor a estado normal.
                    Cursor.Current = Cursors.Default;
                    #endregion

                    #region Montar resultados.
                    switch (resultadoImportacion)
                    {
                        case Enumerador.RESULTADO_IMPORTACION.OK_PARCIAL:
                        case Enumerador.RESULTADO_IMPORTACION.OK:
                            //Mostrar una ventana con los resultados en cuanto a advertencias y errores.
                            using (frmImportarResultados ofrmImportarResultados = new frmImportarResultados(oNegocio.obtenerDetalleDeOperaciones()))
                            {
                                ofrmImportarResultados.ShowDialog();
                                if (ofrmImportarResultados.DialogResult == DialogResult.Abort || ofrmImportarResultados.DialogResult == DialogResult.Cancel)
                                {
                                    //Cursor en espera.
                                    Cursor.Current = Cursors.WaitCursor;
                                    if (!oNegocio.rollbackContexto())
                                    {
                                        //Cursor a estado normal.
                                        Cursor.Current = Cursors.Default;
                                        MessageBox.Show("No se ha podido restaurar la versión anterior de " + (ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.AcuerdoMarco ? "la oferta" : "el formulario") + ". Instale el producto de nuevo y realice una importación de una copia de seguridad de su " + (ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)ClaseGlobal.enumTipoTramitacion.AcuerdoMarco ? "oferta" : "formulario") + ".",
                                           AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    else
                                    {
                                        //Cursor a estado normal.
                                        Cursor.Current = Cursors.Default;
                                        MessageBox.Show("Rollback realizado con éxito. La importación no ha sido consolidada.",
                                           AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                            }
                            break;
                        default:
                            MessageBox.Show(FuncionesAuxiliares.formatearResultadoImportacion(resultadoImportacion),
                               AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                    }
                    #endregion

                    //Cursor a estado normal.
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("PROTEO se cerrará para consolidar los cambios y deberá iniciar la aplicación de nuevo.",
                       AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    //Application.Exit() dentro de este ShowDialog deja vivo en Mono el bucle principal: lo cierra frmPrincipal
                    this.DialogResult = DialogResult.Abort;
                }
                catch (Exception)
                {
                    MessageBox.Show("Ha habido un problema que ha impedido realizar el proceso de exportación correctamente.",
                                                       AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            //Cursor a estado original.
            Cursor.Current = Cursors.Default;

        }
        #endregion
    }
}
