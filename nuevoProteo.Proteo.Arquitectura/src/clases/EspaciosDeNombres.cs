// Espacios de nombres que los ficheros importan sin usar ningún tipo suyo.
namespace nuevoProteo.Proteo.Arquitectura.clases.operaciones { }
namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Concurso { }
namespace nuevoProteo.Proteo.Arquitectura.constructorExcel { }
namespace nuevoProteo.Proteo.wucListaItems { }
namespace nuevoProteo.Proteo.Acceso { }
namespace nuevoProteo.Proteo.Encriptado { }
namespace nuevoProteo.Framework.Negocio { }
namespace nuevoProteo.Framework.Infraestructura.Delegados { }
namespace nuevoProteo.Framework.Infraestructura.Servicios.Excel { }
namespace nuevoProteo.Proteo.Arquitectura.controles.Dialogos
{
    /// <summary>
    /// Empty class with no members, so the controles.Dialogos namespace declares one type.
    /// </summary>
    public class dlgPrincipal { }
}
