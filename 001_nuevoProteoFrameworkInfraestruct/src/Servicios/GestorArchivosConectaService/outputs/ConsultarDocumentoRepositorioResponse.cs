using ConectaRepositorio.Clases.Logica;

namespace nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.outputs
{
    /// <summary>
    /// Área agrupada de datos de respuesta 
    /// </summary>
    public class ConsultarDocumentoRepositorioResponse : ConectaRepositorio.Clases.Logica.ConsultarDocumentoRepositorioResponse
    {     
    }
}
