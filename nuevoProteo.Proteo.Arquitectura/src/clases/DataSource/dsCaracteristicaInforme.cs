/*
 * Read-only report row for one characteristic value of an article. It holds the value, its
 * validation indication, data type, description, label and formatting limits, all as strings.
 * mapeadorArticuloInforme passes lists of these by reference so the business layer can fill them
 * alongside the article rows.
 */
using System;

namespace nuevoProteo.Proteo.Arquitectura.clases.DataSource
{
		/// <summary>
		/// Serializable so instances can be persisted or transferred by the runtime serializers
		/// along with dsArticuloInforme rows.
		/// </summary>
		[Serializable]
		public class dsCaracteristicaInforme
		{
			private string _codigoArticulo;
			private string _codigoCaracteristica;
			private string _valor;
			private string _indicadorValidacion;
			private string _tipoDeDato;
			private string _descripcion;
			private string _etiqueta;
			private string _longitudMaxima;
			private string _posicionesEnteras;
			private string _posicionesDecimales;

			/// <summary>
			/// The limits arrive as text, for example a maximum length "20". They are stored
			/// without parsing, so a non-numeric value is only noticed by whoever converts it.
			/// </summary>
			public dsCaracteristicaInforme(string auxCodigoArticulo, string auxCodigoCaracteristica, string auxValor, string auxIndicadorValidacion, string auxTipoDeDato, string auxDescripcion, string auxEtiqueta, string auxLongitudMaxima, string auxPosicionesEnteras, string auxPosicionesDecimales)
			{
				_codigoArticulo = auxCodigoArticulo;
				_codigoCaracteristica = auxCodigoCaracteristica;
				_valor = auxValor;
				_indicadorValidacion = auxIndicadorValidacion;
				_tipoDeDato = auxTipoDeDato;
				_descripcion = auxDescripcion;
				_etiqueta = auxEtiqueta;
				_longitudMaxima = auxLongitudMaxima;
				_posicionesEnteras = auxPosicionesEnteras;
				_posicionesDecimales = auxPosicionesDecimales;
			}

			public string CODIGO_ARTICULO
			{
				get
				{
					return _codigoArticulo;
				}
			}

			public string CODIGO_CARACTERISTICA
			{
				get
				{
					return _codigoCaracteristica;
				}
			}

			public string VALOR
			{
				get
				{
					return _valor;
				}
			}

			/// <summary>
			/// The property name differs from its field, _indicadorValidacion. Anything binding by
			/// name must use INDICACION_VALIDACION.
			/// </summary>
			public string INDICACION_VALIDACION
			{
				get
				{
					return _indicadorValidacion;
				}
			}

			public string TIPO_DE_DATO
			{
				get
				{
					return _tipoDeDato;
				}
			}

			public string DESCRIPCION
			{
				get
				{
					return _descripcion;
				}
			}

			public string ETIQUETA
			{
				get
				{
					return _etiqueta;
				}
			}

			/// <summary>
			/// The maximum length and the integer and decimal digit counts are strings here,
			/// whereas the questionnaire definition types hold them as int.
			/// </summary>
			public string LONGITUD_MAXIMA
			{
				get
				{
					return _longitudMaxima;
				}
			}

			public string POSICIONES_ENTERAS
			{
				get
				{
					return _posicionesEnteras;
				}
			}

			public string POSICIONES_DECIMALES
			{
				get
				{
					return _posicionesDecimales;
				}
			}
		}
}
