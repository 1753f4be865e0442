/*
 * Read-only dialog that lists the import detail lines and returns OK or Cancel through its
 * buttons' DialogResult values.
 */
namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Detalle de la importación: Aceptar la consolida; Cancelar hace que se deshaga (rollback)
    /// </summary>
    public class frmImportarResultados : Form
    {
        private TextBox txtDetalle;
        private Button btnAceptar;
        private Button btnCancelar;

        public frmImportarResultados(List<string> detalleDeOperaciones)
        {
            this.InitializeComponent();
            // A null list shows an empty box.
            this.txtDetalle.Lines = (detalleDeOperaciones ?? new List<string>()).ToArray();
        }

        private void InitializeComponent()
        {
            this.txtDetalle = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
            this.btnAceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            this.btnCancelar = new Button { Text = "Cancelar la importación", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            this.Controls.Add(this.txtDetalle);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.AcceptButton = this.btnAceptar;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Resultado de la importación";
        }
    }
}
