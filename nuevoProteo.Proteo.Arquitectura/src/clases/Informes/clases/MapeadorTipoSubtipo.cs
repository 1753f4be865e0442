/*
 * Loads the type entries from negocioImpresion.getTiposXAM; despite the method name, the result is
 * a list of dsTiposXAM. The field is null until the first call.
 */
using nuevoProteo.Proteo.Arquitectura.clases.DataSource;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Informes;
using System.Collections.Generic;

namespace nuevoProteo.Proteo.Arquitectura.clases.Informes.clases
{
	public class mapeadorTipoSubtipo
	{
		private List<dsTiposXAM> _lstTiposSubtiposClase;

		public List<dsTiposXAM> ObtenerProteoConcursoClase()
		{
			_lstTiposSubtiposClase = new negocioImpresion().getTiposXAM();

			return _lstTiposSubtiposClase;
		}
	}
}
