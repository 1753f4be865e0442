namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    partial class frmImportar
    {
        /// <summary>
        /// Contenedor de componentes de la ventana.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Libera los recursos utilizados.
        /// </summary>
        /// <param name="disposing">true si se deben liberar los recursos administrados.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportar));
            this.btnCancelar = new System.Windows.Forms.Button();
            this.gbContenedorPrincipal = new System.Windows.Forms.GroupBox();
            this.gbContenedorPrincipal_gbOperativaImportacion = new System.Windows.Forms.GroupBox();
            this.rbMerge = new System.Windows.Forms.RadioButton();
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar = new System.Windows.Forms.GroupBox();
            this.lblReemplazar = new System.Windows.Forms.Label();
            this.rbReemplazar = new System.Windows.Forms.RadioButton();
            this.lblMerge = new System.Windows.Forms.Label();
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge = new System.Windows.Forms.GroupBox();
            this.rbMerge_PreservarYAñadir = new System.Windows.Forms.RadioButton();
            this.rbMerge_PreservarYNoAñadir = new System.Windows.Forms.RadioButton();
            this.rbMezclar_Reemplazar = new System.Windows.Forms.RadioButton();
            this.btnFicheroImportable = new System.Windows.Forms.Button();
            this.txtPathFicheroImportable = new System.Windows.Forms.TextBox();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.ofdFicheroImportable = new System.Windows.Forms.OpenFileDialog();
            this.gbContenedorSecundario = new System.Windows.Forms.GroupBox();
            this.gbContenedorSecundario_lblGradoAvance = new System.Windows.Forms.Label();
            this.gbContenedorSecundario_pbEstadoImportacion = new System.Windows.Forms.ProgressBar();
            this.lblDescripcion = new System.Windows.Forms.Label();
            this.lblAvisoResultado = new System.Windows.Forms.Label();
            this.gbContenedorPrincipal.SuspendLayout();
            this.gbContenedorPrincipal_gbOperativaImportacion.SuspendLayout();
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar.SuspendLayout();
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.SuspendLayout();
            this.gbContenedorSecundario.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelar.Location = new System.Drawing.Point(388, 479);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 23);
            this.btnCancelar.TabIndex = 8;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // gbContenedorPrincipal
            // 
            this.gbContenedorPrincipal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbContenedorPrincipal.Controls.Add(this.gbContenedorPrincipal_gbOperativaImportacion);
            this.gbContenedorPrincipal.Controls.Add(this.btnFicheroImportable);
            this.gbContenedorPrincipal.Controls.Add(this.txtPathFicheroImportable);
            this.gbContenedorPrincipal.Location = new System.Drawing.Point(12, 60);
            this.gbContenedorPrincipal.Name = "gbContenedorPrincipal";
            this.gbContenedorPrincipal.Size = new System.Drawing.Size(450, 360);
            this.gbContenedorPrincipal.TabIndex = 5;
            this.gbContenedorPrincipal.TabStop = false;
            this.gbContenedorPrincipal.Text = "Archivo de borrador de oferta";
            // 
            // gbContenedorPrincipal_gbOperativaImportacion
            // 
            this.gbContenedorPrincipal_gbOperativaImportacion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbContenedorPrincipal_gbOperativaImportacion.Controls.Add(this.rbMerge);
            this.gbContenedorPrincipal_gbOperativaImportacion.Controls.Add(this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar);
            this.gbContenedorPrincipal_gbOperativaImportacion.Controls.Add(this.rbReemplazar);
            this.gbContenedorPrincipal_gbOperativaImportacion.Controls.Add(this.lblMerge);
            this.gbContenedorPrincipal_gbOperativaImportacion.Controls.Add(this.gbContenedorPrincipal_gbOperativaImportacion_Merge);
            this.gbContenedorPrincipal_gbOperativaImportacion.Enabled = false;
            this.gbContenedorPrincipal_gbOperativaImportacion.Location = new System.Drawing.Point(9, 54);
            this.gbContenedorPrincipal_gbOperativaImportacion.Name = "gbContenedorPrincipal_gbOperativaImportacion";
            this.gbContenedorPrincipal_gbOperativaImportacion.Size = new System.Drawing.Size(435, 295);
            this.gbContenedorPrincipal_gbOperativaImportacion.TabIndex = 2;
            this.gbContenedorPrincipal_gbOperativaImportacion.TabStop = false;
            this.gbContenedorPrincipal_gbOperativaImportacion.Text = "Seleccionar tipo de importación";
            // 
            // rbMerge
            // 
            this.rbMerge.AutoSize = true;
            this.rbMerge.Location = new System.Drawing.Point(18, 101);
            this.rbMerge.Name = "rbMerge";
            this.rbMerge.Size = new System.Drawing.Size(299, 17);
            this.rbMerge.TabIndex = 3;
            this.rbMerge.Text = "&Combinar el borrador a importar con el borrador existente...";
            this.rbMerge.UseVisualStyleBackColor = true;
            this.rbMerge.CheckedChanged += new System.EventHandler(this.rbMerge_CheckedChanged);
            // 
            // gbContenedorPrincipal_gbOperativaImportacion_Reemplazar
            // 
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar.Controls.Add(this.lblReemplazar);
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar.Location = new System.Drawing.Point(18, 37);
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar.Name = "gbContenedorPrincipal_gbOperativaImportacion_Reemplazar";
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar.Size = new System.Drawing.Size(411, 57);
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar.TabIndex = 4;
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar.TabStop = false;
            // 
            // lblReemplazar
            // 
            this.lblReemplazar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReemplazar.Location = new System.Drawing.Point(17, 16);
            this.lblReemplazar.Name = "lblReemplazar";
            this.lblReemplazar.Size = new System.Drawing.Size(388, 30);
            this.lblReemplazar.TabIndex = 0;
            this.lblReemplazar.Text = "Esta opción eliminará toda la información actual del borrador de oferta, incluidos los datos de empresa, y la sustituirá por la información del borrador importado.";
            // 
            // rbReemplazar
            // 
            this.rbReemplazar.AutoSize = true;
            this.rbReemplazar.Checked = true;
            this.rbReemplazar.Location = new System.Drawing.Point(18, 19);
            this.rbReemplazar.Name = "rbReemplazar";
            this.rbReemplazar.Size = new System.Drawing.Size(171, 17);
            this.rbReemplazar.TabIndex = 2;
            this.rbReemplazar.TabStop = true;
            this.rbReemplazar.Text = "&Reemplazar borrador existente.";
            this.rbReemplazar.UseVisualStyleBackColor = true;
            this.rbReemplazar.CheckedChanged += new System.EventHandler(this.rbReemplazar_CheckedChanged);
            // 
            // lblMerge
            // 
            this.lblMerge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMerge.Location = new System.Drawing.Point(20, 121);
            this.lblMerge.Name = "lblMerge";
            this.lblMerge.Size = new System.Drawing.Size(403, 63);
            this.lblMerge.TabIndex = 1;
            this.lblMerge.Text = resources.GetString("lblMerge.Text");
            // 
            // gbContenedorPrincipal_gbOperativaImportacion_Merge
            // 
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.Controls.Add(this.rbMerge_PreservarYAñadir);
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.Controls.Add(this.rbMerge_PreservarYNoAñadir);
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.Controls.Add(this.rbMezclar_Reemplazar);
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.Enabled = false;
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.Location = new System.Drawing.Point(18, 182);
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.Name = "gbContenedorPrincipal_gbOperativaImportacion_Merge";
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.Size = new System.Drawing.Size(411, 97);
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.TabIndex = 3;
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.TabStop = false;
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.Text = "Selección de tipo de combinación:";
            // 
            // rbMerge_PreservarYAñadir
            // 
            this.rbMerge_PreservarYAñadir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMerge_PreservarYAñadir.Location = new System.Drawing.Point(20, 19);
            this.rbMerge_PreservarYAñadir.Name = "rbMerge_PreservarYAñadir";
            this.rbMerge_PreservarYAñadir.Size = new System.Drawing.Size(385, 36);
            this.rbMerge_PreservarYAñadir.TabIndex = 4;
            this.rbMerge_PreservarYAñadir.Text = "Preservar contenido de la actual oferta y &SI añadir artículos importados.";
            this.rbMerge_PreservarYAñadir.UseVisualStyleBackColor = true;
            this.rbMerge_PreservarYAñadir.CheckedChanged += new System.EventHandler(this.rbMerge_PreservarYAñadir_CheckedChanged);
            // 
            // rbMerge_PreservarYNoAñadir
            // 
            this.rbMerge_PreservarYNoAñadir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMerge_PreservarYNoAñadir.Location = new System.Drawing.Point(20, 51);
            this.rbMerge_PreservarYNoAñadir.Name = "rbMerge_PreservarYNoAñadir";
            this.rbMerge_PreservarYNoAñadir.Size = new System.Drawing.Size(385, 36);
            this.rbMerge_PreservarYNoAñadir.TabIndex = 5;
            this.rbMerge_PreservarYNoAñadir.Text = "Preservar contenido de la actual oferta y &NO añadir artículos importados.";
            this.rbMerge_PreservarYNoAñadir.UseVisualStyleBackColor = true;
            this.rbMerge_PreservarYNoAñadir.CheckedChanged += new System.EventHandler(this.rbMerge_PreservarYNoAñadir_CheckedChanged);
            // 
            // rbMezclar_Reemplazar
            // 
            this.rbMezclar_Reemplazar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMezclar_Reemplazar.Location = new System.Drawing.Point(20, 50);
            this.rbMezclar_Reemplazar.Name = "rbMezclar_Reemplazar";
            this.rbMezclar_Reemplazar.Size = new System.Drawing.Size(385, 36);
            this.rbMezclar_Reemplazar.TabIndex = 6;
            this.rbMezclar_Reemplazar.Text = "Reempla&zar informaciones existentes con informaciones importadas.";
            this.rbMezclar_Reemplazar.UseVisualStyleBackColor = true;
            this.rbMezclar_Reemplazar.Visible = false;
            this.rbMezclar_Reemplazar.CheckedChanged += new System.EventHandler(this.rbMezclar_Reemplazar_CheckedChanged);
            // 
            // btnFicheroImportable
            // 
            this.btnFicheroImportable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFicheroImportable.Location = new System.Drawing.Point(375, 18);
            this.btnFicheroImportable.Name = "btnFicheroImportable";
            this.btnFicheroImportable.Size = new System.Drawing.Size(69, 23);
            this.btnFicheroImportable.TabIndex = 1;
            this.btnFicheroImportable.Text = ".&..";
            this.btnFicheroImportable.UseVisualStyleBackColor = true;
            this.btnFicheroImportable.Click += new System.EventHandler(this.btnFicheroImportable_Click);
            // 
            // txtPathFicheroImportable
            // 
            this.txtPathFicheroImportable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPathFicheroImportable.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.txtPathFicheroImportable.Location = new System.Drawing.Point(9, 19);
            this.txtPathFicheroImportable.MaxLength = 50;
            this.txtPathFicheroImportable.Name = "txtPathFicheroImportable";
            this.txtPathFicheroImportable.ReadOnly = true;
            this.txtPathFicheroImportable.Size = new System.Drawing.Size(360, 20);
            this.txtPathFicheroImportable.TabIndex = 1;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAceptar.Enabled = false;
            this.btnAceptar.Location = new System.Drawing.Point(307, 478);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(75, 23);
            this.btnAceptar.TabIndex = 7;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // ofdFicheroImportable
            // 
            this.ofdFicheroImportable.DefaultExt = "*.proteo";
            this.ofdFicheroImportable.Filter = "Archivos Proteo|*.proteo";
            // 
            // gbContenedorSecundario
            // 
            this.gbContenedorSecundario.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbContenedorSecundario.Controls.Add(this.gbContenedorSecundario_lblGradoAvance);
            this.gbContenedorSecundario.Controls.Add(this.gbContenedorSecundario_pbEstadoImportacion);
            this.gbContenedorSecundario.Location = new System.Drawing.Point(12, 426);
            this.gbContenedorSecundario.Name = "gbContenedorSecundario";
            this.gbContenedorSecundario.Size = new System.Drawing.Size(450, 46);
            this.gbContenedorSecundario.TabIndex = 11;
            this.gbContenedorSecundario.TabStop = false;
            this.gbContenedorSecundario.Text = "Importando...";
            // 
            // gbContenedorSecundario_lblGradoAvance
            // 
            this.gbContenedorSecundario_lblGradoAvance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gbContenedorSecundario_lblGradoAvance.Location = new System.Drawing.Point(376, 16);
            this.gbContenedorSecundario_lblGradoAvance.Name = "gbContenedorSecundario_lblGradoAvance";
            this.gbContenedorSecundario_lblGradoAvance.Size = new System.Drawing.Size(65, 24);
            this.gbContenedorSecundario_lblGradoAvance.TabIndex = 10;
            this.gbContenedorSecundario_lblGradoAvance.Text = "0%";
            this.gbContenedorSecundario_lblGradoAvance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbContenedorSecundario_pbEstadoImportacion
            // 
            this.gbContenedorSecundario_pbEstadoImportacion.Location = new System.Drawing.Point(6, 16);
            this.gbContenedorSecundario_pbEstadoImportacion.Name = "gbContenedorSecundario_pbEstadoImportacion";
            this.gbContenedorSecundario_pbEstadoImportacion.Size = new System.Drawing.Size(364, 23);
            this.gbContenedorSecundario_pbEstadoImportacion.TabIndex = 8;
            // 
            // lblDescripcion
            // 
            this.lblDescripcion.Location = new System.Drawing.Point(15, 9);
            this.lblDescripcion.Name = "lblDescripcion";
            this.lblDescripcion.Size = new System.Drawing.Size(447, 28);
            this.lblDescripcion.TabIndex = 12;
            this.lblDescripcion.Text = "Esta opción le permite importar un borrador de oferta externo y sustituir completamente el actual, o bien importarlo combinándolo con el actual.";
            // 
            // lblAvisoResultado
            // 
            this.lblAvisoResultado.Location = new System.Drawing.Point(15, 39);
            this.lblAvisoResultado.Name = "lblAvisoResultado";
            this.lblAvisoResultado.Size = new System.Drawing.Size(447, 20);
            this.lblAvisoResultado.TabIndex = 13;
            this.lblAvisoResultado.Text = "Una vez realizada la importación, podrá grabar el resultado o descartarlo.";
            // 
            // frmImportar
            // 
            this.AcceptButton = this.btnAceptar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new System.Drawing.Size(474, 513);
            this.Controls.Add(this.lblAvisoResultado);
            this.Controls.Add(this.lblDescripcion);
            this.Controls.Add(this.gbContenedorSecundario);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.gbContenedorPrincipal);
            this.Controls.Add(this.btnAceptar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImportar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Importar un borrador de oferta.";
            this.Load += new System.EventHandler(this.frmImportar_Load);
            this.gbContenedorPrincipal.ResumeLayout(false);
            this.gbContenedorPrincipal.PerformLayout();
            this.gbContenedorPrincipal_gbOperativaImportacion.ResumeLayout(false);
            this.gbContenedorPrincipal_gbOperativaImportacion.PerformLayout();
            this.gbContenedorPrincipal_gbOperativaImportacion_Reemplazar.ResumeLayout(false);
            this.gbContenedorPrincipal_gbOperativaImportacion_Merge.ResumeLayout(false);
            this.gbContenedorSecundario.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.GroupBox gbContenedorPrincipal;
        private System.Windows.Forms.Button btnFicheroImportable;
        private System.Windows.Forms.TextBox txtPathFicheroImportable;
        private System.Windows.Forms.Button btnAceptar;
        private System.Windows.Forms.OpenFileDialog ofdFicheroImportable;
        private System.Windows.Forms.GroupBox gbContenedorPrincipal_gbOperativaImportacion;
        private System.Windows.Forms.RadioButton rbMerge;
        private System.Windows.Forms.GroupBox gbContenedorPrincipal_gbOperativaImportacion_Reemplazar;
        private System.Windows.Forms.Label lblReemplazar;
        private System.Windows.Forms.RadioButton rbReemplazar;
        private System.Windows.Forms.GroupBox gbContenedorPrincipal_gbOperativaImportacion_Merge;
        private System.Windows.Forms.RadioButton rbMerge_PreservarYAñadir;
        private System.Windows.Forms.RadioButton rbMerge_PreservarYNoAñadir;
        private System.Windows.Forms.RadioButton rbMezclar_Reemplazar;
        private System.Windows.Forms.Label lblMerge;
        private System.Windows.Forms.GroupBox gbContenedorSecundario;
        private System.Windows.Forms.Label gbContenedorSecundario_lblGradoAvance;
        private System.Windows.Forms.ProgressBar gbContenedorSecundario_pbEstadoImportacion;
        private System.Windows.Forms.Label lblDescripcion;
        private System.Windows.Forms.Label lblAvisoResultado;
    }
}
