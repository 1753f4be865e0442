/*
 * Borderless, slightly transparent loading window. A WinForms timer fills its progress bar one
 * step every 30 ms up to 100, then the form waits a few ticks and hides itself. Callers show it as
 * an owned window or as an MDI child, and can size it and center it on the screen that holds the
 * MDI form.
 */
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
        /// <summary>
        /// Counts the ticks spent at the full value and goes back to zero when the form hides.
        /// </summary>
        private int tiempoDeEspera;
        private IContainer components;
        private Label lblCargando;
        private ProgressBar pbCarga;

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

        /// <summary>
        /// Acts only when the caller reports the form as hidden. Here the bar restarts from 0,
        /// whereas CargarVentanaInicio keeps the current value.
        /// </summary>
        internal void CargarVentana(bool visible, Form MDI)
        {
            if (!visible)
            {
                base.MdiParent = MDI;
                this.pbCarga.Value = 0;
                base.Show();
                this.ActualizarBarraProgreso();
            }
        }

        internal void ActualizarBarraProgreso()
        {
            timer.Enabled = true;
            timer.Start();
            timer.Interval = 30;
            this.pbCarga.Maximum = 100;
            // Removing the handler before adding it keeps a single subscription, so repeated calls
            // do not advance the bar several steps per tick.
            timer.Tick -= new EventHandler(this.timer_Tick);
            timer.Tick += new EventHandler(this.timer_Tick);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            this.pbCarga.Visible = true;
            if (this.pbCarga.Value < 100)
            {
                this.pbCarga.Value++;
            }
            else
            {
                // The post-increment compares the old count, so the checks see 0 through 6. The
                // form hides on the seventh tick at 100, about 210 ms later.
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
                // For bounds starting at 1920 that are 1920 wide and a form 491 wide, x = 1920 +
                // 960 - 245 = 2635.
                int x = screen.Bounds.Left + (((screen.Bounds.Right - screen.Bounds.Left) / 2) - (base.Width / 2));
                int y = screen.Bounds.Top + (((screen.Bounds.Bottom - screen.Bounds.Top) / 2) - (base.Height / 2));
                base.StartPosition = FormStartPosition.Manual;
                base.Location = new Point(x, y);
            }
            else
            {
                base.StartPosition = FormStartPosition.CenterScreen;
            }
            this.lblCargando.Left = (base.ClientSize.Width - this.lblCargando.Width) / 2;
            // Uses integer division: with client height 172 and label height 25, (147 / 9) * 4 =
            // 64.
            this.lblCargando.Top = ((base.ClientSize.Height - this.lblCargando.Height) / 9) * 4;
            this.pbCarga.Left = (base.ClientSize.Width - this.pbCarga.Width) / 2;
            this.pbCarga.Top = (base.ClientSize.Height - this.pbCarga.Height) / 2;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                // The timer comes from a field initializer rather than from components, so it is
                // disposed here.
                timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCargando = new Label();
            this.pbCarga = new ProgressBar();
            base.SuspendLayout();
            this.lblCargando.AutoSize = true;
            this.lblCargando.Font = new Font("Microsoft Sans Serif", 15f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCargando.ForeColor = SystemColors.HotTrack;
            this.lblCargando.Location = new Point(49, 25);
            this.lblCargando.Name = "lblCargando";
            this.lblCargando.Size = new Size(242, 25);
            this.lblCargando.TabIndex = 1;
            this.lblCargando.Text = "Cargando información...";
            this.pbCarga.Anchor = AnchorStyles.Right | AnchorStyles.Left;
            this.pbCarga.Location = new Point(197, 61);
            this.pbCarga.Name = "pbCarga";
            this.pbCarga.Size = new Size(149, 39);
            this.pbCarga.Style = ProgressBarStyle.Continuous;
            this.pbCarga.TabIndex = 2;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            base.ClientSize = new Size(491, 172);
            base.ControlBox = false;
            base.Controls.Add(this.pbCarga);
            base.Controls.Add(this.lblCargando);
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
