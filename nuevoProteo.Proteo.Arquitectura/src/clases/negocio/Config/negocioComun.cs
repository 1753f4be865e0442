/*
 * Reads application-wide reference lists: provinces, messages, countries and municipalities. Each
 * method builds a constructorNegocio with no concurso, so its paths point under config/Aplicacion
 * named after the entity type. Each call builds a new reader rather than using a cache, and any
 * exception comes back as null.
 */
using System;
using System.Collections.Generic;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
    public class negocioComun
    {
        public List<provincia> obtenerProvincias()
        {
            try
            {
                return (new constructorNegocio<provincia>()).ObtenerDatos<provincia>();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public List<mensaje> obtenerMensajes()
        {
            try
            {
                return (new constructorNegocio<mensaje>()).ObtenerDatos<mensaje>();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public List<pais> obtenerPaises()
        {
            try
            {
                return (new constructorNegocio<pais>()).ObtenerDatos<pais>();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public List<municipio> obtenerMunicipios(string idProvincia)
        {
            try
            {
                // Matches municipalities by exact string equality on idprovincia, so a null or
                // differently formatted id gives no matches rather than an error.
                return (new constructorNegocio<municipio>()).ObtenerDatosFiltrados<municipio>(muni => muni.idprovincia == idProvincia);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Unfiltered overload: returns every municipality of every province.
        /// </summary>
        public List<municipio> obtenerMunicipios()
        {
            try
            {
                return (new constructorNegocio<municipio>()).ObtenerDatos<municipio>();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
