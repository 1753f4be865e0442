/*
 * Shows the application's about dialog. The constructor first builds the controls through
 * InitializeComponent and then replaces the placeholder texts with the values in
 * AppManager.configuracion: nombreAplicacion, versionAplicacion, ministerioAplicacion,
 * departamentoAplicacion and descriptivoAplicacion. The only action is closing the form.
 */
using nuevoProteo.Proteo.Arquitectura.clases;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    class frmAbout : Form
    {
        #region Variables
        private IContainer components;
        private Button okButton;
        private GroupBox gbContenedor;
        private PictureBox logoPictureBox;
        private Label lblNombreAplicacion;
        private Label lblFinalidad;
        private Label lblPropietario;
        private Label lblResponsable;
        private Label lblVersion;
        private TextBox txtFinalidad;
        private TextBox txtVersion;
        private TextBox txtPropietario;
        private TextBox txtResponsable;

        public frmAbout()
        {
            // InitializeComponent must run first, because the labels and text boxes are null until
            // it creates them and the assignments below would throw.
            InitializeComponent();
            //  Initialize all of the text displayed on the About Box.
            this.Text = AppManager.descriptivoAplicacion() + "Acerca de...";
            // This overwrites the "NombreApp" placeholder. The label is AutoSize with a 36-point
            // font, so a long name widens it to the right.
            this.lblNombreAplicacion.Text = AppManager.configuracion.nombreAplicacion;
            this.txtVersion.Text = AppManager.configuracion.versionAplicacion;
            this.txtPropietario.Text = AppManager.configuracion.ministerioAplicacion;
            this.txtResponsable.Text = AppManager.configuracion.departamentoAplicacion;
            this.txtFinalidad.Text = AppManager.configuracion.descriptivoAplicacion;
        }
        #endregion

        #region Métodos privados
        //  Cierra la ventana
        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
        }
        #endregion

        #region Disposes and Override(s)
        /// <summary>
        /// The null check guards against a form that never received a component container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Pressing Enter closes the dialog, because okButton is the AcceptButton and also carries
        /// DialogResult.Cancel. txtFinalidad is the only read-only, multiline, scrollable box, so a
        /// long description wraps and scrolls inside it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmAbout));
            this.okButton = new Button();
            this.gbContenedor = new GroupBox();
            this.txtVersion = new TextBox();
            this.txtPropietario = new TextBox();
            this.txtResponsable = new TextBox();
            this.txtFinalidad = new TextBox();
            this.lblFinalidad = new Label();
            this.lblPropietario = new Label();
            this.lblResponsable = new Label();
            this.lblVersion = new Label();
            this.lblNombreAplicacion = new Label();
            this.logoPictureBox = new PictureBox();
            this.gbContenedor.SuspendLayout();
            ((ISupportInitialize) this.logoPictureBox).BeginInit();
            base.SuspendLayout();
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.Cancel;
            this.okButton.Location = new Point(607, 239);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 22);
            this.okButton.TabIndex = 24;
            this.okButton.Text = "&Aceptar";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.gbContenedor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbContenedor.Controls.Add(this.txtVersion);
            this.gbContenedor.Controls.Add(this.txtPropietario);
            this.gbContenedor.Controls.Add(this.txtResponsable);
            this.gbContenedor.Controls.Add(this.txtFinalidad);
            this.gbContenedor.Controls.Add(this.lblFinalidad);
            this.gbContenedor.Controls.Add(this.lblPropietario);
            this.gbContenedor.Controls.Add(this.lblResponsable);
            this.gbContenedor.Controls.Add(this.lblVersion);
            this.gbContenedor.Controls.Add(this.lblNombreAplicacion);
            this.gbContenedor.Controls.Add(this.logoPictureBox);
            this.gbContenedor.Location = new Point(9, 4);
            this.gbContenedor.Name = "gbContenedor";
            this.gbContenedor.Size = new Size(673, 229);
            this.gbContenedor.TabIndex = 25;
            this.gbContenedor.TabStop = false;
            this.txtVersion.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.txtVersion.BackColor = SystemColors.Control;
            this.txtVersion.BorderStyle = BorderStyle.None;
            this.txtVersion.Location = new Point(308, 87);
            this.txtVersion.MaxLength = 40;
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new Size(354, 13);
            this.txtVersion.TabIndex = 35;
            this.txtPropietario.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.txtPropietario.BackColor = SystemColors.Control;
            this.txtPropietario.BorderStyle = BorderStyle.None;
            this.txtPropietario.Location = new Point(308, 113);
            this.txtPropietario.MaxLength = 40;
            this.txtPropietario.Name = "txtPropietario";
            this.txtPropietario.Size = new Size(354, 13);
            this.txtPropietario.TabIndex = 34;
            this.txtResponsable.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.txtResponsable.BackColor = SystemColors.Control;
            this.txtResponsable.BorderStyle = BorderStyle.None;
            this.txtResponsable.Location = new Point(308, 140);
            this.txtResponsable.MaxLength = 40;
            this.txtResponsable.Name = "txtResponsable";
            this.txtResponsable.Size = new Size(354, 13);
            this.txtResponsable.TabIndex = 33;
            this.txtFinalidad.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Top;
            this.txtFinalidad.BackColor = SystemColors.Control;
            this.txtFinalidad.Location = new Point(308, 172);
            this.txtFinalidad.MaxLength = 80;
            this.txtFinalidad.Multiline = true;
            this.txtFinalidad.Name = "txtFinalidad";
            this.txtFinalidad.ReadOnly = true;
            this.txtFinalidad.ScrollBars = ScrollBars.Vertical;
            this.txtFinalidad.Size = new Size(354, 48);
            this.txtFinalidad.TabIndex = 32;
            this.lblFinalidad.Location = new Point(217, 170);
            this.lblFinalidad.Name = "lblFinalidad";
            this.lblFinalidad.Size = new Size(85, 22);
            this.lblFinalidad.TabIndex = 31;
            this.lblFinalidad.Text = "Finalidad:";
            this.lblFinalidad.TextAlign = ContentAlignment.MiddleRight;
            this.lblPropietario.Location = new Point(217, 113);
            this.lblPropietario.Name = "lblPropietario";
            this.lblPropietario.Size = new Size(85, 22);
            this.lblPropietario.TabIndex = 30;
            this.lblPropietario.Text = "Propietario:";
            this.lblPropietario.TextAlign = ContentAlignment.MiddleRight;
            this.lblResponsable.Location = new Point(217, 140);
            this.lblResponsable.Name = "lblResponsable";
            this.lblResponsable.Size = new Size(85, 22);
            this.lblResponsable.TabIndex = 29;
            this.lblResponsable.Text = "Responsable:";
            this.lblResponsable.TextAlign = ContentAlignment.MiddleRight;
            this.lblVersion.Location = new Point(217, 84);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(85, 22);
            this.lblVersion.TabIndex = 28;
            this.lblVersion.Text = "Versión:";
            this.lblVersion.TextAlign = ContentAlignment.MiddleRight;
            this.lblNombreAplicacion.AutoSize = true;
            this.lblNombreAplicacion.BackColor = Color.Transparent;
            this.lblNombreAplicacion.Font = new Font("Arial Black", 36f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblNombreAplicacion.Location = new Point(208, 16);
            this.lblNombreAplicacion.Name = "lblNombreAplicacion";
            this.lblNombreAplicacion.Size = new Size(337, 68);
            this.lblNombreAplicacion.TabIndex = 27;
            this.lblNombreAplicacion.Text = "NombreApp";
            this.lblNombreAplicacion.TextAlign = ContentAlignment.MiddleCenter;
            this.logoPictureBox.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Top;
            this.logoPictureBox.Image = (Image) manager.GetObject("logoPictureBox.Image");
            this.logoPictureBox.Location = new Point(16, 19);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new Size(186, 202);
            this.logoPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.logoPictureBox.TabIndex = 26;
            this.logoPictureBox.TabStop = false;
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(694, 269);
            base.Controls.Add(this.gbContenedor);
            base.Controls.Add(this.okButton);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmAbout";
            base.Padding = new Padding(9);
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.Load += new EventHandler(this.frmAbout_Load);
            this.gbContenedor.ResumeLayout(false);
            this.gbContenedor.PerformLayout();
            ((ISupportInitialize) this.logoPictureBox).EndInit();
            base.ResumeLayout(false);
        }
        #endregion
    }
}
