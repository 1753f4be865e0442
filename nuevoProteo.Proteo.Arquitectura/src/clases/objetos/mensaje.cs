/*
 * Data record that adds nothing to RegistroDeDatos. Its path constructor passes the XML file path
 * on to the base.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    public class mensaje : RegistroDeDatos
    {
        #region constructores
        public mensaje(string pathFicheroXML) : base(pathFicheroXML) { }
        public mensaje() { }
        #endregion
    }
}
