using System.Collections.Generic;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    /// <summary>
    /// Resultado de validar una característica; listaValidaciones es null cuando es correcta
    /// </summary>
    public class caracteristicaValidacion
    {
        public struct stValidacion
        {
            public string sPROPIEDAD { get; set; }
            public string sVALOR { get; set; }
        }

        public caracteristica caracteristica { get; set; }
        public string descripcion { get; set; }
        public List<stValidacion> listaValidaciones { get; set; }
    }
}

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos.CaracteristicaValidaciones
{
}
