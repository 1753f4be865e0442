/*
 * Loads and updates trámite rows in PROT_TRAMITES_AM, addressed by ID_TRAMITE. The VIGENTE and
 * BLOQUEADO columns are the ones the state-history queries filter on, so changing them through
 * actualizar decides whether a trámite still shows up in those queries.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using System;
    using System.Data;
    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;

    public class PROT_TRAMITES_AM : RegistroDeDatos {

        #region ENUMS
        /// <summary>
        /// The history queries select only trámites whose BLOQUEADO equals NO_BLOQUEADO (0).
        /// </summary>
        public enum tBLOQUEADO { NO_BLOQUEADO = 0, BLOQUEADO = 1 };
        #endregion

        #region ATRIBUTOS
        public string ID_TRAMITE { get; set; }
        public string DESCRIPCION { get; set; }
        public string DESCRIPCION_VERSION { get; set; }
        public string ACUERDO_MARCO { get; set; }
        public int VIGENTE { get; set; }
        public string REF_ALFRESCO { get; set; }
        public string DOC_VERSION { get; set; }
        public string OBSERVACIONES { get; set; }
        public int BLOQUEADO { get; set; }
        public int SDA { get; set; }
        #endregion


        #region CONSTRUCTORES
        public PROT_TRAMITES_AM(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        public PROT_TRAMITES_AM() {
        }
        #endregion


        #region MÉTODOS
        public override string ToString() {
            return this.ToString(this);
        }

        /// <summary>
        /// Este método obtiene un objeto PROT_TRAMITES_AM que tiene como identificador auxIDTramite
        /// </summary>
        public PROT_TRAMITES_AM obtenerTramite(string auxIDTramite) {
            PROT_TRAMITES_AM auxPROT_TRAMITES_AM = null;
            // A null id becomes '' and quotes are doubled; only the first returned row is mapped,
            // and an unknown id gives null.
            String auxSELECT = generarSELECT(this) + String.Format("AND ID_TRAMITE='{0}'", (auxIDTramite ?? string.Empty).Replace("'", "''"));
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                if (auxTable.Rows.Count > 0) {
                    auxPROT_TRAMITES_AM = this.mapear<PROT_TRAMITES_AM>(auxTable.Rows[0]);
                }
            }
            catch {
                throw new Exception(auxSELECT);
            }
            return auxPROT_TRAMITES_AM;
        }
        public PROT_TRAMITES_AM actualizar() {
            PROT_TRAMITES_AM auxPROT_TRAMITES_AM = this;
            // The generated SET part is applied to the row whose ID_TRAMITE equals this instance's
            // id; null is returned when no row has that id.
            String auxUPDATE = this.generarUPDATE(auxPROT_TRAMITES_AM) + String.Format("ID_TRAMITE='{0}'", (ID_TRAMITE ?? string.Empty).Replace("'", "''"));
            try {
                if (_gestorOracle.ejecutarSentencia(auxUPDATE) == 0) {
                    auxPROT_TRAMITES_AM = null;
                }
            }
            catch {
                throw new Exception(auxUPDATE);
            }
            return auxPROT_TRAMITES_AM;
        }
        #endregion
    }
}
