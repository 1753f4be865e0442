/*
 * Maps an ARTICULO XML element for XmlSerializer: scalar values are kept as strings, TIPO, SUBTIPO
 * and CLASE are nested elements each with a CODIGO, and CUESTION repeats.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    [XmlRoot(ElementName = "ARTICULO")]
    public class ARTICULO
    {
        [XmlElement(ElementName = "SECUENCIAL")]
        public string SECUENCIAL { get; set; }
        [XmlElement(ElementName = "CLAVECONCURSO")]
        public string CLAVECONCURSO { get; set; }
        [XmlElement(ElementName = "TIPO")]
        public TIPO TIPO { get; set; }
        [XmlElement(ElementName = "SUBTIPO")]
        public SUBTIPO SUBTIPO { get; set; }
        [XmlElement(ElementName = "CLASE")]
        public CLASE CLASE { get; set; }
        [XmlElement(ElementName = "DESCORTA")]
        public string DESCORTA { get; set; }
        [XmlElement(ElementName = "DESLARGA")]
        public string DESLARGA { get; set; }
        /// <summary>
        /// PRECIO_OFERTADO stays text, so deserialization does no numeric parsing.
        /// </summary>
        [XmlElement(ElementName = "PRECIO_OFERTADO")]
        public string PRECIO_OFERTADO { get; set; }
        /// <summary>
        /// XmlElement on a List maps repeated CUESTION siblings directly under ARTICULO, with no
        /// wrapper element.
        /// </summary>
        [XmlElement(ElementName = "CUESTION")]
        public List<CUESTION> CUESTION { get; set; }
    }
}
