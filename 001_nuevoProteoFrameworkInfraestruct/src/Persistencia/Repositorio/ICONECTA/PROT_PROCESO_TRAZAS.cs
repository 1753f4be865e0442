/*
 * Writes and reads trace entries of process runs in PROT_PROCESO_TRAZAS. insertar numbers each
 * entry by reading the current highest ID_TRAZA across the whole table and adding one, then writes
 * the row. obtenerTrazasDeUnProceso returns the entries of one process id.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;

    public class PROT_PROCESO_TRAZAS : RegistroDeDatos {
        public string ID_PROCESO { get; set; }
        public int ID_TRAZA { get; set; }
        public int ID_TIPO_TRAZA { get; set; }
        public string FUNCIONALIDAD { get; set; }
        public string DESCRIPCION_CORTA { get; set; }
        public string DESCRIPCION_LARGA { get; set; }
        public DateTime FECHA_ALTA_REGISTRO { get; set; }
        public PROT_PROCESO_TRAZAS(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        public PROT_PROCESO_TRAZAS() {
        }

        /// <summary>
        /// NVL turns the MAX of an empty table into 0, so the first trace ever written gets
        /// ID_TRAZA 1; the value is read from the first column of the first row.
        /// </summary>
        private int dameMaxID() {
            int auxValorMaximo = 0;
            try {
                auxValorMaximo = Convert.ToInt32(_gestorOracle.ejecutarSELECT("SELECT NVL(MAX(ID_TRAZA),0) FROM PROT_PROCESO_TRAZAS").Rows[0][0]);
            }
            catch(Exception ex) {
                throw ex;
            }
            return auxValorMaximo;
        }

        public override string ToString() {
            return this.ToString(this);
        }
        public PROT_PROCESO_TRAZAS insertar() {
            PROT_PROCESO_TRAZAS auxPROT_PROCESO_TRAZAS = this;
            // The maximum is taken over all traces, not just this process, so with traces 1 to 7
            // already stored for any processes the new one gets 8.
            auxPROT_PROCESO_TRAZAS.ID_TRAZA = dameMaxID() + 1;
            String auxINSERT = this.generarINSERT(auxPROT_PROCESO_TRAZAS);
            try {
                if (_gestorOracle.ejecutarSentencia(auxINSERT) == 0) {
                    auxPROT_PROCESO_TRAZAS = null;
                }
            }
            catch {
                throw new Exception(auxINSERT);
            }
            return auxPROT_PROCESO_TRAZAS;
        }

        /// <summary>
        /// Este método obtiene una lista con todas las trazas de un proceso
        /// </summary>
        public List<PROT_PROCESO_TRAZAS> obtenerTrazasDeUnProceso(string auxIDProceso) {
            List<PROT_PROCESO_TRAZAS> auxLista = new List<PROT_PROCESO_TRAZAS>();
            // A null id becomes an empty string and quotes are doubled; an unknown id gives
            // whatever mapear builds from an empty table.
            String auxSELECT = generarSELECT(this) + String.Format("AND ID_PROCESO='{0}'",(auxIDProceso ?? string.Empty).Replace("'", "''"));

            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                auxLista = this.mapear<PROT_PROCESO_TRAZAS>(auxTable);
            }
            catch (Exception ex) {
                throw ex;
            }
            return auxLista;
        }

    }
}
