/*
 * Holds one characteristic-group row and offers a row count, an insert, a read by process and a
 * bulk delete by code suffix. Each method builds SQL and runs it on the inherited _gestorOracle.
 * Only the count rethrows the original exception; the rest throw a new one whose message is the
 * SQL.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
	public class PROT_CARACTERISTICA_GRUPO : RegistroDeDatos 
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
        /// Constructor de la clase PROT_CARACTERISTICA_GRUPO.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_CARACTERISTICA_GRUPO(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_CARACTERISTICA_GRUPO.cs
        /// </summary>
        public PROT_CARACTERISTICA_GRUPO()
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
        /// Returns the highest CODIGO; an empty table yields 0 through NVL because the
        /// aggregate still returns a single row.
        /// </summary>
        public int dameIDUltimoRegistro()
        {
            int respuesta = 0;
            string sql = "SELECT NVL(MAX(CODIGO),0) FROM PROT_CARACTERISTICA_GRUPO";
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

        /// <summary>
        /// Gives this on a nonzero statement result and null when it gives 0, so callers check for
        /// null.
        /// </summary>
        public PROT_CARACTERISTICA_GRUPO insertar()
        {
            PROT_CARACTERISTICA_GRUPO respuesta = this;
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

        public List<PROT_CARACTERISTICA_GRUPO> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_CARACTERISTICA_GRUPO> respuesta = null;

            // Appends a process filter starting with AND to generarSELECT's output; doubling
            // quotes turns ab'c into ab''c, and a null proceso throws NullReferenceException
            // before the try.
            string sql = generarSELECT(this) + string.Format("AND ID_PROCESO='{0}'", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_CARACTERISTICA_GRUPO>(datos);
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

            // The suffix is the two parts joined after null-guarding and quote-doubling, so 12 and
            // 3456 delete codes ending in 123456; empty parts give LIKE '%', which matches every
            // non-null CODIGO.
            string sql = generarDELETE(this) + string.Format("CODIGO LIKE '%{0}{1}'", (auxAM2digitos ?? string.Empty).Replace("'", "''"), (auxAño4digitos ?? string.Empty).Replace("'", "''"));

            try
            {
                respuesta = _gestorOracle.ejecutarSentencia(sql);
            }
            catch
            {
                // Replaces the caught exception with one whose message is the DELETE text.
                throw new Exception(sql);
            }
            return respuesta;
        }
    }
}
