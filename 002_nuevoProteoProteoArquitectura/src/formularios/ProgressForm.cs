namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    public class ProgressForm : Form
    {
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private int tiempoDeEspera;
        private IContainer components;
        private Label label1;
        private ProgressBar progressBar2;

        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);
        internal ProgressForm()
        {
            this.InitializeComponent();
        }

        internal void CargarVentanaInicio(Form MDI)
        {
            base.Show(MDI);
            this.ActualizarBarraProgreso();
        }

        internal void CargarVentana(bool visible, Form MDI)
        {
            if (!visible)
            {
                base.MdiParent = MDI;
                this.progressBar2.Value = 0;
                base.Show();
                this.ActualizarBarraProgreso();
            }
        }

        internal void ActualizarBarraProgreso()
        {
            timer.Enabled = true;
            timer.Start();
            timer.Interval = 30;
            this.progressBar2.Maximum = 100;
            timer.Tick -= new EventHandler(this.timer1_Tick);
            timer.Tick += new EventHandler(this.timer1_Tick);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.progressBar2.Visible = true;
            if (this.progressBar2.Value < 100)
            {
                this.progressBar2.Value++;
            }
            else
            {
                if (this.tiempoDeEspera++ > 5)
                {
                    timer.Stop();
                    this.tiempoDeEspera = 0;
                    base.Hide();
                }
            }
        }

        internal void ConfiguracionControles(Size size, Form mdi)
        {
            Screen screen = Screen.FromControl(mdi);
            base.Size = size;
            base.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right | AnchorStyles.Top;
            if (!screen.Primary)
            {
                int x = screen.Bounds.Left + (((screen.Bounds.Right - screen.Bounds.Left) / 2) - (base.Width / 2));
                int y = screen.Bounds.Top + (((screen.Bounds.Bottom - screen.Bounds.Top) / 2) - (base.Height / 2));
                base.StartPosition = FormStartPosition.Manual;
                base.Location = new Point(x, y);
            }
            else
            {
                base.StartPosition = FormStartPosition.CenterScreen;
            }
            this.label1.Left = (base.ClientSize.Width - this.label1.Width) / 2;
            this.label1.Top = ((base.ClientSize.Height - this.label1.Height) / 9) * 4;
            this.progressBar2.Left = (base.ClientSize.Width - this.progressBar2.Width) / 2;
            this.progressBar2.Top = (base.ClientSize.Height - this.progressBar2.Height) / 2;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.progressBar2 = new ProgressBar();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 15f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.ForeColor = SystemColors.HotTrack;
            this.label1.Location = new Point(49, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(242, 25);
            this.label1.TabIndex = 1;
            this.label1.Text = "Cargando información...";
            this.progressBar2.Anchor = AnchorStyles.Right | AnchorStyles.Left;
            this.progressBar2.Location = new Point(197, 61);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new Size(149, 39);
            this.progressBar2.Style = ProgressBarStyle.Continuous;
            this.progressBar2.TabIndex = 2;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            base.ClientSize = new Size(491, 172);
            base.ControlBox = false;
            base.Controls.Add(this.progressBar2);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "ProgressForm";
            base.Opacity = 0.9;
            base.ShowIcon = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
