using System.IO;
using System.Windows.Forms;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
    /// <summary>
    /// clase encargada de crear entidades de negocio pasadas su generico mas la ruta base en la que está el archivo xml serializado, mas
    /// la ruta en la que está el directorio y nombre de cada entidad.
    /// </summary>
    public class constructorNegocio<T> : repositorioLinq where T : class, new()
    {
        private const string DIRECTORIO_CONFIGURACION = "config";
        private const string DIRECTORIO_CONFIGURACION_ACUERDOSMARCO = "AcuerdosMarco";
        private const string EXTENSION_ARCHIVO_TMP = ".tmp";

        private string _archivoDatos = string.Empty;
        private string _dirAplicacion = "Aplicacion";

        public constructorNegocio(PROT_CONCURSO concurso = null)
        {
            var xmlNombre = typeof(T).Name;
            _archivoDatos = xmlNombre + ".xml";

            if (concurso != null)
            {
                var idAcuerdoMarco = negocioConcurso.obtenerCodigoConcurso(concurso);
                RutaArchivoXMLEncriptado = Path.Combine(Application.StartupPath, DIRECTORIO_CONFIGURACION, DIRECTORIO_CONFIGURACION_ACUERDOSMARCO, idAcuerdoMarco, _archivoDatos);
                RutaArchivoXMLDesencriptado = Path.Combine(Application.StartupPath, DIRECTORIO_CONFIGURACION, DIRECTORIO_CONFIGURACION_ACUERDOSMARCO, idAcuerdoMarco, _archivoDatos + EXTENSION_ARCHIVO_TMP);
            }
            else
            {
                RutaArchivoXMLEncriptado = Path.Combine(Application.StartupPath, DIRECTORIO_CONFIGURACION, _dirAplicacion, _archivoDatos);
                RutaArchivoXMLDesencriptado = Path.Combine(Application.StartupPath, DIRECTORIO_CONFIGURACION, _dirAplicacion, _archivoDatos + EXTENSION_ARCHIVO_TMP);
            }
        }
    }
}
