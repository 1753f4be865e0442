/*
 * Maps the catalogue of trámite states in PROT_ESTADOS_TRAMITES_AM and names their codes in
 * ESTADOS so queries can use them.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;

    public class PROT_ESTADOS_TRAMITES_AM : RegistroDeDatos {

        #region ENUMS
        /// <summary>
        /// Codes grow along the workflow, and the history queries take the highest code as a
        /// trámite's current state, so a new state must be numbered by where it falls in that
        /// order; ERROR_EN_GBAC, at 90, outranks FINALIZADO at 80.
        /// </summary>
        public enum ESTADOS {
            INICIADO = 10, /* iniciado */
            CANCELADO = 20, /* cancelado por el usuario en una ejeccución paso a paso */
            ERROR_EN_FICHERO_DE_CONFIGURACION = 30,
            VALIDADO=40, /* este estado indica que el fichero XLSX ha sido validado correctamente */
            ERROR_EN_VALIDACION=50,
            GENERADO_EL_FICHERO_DE_CONFIGURACION=60,
            PENDIENTE_DE_CARGA = 65,
            INTEGRADO_EN_GBAC=70,
            FINALIZADO=80,
            ERROR_EN_GBAC=90
        };
        #endregion


        #region ATRIBUTOS
        public long COD_ESTADO { get; set; }
        public string DESC_ESTADO { get; set; }
        #endregion


        #region CONSTRUCTORES
        public PROT_ESTADOS_TRAMITES_AM(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        #endregion


        #region MÉTODOS
        public override string ToString() {
            return this.ToString(this);
        }
        #endregion
    }
}
