// Stand-in replacing ConectaRepositorio.CSConectaRepositorio / ICSConectaRepositorio (client of the
// Conecta document-repository web service): keeps the documents in a folder of this machine, taken
// from appSettings "ConectaRepositorio.RutaRepositorio" (and "ConectaRepositorio.UrlServicio") or,
// when enabledAppSettingConfig is false, from the data-access object; a relative folder is taken
// from the program's folder (AppDomain base directory). A document lives in
// <folder>/<tipoEstructura>/<rutaRelativa>/<nombreFichero>; on creation rutaRelativa is made of the
// non-empty parts acuerdoMarco/año/expediente/idCL/idPeticion and is reported in the summary text.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using ConectaRepositorio.Clases.Logica;
using ConectaRepositorio.swConectaSWRepositorio;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.Enums;

namespace ConectaRepositorio
{
    public interface ICSConectaRepositorio
    {
        AgregarDocumentoRepositorioResponse CrearDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string nombreFichero, byte[] contenidoBinario, string idPeticion, string acuerdoMarco, int año, string expediente, string idCL);
        EliminarDocumentoRepositorioResponse EliminarDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string nombreFichero, string rutaRelativa);
        ConsultarDocumentoRepositorioResponse ConsultarDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string nombreFichero, string rutaRelativa);
        ConsultarDocumentoRepositorioResponse ConsultarDocumentoByStream(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string nombreFichero, string rutaRelativa);
    }

    public class CSConectaRepositorio : ICSConectaRepositorio
    {
        static string Carpeta(EnumTipoEstructuraConecta tipo, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string rutaRelativa, out string url)
        {
            string raiz = enabledAppSettingConfig ? ConfigurationManager.AppSettings["ConectaRepositorio.RutaRepositorio"] : dataAccess?.RutaRepositorio;
            url = enabledAppSettingConfig ? ConfigurationManager.AppSettings["ConectaRepositorio.UrlServicio"] : dataAccess?.UrlServicio;
            if (string.IsNullOrEmpty(raiz))
            {
                throw new ConfigurationErrorsException("No se ha configurado la carpeta del repositorio (ConectaRepositorio.RutaRepositorio).");
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, raiz, tipo.ToString(), rutaRelativa ?? string.Empty);
        }

        public AgregarDocumentoRepositorioResponse CrearDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string nombreFichero, byte[] contenidoBinario, string idPeticion, string acuerdoMarco, int año, string expediente, string idCL)
        {
            var respuesta = new AgregarDocumentoRepositorioResponse();
            try
            {
                string rutaRelativa = string.Join("/", new[] { acuerdoMarco, año > 0 ? año.ToString() : null, expediente, idCL, idPeticion }.Where(p => !string.IsNullOrEmpty(p)));
                string url;
                string carpeta = Carpeta(tipoEstructuraConecta, enabledAppSettingConfig, dataAccess, rutaRelativa, out url);
                Directory.CreateDirectory(carpeta);
                File.WriteAllBytes(Path.Combine(carpeta, nombreFichero), contenidoBinario);
                respuesta.AgregacionProcesada = true;
                respuesta.MensajeResumenProcesamiento = string.Format("Documento {0} agregado en '{1}' ({2})", nombreFichero, rutaRelativa, url);
            }
            catch (Exception ex)
            {
                respuesta.TieneErrores = true;
                respuesta.MensajeError = ex.Message;
            }
            return respuesta;
        }

        public EliminarDocumentoRepositorioResponse EliminarDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string nombreFichero, string rutaRelativa)
        {
            var respuesta = new EliminarDocumentoRepositorioResponse();
            try
            {
                string url;
                string fichero = Path.Combine(Carpeta(tipoEstructuraConecta, enabledAppSettingConfig, dataAccess, rutaRelativa, out url), nombreFichero);
                if (!File.Exists(fichero))
                {
                    throw new FileNotFoundException("El documento no existe en el repositorio.", nombreFichero);
                }
                File.Delete(fichero);
                respuesta.EliminaciónProcesada = true;
                respuesta.MensajeResumenProcesamiento = string.Format("Documento {0} eliminado de '{1}' ({2})", nombreFichero, rutaRelativa, url);
            }
            catch (Exception ex)
            {
                respuesta.TieneErrores = true;
                respuesta.MensajeError = ex.Message;
            }
            return respuesta;
        }

        public ConsultarDocumentoRepositorioResponse ConsultarDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string nombreFichero, string rutaRelativa)
        {
            return Consultar(tipoEstructuraConecta, enabledAppSettingConfig, dataAccess, nombreFichero, rutaRelativa, false);
        }

        public ConsultarDocumentoRepositorioResponse ConsultarDocumentoByStream(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string nombreFichero, string rutaRelativa)
        {
            return Consultar(tipoEstructuraConecta, enabledAppSettingConfig, dataAccess, nombreFichero, rutaRelativa, true);
        }

        static ConsultarDocumentoRepositorioResponse Consultar(EnumTipoEstructuraConecta tipo, bool enabledAppSettingConfig, WcfFileSystemRepositoryDataAccess dataAccess, string nombreFichero, string rutaRelativa, bool porStream)
        {
            var respuesta = new ConsultarDocumentoRepositorioResponse();
            try
            {
                string url;
                string fichero = Path.Combine(Carpeta(tipo, enabledAppSettingConfig, dataAccess, rutaRelativa, out url), nombreFichero);
                if (porStream)
                {
                    using (var origen = File.OpenRead(fichero))
                    using (var destino = new MemoryStream())
                    {
                        origen.CopyTo(destino);
                        respuesta.ContenidoBinario = destino.ToArray();
                    }
                }
                else
                {
                    respuesta.ContenidoBinario = File.ReadAllBytes(fichero);
                }
                respuesta.ConsultaProcesada = true;
                respuesta.MensajeResumenProcesamiento = string.Format("Documento {0} consultado en '{1}' ({2})", nombreFichero, rutaRelativa, url);
            }
            catch (Exception ex)
            {
                respuesta.TieneErrores = true;
                respuesta.MensajeError = ex.Message;
            }
            return respuesta;
        }
    }
}
