/*
 * Maps a SUBTIPO XML element that carries only a CODIGO child string.
 */
using System.Xml.Serialization;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    [XmlRoot(ElementName = "SUBTIPO")]
    public class SUBTIPO
    {
        [XmlElement(ElementName = "CODIGO")]
        public string CODIGO { get; set; }
    }
}
