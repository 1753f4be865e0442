/*
 * Declares the four document operations that GestorArchivosService implements: create, delete and
 * two forms of lookup. A caller going through the interface type gets the optional parameter
 * defaults declared here, while calls on the class use the class's own defaults. Both sets match
 * and must be changed together.
 */
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.Enums;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.inputs;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.outputs;

namespace nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService
{
    /// <summary>
    /// Contrato del servicio gestor de archivos para el repositorio conecta
    /// </summary>
    public interface IGestorArchivosService
    {
        /// <summary>
        /// Unlike the other three operations, creation takes the content bytes and the optional
        /// fields but no rutaRelativa.
        /// </summary>
        AgregarDocumentoRepositorioResponse CrearDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, ConectaRepositoryDataAccess conectaRepositoryDataAccess, string nombreFichero, byte[] contenidoBinario, string idPeticion = "", string acuerdoMarco = "", int año = 0, string expediente="", string idCL="");
        EliminarDocumentoRepositorioResponse EliminarDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, ConectaRepositoryDataAccess conectaRepositoryDataAccess, string nombreFichero, string rutaRelativa);
        ConsultarDocumentoRepositorioResponse ConsultarDocumento(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, ConectaRepositoryDataAccess conectaRepositoryDataAccess, string nombreFichero, string rutaRelativa);
        ConsultarDocumentoRepositorioResponse ConsultarDocumentoByStream(EnumTipoEstructuraConecta tipoEstructuraConecta, bool enabledAppSettingConfig, ConectaRepositoryDataAccess conectaRepositoryDataAccess, string nombreFichero, string rutaRelativa);
    }
}
