/*
 * Shows one article's validation result inside a group box. On Load it fills the short and long
 * descriptions, shows the status icon that matches resultado_validacion, and lists the errors of
 * each invalid characteristic in a read-only text box. The Modificar button hides the hosting form
 * and hands the article, its lot and the optional article list to the MDI parent's children so the
 * article can be edited. The constructor only stores its arguments, and everything is read at Load
 * time.
 */
namespace nuevoProteo.Proteo.Arquitectura.controles
{
    using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
    using nuevoProteo.Proteo.Arquitectura.clases.objetos;
    using nuevoProteo.Proteo.Arquitectura.formularios;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class itemListValidacionArticulo : UserControl
    {
        /// <summary>
        /// Holds the article and its per-characteristic validation results. It is read on Load and
        /// passed along when the user reviews the article.
        /// </summary>
        private articuloValidacion _unArticulo;
        private PROT_CONCURSO_CLASES _unLote;
        /// <summary>
        /// Optional list passed unchanged to cargaInfArticulos; it stays null when the caller omits
        /// it.
        /// </summary>
        private List<articulo> _lstArticulos;
        private IContainer components;
        private GroupBox gbContenido;
        private Label gbContenido_DescripcionCorta;
        private PictureBox gbContenido_iconoArticulo;
        private PictureBox gbContenido_iconoIncorrecto;
        private PictureBox gbContenido_iconoCorrecto;
        private Label gbContenido_DescripcionLarga;
        private TextBox gbContenido_Incidencias;
        private Button btnRevisar;
        private PictureBox gbContenido_iconoPendienteDeValidar;
        private Label lblDetalleArticulo;
        private Label lblErroresArticulo;

        public itemListValidacionArticulo(articuloValidacion unArticulo, PROT_CONCURSO_CLASES unLote, List<articulo> lstArticulos = null)
        {
            this._unArticulo = unArticulo;
            this._unLote = unLote;
            this._lstArticulos = lstArticulos;
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds one line per validation as the property, a space and the value, each line ending
        /// in a newline. For ("Color","rojo") and ("Peso","5") it returns "Color rojo", newline,
        /// "Peso 5", newline. A null or empty list returns a single newline.
        /// </summary>
        private string formatearListaDeValidaciones(List<caracteristicaValidacion.stValidacion> lstMensajes)
        {
            string mensajes = string.Empty;
            if ((lstMensajes != null) && (lstMensajes.Count > 0))
            {
                foreach (caracteristicaValidacion.stValidacion validacion in lstMensajes)
                {
                    mensajes = mensajes + validacion.sPROPIEDAD.ToString() + " " + validacion.sVALOR.ToString() + Environment.NewLine;
                }
            }
            else
            {
                mensajes = Environment.NewLine;
            }
            return mensajes;
        }

        private void itemListValidacion_Load(object sender, EventArgs e)
        {
            this.gbContenido_DescripcionCorta.Text = this._unArticulo.articuloV.secuencial + " - " + this._unArticulo.articuloV.descripcion_corta;
            this.gbContenido_DescripcionLarga.Text = this._unArticulo.articuloV.descripcion_larga;
            // The three status icons share one corner, so these Visible flags decide which one
            // shows. A value that matches none of the three enum members leaves all of them
            // hidden.
            this.gbContenido_iconoIncorrecto.Visible = this._unArticulo.articuloV.resultado_validacion.Equals((int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto);
            this.gbContenido_iconoPendienteDeValidar.Visible = this._unArticulo.articuloV.resultado_validacion.Equals((int)articulo.enumResultado_validacion.articuloNOValidado);
            this.gbContenido_iconoCorrecto.Visible = this._unArticulo.articuloV.resultado_validacion.Equals((int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto);
            string incidencias = string.Empty;
            foreach (caracteristica caracteristica in this._unArticulo.articuloV.caracteristicas)
            {
                // Matches the validation entry on both codigo_caracteristica and
                // codigo_cuestionario. When nothing matches, Find returns null and this
                // characteristic adds no text.
                caracteristicaValidacion caracteristicaValidacion = this._unArticulo.caracteristicasV.Find(x => x.caracteristica.codigo_caracteristica.Equals(caracteristica.codigo_caracteristica) && x.caracteristica.codigo_cuestionario.Equals(caracteristica.codigo_cuestionario));
                if ((caracteristicaValidacion != null) && !caracteristicaValidacion.caracteristica.indicador_valido)
                {
                    List<caracteristicaValidacion.stValidacion> listaValidaciones = caracteristicaValidacion.listaValidaciones;
                    if ((listaValidaciones != null) && (listaValidaciones.Count() > 0))
                    {
                        incidencias = incidencias + string.Format("ERROR: Característica {0}-{1}:", caracteristicaValidacion.caracteristica.codigo_caracteristica, caracteristicaValidacion.descripcion) + Environment.NewLine;
                        incidencias = incidencias + this.formatearListaDeValidaciones(caracteristicaValidacion.listaValidaciones);
                    }
                    else
                    {
                        incidencias = incidencias + string.Format("Característica {0}-{1} INCORRECTA pero no hay mensajes ¿?:", caracteristicaValidacion.caracteristica.codigo_caracteristica, caracteristicaValidacion.descripcion) + Environment.NewLine;
                    }
                    // A blank line separates each characteristic's block from the next.
                    incidencias = incidencias + Environment.NewLine;
                }
            }
            this.gbContenido_Incidencias.Text = incidencias;
        }

        private void btnRevisar_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ClaseGlobal.vieneDeRevision = true;
                this.ParentForm.Hide();
                // Depends on the order of the MDI children: index 1 is cast to the lot form and
                // index 0 to the second-level form. Any other order throws, and the catch below
                // absorbs it.
                var frmLotes = ((frmPrimerNivel)this.ParentForm.MdiParent.MdiChildren[1]);
                var tvTipoSubtipo = frmLotes.Controls.Find("tvTipoSubtipo", true).FirstOrDefault() as TreeView;
                // Selects the node whose key equals the lot's CODIGO_INTERNO, searching all
                // levels. With no match, indexing [0] throws and the remaining steps are skipped.
                tvTipoSubtipo.SelectedNode = tvTipoSubtipo.Nodes.Find(this._unLote.CODIGO_INTERNO, true)[0];
                // The lot form stays disabled while the article is edited in the other child.
                frmLotes.Enabled = false;
                ((frmSegundoNivel)this.ParentForm.MdiParent.MdiChildren[0]).cargaInfArticulos(this._lstArticulos, this._unArticulo.articuloV, this._unLote, Proteo.Arquitectura.clases.Enumerador.TipoAccion.RevisionArticulo);
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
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

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(itemListValidacionArticulo));
            this.gbContenido = new GroupBox();
            this.gbContenido_iconoPendienteDeValidar = new PictureBox();
            this.btnRevisar = new Button();
            this.gbContenido_Incidencias = new TextBox();
            this.gbContenido_iconoIncorrecto = new PictureBox();
            this.gbContenido_iconoCorrecto = new PictureBox();
            this.gbContenido_DescripcionLarga = new Label();
            this.gbContenido_iconoArticulo = new PictureBox();
            this.gbContenido_DescripcionCorta = new Label();
            this.lblDetalleArticulo = new Label();
            this.lblErroresArticulo = new Label();
            this.gbContenido.SuspendLayout();
            ((ISupportInitialize)this.gbContenido_iconoPendienteDeValidar).BeginInit();
            ((ISupportInitialize)this.gbContenido_iconoIncorrecto).BeginInit();
            ((ISupportInitialize)this.gbContenido_iconoCorrecto).BeginInit();
            ((ISupportInitialize)this.gbContenido_iconoArticulo).BeginInit();
            base.SuspendLayout();
            this.gbContenido.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
            this.gbContenido.Controls.Add(this.lblErroresArticulo);
            this.gbContenido.Controls.Add(this.lblDetalleArticulo);
            this.gbContenido.Controls.Add(this.gbContenido_iconoPendienteDeValidar);
            this.gbContenido.Controls.Add(this.btnRevisar);
            this.gbContenido.Controls.Add(this.gbContenido_Incidencias);
            this.gbContenido.Controls.Add(this.gbContenido_iconoIncorrecto);
            this.gbContenido.Controls.Add(this.gbContenido_iconoCorrecto);
            this.gbContenido.Controls.Add(this.gbContenido_DescripcionLarga);
            this.gbContenido.Controls.Add(this.gbContenido_iconoArticulo);
            this.gbContenido.Controls.Add(this.gbContenido_DescripcionCorta);
            this.gbContenido.Location = new System.Drawing.Point(6, 3);
            this.gbContenido.Name = "gbContenido";
            this.gbContenido.Size = new System.Drawing.Size(675, 277);
            this.gbContenido.TabIndex = 0;
            this.gbContenido.TabStop = false;
            this.gbContenido.Text = "Artículo";
            this.gbContenido_iconoPendienteDeValidar.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.gbContenido_iconoPendienteDeValidar.Enabled = false;
            this.gbContenido_iconoPendienteDeValidar.Image = (Image)manager.GetObject("gbContenido_iconoPendienteDeValidar.Image");
            this.gbContenido_iconoPendienteDeValidar.Location = new System.Drawing.Point(633, 12);
            this.gbContenido_iconoPendienteDeValidar.Name = "gbContenido_iconoPendienteDeValidar";
            this.gbContenido_iconoPendienteDeValidar.Size = new System.Drawing.Size(32, 32);
            this.gbContenido_iconoPendienteDeValidar.SizeMode = PictureBoxSizeMode.StretchImage;
            this.gbContenido_iconoPendienteDeValidar.TabIndex = 8;
            this.gbContenido_iconoPendienteDeValidar.TabStop = false;
            this.btnRevisar.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.btnRevisar.AutoSize = true;
            this.btnRevisar.Location = new System.Drawing.Point(560, 248);
            this.btnRevisar.Name = "btnRevisar";
            this.btnRevisar.Size = new System.Drawing.Size(108, 23);
            this.btnRevisar.TabIndex = 7;
            this.btnRevisar.Text = "&Modificar artículo...";
            this.btnRevisar.UseVisualStyleBackColor = true;
            this.btnRevisar.Click += new EventHandler(this.btnRevisar_Click);
            this.gbContenido_Incidencias.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
            this.gbContenido_Incidencias.Location = new System.Drawing.Point(44, 127);
            this.gbContenido_Incidencias.Multiline = true;
            this.gbContenido_Incidencias.Name = "gbContenido_Incidencias";
            this.gbContenido_Incidencias.ReadOnly = true;
            this.gbContenido_Incidencias.ScrollBars = ScrollBars.Vertical;
            this.gbContenido_Incidencias.Size = new System.Drawing.Size(624, 117);
            this.gbContenido_Incidencias.TabIndex = 6;
            this.gbContenido_iconoIncorrecto.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.gbContenido_iconoIncorrecto.Enabled = false;
            this.gbContenido_iconoIncorrecto.Image = (Image)manager.GetObject("gbContenido_iconoIncorrecto.Image");
            this.gbContenido_iconoIncorrecto.Location = new System.Drawing.Point(633, 12);
            this.gbContenido_iconoIncorrecto.Name = "gbContenido_iconoIncorrecto";
            this.gbContenido_iconoIncorrecto.Size = new System.Drawing.Size(32, 32);
            this.gbContenido_iconoIncorrecto.SizeMode = PictureBoxSizeMode.StretchImage;
            this.gbContenido_iconoIncorrecto.TabIndex = 5;
            this.gbContenido_iconoIncorrecto.TabStop = false;
            this.gbContenido_iconoCorrecto.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.gbContenido_iconoCorrecto.Image = (Image)manager.GetObject("gbContenido_iconoCorrecto.Image");
            this.gbContenido_iconoCorrecto.Location = new System.Drawing.Point(636, 12);
            this.gbContenido_iconoCorrecto.Name = "gbContenido_iconoCorrecto";
            this.gbContenido_iconoCorrecto.Size = new System.Drawing.Size(32, 32);
            this.gbContenido_iconoCorrecto.SizeMode = PictureBoxSizeMode.StretchImage;
            this.gbContenido_iconoCorrecto.TabIndex = 4;
            this.gbContenido_iconoCorrecto.TabStop = false;
            this.gbContenido_DescripcionLarga.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
            this.gbContenido_DescripcionLarga.BorderStyle = BorderStyle.FixedSingle;
            this.gbContenido_DescripcionLarga.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.gbContenido_DescripcionLarga.Location = new System.Drawing.Point(44, 60);
            this.gbContenido_DescripcionLarga.Name = "gbContenido_DescripcionLarga";
            this.gbContenido_DescripcionLarga.Size = new System.Drawing.Size(626, 44);
            this.gbContenido_DescripcionLarga.TabIndex = 3;
            this.gbContenido_DescripcionLarga.Text = "XXXXXX";
            this.gbContenido_iconoArticulo.Image = (Image)manager.GetObject("gbContenido_iconoArticulo.Image");
            this.gbContenido_iconoArticulo.Location = new System.Drawing.Point(6, 19);
            this.gbContenido_iconoArticulo.Name = "gbContenido_iconoArticulo";
            this.gbContenido_iconoArticulo.Size = new System.Drawing.Size(32, 32);
            this.gbContenido_iconoArticulo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.gbContenido_iconoArticulo.TabIndex = 2;
            this.gbContenido_iconoArticulo.TabStop = false;
            this.gbContenido_DescripcionCorta.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
            this.gbContenido_DescripcionCorta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.gbContenido_DescripcionCorta.Location = new System.Drawing.Point(44, 19);
            this.gbContenido_DescripcionCorta.Name = "gbContenido_DescripcionCorta";
            this.gbContenido_DescripcionCorta.Size = new System.Drawing.Size(548, 19);
            this.gbContenido_DescripcionCorta.TabIndex = 1;
            this.gbContenido_DescripcionCorta.Text = "XXXXXX";
            this.lblDetalleArticulo.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
            this.lblDetalleArticulo.AutoSize = true;
            this.lblDetalleArticulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDetalleArticulo.ForeColor = SystemColors.ControlDarkDark;
            this.lblDetalleArticulo.Location = new System.Drawing.Point(43, 44);
            this.lblDetalleArticulo.Name = "lblDetalleArticulo";
            this.lblDetalleArticulo.Size = new System.Drawing.Size(120, 13);
            this.lblDetalleArticulo.TabIndex = 9;
            this.lblDetalleArticulo.Text = "Detalle del artículo:";
            this.lblErroresArticulo.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
            this.lblErroresArticulo.AutoSize = true;
            this.lblErroresArticulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblErroresArticulo.ForeColor = SystemColors.ControlDarkDark;
            this.lblErroresArticulo.Location = new System.Drawing.Point(44, 111);
            this.lblErroresArticulo.Name = "lblErroresArticulo";
            this.lblErroresArticulo.Size = new System.Drawing.Size(205, 13);
            this.lblErroresArticulo.TabIndex = 10;
            this.lblErroresArticulo.Text = "Errores encontrados en el artículo:";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.gbContenido);
            base.Name = "itemListValidacionArticulo";
            base.Size = new System.Drawing.Size(689, 283);
            base.Load += new EventHandler(this.itemListValidacion_Load);
            this.gbContenido.ResumeLayout(false);
            this.gbContenido.PerformLayout();
            ((ISupportInitialize)this.gbContenido_iconoPendienteDeValidar).EndInit();
            ((ISupportInitialize)this.gbContenido_iconoIncorrecto).EndInit();
            ((ISupportInitialize)this.gbContenido_iconoCorrecto).EndInit();
            ((ISupportInitialize)this.gbContenido_iconoArticulo).EndInit();
            base.ResumeLayout(false);
        }
    }
}
