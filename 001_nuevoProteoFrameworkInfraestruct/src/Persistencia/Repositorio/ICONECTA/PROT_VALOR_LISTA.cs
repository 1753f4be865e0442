/*
 * Holds one row pairing VALO_CODIGO with LIVA_CODIGO, and can insert itself or read the rows for a
 * process. Both methods build SQL through the base class, run it on _gestorOracle and replace
 * failures with an Exception whose message is the SQL.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
	public class PROT_VALOR_LISTA : RegistroDeDatos 
	{
		public int VALO_CODIGO
		{
			get;
			set;
		}

		public int LIVA_CODIGO
		{
			get;
			set;
		}

        /// <summary>
        /// Constructor de la clase PROT_VALOR_LISTA.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_VALOR_LISTA(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_VALOR_LISTA.cs
        /// </summary>
        public PROT_VALOR_LISTA()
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
    /// Returns this unless the statement gives 0, in which case it returns null.
    /// </summary>
    public PROT_VALOR_LISTA insertar()
        {
            PROT_VALOR_LISTA respuesta = this;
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

        public List<PROT_VALOR_LISTA> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_VALOR_LISTA> respuesta = null;

            // The row has no process column, so the process is reached through the list. Only
            // pairs whose LIVA_CODIGO is the CODIGO of a PROT_LISTA_VALOR row with this ID_PROCESO
            // are kept, and quotes in the identifier are doubled.
            string sql = generarSELECT(this) + string.Format("AND LIVA_CODIGO IN (SELECT CODIGO FROM PROT_LISTA_VALOR WHERE ID_PROCESO='{0}')", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_VALOR_LISTA>(datos);
            }
            catch
            {
                // The message is the SELECT text; the original exception is not attached.
                throw new Exception(sql);
            }
            return respuesta;
        }
    }
}
