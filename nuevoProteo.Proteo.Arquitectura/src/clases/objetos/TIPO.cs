/*
 * Maps a TIPO XML element that carries only a CODIGO child.
 */
using System.Xml.Serialization;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    [XmlRoot(ElementName = "TIPO")]
    public class TIPO
    {
        [XmlElement(ElementName = "CODIGO")]
        public string CODIGO { get; set; }
    }
}
