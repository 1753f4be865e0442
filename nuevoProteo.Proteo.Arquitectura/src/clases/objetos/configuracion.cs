/*
 * Declares config, a RegistroDeDatos holding application settings, and prueba, which exposes no
 * public members.
 */
using System.Xml.Serialization;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    public class prueba
    {
        private string pruebadetalle { get; set; }
    }

    public class config : RegistroDeDatos
    {
        #region constructores
        /// <summary>
        /// The XML path goes to the RegistroDeDatos base constructor, while the parameterless
        /// constructor calls the base parameterless one.
        /// </summary>
        public config(string pathFicheroXML) : base(pathFicheroXML) { }
        public config() { }
        #endregion

        #region propiedades
        /// <summary>
        /// acceso1eraVez and SDA are ints, so they read as 0 until assigned, unlike the string
        /// settings that start null.
        /// </summary>
        public int acceso1eraVez { get; set; }
        public string nombreAplicacion { get; set; }
        public string refAcuerdoMarco { get; set; }
        public string versionAplicacion { get; set; }
        public string descriptivoAplicacion { get; set; }
        public string departamentoAplicacion { get; set; }
        public string ministerioAplicacion { get; set; }
        public int SDA { get; set; }
        #endregion
    }
}
