using System.Xml.Serialization;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    public class empresa : RegistroDeDatos
    {
        public empresa(string pathFicheroXML) : base(pathFicheroXML) { }
        public empresa() { }

        public string acuerdoMarco { get; set; }
        public string nombre { get; set; }
        public bool indicador_ute { get; set; }
        public string cif { get; set; }
        public string direccion { get; set; }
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
