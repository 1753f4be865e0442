/*
 * Holds one process-document row and can write itself or read every row of a process. Each data
 * method builds SQL text with the base class's generar helpers, runs it on the inherited
 * _gestorOracle, and on any failure throws a new Exception whose message is that SQL text.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
using System;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA
{
    public class PROT_PROCESO_DOCS : RegistroDeDatos
    {
        /// <summary>
        /// Propiedad pública para el campo ID_PROCESO
        /// </summary>
        public string ID_PROCESO
        {
            get;
            set;
        }
        
        public string NOMBRE
        {
            get;
            set;
        }
        public string REF_ALFRESCO
        {
            get;
            set;
        }
            /// <summary>
        /// Constructor de la clase PROT_PROCESO_DOCS.cs
        /// </summary>
        /// <param name="auxCadenaConexion">Cadena de conexión con la base de datos.</param>
        public PROT_PROCESO_DOCS(string auxCadenaConexion) : base(auxCadenaConexion)
        {
        }
        /// <summary>
        /// Constructor de la clase PROT_PROCESO_DOCS.cs
        /// </summary>
        public PROT_PROCESO_DOCS()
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
    /// Returns this instance when ejecutarSentencia gives a nonzero result and null when it gives
    /// 0, so callers test the return for null to spot an insert that wrote nothing.
    /// </summary>
    public PROT_PROCESO_DOCS insertar()
        {
            PROT_PROCESO_DOCS respuesta = this;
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
                // The caught exception is discarded; only the generated INSERT text reaches the
                // caller, as the message.
                throw new Exception(sql);
            }
            return respuesta;
        }

        public List<PROT_PROCESO_DOCS> obtenerPorProceso(PROT_PROCESO proceso)
        {
            List<PROT_PROCESO_DOCS> respuesta = null;

            // The appended condition starts with AND, so it relies on the generated SELECT already
            // ending in a condition it can extend. Single quotes are doubled, so ab'c becomes
            // ab''c inside the literal, a null ID_PROCESO gives ID_PROCESO='', and a null proceso
            // throws before the try is reached.
            string sql = generarSELECT(this) + string.Format("AND ID_PROCESO='{0}'", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));

            try
            {
                System.Data.DataTable datos = _gestorOracle.ejecutarSELECT(sql);
                respuesta = mapear<PROT_PROCESO_DOCS>(datos);
            }
            catch
            {
                throw new Exception(sql);
            }
            return respuesta;
        }
    }
}
