/*
 * Locates and loads the application's settings, saves them back, and lists the framework-agreement
 * folders, all under a root folder fixed when the single AppManager instance is first created.
 * Loaded settings go into the static configuracion field and the tramitación type into
 * ClaseGlobal. So obtenerConfiguracion must run before descriptivoAplicacion, or before any code
 * reading that type, can see real values. Reading and writing are delegated to FicherosManager,
 * which is given both the main XML path and a sibling .tmp path.
 */
using nuevoProteo.Proteo.Arquitectura.clases;
using nuevoProteo.Proteo.Arquitectura.clases.operaciones;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using nuevoProteo.Framework.Infraestructura.Operaciones;
using System.Windows.Forms;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio;

namespace nuevoProteo.Proteo.Arquitectura.clases
{
    public class AppManager
    {
        /// <summary>
        /// These names are joined under the root as &lt;root&gt;/config/Aplicacion/config.xml for
        /// the settings, plus config.xml.tmp beside it, and &lt;root&gt;/config/AcuerdosMarco/
        /// holds one subfolder per agreement.
        /// </summary>
        private const string DIRECTORIO_CONFIGURACION = "config";
        private const string DIRECTORIO_CONFIGURACION_ACUERDOSMARCO = "AcuerdosMarco";
        private const string DIRECTORIO_CONFIGURACION_APLICACION = "Aplicacion";
        private const string ARCHIVO_CONFIGURACION_APLICACION = "config.xml";
        private const string EXTENSION_ARCHIVO_TMP = ".tmp";
        private const string DESCRIPTIVO_APLICACION = "{0}-Versión {1}. ";

        private static AppManager instance;
        private string _pathRaiz = string.Empty;

        /// <summary>
        /// Static, so every caller shares it; it stays null until obtenerConfiguracion succeeds.
        /// </summary>
        public static config configuracion;
        public static nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo.PROT_CONCURSO acuerdoMarco;

        private AppManager(string auxPathArchivoExe)
        {
            _pathRaiz = auxPathArchivoExe;
        }

        /// <summary>
        /// Only the path passed on the first call is used; later calls return the same instance and
        /// ignore their argument.
        /// </summary>
        public static AppManager getInstance(string auxPathArchivoExe)
        {
            if (instance == null)
            {
                instance = new AppManager(auxPathArchivoExe);
            }
            return instance;
        }

        /// <summary>
        /// Función que carga la configuración de la aplicación
        /// </summary>
        public bool obtenerConfiguracion()
        {
            bool resultado = false;
            try
            {
                string pathArchivoConfiguracion = Path.Combine(_pathRaiz, DIRECTORIO_CONFIGURACION, DIRECTORIO_CONFIGURACION_APLICACION, ARCHIVO_CONFIGURACION_APLICACION);
                string pathArchivoConfiguracionTemporal = Path.Combine(_pathRaiz, DIRECTORIO_CONFIGURACION, DIRECTORIO_CONFIGURACION_APLICACION, ARCHIVO_CONFIGURACION_APLICACION + EXTENSION_ARCHIVO_TMP);
                // Only the first element of the deserialized list is kept; an empty list makes the
                // [0] index throw, and the catch below rethrows it.
                configuracion = new FicherosManager().obtenerXML<config>(pathArchivoConfiguracion, pathArchivoConfiguracionTemporal)[0];
                //Tipo de tramitación (1 acuerdo marco: "oferta"; 2 SDA: "formulario")
                ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada = configuracion.SDA;

                resultado = true;
            }
            catch (Exception ex)
            {
                resultado = false;
                // The flag is reset and the exception rethrown, so callers get either true or an
                // exception, never false.
                throw ex;
            }
            return resultado;
        }

        /// <summary>
        /// Función que guarda la nueva configuración de la aplicación
        /// </summary>
        public bool guardarConfiguracion(config objConfiguracion)
        {
            bool resultado = false;
            try
            {
                string pathArchivoConfiguracion = Path.Combine(_pathRaiz, DIRECTORIO_CONFIGURACION, DIRECTORIO_CONFIGURACION_APLICACION, ARCHIVO_CONFIGURACION_APLICACION);
                string pathArchivoConfiguracionTemporal = Path.Combine(_pathRaiz, DIRECTORIO_CONFIGURACION, DIRECTORIO_CONFIGURACION_APLICACION, ARCHIVO_CONFIGURACION_APLICACION + EXTENSION_ARCHIVO_TMP);
                // The temporary path is passed before the final one here, the reverse of the order
                // given to obtenerXML; the result is whatever generarXML reports.
                resultado = new FicherosManager().generarXML<config>(new List<config>() { objConfiguracion }, pathArchivoConfiguracionTemporal, pathArchivoConfiguracion);
            }
            catch (Exception ex)
            {
                resultado = false;
                throw ex;
            }
            return resultado;
        }


        /// <summary>
        /// Función que realiza la comprobación si existe más de un acuerdo marco
        /// </summary>
        public bool hayVariosAMxDirectorio()
        {
            bool resultado = false;
            try
            {
                List<string> lstAMxDirectorio = obtenerListadoAMxDirectorio();

                // The listing is null when there are no subfolders, so zero or one folder gives
                // false and two or more give true.
                if (lstAMxDirectorio != null && lstAMxDirectorio.Count > 1)
                {
                    resultado = true;
                }
                else
                {
                    resultado = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return resultado;
        }

        /// <summary>
        /// Función que retorna el listado de Acuerdos marco por cada directorio
        /// </summary>
        public List<string> obtenerListadoAMxDirectorio()
        {
            List<string> resultado = null;
            try
            {
                // GetDirectories throws if config/AcuerdosMarco does not exist, and that exception
                // reaches the caller unchanged.
                DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(_pathRaiz, DIRECTORIO_CONFIGURACION, DIRECTORIO_CONFIGURACION_ACUERDOSMARCO));

                foreach (DirectoryInfo auxDirectorio in dirInfo.GetDirectories().ToList())
                {
                    // The list is created on the first subfolder, so a folder with no subfolders
                    // yields null rather than an empty list; only direct subfolder names are
                    // added, not nested ones.
                    if (resultado == null)
                    {
                        resultado = new List<string>();
                    }
                    resultado.Add(auxDirectorio.Name);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return resultado;
        }


        /// <summary>
        /// Función que retorna el descriptivo de la aplicación
        /// </summary>
        public static string descriptivoAplicacion()
        {
            if (configuracion != null)
            {
                // Example: name "App" and version "2.0" give "App-Versión 2.0. " including the
                // trailing space.
                return string.Format(DESCRIPTIVO_APLICACION, configuracion.nombreAplicacion, configuracion.versionAplicacion);
            }
            return string.Empty;
        }
    }
}
