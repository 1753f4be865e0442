/*
 * Maps a CLASE XML element that carries only a CODIGO child.
 */
using System.Xml.Serialization;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    [XmlRoot(ElementName = "CLASE")]
    public class CLASE
    {
        [XmlElement(ElementName = "CODIGO")]
        public string CODIGO { get; set; }
    }
}
