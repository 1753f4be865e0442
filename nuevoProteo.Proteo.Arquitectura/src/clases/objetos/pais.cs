/*
 * Defines pais, a RegistroDeDatos with id and descripcion strings, built either with an XML file
 * path handed to the base constructor or with none.
 */
using System.Xml.Serialization;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    public class pais : RegistroDeDatos
    {
        #region constructores
        public pais(string pathFicheroXML) : base(pathFicheroXML) { }
        public pais() { }
        #endregion
    
        #region propiedades
        /// <summary>
        /// id is a string, so lookups compare text and "01" does not match "1".
        /// </summary>
        public string id { get; set; }
        public string descripcion { get; set; }
        
        #endregion
    }
}
