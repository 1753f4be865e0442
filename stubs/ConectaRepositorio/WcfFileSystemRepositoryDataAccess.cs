// Stand-in replacing ConectaRepositorio.swConectaSWRepositorio.WcfFileSystemRepositoryDataAccess:
// the repository settings a caller gives when enabledAppSettingConfig is false.
namespace ConectaRepositorio.swConectaSWRepositorio
{
    public class WcfFileSystemRepositoryDataAccess
    {
        /// <summary>Service address (this machine, e.g. http://127.0.0.1:8080/ConectaSWRepositorio).</summary>
        public string UrlServicio { get; set; }

        /// <summary>Folder on this machine where the documents are kept.</summary>
        public string RutaRepositorio { get; set; }
    }
}
