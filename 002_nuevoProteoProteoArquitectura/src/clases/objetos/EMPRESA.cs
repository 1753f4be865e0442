using System.Xml.Serialization;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    [XmlRoot(ElementName = "EMPRESA")]
    public class EMPRESA
    {
        [XmlElement(ElementName = "NOMBRE")]
        public string NOMBRE { get; set; }
        [XmlElement(ElementName = "CIF")]
        public string CIF { get; set; }
        [XmlElement(ElementName = "DIRECCION")]
        public string DIRECCION { get; set; }
        [XmlElement(ElementName = "LOCALIDAD")]
        public string LOCALIDAD { get; set; }
        [XmlElement(ElementName = "CODIGO_POSTAL")]
        public string CODIGO_POSTAL { get; set; }
        [XmlElement(ElementName = "CODIGO_PROVINCIA")]
        public string CODIGO_PROVINCIA { get; set; }
        [XmlElement(ElementName = "PAIS")]
        public string PAIS { get; set; }
        [XmlElement(ElementName = "TELEFONO")]
        public string TELEFONO { get; set; }
        [XmlElement(ElementName = "FAX")]
        public string FAX { get; set; }
        [XmlElement(ElementName = "CORREO_ELECTRONICO_NOTIFICACION")]
        public string CORREO_ELECTRONICO_NOTIFICACION { get; set; }
        [XmlElement(ElementName = "SEDE_WEB")]
        public string SEDE_WEB { get; set; }
        [XmlElement(ElementName = "PYME")]
        public bool PYME { get; set; }
        [XmlElement(ElementName = "UTE")]
        public UTE UTE { get; set; }
    }
}
