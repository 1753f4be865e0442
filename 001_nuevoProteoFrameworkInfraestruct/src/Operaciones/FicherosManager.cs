/*
 * Serializes object lists to XML through XMLManager and, when encryption is active, encrypts or
 * decrypts the file with SeguridadManager, using settings from the application's appSettings. To
 * write, the encrypting generarXML creates plaintext XML at a temporary path, encrypts it into the
 * final path and deletes the plaintext. obtenerXML does the reverse: it decrypts to a temporary
 * path, deserializes that file and deletes it. When activarEncriptacion is false, both methods
 * treat the "encrypted" path as a plain XML file. Every public method catches exceptions and
 * reports failure as false or null instead of throwing.
 */
using nuevoProteo.Framework.Infraestructura.Operaciones.GestionFicheros;
using nuevoProteo.Framework.Infraestructura.Operaciones.Seguridad;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

namespace nuevoProteo.Framework.Infraestructura.Operaciones
{
    public class FicherosManager
    {
        public FicherosManager()
        {
        }

        #region HELPERS
        /// <summary>
        /// A missing claveEncriptar setting yields null, ToString then throws, and the catch falls
        /// back to a built-in literal.
        /// </summary>
        private String getCLAVEENCRIPTAR()
        {
            String _res = String.Empty;
            try
            {
                _res = ConfigurationManager.AppSettings["claveEncriptar"].ToString();
            }
            catch
            {
                _res = "<clave-16-bytes>";
            }

            return _res;
        }

        /// <summary>
        /// Reads vectorEncriptar in the same way, falling back to a built-in literal when the
        /// setting is absent.
        /// </summary>
        private String getVECTORENCRIPTAR()
        {
            String _res = String.Empty;
            try
            {
                _res = ConfigurationManager.AppSettings["vectorEncriptar"].ToString();
            }
            catch
            {
                _res = "<vector-16-byte>";
            }

            return _res;
        }

        /// <summary>
        /// A missing setting, or text that Convert.ToBoolean cannot parse (anything but true or
        /// false), turns encryption on.
        /// </summary>
        private Boolean getACTIVARENCRIPTACION()
        {
            Boolean _res = false;
            try
            {
                _res = Convert.ToBoolean(ConfigurationManager.AppSettings["activarEncriptacion"].ToString());
            }
            catch
            {
                _res = true;
            }

            return _res;
        }
        #endregion

        /// <summary>
        /// With encryption on, XML goes to rutaArchivoXMLDesencriptado, is encrypted into
        /// rutaArchivoEncriptado, and the first file is then deleted, so only the encrypted file
        /// remains.
        /// </summary>
        public Boolean generarXML<T>(List<T> listaDeElementos, String rutaArchivoXMLDesencriptado, string rutaArchivoEncriptado) where T : class, new()
        {
            Boolean _generado = false;
            try
            {
                // With encryption off, the XML is written straight to the final path and the
                // encryption branch below is skipped.
                if (!getACTIVARENCRIPTACION())
                {
                    rutaArchivoXMLDesencriptado = rutaArchivoEncriptado;
                }
                
                _generado = new XMLManager().generarXML<T>(listaDeElementos, rutaArchivoXMLDesencriptado);
                
                if (_generado && getACTIVARENCRIPTACION())
                {
                    _generado = new SeguridadManager().EncriptarArchivo(rutaArchivoXMLDesencriptado, rutaArchivoEncriptado, getCLAVEENCRIPTAR(), getVECTORENCRIPTAR());
                    // EncriptarArchivo throws rather than returning false, so on failure the catch
                    // returns false and the plaintext file stays on disk.
                    if (_generado)
                        File.Delete(rutaArchivoXMLDesencriptado);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return _generado;
        }

        /// <summary>
        /// Returns null if decryption or deserialization throws; it also returns null when
        /// DesencriptarArchivo reports false.
        /// </summary>
        public List<T> obtenerXML<T>(String rutaArchivoXMLEncriptado, String rutaArchivoXMLDesencriptado) where T : class, new()
        {
            List<T> _lista = null;
            try
            {
                if (getACTIVARENCRIPTACION())
                { 
                    if(new SeguridadManager().DesencriptarArchivo(rutaArchivoXMLEncriptado, rutaArchivoXMLDesencriptado, getCLAVEENCRIPTAR(), getVECTORENCRIPTAR()))
                    {
                        _lista = new XMLManager().obtenerXML<T>(rutaArchivoXMLDesencriptado);
                        // The decrypted temporary file is deleted only when deserialization
                        // produced a list; otherwise it is left in place.
                        if (_lista != null) 
                            File.Delete(rutaArchivoXMLDesencriptado);
                    }
                }
                else
                {
                    // Without encryption, the file at the encrypted path is read directly as plain
                    // XML.
                    rutaArchivoXMLDesencriptado = rutaArchivoXMLEncriptado;
                    _lista = new XMLManager().obtenerXML<T>(rutaArchivoXMLDesencriptado);
                }
            }
            catch(Exception)
            {
                return null;
            }
            return _lista;
        }

        public Boolean generarXML<T>(List<T> listaDeElementos, String rutaArchivoXML) where T : class, new()
        {
            try
            {
                return new XMLManager().generarXML<T>(listaDeElementos, rutaArchivoXML);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public Boolean generarXMLSinTagArray<T>(List<T> listaDeElementos, String rutaArchivoXML) where T : class, new()
        {
            try
            {
                return new XMLManager().generarXMLSinTagArray<T>(listaDeElementos, rutaArchivoXML);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true even if the file was already absent, because File.Delete ignores a missing
        /// file in an existing directory; it returns false for errors such as a missing directory
        /// or denied access.
        /// </summary>
        public Boolean eliminarXML(String rutaArchivoXML)
        {
            try
            {
                File.Delete(rutaArchivoXML);
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the base names of .xml files whose name is exactly six digits, in the order
        /// Directory.GetFiles yields them. For example, 123456.xml gives 123456, while 12345.xml
        /// and a12345.xml are skipped. Returns null if the directory cannot be read.
        /// </summary>
        public List<String> ObtenerFicherosPropuesta(String ruta)
        {
            try
            {
                List<String> lista = new List<string>();

                var files = Directory.GetFiles(ruta, "*.xml");

                foreach (var f in files)
                {
                    var nombre = Path.GetFileNameWithoutExtension(f);
                    var match = System.Text.RegularExpressions.Regex.IsMatch(nombre, @"^[0-9]{6}$");
                    if (match) lista.Add(nombre);
                }

                return lista;
            }
            catch
            {
                return null;
            }
        }
    }
}
