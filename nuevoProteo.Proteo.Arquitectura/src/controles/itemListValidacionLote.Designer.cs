namespace nuevoProteo.Proteo.Arquitectura.controles
{
    partial class itemListValidacionLote
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        private void InitializeComponent()
        {
            this.gbContenido = new System.Windows.Forms.GroupBox();
            this.gbContenedorDetalle_Contenido = new System.Windows.Forms.TableLayoutPanel();
            this.gbContenido_Nombre = new System.Windows.Forms.Label();
            this.gbContenido_Codigo = new System.Windows.Forms.Label();
            this.gbContenido.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbContenido
            // 
            this.gbContenido.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbContenido.BackColor = System.Drawing.SystemColors.Control;
            this.gbContenido.Controls.Add(this.gbContenedorDetalle_Contenido);
            this.gbContenido.Controls.Add(this.gbContenido_Nombre);
            this.gbContenido.Controls.Add(this.gbContenido_Codigo);
            this.gbContenido.Location = new System.Drawing.Point(3, 3);
            this.gbContenido.Name = "gbContenido";
            this.gbContenido.Size = new System.Drawing.Size(769, 308);
            this.gbContenido.TabIndex = 0;
            this.gbContenido.TabStop = false;
            this.gbContenido.Text = "Lote/Sublote/Categoría";
            // 
            // gbContenedorDetalle_Contenido
            // 
            this.gbContenedorDetalle_Contenido.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbContenedorDetalle_Contenido.AutoScroll = true;
            this.gbContenedorDetalle_Contenido.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbContenedorDetalle_Contenido.ColumnCount = 1;
            this.gbContenedorDetalle_Contenido.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.gbContenedorDetalle_Contenido.Location = new System.Drawing.Point(6, 43);
            this.gbContenedorDetalle_Contenido.Name = "gbContenedorDetalle_Contenido";
            this.gbContenedorDetalle_Contenido.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.gbContenedorDetalle_Contenido.RowCount = 1;
            this.gbContenedorDetalle_Contenido.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.gbContenedorDetalle_Contenido.Size = new System.Drawing.Size(715, 259);
            this.gbContenedorDetalle_Contenido.TabIndex = 4;
            // 
            // gbContenido_Nombre
            // 
            this.gbContenido_Nombre.AutoSize = true;
            this.gbContenido_Nombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbContenido_Nombre.Location = new System.Drawing.Point(88, 25);
            this.gbContenido_Nombre.Name = "gbContenido_Nombre";
            this.gbContenido_Nombre.Size = new System.Drawing.Size(49, 13);
            this.gbContenido_Nombre.TabIndex = 1;
            this.gbContenido_Nombre.Text = "XXXXXX";
            // 
            // gbContenido_Codigo
            // 
            this.gbContenido_Codigo.AutoSize = true;
            this.gbContenido_Codigo.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.gbContenido_Codigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbContenido_Codigo.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.gbContenido_Codigo.Location = new System.Drawing.Point(7, 20);
            this.gbContenido_Codigo.Name = "gbContenido_Codigo";
            this.gbContenido_Codigo.Size = new System.Drawing.Size(75, 20);
            this.gbContenido_Codigo.TabIndex = 0;
            this.gbContenido_Codigo.Text = "XXXXXX";
            // 
            // itemListValidacionLote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.gbContenido);
            this.Name = "itemListValidacionLote";
            this.Size = new System.Drawing.Size(775, 315);
            this.Load += new System.EventHandler(this.itemListValidacion_Load);
            this.gbContenido.ResumeLayout(false);
            this.gbContenido.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbContenido;
        private System.Windows.Forms.Label gbContenido_Codigo;
        private System.Windows.Forms.Label gbContenido_Nombre;
        private System.Windows.Forms.TableLayoutPanel gbContenedorDetalle_Contenido;
    }
}
