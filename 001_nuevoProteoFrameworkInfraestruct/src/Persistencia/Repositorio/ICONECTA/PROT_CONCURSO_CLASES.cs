/*
 * Reads and writes rows of PROT_CONCURSO_CLASES, each tied to one process run through ID_PROCESO.
 * insertar turns the current property values into an INSERT, and obtenerPorProceso filters the
 * base SELECT by the process id and maps every returned row into a list.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;

    public class PROT_CONCURSO_CLASES : RegistroDeDatos {
        public string CODIGO_INTERNO { get; set; }
        public Nullable<int> CUES_CODIGO { get; set; }
        public string DESCRIPCION { get; set; }
        public int NUMERO_HIJOS { get; set; }
        public int TIPO_AM { get; set; }
        public int NUMERO_MAXIMO { get; set; }
        public int NO_MOSTRAR { get; set; }
        public string ID_PROCESO { get; set; }
        public PROT_CONCURSO_CLASES(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        public PROT_CONCURSO_CLASES() {
        }
        public override string ToString() {
            return this.ToString(this);
        }
        /// <summary>
        /// Returns this same instance when the INSERT affects at least one row and null when it
        /// affects none; any failure is rethrown as a new Exception whose message is the INSERT
        /// text, not the database error.
        /// </summary>
        public PROT_CONCURSO_CLASES insertar() {
            PROT_CONCURSO_CLASES auxPROT_CONCURSO_CLASES = this;
            String auxINSERT = this.generarINSERT(auxPROT_CONCURSO_CLASES);
            try {
                if (_gestorOracle.ejecutarSentencia(auxINSERT) == 0) {
                    auxPROT_CONCURSO_CLASES = null;
                }
            }
            catch {
                throw new Exception(auxINSERT);
            }
            return auxPROT_CONCURSO_CLASES;
        }
        public List<PROT_CONCURSO_CLASES> obtenerPorProceso(PROT_PROCESO proceso) {
            List<PROT_CONCURSO_CLASES> auxPROT_CONCURSO_CLASES = null;
            // A null process id becomes an empty string and single quotes are doubled so the value
            // stays inside the SQL literal; the filter is appended to the base query as an AND
            // condition.
            String auxSELECT = this.generarSELECT(this) + String.Format("AND ID_PROCESO='{0}'", (proceso.ID_PROCESO ?? string.Empty).Replace("'", "''"));
            try {
                DataTable auxTable = _gestorOracle.ejecutarSELECT(auxSELECT);
                auxPROT_CONCURSO_CLASES = this.mapear<PROT_CONCURSO_CLASES>(auxTable);
            }
            catch {
                throw new Exception(auxSELECT);
            }
            return auxPROT_CONCURSO_CLASES;
        }

    }
}
