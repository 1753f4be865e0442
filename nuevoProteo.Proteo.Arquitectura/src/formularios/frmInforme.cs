/*
 * Shows any enumerable in a read-only grid and can export it to an Excel workbook through
 * ClosedXML. guardarExcel builds a DataTable from the public properties of the items and saves it
 * as a single sheet.
 */
namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using ClosedXML.Excel;
    using nuevoProteo.Proteo.Arquitectura.clases;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Informe: muestra los datos del informe y los guarda en un libro Excel
    /// </summary>
    public class frmInforme : Form
    {
        private DataGridView dgvDatos;
        private Button btnGuardarExcel;
        private IEnumerable _datos;

        public frmInforme(string titulo, IEnumerable datos)
        {
            this._datos = datos;
            this.InitializeComponent();
            this.Text = titulo;
            this.dgvDatos.DataSource = datos;
        }

        /// <summary>
        /// Guarda los datos del informe en una hoja del libro indicado
        /// </summary>
        public static void guardarExcel(IEnumerable datos, string rutaLibro)
        {
            DataTable tabla = new DataTable("Informe");
            List<object> filas = datos.Cast<object>().ToList();
            // Columns come from the runtime type of the first item. An empty sequence gives a
            // table with no columns, and an item of another type makes GetValue throw.
            PropertyInfo[] columnas = filas.Count > 0 ? filas[0].GetType().GetProperties() : new PropertyInfo[0];
            foreach (PropertyInfo columna in columnas)
                tabla.Columns.Add(columna.Name);
            // Values are added in the same order as the columns.
            filas.ForEach(fila => tabla.Rows.Add(columnas.Select(c => c.GetValue(fila)).ToArray()));
            using (XLWorkbook libro = new XLWorkbook())
            {
                // The sheet is created from the table named "Informe".
                libro.Worksheets.Add(tabla);
                libro.SaveAs(rutaLibro);
            }
        }

        private void btnGuardarExcel_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialogo = new SaveFileDialog { Filter = "Libro Excel (*.xlsx)|*.xlsx", FileName = "informe.xlsx" })
            {
                // If the save dialog is cancelled, nothing is written and no message is shown.
                if (dialogo.ShowDialog(this) != DialogResult.OK) return;
                guardarExcel(this._datos, dialogo.FileName);
                MessageBox.Show("Informe guardado en " + dialogo.FileName, AppManager.descriptivoAplicacion() + "Aviso de aplicación.");
            }
        }

        private void InitializeComponent()
        {
            this.dgvDatos = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            this.btnGuardarExcel = new Button { Text = "Guardar en Excel...", Dock = DockStyle.Bottom };
            this.btnGuardarExcel.Click += new EventHandler(this.btnGuardarExcel_Click);
            this.Controls.Add(this.dgvDatos);
            this.Controls.Add(this.btnGuardarExcel);
            this.ClientSize = new System.Drawing.Size(800, 500);
        }
    }
}
