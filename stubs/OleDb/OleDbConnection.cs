// Stand-in replacing System.Data.OleDb.OleDbConnection (Jet/ACE Excel provider): reads the workbook
// named by the connection string's "Data Source" with ExcelDataReader; each worksheet becomes a
// table "Name$" whose first row gives the column names (as the provider with HDR=YES).
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        readonly string _rutaLibro;
        internal readonly Dictionary<string, DataTable> Hojas = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);

        public OleDbConnection(string connectionString)
        {
            _rutaLibro = Convert.ToString(new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"]);
        }

        public ConnectionState State { get; private set; } = ConnectionState.Closed;

        public void Open()
        {
            Hojas.Clear();
            using (FileStream fs = File.Open(_rutaLibro, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (IExcelDataReader lector = ExcelReaderFactory.CreateReader(fs))
            {
                do
                {
                    DataTable hoja = new DataTable(lector.Name + "$");
                    bool cabecera = true;
                    while (lector.Read())
                    {
                        if (cabecera)
                        {
                            for (int i = 0; i < lector.FieldCount; i++)
                            {
                                string nombre = Convert.ToString(lector.GetValue(i));
                                hoja.Columns.Add(string.IsNullOrEmpty(nombre) || hoja.Columns.Contains(nombre) ? "F" + (i + 1) : nombre, typeof(object));
                            }
                            cabecera = false;
                            continue;
                        }
                        object[] valores = new object[hoja.Columns.Count];
                        for (int i = 0; i < valores.Length; i++)
                        {
                            valores[i] = lector.GetValue(i) ?? DBNull.Value;
                        }
                        hoja.Rows.Add(valores);
                    }
                    Hojas[hoja.TableName] = hoja;
                } while (lector.NextResult());
            }
            State = ConnectionState.Open;
        }

        /// <summary>
        /// This stub ignores schema and restrictions and answers even on a closed connection,
        /// returning an empty table. OleDbConnection throws on a closed connection, and its Tables
        /// schema also has columns such as TABLE_CATALOG and TABLE_SCHEMA.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable tablas = new DataTable("Tables");
            tablas.Columns.Add("TABLE_NAME", typeof(string));
            tablas.Columns.Add("TABLE_TYPE", typeof(string));
            foreach (string nombre in Hojas.Keys)
            {
                tablas.Rows.Add(nombre, "TABLE");
            }
            return tablas;
        }

        public void Close()
        {
            Hojas.Clear();
            State = ConnectionState.Closed;
        }

        public void Dispose() { Close(); }
    }
}
