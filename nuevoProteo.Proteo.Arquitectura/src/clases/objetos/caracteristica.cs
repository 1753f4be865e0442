using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    /// <summary>
    /// Valor de una característica del cuestionario en un artículo de la propuesta
    /// </summary>
    public class caracteristica : RegistroDeDatos
    {
        public caracteristica(string pathFicheroXML) : base(pathFicheroXML) { }
        public caracteristica() { }

        public string codigo_caracteristica { get; set; }
        public string codigo_cuestionario { get; set; }
        public string valor_caracteristica { get; set; }
        public int orden { get; set; }
        public bool indicador_valido { get; set; }
    }
}
