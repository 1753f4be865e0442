/*
 * Loads the characteristic definitions of a questionnaire type through
 * negocioImpresion.getCaracteristicasXTipo, keeping the latest list in a field that each call
 * overwrites.
 */
using nuevoProteo.Proteo.Arquitectura.clases.DataSource;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Informes;
using System.Collections.Generic;

namespace nuevoProteo.Proteo.Arquitectura.clases.Informes.clases
{
	public class mapeadorCaracteristica
	{
		private List<dsCaracteristicasXTipo> _lstCarac = new List<dsCaracteristicasXTipo>();

		public List<dsCaracteristicasXTipo> ObtenerCaracteristicasTipo(int codigoCuestionario)
		{
			this._lstCarac = new negocioImpresion().getCaracteristicasXTipo(codigoCuestionario);

			return this._lstCarac;
		}
	}
}
