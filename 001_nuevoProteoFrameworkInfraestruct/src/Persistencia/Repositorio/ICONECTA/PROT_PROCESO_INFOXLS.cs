/*
 * Keeps the spreadsheet cell values read during a process run in PROT_PROCESO_INFOXLS, one row per
 * cell of a sheet. insertar gives each row a composite ID_INFO before writing it. The two readers
 * let a later run list the sheets a process has already stored and fetch one sheet's cells in row
 * order. All queries are keyed by the process id, so ID_PROCESO must be set before inserting.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;

    public class PROT_PROCESO_INFOXLS : RegistroDeDatos {

        #region CONSTANTES
        /// <summary>
        /// Filled in order with ID_PROCESO, NOMBRE_HOJA, ID_CELDA and FECHA_ALTA_REGISTRO formatted
        /// as yyyyMMddHHmmss.
        /// </summary>
        private const string _ID_PROCESO_INFOXLS_template = "{0}-{1}-{2}-{3}";
        #endregion


        #region ATRIBUTOS
        public string ID_CELDA { get; set; }
        public string NOMBRE_HOJA { get; set; }
        public string ID_INFO { get; set; }
        public string VALOR { get; set; }
        public string ID_PROCESO { get; set; }
        public DateTime FECHA_ALTA_REGISTRO { get; set; }
        public int FILA { get; set; }
        public string COLUMNA { get; set; }
        #endregion


        #region CONSTRUCTORES
        public PROT_PROCESO_INFOXLS(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        public PROT_PROCESO_INFOXLS() {
        }
        #endregion


        #region MÉTODOS
        public override string ToString() {
            return this.ToString(this);
        }
        public PROT_PROCESO_INFOXLS insertar() {
            PROT_PROCESO_INFOXLS auxPROT_PROCESO_INFOXLS = this;
            // ID_INFO is overwritten on every insert, so the process, sheet, cell and date must be
            // set first; for process P1, sheet Hoja1 and cell B3 it becomes "P1-Hoja1-B3-"
            // followed by the 14-digit timestamp, and an unset date (DateTime.MinValue) gives
            // 00010101000000.
            auxPROT_PROCESO_INFOXLS.ID_INFO = String.Format(_ID_PROCESO_INFOXLS_template, ID_PROCESO, NOMBRE_HOJA, ID_CELDA, FECHA_ALTA_REGISTRO.ToString("yyyyMMddHHmmss"));
            String auxINSERT = this.generarINSERT(auxPROT_PROCESO_INFOXLS);
            try {
                if (_gestorOracle.ejecutarSentencia(auxINSERT) == 0) {
                    auxPROT_PROCESO_INFOXLS = null;
                }
            }
            catch {
                throw new Exception(auxINSERT);
            }
            return auxPROT_PROCESO_INFOXLS;
        }

        /// <summary>
        /// Este método devuelve una lista con todos los nombres de las hojas ya procesadas en el proceso actual. Se utiliza parsa el historico en
        /// una ejecución en modo 'APPEND'.
        /// </summary>
        /// <param name="procesoActual"></param>
        public List<String> obtenerHojasAsociadasAProceso(PROT_PROCESO procesoActual) {
            List<String> auxListaPROT_PROCESO_INFOXLS = new List<string>();
            // DISTINCT returns each sheet name once, however many cells it has; an unknown process
            // yields an empty list, not null.
            String auxSELECT = String.Format("SELECT DISTINCT NOMBRE_HOJA FROM PROT_PROCESO_INFOXLS WHERE ID_PROCESO='{0}'", (procesoActual.ID_PROCESO ?? string.Empty).Replace("'", "''"));
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                foreach (DataRow auxDataRow in auxTable.Rows) {
                    auxListaPROT_PROCESO_INFOXLS.Add(auxDataRow["NOMBRE_HOJA"].ToString());
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            return auxListaPROT_PROCESO_INFOXLS;
        }

        /// <summary>
        /// Este método devuelve una lista, ordenada por <ul><li>FILA</li> <li>ID_CELDA</li></ul> de PROT_PROCESO_INFOXLS 
        /// con todos los registros (registro es un objeto de tipo PROT_PROCESO_INFOXLS)
        /// asociados al Proceso actual y a la hoja pasada como parámetro en formato String $
        /// </summary>
        public List<PROT_PROCESO_INFOXLS> obtenerCeldasConValoresDelaHojaYProcesoActual(PROT_PROCESO procesoActual, String auxNombreHoja) {
            List<PROT_PROCESO_INFOXLS> auxListaPROT_PROCESO_INFOXLS = new List<PROT_PROCESO_INFOXLS>();
            // Rows are ordered by FILA and then by ID_CELDA, which is a string and is therefore
            // sorted as text. Both values have null replaced by an empty string and single quotes
            // doubled.
            String auxSELECT = generarSELECT(this) + String.Format("AND ID_PROCESO='{0}' AND NOMBRE_HOJA='{1}' ORDER BY FILA, ID_CELDA ASC", (procesoActual.ID_PROCESO ?? string.Empty).Replace("'", "''"), (auxNombreHoja ?? string.Empty).Replace("'", "''"));
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                // The list created above is replaced by whatever mapear returns.
                auxListaPROT_PROCESO_INFOXLS = this.mapear<PROT_PROCESO_INFOXLS>(auxTable);
            }
            catch (Exception ex) {
                throw ex;
            }
            return auxListaPROT_PROCESO_INFOXLS;
        }
        #endregion
    }
}
