using System.Collections.Generic;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;

namespace nuevoProteo.Proteo.Arquitectura.clases.ViewModels
{
    /// <summary>
    /// Definición en el cuestionario de una característica de un grupo
    /// </summary>
    public struct stDefinicion_Cuestionario
    {
        public string indicaciones, cumplimiento, valorDefecto, valorMinimo, valorMaximo, consignacion;
        public int importeGebac, orden;
        public PROT_CARACTERISTICA caracteristica;

        public stDefinicion_Cuestionario(string indicaciones, string cumplimiento, string valorDefecto, string valorMinimo, string valorMaximo,
            int importeGebac, string consignacion, int orden, PROT_CARACTERISTICA caracteristica)
        {
            this.indicaciones = indicaciones;
            this.cumplimiento = cumplimiento;
            this.valorDefecto = valorDefecto;
            this.valorMinimo = valorMinimo;
            this.valorMaximo = valorMaximo;
            this.importeGebac = importeGebac;
            this.consignacion = consignacion;
            this.orden = orden;
            this.caracteristica = caracteristica;
        }
    }

    /// <summary>
    /// Característica de un grupo del cuestionario, para construir su control (con los valores de su lista, si la tiene)
    /// </summary>
    public class DetalleViewModel
    {
        public stDefinicion_Cuestionario definicionCuestionario { get; set; }
        public Dictionary<string, string> valoresCombo { get; set; }
    }
}
