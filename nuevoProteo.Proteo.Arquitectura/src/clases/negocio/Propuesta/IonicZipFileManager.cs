using System.IO;
using Ionic.Zip;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta
{
    /// <summary>
    /// Empaqueta y desempaqueta el directorio de un borrador (paquete DotNetZip)
    /// </summary>
    public class IonicZipFileManager
    {
        /// <summary>
        /// Comprime el directorio en el fichero zip, dentro de la carpeta "directorioEnZip"
        /// </summary>
        public void comprimirDirectorio(string directorio, string directorioEnZip, string ficheroZip)
        {
            using (ZipFile zip = new ZipFile())
            {
                zip.AddDirectory(directorio, directorioEnZip);
                zip.Save(ficheroZip);
            }
        }

        /// <summary>
        /// Descomprime el fichero zip en el directorio donde está
        /// </summary>
        public void descomprimirDirectorio(string ficheroZip)
        {
            descomprimirDirectorio(ficheroZip, Path.GetDirectoryName(ficheroZip));
        }

        public void descomprimirDirectorio(string ficheroZip, string directorioDestino)
        {
            using (ZipFile zip = ZipFile.Read(ficheroZip))
            {
                zip.ExtractAll(directorioDestino, ExtractExistingFileAction.OverwriteSilently);
            }
        }
    }
}
