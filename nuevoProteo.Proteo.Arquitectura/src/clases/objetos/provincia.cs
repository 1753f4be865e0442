/*
 * Defines provincia, a RegistroDeDatos with id, descripcion and Codigo_NUTS strings, built either
 * with an XML file path handed to the base or with none.
 */
using System.Xml.Serialization;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    public class provincia : RegistroDeDatos
    {
        #region constructores
        public provincia(string pathFicheroXML) : base(pathFicheroXML) { }
        public provincia() { }
        #endregion
    
        #region propiedades
        public string id { get; set; }
        public string descripcion { get; set; }
        /// <summary>
        /// Codigo_NUTS is a third string code stored beside id, and nothing here keeps the two in
        /// step.
        /// </summary>
        public string Codigo_NUTS { get; set; }
        #endregion
    }
}
