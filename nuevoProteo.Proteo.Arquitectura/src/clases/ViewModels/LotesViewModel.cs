using System.Collections.Generic;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;

namespace nuevoProteo.Proteo.Arquitectura.clases.ViewModels
{
    /// <summary>
    /// Lote (tipo/subtipo/clase) del concurso tal como se muestra, con sus lotes hijos
    /// </summary>
    public class LotesViewModel
    {
        public PROT_CONCURSO_CLASES protConcursoClase { get; set; }
        public List<LotesViewModel> hijos { get; set; }
    }
}
