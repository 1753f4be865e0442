/*
 * Maps the catalogue of trace types and can load all of them. TIPO_TRAZA names the codes, which
 * split into support and user variants of warning, error and follow-up entries.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using System;
    using System.Collections.Generic;
    using System.Data;

    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;

    public class PROT_TIPO_TRAZA : RegistroDeDatos {

        /// <summary>
        /// Values correspond to ID_TIPO_TRAZA, which PROT_PROCESO_TRAZAS also stores for each
        /// entry.
        /// </summary>
        public enum TIPO_TRAZA {
            SOPORTE_WARNING=10,
            SOPORTE_ERROR=20,
            USUARIO_WARNING=30,
            USUARIO_ERROR=40,
            SOPORTE_SEGUIMIENTO=50,
            USUARIO_SEGUIMIENTO=60
        };

        public int ID_TIPO_TRAZA { get; set; }
        public string DESCRIPCION { get; set; }
        public string AMBITO { get; set; }
        public PROT_TIPO_TRAZA(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        public PROT_TIPO_TRAZA() {
        }
        public override string ToString() {
            return this.ToString(this);
        }

        public List<PROT_TIPO_TRAZA> obtenerTodos() {
            List<PROT_TIPO_TRAZA>  auxPROT_TIPO_TRAZAs= null;
            // The base SELECT is used with no added condition, so every row is loaded; on error
            // the SQL text becomes the exception message.
            String auxSELECT = generarSELECT(this);
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                auxPROT_TIPO_TRAZAs = this.mapear<PROT_TIPO_TRAZA>(auxTable);
            }
            catch {
                throw new Exception(auxSELECT);
            }
            return auxPROT_TIPO_TRAZAs;
        }

    }
}
