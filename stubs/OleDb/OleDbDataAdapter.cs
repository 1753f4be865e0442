// Stand-in replacing System.Data.OleDb.OleDbDataAdapter for the Excel provider: understands
// "select * from [Sheet$]" and copies that worksheet of the open OleDbConnection stand-in.
namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter
    {
        readonly string _consulta;
        readonly OleDbConnection _conexion;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _consulta = selectCommandText;
            _conexion = selectConnection;
        }

        /// <summary>
        /// Only the text between the first '[' and the last ']' is used. DbDataAdapter opens and
        /// recloses a closed connection; this stub throws instead.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            int inicio = _consulta.IndexOf('[');
            int fin = _consulta.LastIndexOf(']');
            string nombre = inicio >= 0 && fin > inicio ? _consulta.Substring(inicio + 1, fin - inicio - 1) : string.Empty;
            DataTable hoja;
            if (_conexion.State != ConnectionState.Open || !_conexion.Hojas.TryGetValue(nombre, out hoja))
            {
                throw new InvalidOperationException("'" + nombre + "' no es un nombre válido de hoja en el libro abierto.");
            }
            foreach (DataColumn columna in hoja.Columns)
            {
                dataTable.Columns.Add(columna.ColumnName, columna.DataType);
            }
            foreach (DataRow fila in hoja.Rows)
            {
                dataTable.Rows.Add(fila.ItemArray);
            }
            return hoja.Rows.Count;
        }
    }
}
