/*
 * Checks whether a lot has a questionnaire, using the ClaseGlobal cache when it is set and
 * otherwise reading through the base class with the concurso given to the constructor.
 */
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using System;
using System.Data;
using System.Linq;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
    public class negocioProtCuestionario : constructorNegocio<PROT_CUESTIONARIO>
    {
        public negocioProtCuestionario(PROT_CONCURSO concurso) : base(concurso) { }

        /// <summary>
        /// True when any questionnaire's CODIGO equals lote.CUES_CODIGO; false for no match and
        /// also for any exception, such as a null lote.
        /// </summary>
        public bool LoteConCuestionarioAsociado(PROT_CONCURSO_CLASES lote)
        {
            try
            {
                if (ClaseGlobal.Global_PROT_CUESTIONARIOS == null)
                {
                    return ObtenerDatosFiltrados<PROT_CUESTIONARIO>(x => x.CODIGO == lote.CUES_CODIGO).Any();
                }
                else
                {
                    return ClaseGlobal.Global_PROT_CUESTIONARIOS.Where(x=>x.CODIGO == lote.CUES_CODIGO).Any();
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
