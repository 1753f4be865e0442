/*
 * Builds a dictionary of characteristic-group code to description for a requested set of codes. It
 * reads from ClaseGlobal's group cache once that is loaded, and otherwise queries the repository.
 * Codes with no match are simply absent, and any failure makes the method return null.
 */
using nuevoProteo.Framework.Infraestructura;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
    public class negocioProtCaracteristicaGrupo : constructorNegocio<PROT_CARACTERISTICA_GRUPO>
    {
        /// <summary>
        /// The base repository is built from AppManager.acuerdoMarco, so instances depend on that
        /// being set before construction.
        /// </summary>
        public negocioProtCaracteristicaGrupo() : base(AppManager.acuerdoMarco) { }


        public Dictionary<int, string> obtenerCodigoDescripcionGruposCuestionario(List<int> lstCodigosGrupoCuestionario)
        {
            try
            {
                // While the global cache is null, the filter runs through ObtenerDatosFiltrados.
                // Once it is loaded, the same filter runs in memory, and a stale cache returns
                // stale descriptions.
                if (ClaseGlobal.Global_PROT_CARACTERISTICAS_GRUPOS == null)
                    return ObtenerDatosFiltrados<PROT_CARACTERISTICA_GRUPO>(a => lstCodigosGrupoCuestionario.Contains(a.CODIGO)).Select(a => new { DESCRIPCION = a.DESCRIPCION, CODIGO = a.CODIGO })
                                                                                                                                .OrderBy(a => a.CODIGO)
                                                                                                                                .ToDictionary(b => b.CODIGO, b => b.DESCRIPCION);
                else 
                    return ClaseGlobal.Global_PROT_CARACTERISTICAS_GRUPOS.Where(a => lstCodigosGrupoCuestionario.Contains(a.CODIGO)).Select(a => new { DESCRIPCION = a.DESCRIPCION, CODIGO = a.CODIGO })
                                                                                                                                    .OrderBy(a => a.CODIGO)
                                                                                                                                    .ToDictionary(b => b.CODIGO, b => b.DESCRIPCION);
            }
            catch (Exception ex) { return null; }
        }
    }
}
