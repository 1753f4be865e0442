/*
 * Maps a CORRECTOS root whose ARTICULO children repeat directly under it, with no wrapping list
 * element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    [XmlRoot(ElementName = "CORRECTOS")]
    public class CORRECTOS
    {
        [XmlElement(ElementName = "ARTICULO")]
        public List<ARTICULO> ARTICULO { get; set; }
    }
}
