using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta
{
     public class constructorNegocioPropuesta<T> : repositorioLinq where T : class, new()
    {
        private const string DIRECTORIO_PROPUESTA = "propuesta";
        private const string EXTENSION_ARCHIVO_TMP = ".tmp";
        private String _archivoDatos = String.Empty;
        private String _con = String.Empty;
        /// <summary>
        /// Constructor generico, procesa
        /// </summary>
        ///<param name="lote">en caso de artículo le pasa el lote</param> 
        public constructorNegocioPropuesta(PROT_CONCURSO concurso, String lote = "")
        {
            string nombreTipoObjeto = typeof (T).Name;
            var tipoObjeto = typeof(T).Name;
            if (tipoObjeto == "articulo")
            {
                _archivoDatos = lote + ".xml";
            }
            else
            {
                _archivoDatos = nombreTipoObjeto + ".xml";
            }
            _con = negocioConcurso.obtenerCodigoConcurso(concurso);
            RutaArchivoXMLEncriptado = Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA,_con,
                _archivoDatos);
            RutaArchivoXMLDesencriptado = Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA,_con,_archivoDatos + EXTENSION_ARCHIVO_TMP);
        }

        public string directorioDePropuesta()
        {
            return Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA, _con);
        }
    }

    public class negocioEmpresa :
         constructorNegocioPropuesta<Arquitectura.clases.objetos.empresa>
    {
        /// <summary>
        /// Informacion internas de la empresa licitante
        /// </summary> 
        public negocioEmpresa(PROT_CONCURSO concurso):base(concurso,"")
        {
            // negocio para obtener la informaciones de la empresa.
        }
        /// <summary>
        /// Obtiene los datos de la empresa
        /// </summary> 
        public empresa obtenerEmpresa()
        {
            try
            {
                return this.ObtenerDatos<empresa>().First();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public Boolean existeDatosDeEmpresaEnAcuerdoMarco()
        {
            try
            {
                return this.ObtenerDatos<empresa>().Any();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public Boolean guardarEmpresa(empresa empresa)
        {
            try
            {
                return this.GuardarDatos<empresa>(empresa);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }



 }
