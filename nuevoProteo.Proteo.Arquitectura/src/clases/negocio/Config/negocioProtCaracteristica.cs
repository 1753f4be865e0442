/*
 * Reads characteristics for the current framework agreement, which is passed to the base
 * constructor. GetDescripcionCaracteristica looks in the ClaseGlobal cache when it is set and
 * reads through the base class otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
    public class negocioProtCaracteristica : constructorNegocio<PROT_CARACTERISTICA>
    {
        public negocioProtCaracteristica() : base(AppManager.acuerdoMarco) { }

        /// <summary>
        /// The file paths were fixed in the base constructor from PROT_CARACTERISTICA, not from
        /// this method's T.
        /// </summary>
        public List<T> ListaCaracteristicas<T>() where T : class,new()
        {
            return ObtenerDatos<T>();
        }

        public List<T> ListaCaracteristicas<T>(Func<T, bool> filtro) where T : class,new()
        {
            return ObtenerDatosFiltrados<T>(filtro);
        }

        /// <summary>
        /// Returns the first characteristic whose CODIGO matches, or null both when none matches
        /// and when the lookup throws.
        /// </summary>
        public PROT_CARACTERISTICA GetDescripcionCaracteristica(int codCaracteristica)
        {
            try
            {
                if (nuevoProteo.Proteo.Arquitectura.clases.objetos.ClaseGlobal.Global_PROT_CARACTERISTICAS == null)
                {
                    return ObtenerDatosFiltrados<PROT_CARACTERISTICA>(x => x.CODIGO == codCaracteristica).FirstOrDefault();
                }
                else
                {
                    return nuevoProteo.Proteo.Arquitectura.clases.objetos.ClaseGlobal.Global_PROT_CARACTERISTICAS.Where(x => x.CODIGO == codCaracteristica).FirstOrDefault();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
