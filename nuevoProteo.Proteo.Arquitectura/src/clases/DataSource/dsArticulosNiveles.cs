/*
 * Read-only article row carrying a second level under the lot, the sub-lot, as well as article
 * codes, descriptions, validation result and price. All values are strings set once through the
 * constructor, and mapeadorArticulo's ObtenerArticulosNiveles returns lists of it.
 */
namespace nuevoProteo.Proteo.Arquitectura.clases.DataSource
{
	public class dsArticulosNiveles
	{
		private string _codLote;
		private string _desLote;
		private string _codSubLote;
		private string _desSubLote;
		private string _codigo_articulo;
		private string _codigoSecuencial;
		private string _descripcionCorta;
		private string _descripcionLarga;
		private string _resultadoValidacion;
		private string _precio;

		/// <summary>
		/// The sub-lot code and description come right after the lot pair. Swapping argument
		/// positions would silently mislabel rows, since every parameter is a string.
		/// </summary>
		public dsArticulosNiveles(string auxCodLote, string auxDesLote, string auxCodSubLote, string auxDesSubLote, string auxCodigo_articulo, string auxCodigoSecuencial, string auxDescripcionCorta, string auxDescripcionLarga, string auxResultadoValidacion, string auxPrecio)
		{
			_codLote = auxCodLote;
			_desLote = auxDesLote;
			_codSubLote = auxCodSubLote;
			_desSubLote = auxDesSubLote;
			_codigo_articulo = auxCodigo_articulo;
			_codigoSecuencial = auxCodigoSecuencial;
			_descripcionCorta = auxDescripcionCorta;
			_descripcionLarga = auxDescripcionLarga;
			_resultadoValidacion = auxResultadoValidacion;
			_precio = auxPrecio;
		}

		/// <summary>
		/// Unlike dsArticulos, this row offers no combined lot "code-description" property, only
		/// the separate parts.
		/// </summary>
		public string COD_LOTE
		{
			get
			{
				return _codLote;
			}
		}

		public string DESC_LOTE
		{
			get
			{
				return _desLote;
			}
		}

		/// <summary>
		/// Joins sub-lot code and description with a hyphen: "0301" and "Firmes" give
		/// "0301-Firmes". A null part formats as empty text.
		/// </summary>
		public string CODDES_SUBLOTE
		{
			get
			{
				return string.Format("{0}-{1}", _codSubLote, _desSubLote);
			}
		}

		public string COD_SUBLOTE
		{
			get
			{
				return _codSubLote;
			}
		}

		public string DESC_SUBLOTE
		{
			get
			{
				return _desSubLote;
			}
		}

		public string CODIGO_ARTICULO
		{
			get
			{
				return _codigo_articulo;
			}
		}

		public string CODIGO_SECUENCIAL
		{
			get
			{
				return _codigoSecuencial;
			}
		}

		public string DESCRIPCION_CORTA
		{
			get
			{
				return _descripcionCorta;
			}
		}

		public string DESCRIPCION_LARGA
		{
			get
			{
				return _descripcionLarga;
			}
		}

		public string RESULTADO_VALIDACION
		{
			get
			{
				return _resultadoValidacion;
			}
		}

		/// <summary>
		/// The price stays the string passed in, so no numeric check or conversion happens here.
		/// </summary>
		public string PRECIO
		{
			get
			{
				return _precio;
			}
		}
	}
}
