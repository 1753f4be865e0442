/*
 * Thin adapter that turns report requests for articles into negocioImpresion calls. Each method
 * creates a new business object, stores the returned list in a field, and returns that same list.
 * Each call replaces the stored list, so the fields only reflect the latest request.
 */
using nuevoProteo.Proteo.Arquitectura.clases.DataSource;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Informes;
using System.Collections.Generic;

namespace nuevoProteo.Proteo.Arquitectura.clases.Informes.clases
{
    public class mapeadorArticulo
    {
		private List<dsArticulos> _lstArticulos = new List<dsArticulos>();
		private List<dsArticulosNiveles> _lstArticulosNiveles = new List<dsArticulosNiveles>();

		/// <summary>
		/// The state filter and the optional lot, "" by default, are passed straight to
		/// getArticulos.
		/// </summary>
		public List<dsArticulos> ObtenerArticulos(Enumerador.eFiltroEstadoArticulo estadoArticulos, string lote = "")
		{
			_lstArticulos = new negocioImpresion().getArticulos(estadoArticulos, lote);

			return _lstArticulos;
		}

		/// <summary>
		/// Returns a list, not a single row, for one article code, which suits list-based report
		/// sources.
		/// </summary>
		public List<dsArticulos> ObtenerArticulo(string codigoArticulo)
		{
			_lstArticulos = new negocioImpresion().getArticulo(codigoArticulo);

			return _lstArticulos;
		}

		public List<dsArticulosNiveles> ObtenerArticulosNiveles(Enumerador.eFiltroEstadoArticulo estadoArticulos)
		{
			_lstArticulosNiveles = new negocioImpresion().getArticulosNiveles(estadoArticulos);

			return _lstArticulosNiveles;
		}
	}
}
