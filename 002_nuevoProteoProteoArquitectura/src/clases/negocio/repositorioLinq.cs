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
            FicherosManager objeto = new FicherosManager();
            List<T> listaObjetos = new List<T>();
            listaObjetos = objeto.obtenerXML<T>(_rutaArchivoXMLEncriptado, _rutaArchivoXMLDesencriptado).ToList();
            return listaObjetos;
        }

        public List<T> ObtenerDatosFiltrados<T>(Func<T, Boolean> filtro) where T : class, new()
        {
            FicherosManager objeto = new FicherosManager();
            List<T> listaObjetos = new List<T>();
            listaObjetos = objeto.obtenerXML<T>(_rutaArchivoXMLEncriptado, _rutaArchivoXMLDesencriptado).Where(filtro).ToList();
            return listaObjetos;
        }

        public Boolean GuardarDatos<T>(T entidad) where T : class, new()
        {
            try
            {
                FicherosManager objeto = new FicherosManager();
                List<T> listaObjetos = new List<T>();
                listaObjetos.Add(entidad);
                return objeto.generarXML<T>(listaObjetos, _rutaArchivoXMLDesencriptado, _rutaArchivoXMLEncriptado);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public Boolean GuardarDatos<T>(List<T> listaElementos) where T : class, new()
        {
            try
            {
                FicherosManager objeto = new FicherosManager();
                return objeto.generarXML<T>(listaElementos, _rutaArchivoXMLDesencriptado, _rutaArchivoXMLEncriptado);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
