/*
 * Holds one value row and offers an insert, a row count, a read by process and a bulk delete by
 * code suffix. Each method builds SQL text and runs it on the inherited _gestorOracle. The insert,
 * the read and the delete wrap failures in an Exception carrying the SQL, while the count rethrows
 * the original.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
	public class PROT_VALOR : RegistroDeDatos 
	{
		public int CODIGO
		{
			get;
			set;
		}

		public string VALOR
		{
			get;
			set;
		}

		public int INDICADOR_ORIGINAL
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
        /// Constructor de la clase PROT_VALOR.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_VALOR(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_VALOR.cs
        /// </summary>
        public PROT_VALOR()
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
        /// Returns this on a nonzero statement result and null when the statement gives 0.
        /// </summary>
        public PROT_VALOR insertar()
        {
            PROT_VALOR respuesta = this;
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

        /// <summary>
        /// MAX(CODIGO) always returns one row, so Rows[0][0] exists even for an empty table, where
        /// NVL gives 0; codes 1, 2 and 7 give 7.
        /// </summary>
        public int dameIDUltimoRegistro()
        {
            int respuesta = 0;
            string sql = "SELECT NVL(MAX(CODIGO),0) FROM PROT_VALOR";
            try
            {
                respuesta = Convert.ToInt32(_gestorOracle.ejecutarSELECT(sql).Rows[0][0]);
            }
            catch (Exception e)
            {
                throw e;
            }
            return respuesta;

        }
        public List<PROT_VALOR> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_VALOR> respuesta = null;

            // The condition begins with AND, so it relies on generarSELECT ending in a condition;
            // a null ID_PROCESO becomes ID_PROCESO='' and quotes are doubled.
            string sql = generarSELECT(this) + string.Format("AND ID_PROCESO='{0}'", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_VALOR>(datos);
            }
            catch
            {
                throw new Exception(sql);
            }
            return respuesta;
        }

        public int eliminarPorAMYYYY(string auxAM2digitos, string auxAño4digitos)
        {
            int respuesta = -1;

            // Each part is guarded against null and has its quotes doubled, so 12 and 3456 make
            // CODIGO LIKE '%123456', deleting rows whose code ends in those characters.
            string sql = generarDELETE(this) + string.Format("CODIGO LIKE '%{0}{1}'", (auxAM2digitos ?? string.Empty).Replace("'", "''"), (auxAño4digitos ?? string.Empty).Replace("'", "''"));

            try
            {
                // Returns the statement's result unchanged; -1 is only the value before the call.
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
