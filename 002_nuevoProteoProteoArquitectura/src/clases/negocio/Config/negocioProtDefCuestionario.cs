using System;
using System.Collections.Generic;
using System.Linq;
using sol = nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;


namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
  public class negocioProtDefCuestionario : constructorNegocio<nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo.PROT_DEF_CUESTIONARIO>
  {
    public negocioProtDefCuestionario(sol.PROT_CONCURSO concurso) : base(concurso)
    {
      
    }

    public List<int> GetCodigosGrupoCuestionario(int cuestionario)
    {
      try
      {
        List<int> datos = (from x in this.ObtenerDatosFiltrados<sol.PROT_DEF_CUESTIONARIO>(x => x.CUES_CODIGO == cuestionario)
                          orderby x.ORDEN select x.GRCA_CODIGO).Distinct().ToList();
        
        return datos;
      }
      catch (Exception)
      {
        return null;
      }
    }

    public List<sol.PROT_DEF_CUESTIONARIO> GetGrupoCuestionario(int cuestionario)
    {
      try
      {
        if (ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS == null)
        {
          List<sol.PROT_DEF_CUESTIONARIO> datos = (from x in this.ObtenerDatosFiltrados<sol.PROT_DEF_CUESTIONARIO>(x=> x.CUES_CODIGO == cuestionario)
                                                  orderby x.ORDEN select x).ToList();
          return datos;
        }
        else
        {
          List<sol.PROT_DEF_CUESTIONARIO> datos = (from x in ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS
                                                  where x.CUES_CODIGO == cuestionario
                                                  orderby x.ORDEN ascending
                                                  select x).ToList();
          return datos;
        }
        
      }
      catch (Exception)
      {
        return null;
      }
    }
  }


  public class negocioProtValor : constructorNegocio<nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo.PROT_VALOR>
  {
    public negocioProtValor() : base(AppManager.acuerdoMarco)
    {
    }

    public List<sol.PROT_VALOR> GetValores(int codigo)
    {
      try
      {
        List<sol.PROT_VALOR> datos = this.ObtenerDatosFiltrados<sol.PROT_VALOR>(x=> x.CODIGO == codigo);
        return datos;
      }
      catch (Exception)
      {
        return null;
      }
    }

    public List<sol.PROT_VALOR> GetValores()
    {
      try
      {
        if (ClaseGlobal.Global_PROT_VALORES == null)
        {
          List<sol.PROT_VALOR> datos = this.ObtenerDatos<sol.PROT_VALOR>();
          return datos;
        }
        else
        {
          return ClaseGlobal.Global_PROT_VALORES;
        }
      }
      catch (Exception)
      {
        return null;
      }
    }

  }





  public class negocioProtValorLista : constructorNegocio<nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo.PROT_VALOR_LISTA>
  {
    public negocioProtValorLista() : base(AppManager.acuerdoMarco)
    {
    }

    public List<sol.PROT_VALOR_LISTA> GetValorLista(int codigo)
    {
      try
      {

        List<sol.PROT_VALOR_LISTA> datos = this.ObtenerDatosFiltrados<sol.PROT_VALOR_LISTA>(x => x.VALO_CODIGO == codigo);
        return datos;

      }
      catch (Exception)
      {
        return null;
      }
    }
  }


}
