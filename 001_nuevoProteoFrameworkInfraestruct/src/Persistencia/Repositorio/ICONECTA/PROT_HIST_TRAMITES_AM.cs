/*
 * Records and queries the state history of trámites: each row says which state code a trámite
 * entered, when, and by whom. The queries treat a trámite as current when PROT_TRAMITES_AM marks
 * it VIGENTE=1, and take its present state to be the highest ID_ESTADO in its history. They
 * therefore depend on the numeric order of PROT_ESTADOS_TRAMITES_AM.ESTADOS. insertar appends one
 * history row per state change.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class PROT_HIST_TRAMITES_AM : RegistroDeDatos {

        #region ENUMS
        /// <summary>
        /// Values match the VIGENTE column of PROT_TRAMITES_AM; VIGENTE is written into the state
        /// queries as the number 1.
        /// </summary>
        public enum tVIGENTE { VIGENTE=1, NO_VIGENTE=2 };
        #endregion

        #region ATRIBUTOS
        public string ID_TRAMITE { get; set; }
        public int ID_ESTADO { get; set; }
        public DateTime FECHA_CAMBIO_ESTADO { get; set; }
        public string ACTOR_CAMBIO_ESTADO { get; set; }
        #endregion


        #region CONSTRUCTOR
        public PROT_HIST_TRAMITES_AM(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        public PROT_HIST_TRAMITES_AM() {
        }
        #endregion


        #region MÉTODOS
        public override string ToString() {
            return this.ToString(this);
        }

        /// <summary>
        /// Este método sirve para obtener el proceso de un trámite que habiendo finalizado correctamente su validación
        /// ha generado el correspondiente XML de configuración del trámite.
        /// </summary>
        public PROT_HIST_TRAMITES_AM obtenerProcesosDeTramitesGeneradoresDeFicheros(string idTramite) {
            List<PROT_HIST_TRAMITES_AM> auxListaHistAM = null;
            PROT_HIST_TRAMITES_AM auxHistAM = null;
            // State 60 is GENERADO_EL_FICHERO_DE_CONFIGURACION, and the subquery keeps only
            // trámites with VIGENTE=1. The match does not require 60 to be the trámite's latest
            // state.
            String auxSELECT = String.Format("SELECT * FROM PROT_HIST_TRAMITES_AM WHERE ID_TRAMITE='{0}' AND ID_ESTADO=60 AND ID_TRAMITE IN (SELECT ID_TRAMITE FROM PROT_TRAMITES_AM WHERE VIGENTE=1)", (idTramite ?? string.Empty).Replace("'", "''"));
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                auxListaHistAM = mapear<PROT_HIST_TRAMITES_AM>(auxTable);
                // Only the first matching history row is returned, with no ORDER BY deciding which
                // one; no match gives null.
                if (auxListaHistAM != null && auxListaHistAM.Count>0) {
                    auxHistAM = auxListaHistAM[0];
                }
            }catch {
                throw new Exception(auxSELECT);
            }
            return auxHistAM;
        }
        
        /// <summary>
        /// Este método sirve para obtener todos los procesos de trámites vigentes y que cuyo último estado es 
        /// el del parámetro auxEstado.
        /// </summary>
        public List<PROT_HIST_TRAMITES_AM> procesosDeTramitesVigentesConUltimoEstadoEspecifico(PROT_ESTADOS_TRAMITES_AM.ESTADOS auxEstado) {
            List<PROT_HIST_TRAMITES_AM> auxLista = new List<PROT_HIST_TRAMITES_AM>();
            // The correlated subquery keeps, for each trámite, only the history rows whose code
            // equals its highest code, and the last condition requires that code to be the one
            // asked for. Example: a history of 10, 40 and 60 returns nothing when asked for
            // VALIDADO (40) and returns the 60 row when asked for 60. Blocked trámites (only
            // BLOQUEADO=0 passes) and non-current ones are left out.
            String auxSELECT = String.Format("SELECT * FROM PROT_HIST_TRAMITES_AM T1 " +
                                            "INNER JOIN PROT_TRAMITES_AM T2 ON T1.ID_TRAMITE = T2.ID_TRAMITE " +
                                            "WHERE\tVIGENTE={0} " +
                                            "AND BLOQUEADO=0 " +
                                            "AND ID_ESTADO = (SELECT MAX(ID_ESTADO) FROM PROT_HIST_TRAMITES_AM T3 WHERE T3.ID_TRAMITE = T1.ID_TRAMITE) " +
                                            "AND  ID_ESTADO = {1}", (int)tVIGENTE.VIGENTE, Convert.ToInt32(auxEstado));
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                auxLista =  mapear<PROT_HIST_TRAMITES_AM>(auxTable);
            }
            catch {
                throw new Exception(auxSELECT);
            }
            return auxLista;
        }

        /// <summary>
        /// Este método sirve para obtener todos los procesos de trámites vigentes y que cuyo último estado es 
        /// el del parámetro auxEstado y además es el trámite que tiene el identificador 'idTramite'.
        /// </summary>
        public List<PROT_HIST_TRAMITES_AM> procesosDeTramitesVigentesConUltimoEstadoEspecifico(PROT_ESTADOS_TRAMITES_AM.ESTADOS auxEstado, string idTramite) {
            List<PROT_HIST_TRAMITES_AM> auxLista = new List<PROT_HIST_TRAMITES_AM>();
            // Applies the same filter as the one-argument overload plus a match on T1.ID_TRAMITE,
            // so the list holds only that trámite's rows at its highest state; it has more than
            // one row only if that code was recorded more than once.
            String auxSELECT = String.Format("SELECT * FROM PROT_HIST_TRAMITES_AM T1 " +
                                            "INNER JOIN PROT_TRAMITES_AM T2 ON T1.ID_TRAMITE = T2.ID_TRAMITE " +
                                            "WHERE\tVIGENTE={0} " +
                                            "AND BLOQUEADO=0 " +
                                            "AND ID_ESTADO = (SELECT MAX(ID_ESTADO) FROM PROT_HIST_TRAMITES_AM T3 WHERE T3.ID_TRAMITE = T1.ID_TRAMITE) " +
                                            "AND  ID_ESTADO = {1} " +
                                            "AND T1.ID_TRAMITE= '{2}'",
                                            (int)tVIGENTE.VIGENTE, Convert.ToInt32(auxEstado), (idTramite ?? string.Empty).Replace("'", "''"));
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                auxLista = mapear<PROT_HIST_TRAMITES_AM>(auxTable);
            }
            catch {
                throw new Exception(auxSELECT);
            }
            return auxLista;
        }

        /// <summary>
        /// Returns this instance on success and null when no row is inserted; errors become an
        /// Exception whose message is the INSERT text.
        /// </summary>
        public PROT_HIST_TRAMITES_AM insertar() {
            PROT_HIST_TRAMITES_AM auxPROT_HIST_TRAMITES_AM = this;
            String auxINSERT = this.generarINSERT(auxPROT_HIST_TRAMITES_AM);
            try {
                if (_gestorOracle.ejecutarSentencia(auxINSERT) == 0) {
                    auxPROT_HIST_TRAMITES_AM = null;
                }
            }
            catch {
                throw new Exception(auxINSERT);
            }
            return auxPROT_HIST_TRAMITES_AM;
        }
        #endregion
    }
}
