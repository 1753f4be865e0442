// Stand-in replacing System.Data.OracleClient.OracleDataAdapter: fills a DataTable from the SQL text
// unchanged through Npgsql.
using Npgsql;

namespace System.Data.OracleClient
{
    public sealed class OracleDataAdapter
    {
        readonly NpgsqlDataAdapter _adaptador;

        public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
        {
            _adaptador = new NpgsqlDataAdapter(selectCommandText, selectConnection.Conexion);
        }

        public int Fill(DataTable dataTable) { return _adaptador.Fill(dataTable); }
    }
}
