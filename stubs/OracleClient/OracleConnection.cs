// Stand-in replacing System.Data.OracleClient.OracleConnection: hands the connection string as given
// to an Npgsql connection (PostgreSQL on 127.0.0.1, schema in 001_.../sql/esquema.sql).
using Npgsql;

namespace System.Data.OracleClient
{
    public sealed class OracleConnection : IDisposable
    {
        internal readonly NpgsqlConnection Conexion;

        public OracleConnection(string connectionString)
        {
            Conexion = new NpgsqlConnection(connectionString);
        }

        public void Open() { Conexion.Open(); }

        public void Close() { Conexion.Close(); }

        public void Dispose() { Conexion.Dispose(); }
    }
}
