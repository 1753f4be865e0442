/*
 * Records each process run of a trámite in PROT_PROCESO and reports which runs are still going.
 * insertar derives ID_PROCESO from the trámite, the state and the start time, and actualizar and
 * obtenerProceso then address the run by that id. A run counts as in progress while
 * FECHA_FIN_EJECUCION is NULL in the database.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;

    public class PROT_PROCESO : RegistroDeDatos {

        #region CONSTANTES
        /// <summary>
        /// Filled with ID_TRAMITE, ID_ESTADO and FECHA_INICIO_EJECUCION formatted as
        /// yyyyMMddHHmmss.
        /// </summary>
        private const string _ID_PROCESO_template = "{0}-{1}-{2}";
        #endregion


        #region ATRIBUTOS
        public string ID_TRAMITE { get; set; }
        public string ID_PROCESO { get; set; }
        public int ID_TIPO_PROCESO { get; set; }
        public DateTime FECHA_INICIO_EJECUCION { get; set; }
        public DateTime FECHA_FIN_EJECUCION { get; set; }
        public int ID_ESTADO { get; set; }
        #endregion


        #region CONSTRUCTORES
        public PROT_PROCESO(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        public PROT_PROCESO() {
        }
        #endregion


        #region MÉTODOS
        public override string ToString() {
            return this.ToString(this);
        }

        /// <summary>
        /// Método que nos permite obtener los procesos en ejecución de un tipo determinados
        /// </summary>
        /// <returns>Lista con los procesos que están en ejecución de ese tipo</returns>
        public List<PROT_PROCESO> hayProcesosEnEjecucionDeDeterminadoTipo(PROT_TIPO_PROCESO.TIPO_PROCESO auxTipoProceso) {
            List<PROT_PROCESO> ListaPROT_PROCESO = new List<PROT_PROCESO>();
            // The enum value is converted to its numeric code, for example GENERACION_XML becomes
            // 20; an empty list means no run of that type is open.
            String auxSELECT = generarSELECT(this) + String.Format("AND ID_TIPO_PROCESO={0} AND FECHA_FIN_EJECUCION IS NULL", Convert.ToInt32(auxTipoProceso));

            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                ListaPROT_PROCESO = this.mapear<PROT_PROCESO>(auxTable);
            }
            catch (Exception ex) {
                throw ex;
            }
            return ListaPROT_PROCESO;
        }

        /// <summary>
        /// Este método devuelve los procesos que se están ejecutando en nuestro sistema
        /// </summary>
        public List<PROT_PROCESO> hayProcesosEnEjecución() {
            List<PROT_PROCESO> ListaPROT_PROCESO = new List<PROT_PROCESO>();
            // Same open-run test as the typed version, but across every process type.
            String auxSELECT = generarSELECT(this) + "AND FECHA_FIN_EJECUCION IS NULL";
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                ListaPROT_PROCESO = this.mapear<PROT_PROCESO>(auxTable);
            }
            catch (Exception ex) {
                throw ex;
            }
            return ListaPROT_PROCESO;
        }
        public PROT_PROCESO insertar() {
            PROT_PROCESO auxPROT_PROCESO = this;
            // Overwrites any ID_PROCESO set earlier, so ID_TRAMITE, ID_ESTADO and
            // FECHA_INICIO_EJECUCION must be set first. Trámite T7 in state 10 gives "T7-10-" plus
            // the 14-digit start time, so runs of the same trámite and state are told apart only
            // by their start second.
            auxPROT_PROCESO.ID_PROCESO = String.Format(_ID_PROCESO_template,ID_TRAMITE,ID_ESTADO,FECHA_INICIO_EJECUCION.ToString("yyyyMMddHHmmss"));
            String auxINSERT = this.generarINSERT(auxPROT_PROCESO);
            try {
                if (_gestorOracle.ejecutarSentencia(auxINSERT) == 0) {
                    auxPROT_PROCESO = null;
                }
            }
            catch {
                throw new Exception(auxINSERT);
            }
            return auxPROT_PROCESO;
        }
        public PROT_PROCESO actualizar() {
            PROT_PROCESO auxPROT_PROCESO = this;
            // The update is keyed only by ID_PROCESO, which is appended as the condition after the
            // generated UPDATE text; a null id becomes '' and matches no row, so actualizar then
            // returns null.
            String auxUPDATE = this.generarUPDATE(auxPROT_PROCESO) + String.Format("ID_PROCESO='{0}'",(ID_PROCESO ?? string.Empty).Replace("'", "''"));
            try {
                if (_gestorOracle.ejecutarSentencia(auxUPDATE) == 0) {
                    auxPROT_PROCESO = null;
                }
            }
            catch {
                throw new Exception(auxUPDATE);
            }
            return auxPROT_PROCESO;
        }

        /// <summary>
        /// Obtiene los datos de un proceso a partir del campo ID_PROCESO pasado por parámetro
        /// </summary>
        public PROT_PROCESO obtenerProceso(string auxIDProceso) {
            PROT_PROCESO auxPROT_PROCESO = null;
            // Returns the first matching row, mapped, or null when the id is unknown.
            String auxSELECT = generarSELECT(this) + String.Format("AND ID_PROCESO='{0}'", (auxIDProceso ?? string.Empty).Replace("'", "''"));
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                if (auxTable.Rows.Count>0) {
                    auxPROT_PROCESO = this.mapear<PROT_PROCESO>(auxTable.Rows[0]);
                }
            }
            catch {
                throw new Exception(auxSELECT);
            }
            return auxPROT_PROCESO;
        }
        #endregion
    }
}
