/*
 * Stores and loads the tender data of a process run in PROT_CONCURSO. A process is read as having
 * one tender row: obtenerPorProceso maps only the first row returned and gives null when there is
 * none.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using System;
    using System.Data;
    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;

    [Serializable]
    public class PROT_CONCURSO : RegistroDeDatos {
        public string CONC_NUMERO { get; set; }
        public Int32 CONC_FECHA { get; set; }
        public string ID_PROCESO { get; set; }
        public string DESCRIPCION { get; set; }
        public Nullable<System.DateTime> VIGENCIA_FECHAINICIAL { get; set; }
        public Nullable<System.DateTime> VIGENCIA_FECHAFINAL { get; set; }
        public string AVISO { get; set; }
        public Int32 TIPO_VALORACION { get; set; }
        public Int32 GENERACION_OFERTA { get; set; }
        public Int32 SDA { get; set; }
        public PROT_CONCURSO(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        public PROT_CONCURSO() {
        }
        public override string ToString() {
            return this.ToString(this);
        }
        /// <summary>
        /// Returns this instance on success and null when the INSERT changes no rows; on error it
        /// throws a new Exception carrying the statement text instead of the database error.
        /// </summary>
        public PROT_CONCURSO insertar() {
            PROT_CONCURSO auxPROT_CONCURSO = this;
            String auxINSERT = this.generarINSERT(auxPROT_CONCURSO);
            try {
                if (_gestorOracle.ejecutarSentencia(auxINSERT) == 0) {
                    auxPROT_CONCURSO = null;
                }
            }
            catch {
                throw new Exception(auxINSERT);
            }
            return auxPROT_CONCURSO;
        }
        public PROT_CONCURSO obtenerPorProceso(PROT_PROCESO proceso) {
            PROT_CONCURSO auxPROT_CONCURSO = null;
            String auxSELECT = this.generarSELECT(this) + String.Format("AND ID_PROCESO='{0}'", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                // With several matching rows, which one comes first is up to the database, since
                // the query has no ORDER BY.
                if (auxTable.Rows.Count > 0) {
                    auxPROT_CONCURSO = this.mapear<PROT_CONCURSO>(auxTable.Rows[0]);
                }
            }
            catch {
                throw new Exception(auxSELECT);
            }
            return auxPROT_CONCURSO;
        }
    }
}
