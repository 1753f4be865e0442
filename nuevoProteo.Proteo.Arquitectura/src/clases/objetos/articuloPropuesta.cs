using System.Collections.Generic;
using System.Linq;
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    /// <summary>
    /// Artículo del borrador de la propuesta de un lote (se guarda en propuesta/&lt;concurso&gt;/&lt;lote&gt;.xml)
    /// </summary>
    public class articulo : RegistroDeDatos
    {
        public enum enumResultado_validacion
        {
            articuloNOValidado = 0,
            articuloValidadoResultadoCorrecto = 1,
            articuloValidadoResultadoIncompleto = 2
        }

        public articulo(string pathFicheroXML) : base(pathFicheroXML) { }
        public articulo() { }

        public string codigo_articulo { get; set; }
        public string secuencial { get; set; }
        public string descripcion_corta { get; set; }
        public string descripcion_larga { get; set; }
        public int resultado_validacion { get; set; }
        public List<caracteristica> caracteristicas { get; set; }

        /// <summary>
        /// Copia del artículo con copia propia de sus características
        /// </summary>
        public new articulo Clone()
        {
            articulo copia = (articulo)base.Clone();
            copia.caracteristicas = caracteristicas?.Select(c => (caracteristica)c.Clone()).ToList();
            return copia;
        }

        /// <summary>
        /// Indica si los dos artículos tienen las mismas características con los mismos valores
        /// </summary>
        public bool EqualsXCaracteristicas(articulo otro)
        {
            List<caracteristica> propias = caracteristicas ?? new List<caracteristica>();
            List<caracteristica> ajenas = otro?.caracteristicas ?? new List<caracteristica>();
            return otro != null && propias.Count == ajenas.Count && propias.All(c => ajenas.Any(o =>
                o.codigo_caracteristica == c.codigo_caracteristica && (o.valor_caracteristica ?? "") == (c.valor_caracteristica ?? "")));
        }
    }
}
