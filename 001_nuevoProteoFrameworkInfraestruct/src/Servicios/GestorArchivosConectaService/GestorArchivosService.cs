/*
 * Forwards tender-document operations to the ConectaRepositorio library and converts its replies
 * into this namespace's response types. The constructor builds one CSConectaRepositorio, and every
 * call uses it; the service keeps no other state. Each method passes its arguments through
 * unchanged, then copies the four status fields of the library reply into a new local response
 * object, and a lookup the document bytes too. When the library returns null the method returns
 * null too, so callers must check for null before reading TieneErrores.
 */
using ConectaRepositorio;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.Enums;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.inputs;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.outputs;

namespace nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService
{
    /// <summary>
    /// Facilita el uso del repositorio conecta para los docuemntos de licitación
    /// </summary>
    public class GestorArchivosService : IGestorArchivosService
    {
        /// <summary>
        /// Created in the constructor rather than supplied from outside, so each instance works
        /// with its own CSConectaRepositorio and tests cannot replace it.
        /// </summary>
        private readonly ICSConectaRepositorio _conectaRepository;

        public GestorArchivosService()
        {
            _conectaRepository = new CSConectaRepositorio();
        }

        /// <summary>
        /// Optional values are forwarded exactly as given. An empty string or año 0 reaches the
        /// repository unchanged and is not dropped here.
        /// </summary>
        public AgregarDocumentoRepositorioResponse CrearDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, ConectaRepositoryDataAccess conectaRepositoryDataAccess, string nombreFichero, byte[] contenidoBinario, string idPeticion = "", string acuerdoMarco = "", int año = 0, string expediente = "", string idCL = "")
        {
            AgregarDocumentoRepositorioResponse crearDocumento = null;

            var responseAux = _conectaRepository.CrearDocumento(tipoEstructuraConecta, enabledAppSettingConfig, conectaRepositoryDataAccess, nombreFichero, contenidoBinario, idPeticion, acuerdoMarco, año, expediente, idCL);
            if (responseAux != null)
            {
                // Only AgregacionProcesada, MensajeError, MensajeResumenProcesamiento and
                // TieneErrores are copied. No other data on the library reply is carried into the
                // returned object.
                crearDocumento = new AgregarDocumentoRepositorioResponse()
                {
                    AgregacionProcesada = responseAux.AgregacionProcesada,
                    MensajeError = responseAux.MensajeError,
                    MensajeResumenProcesamiento = responseAux.MensajeResumenProcesamiento,
                    TieneErrores = responseAux.TieneErrores,
                };
            }

            return crearDocumento;
        }

        public EliminarDocumentoRepositorioResponse EliminarDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, ConectaRepositoryDataAccess conectaRepositoryDataAccess, string nombreFichero, string rutaRelativa)
        {
            EliminarDocumentoRepositorioResponse eliminarDocumento = null;

            var responseAux = _conectaRepository.EliminarDocumento(tipoEstructuraConecta, enabledAppSettingConfig, conectaRepositoryDataAccess, nombreFichero, rutaRelativa);
            if (responseAux != null)
            {
                // Same four-field copy as in CrearDocumento, with EliminaciónProcesada as the
                // outcome flag.
                eliminarDocumento = new EliminarDocumentoRepositorioResponse()
                {
                    EliminaciónProcesada = responseAux.EliminaciónProcesada,
                    MensajeError = responseAux.MensajeError,
                    MensajeResumenProcesamiento = responseAux.MensajeResumenProcesamiento,
                    TieneErrores = responseAux.TieneErrores,
                };
            }

            return eliminarDocumento;
        }
        /// <summary>
        /// Same flow as ConsultarDocumentoByStream; the two methods differ only in which repository
        /// method they call.
        /// </summary>
        public ConsultarDocumentoRepositorioResponse ConsultarDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, ConectaRepositoryDataAccess conectaRepositoryDataAccess, string nombreFichero, string rutaRelativa)
        {
            ConsultarDocumentoRepositorioResponse consultarDocumento = null;

            var responseAux = _conectaRepository.ConsultarDocumento(tipoEstructuraConecta, enabledAppSettingConfig, conectaRepositoryDataAccess, nombreFichero, rutaRelativa);
            if (responseAux != null)
            {
                // The status fields and the document bytes are copied. Anything else the repository
                // reply holds is not placed in the returned object.
                consultarDocumento = new ConsultarDocumentoRepositorioResponse()
                {
                    ContenidoBinario = responseAux.ContenidoBinario,
                    ConsultaProcesada = responseAux.ConsultaProcesada,
                    MensajeError = responseAux.MensajeError,
                    MensajeResumenProcesamiento = responseAux.MensajeResumenProcesamiento,
                    TieneErrores = responseAux.TieneErrores,
                };
            }

            return consultarDocumento;
        }

        public ConsultarDocumentoRepositorioResponse ConsultarDocumentoByStream(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, ConectaRepositoryDataAccess conectaRepositoryDataAccess, string nombreFichero, string rutaRelativa)
        {
            ConsultarDocumentoRepositorioResponse consultarDocumento = null;

            // Calls the library's stream-based lookup, but the result is reduced to the same
            // fields as in ConsultarDocumento, so the reply does not show which call was used.
            var responseAux = _conectaRepository.ConsultarDocumentoByStream(tipoEstructuraConecta, enabledAppSettingConfig, conectaRepositoryDataAccess, nombreFichero, rutaRelativa);
            if (responseAux != null)
            {
                consultarDocumento = new ConsultarDocumentoRepositorioResponse()
                {
                    ContenidoBinario = responseAux.ContenidoBinario,
                    ConsultaProcesada = responseAux.ConsultaProcesada,
                    MensajeError = responseAux.MensajeError,
                    MensajeResumenProcesamiento = responseAux.MensajeResumenProcesamiento,
                    TieneErrores = responseAux.TieneErrores,
                };
            }

            return consultarDocumento;
        }          
    }
}
