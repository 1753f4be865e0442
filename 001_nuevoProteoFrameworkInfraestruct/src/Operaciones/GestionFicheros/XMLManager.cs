/*
 * Writes lists of objects to XML files with XmlSerializer and reads them back. generarXML writes
 * the whole list under the serializer's list root element, and obtenerXML reads exactly that shape
 * back into a List<T>. generarXMLSinTagArray instead writes each item as its own element with no
 * list root, so its output does not match what obtenerXML expects. The methods report failure by
 * returning false or null and discard the exception. The instance holds no state, and
 * SleepWhileFileCreated is a static helper that polls the file system.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace nuevoProteo.Framework.Infraestructura.Operaciones.GestionFicheros
{
    /// <summary>
    /// Wrapper de uso para la gestion de ficheros XML
    /// </summary>
    public class XMLManager
    {
        #region constantes

        const string FORMATO_EXCEPCION = "{0}.{1}-->{2}";
        const int _ZERO = 0;

        #endregion

        #region constructores

        public XMLManager() {
            
        }

        #endregion

        #region metodos publicos

        /// <summary>
        /// Genera un archivo XML según los parametros de entrada
        /// </summary>
        /// <typeparam name="T">Genérico que hereda de class y con constructor</typeparam>
        /// <param name="listaDeElementos">Lista de elementos</param>
        /// <param name="rutaArchivoXML">Ruta completa del archivo XML</param>
        /// <returns>True en caso de éxito, False en caso de fallo</returns>
        public bool generarXML<T>(List<T> listaDeElementos, string rutaArchivoXML) where T : class, new()
        {

            bool generado = false;

            try
            {
                // Serializing typeof(List<T>) gives a root element named after the list type
                // (ArrayOfX for an item type X), and obtenerXML relies on that root.
                XmlSerializer xs = new XmlSerializer(typeof(List<T>));

                // FileMode.Create overwrites any existing file at the path. A missing folder makes
                // the constructor throw, which ends as a false return.
                using (FileStream fsXML = new FileStream(rutaArchivoXML, FileMode.Create))
                {
                    //Se crea el file y se realiza la serialización
                    xs.Serialize(fsXML, listaDeElementos);
                }

                generado = true;
            }
            catch (Exception e)
            {
                // Any exception ends as false, including a bad path or a type that XmlSerializer
                // cannot handle, and the message is lost.
                return false;
            }

            return generado;
        }

        /// <summary>
        /// Genera un archivo XML según los parametros de entrada eliminando el tag principal del código XML
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="listaDeElementos">Lista de elementos</param>
        /// <param name="rutaArchivoXML">Ruta completa del archivo XML</param>
        /// <returns>True en caso de éxito, False en caso de fallo</returns>
        public bool generarXMLSinTagArray<T>(List<T> listaDeElementos, string rutaArchivoXML) where T : class, new()
        {

            bool generado = false;

            try
            {
                // An entry with an empty prefix and namespace stops XmlSerializer from declaring
                // the default xsi and xsd namespaces on each element.
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");//importante ya que si no,aparece un atributo raro en el XML final
                // The serializer is built for a single T, so each item becomes its own element
                // under its type's root name, with no enclosing list element.
                XmlSerializer serializador = new XmlSerializer(typeof(T), "");

                XmlWriterSettings settings = new XmlWriterSettings();
                // Omitting the declaration keeps an <?xml ...?> line out of the output.
                settings.OmitXmlDeclaration = true;
                settings.ConformanceLevel = ConformanceLevel.Auto;
                settings.Indent = true;

                using (FileStream fsXML = new FileStream(rutaArchivoXML, FileMode.Create))
                {
                    foreach (T item in listaDeElementos)
                    {
                        // One writer per item, since a writer's document takes a single root element.
                        using (XmlWriter w = XmlWriter.Create(fsXML, settings)) serializador.Serialize(w, item, ns);
                    }

                    // The FileStream has already created the file at this point, so this call
                    // returns after its first one-second sleep and adds that second to every
                    // write.
                    XMLManager.SleepWhileFileCreated(rutaArchivoXML);

                    fsXML.Flush();
                    fsXML.Close();
                }

                generado = true;
            }
            catch (Exception e)
            {
                return false;
            }

            return generado;
        }

        /// <summary>
        /// Espera hasta que el fichero exista
        /// </summary>
        /// <param name="fi"></param>
        /// <returns>True cuando el fichero existe</returns>
        public static bool SleepWhileFileCreated(string fi)
        {
            do
            {
                // The check comes after the sleep, so even a file that already exists costs one
                // second. A file that never appears keeps the loop running, because there is no
                // timeout.
                System.Threading.Thread.Sleep(1000);
            } while (!System.IO.File.Exists(fi));

            return true;
        }

        /// <summary>
        /// Obtiene un archivo XML y lo meter un una lista de un objeto y lo retorna
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rutaArchivoXML"></param>
        /// <returns></returns>
        public List<T> obtenerXML<T>(string rutaArchivoXML) where T : class, new()
        {

            List<T> lista = null;

            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<T>));

                // The reader prohibits DTDs and has no resolver. A file with a DOCTYPE therefore
                // fails to load, null is returned, and no external entities are fetched.
                using (StreamReader strFileXML = new StreamReader(rutaArchivoXML))
                using (XmlReader xmlReader = XmlReader.Create(strFileXML, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    // Deserialize expects the list root written by generarXML. Any other root
                    // element throws, and the method then returns null.
                    lista = (List<T>)xs.Deserialize(xmlReader);
                }

            }
            catch (Exception e)
            {
                // Null here covers a missing file, malformed XML and a mismatched root alike, so
                // callers cannot tell these cases apart.
                return null;
            }

            return lista;
        }
        #endregion

    }
}
