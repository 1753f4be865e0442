/*
 * Flat view model that puts one article characteristic next to its definition fields (type,
 * lengths, limits) and its questionnaire rule fields, so one object carries everything needed to
 * check a value.
 */
using nuevoProteo.Proteo.Arquitectura.clases.objetos;

namespace nuevoProteo.Proteo.Arquitectura.clases.ViewModels
{
    /// <summary>
    /// Característica de un artículo unida a su definición y a la regla del cuestionario
    /// </summary>
    public class validacionViewModel
    {
        /// <summary>
        /// The article's characteristic object, kept alongside the loose fields below.
        /// </summary>
        public caracteristica carac { get; set; }
        public bool indicador_valido { get; set; }
        public string valor_caracteristica { get; set; }
        public string descripcion_caracteristica { get; set; }
        public int codCaracteristica { get; set; }
        public string etiqueta { get; set; }
        public int indicador_importe { get; set; }
        /// <summary>
        /// Size limits are held as ints, while valor_maximo and valor_minimo below are strings.
        /// </summary>
        public int longitud_maxima { get; set; }
        public int posiciones_decimales { get; set; }
        public int posiciones_enteras { get; set; }
        public string tipo_dato { get; set; }
        public string consignacion { get; set; }
        public string indicaciones { get; set; }
        public int indicador_etiqueta { get; set; }
        public string valor_maximo { get; set; }
        public string valor_minimo { get; set; }
        public int importeGebac { get; set; }
        public string cumplimiento { get; set; }
    }
}
