/*
 * Holds one question-definition row and can insert itself or read the rows for a process. The
 * insert and the read both build SQL through the base class, run it on the inherited _gestorOracle
 * and replace any failure with an Exception whose message is the SQL.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
	public class PROT_DEF_CUESTIONARIO : RegistroDeDatos 
	{
		public int CUES_CODIGO
		{
			get;
			set;
		}

		public int CARA_CODIGO
		{
			get;
			set;
		}

		public int GRCA_CODIGO
		{
			get;
			set;
		}

		/// <summary>
		/// The only nullable int here, so a definition can lack a list code while the other ints
		/// fall back to 0.
		/// </summary>
		public int? LIST_CODIGO
		{
			get;
			set;
		}

		public int ORDEN
		{
			get;
			set;
		}

		/// <summary>
		/// Limits and default are strings, so no numeric range check between them happens in this
		/// class.
		/// </summary>
		public string VALOR_MAXIMO
		{
			get;
			set;
		}

		public string VALOR_MINIMO
		{
			get;
			set;
		}

		public string CONSIGNACION
		{
			get;
			set;
		}

		public string VALOR_DEFECTO
		{
			get;
			set;
		}

		public string CUMPLIMIENTO
		{
			get;
			set;
		}

		public string INDICACIONES
		{
			get;
			set;
		}

		public int LISTA_TIPO
		{
			get;
			set;
		}

		public string LISTA_SEPARADOR
		{
			get;
			set;
		}

		public int DESCCORTA_COMPONE
		{
			get;
			set;
		}

		public int DESCLARGA_COMPONE
		{
			get;
			set;
		}

		public int IMPORTEGEBAC
		{
			get;
			set;
		}

		public int DESCLARGA_ORDEN
		{
			get;
			set;
		}

		public int VALORACION
		{
			get;
			set;
		}

		public int INDICADOR_ETIQUETA
		{
			get;
			set;
		}

        /// <summary>
        /// Constructor de la clase PROT_DEF_CUESTIONARIO.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_DEF_CUESTIONARIO(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_DEF_CUESTIONARIO.cs
        /// </summary>
        public PROT_DEF_CUESTIONARIO()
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
    public PROT_DEF_CUESTIONARIO insertar()
        {
            PROT_DEF_CUESTIONARIO respuesta = this;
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

        public List<PROT_DEF_CUESTIONARIO> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_DEF_CUESTIONARIO> respuesta = null;

            // Definitions have no process column, so they are reached through PROT_CARACTERISTICA:
            // a row is kept when its CARA_CODIGO equals the CODIGO of a characteristic with this
            // ID_PROCESO, whatever its CUES_CODIGO.
            string sql = generarSELECT(this) + string.Format("AND CARA_CODIGO IN (SELECT CODIGO FROM PROT_CARACTERISTICA WHERE ID_PROCESO='{0}')", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_DEF_CUESTIONARIO>(datos);
            }
            catch
            {
                // Replaces the caught exception with one carrying only the SELECT text.
                throw new Exception(sql);
            }
            return respuesta;
        }
    }
}
