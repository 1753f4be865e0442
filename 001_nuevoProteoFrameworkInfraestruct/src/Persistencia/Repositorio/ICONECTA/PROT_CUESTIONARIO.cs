/*
 * Holds one questionnaire row and offers an insert, a row count, a read by process and a delete by
 * exact code. Each method builds SQL text and runs it on the inherited _gestorOracle. The count
 * rethrows the original exception, while the others throw one whose message is the SQL.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
	public class PROT_CUESTIONARIO : RegistroDeDatos 
	{
		public int CODIGO
		{
			get;
			set;
		}

		public string DESCRIPCION_CORTA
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
        /// Constructor de la clase PROT_CUESTIONARIO.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_CUESTIONARIO(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_CUESTIONARIO.cs
        /// </summary>
        public PROT_CUESTIONARIO()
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
    /// Gives this on a nonzero statement result and null when it gives 0.
    /// </summary>
    public PROT_CUESTIONARIO insertar()
        {
            PROT_CUESTIONARIO respuesta = this;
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
    /// Highest CODIGO; an empty table gives 0, since MAX returns one row and NVL turns its null into 0.
    /// </summary>
    public int dameIDUltimoRegistro()
        {
            int respuesta = 0;
            string sql = "SELECT NVL(MAX(CODIGO),0) FROM PROT_CUESTIONARIO";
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
        public List<PROT_CUESTIONARIO> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_CUESTIONARIO> respuesta = null;

            // Adds an AND condition to the generated SELECT; quotes in ID_PROCESO are doubled and
            // a null becomes ''.
            string sql = generarSELECT(this) + string.Format("AND ID_PROCESO='{0}'", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_CUESTIONARIO>(datos);
            }
            catch
            {
                throw new Exception(sql);
            }
            return respuesta;
        }

        /// <summary>
        /// Takes the code as a string, although the CODIGO property is an int; a null argument
        /// becomes CODIGO = '', and 7 gives CODIGO = '7'.
        /// </summary>
        public int eliminarPorCODIGO(string CODIGO)
        {
            int respuesta = -1;

            string sql = generarDELETE(this) + string.Format("CODIGO = '{0}'", (CODIGO ?? string.Empty).Replace("'", "''"));

            try
            {
                // Returns ejecutarSentencia's result as is, so the initial -1 is replaced whenever
                // the call succeeds.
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
