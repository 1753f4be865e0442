/*
 * Defines municipio, a RegistroDeDatos with idprovincia, idmunicipio and descripcion strings,
 * built either with an XML file path passed to the base or with none.
 */
using System.Xml.Serialization;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    public class municipio : RegistroDeDatos
    {
        #region constructores
        public municipio(string pathFicheroXML) : base(pathFicheroXML) { }
        public municipio() { }
        #endregion
    
        #region propiedades
        /// <summary>
        /// Both ids are strings, so any matching on them compares text, where "01" and "1" differ.
        /// </summary>
        public string idprovincia { get; set; }
        public string idmunicipio { get; set; }
        public string descripcion { get; set; }
        
        #endregion
    }
}
