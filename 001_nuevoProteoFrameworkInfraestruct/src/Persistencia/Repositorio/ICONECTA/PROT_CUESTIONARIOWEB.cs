/*
 * Holds one web questionnaire row and offers an insert, a delete by code, a row count, reads by a
 * code suffix or by process, and a bulk delete by code suffix. Every method builds SQL text and
 * sends it through the inherited _gestorOracle. Apart from the count, each turns any failure into
 * an Exception carrying that SQL. The suffix methods join two string parts and match values ending
 * in them.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
	public class PROT_CUESTIONARIOWEB : RegistroDeDatos 
	{
		public int CODIGO
		{
			get;
			set;
		}

		public string CODIGO_INTERNO
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so an instance can carry no questionnaire code instead of 0.
		/// </summary>
		public int? CUES_CODIGO
		{
			get;
			set;
		}

        /// <summary>
        /// Constructor de la clase PROT_CUESTIONARIOWEB.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_CUESTIONARIOWEB(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_CUESTIONARIOWEB.cs
        /// </summary>
        public PROT_CUESTIONARIOWEB()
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
    /// Returns this when the INSERT gives a nonzero result and null when it gives 0.
    /// </summary>
    public PROT_CUESTIONARIOWEB insertar()
        {
            PROT_CUESTIONARIOWEB respuesta = this;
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

        public PROT_CUESTIONARIOWEB eliminar()
        {
            PROT_CUESTIONARIOWEB respuesta = this;

            // The int CODIGO is written inside quotes, so 42 gives CODIGO='42'; the text is added
            // straight after generarDELETE's output with no AND.
            string sql = generarDELETE(this) + string.Format("CODIGO='{0}'", this.CODIGO);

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
    /// Highest CODIGO, so codes 3, 7 and 9 give 9; an empty table gives 0 through NVL.
    /// </summary>
    public int dameIDUltimoRegistro()
        {
            int respuesta = 0;
            string sql = "SELECT NVL(MAX(CODIGO),0) FROM PROT_CUESTIONARIOWEB";
            try
            {
                respuesta = Convert.ToInt32(_gestorOracle.ejecutarSELECT(sql).Rows[0][0]);
            }
            catch(Exception e)
            {
                // Rethrows the caught exception itself instead of wrapping it, so the caller sees
                // the original type and message.
                throw e;
            }
            return respuesta;
            
        }

        public List<PROT_CUESTIONARIOWEB> obtenerPorAMYYYY(string auxAM2digitos, string auxAño4digitos)
        {
            List<PROT_CUESTIONARIOWEB> respuesta = null;

            // Concatenation treats a null part as empty, so parts 12 and 3456 give LIKE '%123456',
            // which matches any CUES_CODIGO ending in those six characters; two nulls give LIKE
            // '%'.
            string sql = generarSELECT(this) + string.Format("AND CUES_CODIGO like '%{0}'", (auxAM2digitos+auxAño4digitos).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_CUESTIONARIOWEB>(datos);
            }
            catch
            {
                throw new Exception(sql);
            }
            return respuesta;
        }

        public List<PROT_CUESTIONARIOWEB> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_CUESTIONARIOWEB> respuesta = null;

            // Keeps rows whose CUES_CODIGO equals the CODIGO of a PROT_CUESTIONARIO row carrying
            // the process's ID_PROCESO, so the process link goes through the questionnaire table.
            string sql = generarSELECT(this) + string.Format("AND CUES_CODIGO IN (SELECT CODIGO FROM PROT_CUESTIONARIO WHERE ID_PROCESO='{0}')", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_CUESTIONARIOWEB>(datos);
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

            // Like obtenerPorAMYYYY, this filter tests CUES_CODIGO; each part is
            // null-guarded and quote-doubled on its own, so 12 and 3456 give CUES_CODIGO LIKE
            // '%123456'. Returns ejecutarSentencia's result, which overwrites the initial -1.
            string sql = generarDELETE(this) + string.Format("CUES_CODIGO LIKE '%{0}{1}'", (auxAM2digitos ?? string.Empty).Replace("'", "''"), (auxAño4digitos ?? string.Empty).Replace("'", "''"));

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
