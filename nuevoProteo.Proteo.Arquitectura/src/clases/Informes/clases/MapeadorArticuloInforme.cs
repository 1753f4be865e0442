/*
 * Turns a report's choice of article state into the two flags of
 * negocioImpresion.getArticulosDePropuesta and returns the resulting report rows. The
 * characteristic list travels by reference, so the business call can fill or replace it for the
 * caller.
 */
using nuevoProteo.Proteo.Arquitectura.clases.DataSource;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Informes;
using System.Collections.Generic;

namespace nuevoProteo.Proteo.Arquitectura.clases.Informes.clases
{
	public class mapeadorArticuloInforme
	{
		private List<dsArticuloInforme> _lstArticulo = new List<dsArticuloInforme>();

		public enum ESTADO_ARTICULO : int
				{
					TODOS = 0,
					ERRONEOS = 1,
					CORRECTOS = 2,
				}

		public List<dsArticuloInforme> ObtenerArticulos(ref List<dsCaracteristicaInforme> caracteristicas, string codigoInterno, ESTADO_ARTICULO estadoArticulos)
		{
			switch (estadoArticulos)
			{
				case ESTADO_ARTICULO.TODOS:
					_lstArticulo = new negocioImpresion().getArticulosDePropuesta(ref caracteristicas, codigoInterno, true, true);
					break;
				case ESTADO_ARTICULO.CORRECTOS:
					_lstArticulo = new negocioImpresion().getArticulosDePropuesta(ref caracteristicas, codigoInterno, true, false);
					break;
				case ESTADO_ARTICULO.ERRONEOS:
					_lstArticulo = new negocioImpresion().getArticulosDePropuesta(ref caracteristicas, codigoInterno, false, true);

					break;
			}

			return _lstArticulo;
		}
	}
}
