/*
 * Maps a CUESTION XML element with CODIGO, DESC, VALOR and ORDEN children, all kept as strings, so
 * ORDEN sorts as text unless converted first.
 */
using System.Xml.Serialization;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    [XmlRoot(ElementName = "CUESTION")]
    public class CUESTION
    {
        [XmlElement(ElementName = "CODIGO")]
        public string CODIGO { get; set; }
        [XmlElement(ElementName = "DESC")]
        public string DESC { get; set; }
        [XmlElement(ElementName = "VALOR")]
        public string VALOR { get; set; }
        [XmlElement(ElementName = "ORDEN")]
        public string ORDEN { get; set; }
    }
}
