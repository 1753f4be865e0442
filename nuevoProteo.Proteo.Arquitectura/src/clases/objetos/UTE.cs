/*
 * XmlSerializer mapping of a UTE element with one CIF1 string.
 */
using System.Xml.Serialization;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    [XmlRoot(ElementName = "UTE")]
    public class UTE
    {
        [XmlElement(ElementName = "CIF1")]
        public string CIF1 { get; set; }
    }
}
