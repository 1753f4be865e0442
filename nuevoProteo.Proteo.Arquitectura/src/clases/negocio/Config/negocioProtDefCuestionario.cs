/*
 * Three data-access classes built on constructorNegocio read questionnaire definition rows, values
 * and value-list entries through ObtenerDatos and ObtenerDatosFiltrados. Two lookups use the lists
 * held in ClaseGlobal when those are non-null and otherwise query through the base class. Every
 * public method catches any exception and returns null, so callers must check for null as well as
 * for an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;


namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
  public class negocioProtDefCuestionario : constructorNegocio<PROT_DEF_CUESTIONARIO>
  {
    public negocioProtDefCuestionario(PROT_CONCURSO concurso) : base(concurso)
    {
      
    }

    public List<int> GetCodigosGrupoCuestionario(int cuestionario)
    {
      try
      {
        // Rows are filtered by questionnaire, sorted by ORDEN and reduced to their group codes,
        // with each GRCA_CODIGO kept once; a questionnaire with no rows gives an empty list.
        return (from x in this.ObtenerDatosFiltrados<PROT_DEF_CUESTIONARIO>(x => x.CUES_CODIGO == cuestionario)
                          orderby x.ORDEN select x.GRCA_CODIGO).Distinct().ToList();
      }
      catch (Exception)
      {
        return null;
      }
    }

    public List<PROT_DEF_CUESTIONARIO> GetGrupoCuestionario(int cuestionario)
    {
      try
      {
        // With no global list the rows come through the base class; otherwise filtering and ORDEN
        // sorting run in memory over ClaseGlobal's list.
        if (ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS == null)
        {
          return (from x in this.ObtenerDatosFiltrados<PROT_DEF_CUESTIONARIO>(x=> x.CUES_CODIGO == cuestionario)
                                                  orderby x.ORDEN select x).ToList();
        }
        else
        {
          return (from x in ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS
                                                  where x.CUES_CODIGO == cuestionario
                                                  orderby x.ORDEN ascending
                                                  select x).ToList();
        }
        
      }
      catch (Exception)
      {
        return null;
      }
    }
  }


  public class negocioProtValor : constructorNegocio<PROT_VALOR>
  {
    /// <summary>
    /// The base class gets AppManager.acuerdoMarco instead of a concurso passed in by the caller.
    /// </summary>
    public negocioProtValor() : base(AppManager.acuerdoMarco)
    {
    }

    public List<PROT_VALOR> GetValores(int codigo)
    {
      try
      {
        return this.ObtenerDatosFiltrados<PROT_VALOR>(x=> x.CODIGO == codigo);
      }
      catch (Exception)
      {
        return null;
      }
    }

    public List<PROT_VALOR> GetValores()
    {
      try
      {
        if (ClaseGlobal.Global_PROT_VALORES == null)
        {
          return this.ObtenerDatos<PROT_VALOR>();
        }
        else
        {
          // The shared ClaseGlobal list instance itself is returned, so a caller that changes it
          // changes it for every later call.
          return ClaseGlobal.Global_PROT_VALORES;
        }
      }
      catch (Exception)
      {
        return null;
      }
    }

  }





  public class negocioProtValorLista : constructorNegocio<PROT_VALOR_LISTA>
  {
    public negocioProtValorLista() : base(AppManager.acuerdoMarco)
    {
    }

    public List<PROT_VALOR_LISTA> GetValorLista(int codigo)
    {
      try
      {

        // Matches on VALO_CODIGO, whereas GetValores(int) matches on CODIGO.
        return this.ObtenerDatosFiltrados<PROT_VALOR_LISTA>(x => x.VALO_CODIGO == codigo);

      }
      catch (Exception)
      {
        return null;
      }
    }
  }


}
