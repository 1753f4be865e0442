/*
 * Small fixed dialog that shows a message, "Realizando operación..." unless the caller gives
 * another. The message blinks once per second while the dialog is open: the timer starts on Load
 * and toggles the label's visibility on each tick.
 */
namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class frmWorkInProcess : Form
    {
        private IContainer components;
        private GroupBox gbContenedorPrincipal;
        private Label lblMensaje;
        /// <summary>
        /// Created inside components, so disposing components also disposes the timer.
        /// </summary>
        private Timer tTimer;
        private string _MENSAJE = "Realizando operación...";

        public frmWorkInProcess()
        {
            InitializeComponent();
            this.lblMensaje.Text = this._MENSAJE;
        }

        public frmWorkInProcess(string mensaje)
        {
            InitializeComponent();
            this._MENSAJE = mensaje;
            this.lblMensaje.Text = this._MENSAJE;
        }

        private void frmWorkInProcess_Load(object sender, EventArgs e)
        {
            this.tTimer.Enabled = true;
        }

        private void tTimer_Tick(object sender, EventArgs e)
        {
            this.lblMensaje.Visible = !this.lblMensaje.Visible;
            // Repaints immediately instead of waiting for a later paint message.
            this.Refresh();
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
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmWorkInProcess));
            this.gbContenedorPrincipal = new GroupBox();
            this.lblMensaje = new Label();
            this.tTimer = new Timer(this.components);
            this.gbContenedorPrincipal.SuspendLayout();
            base.SuspendLayout();
            this.gbContenedorPrincipal.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right | AnchorStyles.Top;
            this.gbContenedorPrincipal.Controls.Add(this.lblMensaje);
            this.gbContenedorPrincipal.Location = new System.Drawing.Point(12, 12);
            this.gbContenedorPrincipal.Name = "gbContenedorPrincipal";
            this.gbContenedorPrincipal.Size = new System.Drawing.Size(335, 46);
            this.gbContenedorPrincipal.TabIndex = 0;
            this.gbContenedorPrincipal.TabStop = false;
            this.lblMensaje.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right | AnchorStyles.Top;
            this.lblMensaje.Location = new System.Drawing.Point(6, 16);
            this.lblMensaje.Name = "lblMensaje";
            this.lblMensaje.Size = new System.Drawing.Size(323, 18);
            this.lblMensaje.TabIndex = 1;
            this.lblMensaje.TextAlign = ContentAlignment.MiddleCenter;
            this.tTimer.Interval = 1000;
            this.tTimer.Tick += new EventHandler(this.tTimer_Tick);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(359, 70);
            base.Controls.Add(this.gbContenedorPrincipal);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmWorkInProcess";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Procesando...";
            base.Load += new EventHandler(this.frmWorkInProcess_Load);
            this.gbContenedorPrincipal.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
