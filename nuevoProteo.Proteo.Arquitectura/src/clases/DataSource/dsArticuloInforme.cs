/*
 * Read-only report row for one article. It holds lot, article codes, descriptions and validation
 * result as strings, set once by the constructor and exposed through get-only properties, with one
 * property joining lot code and description.
 */
using System;

namespace nuevoProteo.Proteo.Arquitectura.clases.DataSource
{
		/// <summary>
		/// Marked serializable so the runtime's serializers can persist or transfer instances;
		/// every field is a string.
		/// </summary>
		[Serializable]
		public class dsArticuloInforme
		{
			private string _codLote;
			private string _desLote;
			private string _codigo_articulo;
			private string _codigoSecuencial;
			private string _descripcionCorta;
			private string _descripcionLarga;
			private string _resultadoValidacion;

			/// <summary>
			/// Arguments are stored in the order given, with no checks, so nulls or empty texts
			/// pass straight through to the properties.
			/// </summary>
			public dsArticuloInforme(string auxCodLote, string auxDesLote, string auxCodigo_articulo, string auxCodigoSecuencial, string auxDescripcionCorta, string auxDescripcionLarga, string auxResultadoValidacion)
			{
				_codLote = auxCodLote;
				_desLote = auxDesLote;
				_codigo_articulo = auxCodigo_articulo;
				_codigoSecuencial = auxCodigoSecuencial;
				_descripcionCorta = auxDescripcionCorta;
				_descripcionLarga = auxDescripcionLarga;
				_resultadoValidacion = auxResultadoValidacion;
			}

			/// <summary>
			/// Joins code and description with a hyphen: "03" and "Obras" give "03-Obras".
			/// string.Format writes a null argument as nothing, so a null description gives "03-".
			/// </summary>
			public string CODDES_LOTE
			{
				get
				{
					return string.Format("{0}-{1}", _codLote, _desLote);
				}
			}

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
		}
}
