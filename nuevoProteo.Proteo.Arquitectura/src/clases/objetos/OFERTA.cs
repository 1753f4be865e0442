/*
 * XmlSerializer mapping of an OFERTA document: envelope, reference key, contest, company, and the
 * correct and incomplete groups.
 */
using System.Xml.Serialization;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    [XmlRoot(ElementName = "OFERTA")]
    public class OFERTA
    {
        [XmlElement(ElementName = "SOBRE")]
        public string SOBRE { get; set; }
        [XmlElement(ElementName = "CLAVE_REFERENCIA")]
        public string CLAVE_REFERENCIA { get; set; }
        [XmlElement(ElementName = "CONCURSO")]
        public CONCURSO CONCURSO { get; set; }
        [XmlElement(ElementName = "EMPRESA")]
        public EMPRESA EMPRESA { get; set; }
        [XmlElement(ElementName = "CORRECTOS")]
        public CORRECTOS CORRECTOS { get; set; }
        [XmlElement(ElementName = "INCOMPLETOS")]
        public INCOMPLETOS INCOMPLETOS { get; set; }
    }

    [XmlRoot(ElementName = "CONCURSO")]
    public class CONCURSO
    {
        [XmlElement(ElementName = "NUMERO")]
        public string NUMERO { get; set; }
        /// <summary>
        /// The element name contains Ñ. NUMERO and AÑO are read as strings, so no numeric
        /// conversion happens here.
        /// </summary>
        [XmlElement(ElementName = "AÑO")]
        public string AÑO { get; set; }
        [XmlElement(ElementName = "DESCRIPCION")]
        public string DESCRIPCION { get; set; }
    }
}
