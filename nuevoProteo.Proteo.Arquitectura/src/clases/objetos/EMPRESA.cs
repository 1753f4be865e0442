/*
 * Defines two shapes of company data: EMPRESA maps an EMPRESA XML element for XmlSerializer, while
 * empresa is a RegistroDeDatos whose properties carry no XML attributes and which can be built
 * with or without an XML file path. Nothing here converts one into the other, and their fields
 * differ: empresa adds acuerdoMarco, provincia and a country code, while EMPRESA holds a nested
 * UTE.
 */
using System.Xml.Serialization;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio;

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
        /// <summary>
        /// As a bool, PYME must be serialized as xsd boolean text such as true, false, 1 or 0, and
        /// XmlSerializer throws on other text.
        /// </summary>
        [XmlElement(ElementName = "PYME")]
        public bool PYME { get; set; }
        /// <summary>
        /// UTE is read as a nested element mapped by its own class.
        /// </summary>
        [XmlElement(ElementName = "UTE")]
        public UTE UTE { get; set; }
    }

    public class empresa : RegistroDeDatos
    {
        /// <summary>
        /// The path goes to the RegistroDeDatos base constructor, while the parameterless
        /// constructor calls the base parameterless one.
        /// </summary>
        public empresa(string pathFicheroXML) : base(pathFicheroXML) { }
        public empresa() { }

        public string acuerdoMarco { get; set; }
        public string nombre { get; set; }
        /// <summary>
        /// Here UTE is only a flag, whereas EMPRESA holds a whole UTE object.
        /// </summary>
        public bool indicador_ute { get; set; }
        public string cif { get; set; }
        public string direccion { get; set; }
        /// <summary>
        /// Both a country code and a country name are stored, and likewise codProvincia and
        /// provincia.
        /// </summary>
        public string CodigoPais { get; set; }
        public string pais { get; set; }
        public string codProvincia { get; set; }
        public string provincia { get; set; }
        public string municipio { get; set; }
        public string codigo_postal { get; set; }
        public string telefono { get; set; }
        public string fax { get; set; }
        public string correoElectronicoNotificaciones { get; set; }
        public string web { get; set; }
        public bool PYME { get; set; }
    }
}
