/*
 * Reads and writes lists of any class type through FicherosManager, using an encrypted and a
 * decrypted XML path that callers set through the two properties before calling. Reads return the
 * whole list or a filtered one; writes hand the list and both paths to generarXML and turn any
 * exception into false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using nuevoProteo.Framework.Infraestructura.Operaciones;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;

using System.Data;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio
{
    public class repositorioLinq
    {
        private string _rutaArchivoXMLEncriptado;
        private string _rutaArchivoXMLDesencriptado;

        public string RutaArchivoXMLEncriptado
        {
            get { return _rutaArchivoXMLEncriptado; }
            set { _rutaArchivoXMLEncriptado = value; }
        }
        public string RutaArchivoXMLDesencriptado
        {
            get { return _rutaArchivoXMLDesencriptado; }
            set { _rutaArchivoXMLDesencriptado = value; }
        }

        public List<T> ObtenerDatos<T>() where T : class, new()
        {
            // A new FicherosManager is created per call, so this class keeps no state except the
            // two paths.
            FicherosManager ficherosManager = new FicherosManager();
            return ficherosManager.obtenerXML<T>(_rutaArchivoXMLEncriptado, _rutaArchivoXMLDesencriptado).ToList();
        }

        public List<T> ObtenerDatosFiltrados<T>(Func<T, Boolean> filtro) where T : class, new()
        {
            FicherosManager ficherosManager = new FicherosManager();
            // The filter runs in memory on the full loaded sequence, and ToList materializes the
            // matches.
            return ficherosManager.obtenerXML<T>(_rutaArchivoXMLEncriptado, _rutaArchivoXMLDesencriptado).Where(filtro).ToList();
        }

        public Boolean GuardarDatos<T>(T entidad) where T : class, new()
        {
            try
            {
                FicherosManager ficherosManager = new FicherosManager();
                // The single entity is wrapped in a one-element list so that it goes through the
                // same generarXML call as the list overload.
                List<T> listaObjetos = new List<T>();
                listaObjetos.Add(entidad);
                // generarXML takes the decrypted path before the encrypted one, the reverse of the
                // order passed to obtenerXML.
                return ficherosManager.generarXML<T>(listaObjetos, _rutaArchivoXMLDesencriptado, _rutaArchivoXMLEncriptado);
            }
            catch (Exception)
            {
                // Any exception becomes false, so callers learn of a failure only through the
                // return value.
                return false;
            }
        }

        public Boolean GuardarDatos<T>(List<T> listaElementos) where T : class, new()
        {
            try
            {
                FicherosManager ficherosManager = new FicherosManager();
                return ficherosManager.generarXML<T>(listaElementos, _rutaArchivoXMLDesencriptado, _rutaArchivoXMLEncriptado);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
