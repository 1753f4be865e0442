// Stand-in replacing System.Data.OracleClient.OracleCommand: runs the SQL text unchanged through Npgsql.
using Npgsql;

namespace System.Data.OracleClient
{
    public sealed class OracleCommand
    {
        readonly NpgsqlCommand _comando;

        public OracleCommand(string commandText, OracleConnection connection)
        {
            // Unlike OracleCommand, the text runs on PostgreSQL, not on Oracle.
            _comando = new NpgsqlCommand(commandText, connection.Conexion);
        }

        public int ExecuteNonQuery() { return _comando.ExecuteNonQuery(); }

        public object ExecuteScalar() { return _comando.ExecuteScalar(); }
    }
}
