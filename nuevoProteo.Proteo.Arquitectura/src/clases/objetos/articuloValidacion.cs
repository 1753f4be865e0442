using System.Collections.Generic;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    /// <summary>
    /// Resultado de validar un artículo: el artículo y la validación de cada característica
    /// </summary>
    public class articuloValidacion
    {
        public articulo articuloV { get; set; }
        public List<caracteristicaValidacion> caracteristicasV { get; set; }
    }
}
