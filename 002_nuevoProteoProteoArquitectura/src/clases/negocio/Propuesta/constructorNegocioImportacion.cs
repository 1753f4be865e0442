using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Framework.Infraestructura.Servicios.Excel;
using nuevoProteo.Proteo.Arquitectura.constructorExcel;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
using System;
using System.Xml.Serialization;
using System.IO;
using nuevoProteo.Proteo.wucListaItems;
using nuevoProteo.Proteo.Acceso;
using System.Windows.Forms;
using nuevoProteo.Proteo.Encriptado;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta
{
    public class constructorNegocioImportacion<T> : repositorioLinq
        where T : class, new()
{
        const String DIRECTORIO_PROPUESTA = "propuesta";
        const String EXTENSION_ARCHIVO_TMP = ".tmp";
        private string _pathRaiz = string.Empty;
        private string _archivoDatos = string.Empty;
        private String _con = String.Empty;
        public constructorNegocioImportacion(PROT_CONCURSO concurso, string lote = "", Boolean dirTemporal = false)
    {

         string name = typeof(T).Name;

         string _name = typeof(T).Name;

        if (_name == "articulo")
        {
            _archivoDatos = lote + ".xml";

        }
        else
        {

            _archivoDatos = name + ".xml";
        }


        _con = negocioConcurso.obtenerCodigoConcurso(concurso) + ((dirTemporal) ? EXTENSION_ARCHIVO_TMP : String.Empty);

        RutaArchivoXMLEncriptado = Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA, _con , _archivoDatos);
        RutaArchivoXMLDesencriptado = Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA, _con, _archivoDatos + EXTENSION_ARCHIVO_TMP);
        }

    }
}
