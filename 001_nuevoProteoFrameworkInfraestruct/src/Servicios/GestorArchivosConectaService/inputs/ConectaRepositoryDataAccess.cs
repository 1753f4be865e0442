using ConectaRepositorio.swConectaSWRepositorio;

namespace nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.inputs
{
    /// <summary>
    /// Data Access necesario para poder usar elementos de Conecta
    /// </summary>
    public class ConectaRepositoryDataAccess : WcfFileSystemRepositoryDataAccess
    {
    }
}
