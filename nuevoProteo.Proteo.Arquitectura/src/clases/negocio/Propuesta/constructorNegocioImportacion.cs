/*
 * Works out, for one contest, where an encrypted XML data file and its decrypted temporary copy
 * live, under a "propuesta" folder beside the application's executable. The constructor picks the
 * file name from T, builds the contest folder name, and sets both paths.
 */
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
        private String _directorioConcurso = String.Empty;
        /// <summary>
        /// lote is only used when T is named articulo; with the default empty lote the file name
        /// becomes just ".xml".
        /// </summary>
        public constructorNegocioImportacion(PROT_CONCURSO concurso, string lote = "", Boolean dirTemporal = false)
    {

         string nombreTipoObjeto = typeof(T).Name;

        // This compares T's simple name, without namespace, case-sensitively.
        if (nombreTipoObjeto == "articulo")
        {
            _archivoDatos = lote + ".xml";

        }
        else
        {

            _archivoDatos = nombreTipoObjeto + ".xml";
        }


        // With dirTemporal true, a contest code "X" gives the folder "X.tmp" instead of "X".
        _directorioConcurso = negocioConcurso.obtenerCodigoConcurso(concurso) + ((dirTemporal) ? EXTENSION_ARCHIVO_TMP : String.Empty);

        RutaArchivoXMLEncriptado = Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA, _directorioConcurso , _archivoDatos);
        // The decrypted file shares the folder and gains ".tmp", so "L1.xml" pairs with
        // "L1.xml.tmp".
        RutaArchivoXMLDesencriptado = Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA, _directorioConcurso, _archivoDatos + EXTENSION_ARCHIVO_TMP);
        }

    }
}
