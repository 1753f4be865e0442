/*
 * Holds one value-list row and offers a row count, an insert, a read by process and a bulk delete
 * by code suffix. Each method builds its own SQL text and runs it on the inherited _gestorOracle.
 * The count and the read rethrow the original exception, while the insert and the delete replace
 * it with one carrying the SQL.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
	public class PROT_LISTA_VALOR : RegistroDeDatos 
	{
		public int CODIGO
		{
			get;
			set;
		}

		public string DESCRIPCION
		{
			get;
			set;
		}

		public string ID_PROCESO
		{
			get;
			set;
		}

        /// <summary>
        /// Constructor de la clase PROT_LISTA_VALOR.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_LISTA_VALOR(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_LISTA_VALOR.cs
        /// </summary>
        public PROT_LISTA_VALOR()
        {
        }
        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            return base.ToString(this);
        }
   
    /// <summary>
    /// Returns the highest CODIGO, so codes 2, 5 and 11 give 11; an empty table gives 0.
    /// </summary>
    public int dameIDUltimoRegistro()
        {
            int respuesta = 0;
            string sql = "SELECT NVL(MAX(CODIGO),0) FROM PROT_LISTA_VALOR";
            try
            {
                respuesta = Convert.ToInt32(_gestorOracle.ejecutarSELECT(sql).Rows[0][0]);
            }
            catch(Exception e)
            {
                throw e;
            }
            return respuesta;
            
        }

    /// <summary>
    /// Gives this when the statement returns a nonzero result and null when it returns 0.
    /// </summary>
    public PROT_LISTA_VALOR insertar()
        {
            PROT_LISTA_VALOR respuesta = this;
            string sql = generarINSERT(this);
            
            try
            {
                int filasAfectadas = _gestorOracle.ejecutarSentencia(sql);
                if (filasAfectadas == 0)
                {
                    respuesta = null;
                }
            }
            catch
            {
                throw new Exception(sql);
            }
            return respuesta;
        }

        public List<PROT_LISTA_VALOR> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_LISTA_VALOR> respuesta = null;

            // Unlike the other reads, this one writes its own SELECT * with a WHERE clause instead
            // of extending generarSELECT, so it filters on ID_PROCESO alone, with quotes doubled.
            string sql = string.Format("SELECT * FROM PROT_LISTA_VALOR WHERE ID_PROCESO='{0}'", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_LISTA_VALOR>(datos);
            }
            catch (Exception e)
            {
                // Rethrows the caught exception as is, so the message is the one raised by the
                // failing call, not the SQL.
                throw e;
            }
            return respuesta;
        }

        public int eliminarPorAMYYYY(string auxAM2digitos, string auxAño4digitos)
        {
            int respuesta = -1;

            // Both parts are null-guarded and quote-doubled before joining: 12 and 3456 give
            // CODIGO LIKE '%123456', and two nulls give LIKE '%', which matches every row with a
            // non-null CODIGO.
            string sql = generarDELETE(this) + string.Format("CODIGO LIKE '%{0}{1}'", (auxAM2digitos ?? string.Empty).Replace("'", "''"), (auxAño4digitos ?? string.Empty).Replace("'", "''"));

            try
            {
                respuesta = _gestorOracle.ejecutarSentencia(sql);
            }
            catch
            {
                throw new Exception(sql);
            }
            return respuesta;
        }
    }
}
