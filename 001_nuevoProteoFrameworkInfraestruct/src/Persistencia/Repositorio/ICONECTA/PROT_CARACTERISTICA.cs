/*
 * Holds one characteristic row with its type, label, length, digit positions and flags, and offers
 * a row count, an insert, a read by process and a bulk delete by code suffix. Every data method
 * builds SQL text, runs it through the inherited _gestorOracle and returns the result. The count
 * rethrows whatever it caught; the others throw a new Exception carrying the SQL.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
	public class PROT_CARACTERISTICA : RegistroDeDatos 
	{
		/// <summary>
		/// Plain int code; the suffix delete matches it with LIKE against a text pattern.
		/// </summary>
		public int CODIGO
		{
			get;
			set;
		}

		public string TIPO_DATO
		{
			get;
			set;
		}

		public string DESCRIPCION
		{
			get;
			set;
		}

		public string ETIQUETA
		{
			get;
			set;
		}

		public int LONGITUD_MAXIMA
		{
			get;
			set;
		}

		public int POSICIONES_ENTERAS
		{
			get;
			set;
		}

		public int POSICIONES_DECIMALES
		{
			get;
			set;
		}

		public int INDICADOR_SIGNO
		{
			get;
			set;
		}

		public int INDICADOR_IMPORTE
		{
			get;
			set;
		}

		public string UNIDADES_MEDIDA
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
        /// Constructor de la clase PROT_CARACTERISTICA.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_CARACTERISTICA(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_CARACTERISTICA.cs
        /// </summary>
        public PROT_CARACTERISTICA()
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
    /// NVL(MAX(CODIGO),0) gives the highest code, so rows coded 10, 20 and 30 give 30; the single
    /// aggregate row means Rows[0][0] is always present.
    /// </summary>
    public int dameIDUltimoRegistro()
        {
            int respuesta = 0;
            string sql = "SELECT NVL(MAX(CODIGO),0) FROM PROT_CARACTERISTICA";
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
    /// Returns this unless the statement gives 0, in which case it returns null.
    /// </summary>
    public PROT_CARACTERISTICA insertar()
        {
            PROT_CARACTERISTICA respuesta = this;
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

        public List<PROT_CARACTERISTICA> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_CARACTERISTICA> respuesta = null;

            // Filters the generated SELECT by ID_PROCESO with quotes doubled; a null ID_PROCESO
            // becomes '' and a null proceso throws before the try.
            string sql = generarSELECT(this) + string.Format("AND ID_PROCESO='{0}'", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_CARACTERISTICA>(datos);
            }
            catch
            {
                // Any failure, including one in mapear, surfaces as an Exception whose message is
                // this SELECT.
                throw new Exception(sql);
            }
            return respuesta;
        }

        public int eliminarPorAMYYYY(string auxAM2digitos, string auxAño4digitos)
        {
            int respuesta = -1;

            // Null parts become empty and quotes are doubled, so parts 12 and 3456 give CODIGO
            // LIKE '%123456'; with both empty the pattern is '%' and every non-null CODIGO
            // matches.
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
