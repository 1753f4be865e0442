/*
 * Holds one row pairing a process identifier with CUWE_CODIGO, and can insert itself or load every
 * row for a process. Both data methods generate SQL through the base class, run it on
 * _gestorOracle and replace any failure with an Exception carrying the SQL text.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
	public class PROT_RELACIONWEB : RegistroDeDatos 
	{
		public string ID_PROCESO
		{
			get;
			set;
		}

		public int CUWE_CODIGO
		{
			get;
			set;
		}

		public string DESCRIPCION
		{
			get;
			set;
		}

        /// <summary>
        /// Constructor de la clase PROT_RELACIONWEB.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_RELACIONWEB(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_RELACIONWEB.cs
        /// </summary>
        public PROT_RELACIONWEB()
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
    /// The result is this when the statement gives a nonzero result and null when it gives 0.
    /// </summary>
    public PROT_RELACIONWEB insertar()
        {
            PROT_RELACIONWEB respuesta = this;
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

        public List<PROT_RELACIONWEB> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_RELACIONWEB> respuesta = null;

            // Filters on the process's own ID_PROCESO with single quotes doubled; a null
            // ID_PROCESO makes the filter ID_PROCESO=''.
            string sql = generarSELECT(this) + string.Format("AND ID_PROCESO='{0}'", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_RELACIONWEB>(datos);
            }
            catch
            {
                // Wraps any failure, including one from mapear, in an Exception whose message is
                // the SELECT text.
                throw new Exception(sql);
            }
            return respuesta;
        }
    }
}
