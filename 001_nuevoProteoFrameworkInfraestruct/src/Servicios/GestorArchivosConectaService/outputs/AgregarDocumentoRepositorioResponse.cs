using ConectaRepositorio.Clases.Logica;

namespace nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.outputs
{
    /// <summary>
    /// Área agrupada de datos de respuesta 
    /// </summary>
    public class AgregarDocumentoRepositorioResponse : ConectaRepositorio.Clases.Logica.AgregarDocumentoRepositorioResponse
    {      
    }
}
