/*
 * Maps the catalogue of process types; TIPO_PROCESO names the codes stored in
 * PROT_PROCESO.ID_TIPO_PROCESO.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA {
    using global::nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA;

    public class PROT_TIPO_PROCESO : RegistroDeDatos {

        #region ENUMS
        /// <summary>
        /// PROT_PROCESO converts these values to int when it filters open runs by type, so the
        /// numbers must match the codes in the table.
        /// </summary>
        public enum TIPO_PROCESO {
            VALIDACION_XSLX = 10,
            GENERACION_XML = 20,
            INTEGRACION_GBAC = 30
        };
        #endregion


        #region ATRIBUTOS
        public int ID_TIPO_PROCESO { get; set; }
        public string DESCRIPCION { get; set; }
        #endregion

        #region CONSTRUCTORES
        public PROT_TIPO_PROCESO(string auxCadenaConexion) : base(auxCadenaConexion) {
        }
        #endregion


        #region MÉTODOS
        public override string ToString() {
            return this.ToString(this);
        }
        #endregion
    }
}
