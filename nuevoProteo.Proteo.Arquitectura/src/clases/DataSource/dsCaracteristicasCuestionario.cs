namespace nuevoProteo.Proteo.Arquitectura.clases.DataSource
{
	/// <summary>
	/// Definition of one questionnaire characteristic. It holds an int code, data type,
	/// description, label, int length and digit limits, int sign and amount indicators, units and a
	/// process id, all set by the constructor and read through get-only properties.
	/// </summary>
	public class dsCaracteristicasCuestionario
	{
		private string _codigoCuestionario;
		private int _codigo;
		private string _tipo_dato;
		private string _descripcion;
		private string _etiqueta;
		private int _longitud_maxima;
		private int _posiciones_enteras;
		private int _posiciones_decimales;
		private int _indicador_signo;
		private int _indicador_importe;
		private string _unidades_medida;
		private string _id_proceso;

		/// <summary>
		/// The integer parameters are stored as given. No range check ties posiciones_enteras plus
		/// posiciones_decimales to longitud_maxima.
		/// </summary>
		public dsCaracteristicasCuestionario(string codigoCuestionario, int codigo, string tipo_dato, string descripcion, string etiqueta, int longitud_maxima, int posiciones_enteras, int posiciones_decimales, int indicador_signo, int indicador_importe, string unidades_medida, string id_proceso)
		{
			_codigoCuestionario = codigoCuestionario;
			_codigo = codigo;
			_tipo_dato = tipo_dato;
			_descripcion = descripcion;
			_etiqueta = etiqueta;
			_longitud_maxima = longitud_maxima;
			_posiciones_enteras = posiciones_enteras;
			_posiciones_decimales = posiciones_decimales;
			_indicador_signo = indicador_signo;
			_indicador_importe = indicador_importe;
			_unidades_medida = unidades_medida;
			_id_proceso = id_proceso;
		}

		public string CODIGO_CUESTIONARIO
		{
			get
			{
				return _codigoCuestionario;
			}
		}

		public int CODIGO
		{
			get
			{
				return _codigo;
			}
		}

		public string TIPO_DATO
		{
			get
			{
				return _tipo_dato;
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

		public int LONGITUD_MAXIMA
		{
			get
			{
				return _longitud_maxima;
			}
		}

		public int POSICIONES_ENTERAS
		{
			get
			{
				return _posiciones_enteras;
			}
		}

		public int POSICIONES_DECIMALES
		{
			get
			{
				return _posiciones_decimales;
			}
		}

		/// <summary>
		/// INDICADOR_SIGNO and INDICADOR_IMPORTE are plain ints passed through unchanged; their
		/// meaning is decided by the code that builds or reads them.
		/// </summary>
		public int INDICADOR_SIGNO
		{
			get
			{
				return _indicador_signo;
			}
		}

		public int INDICADOR_IMPORTE
		{
			get
			{
				return _indicador_importe;
			}
		}

		public string UNIDADES_MEDIDA
		{
			get
			{
				return _unidades_medida;
			}
		}

		public string ID_PROCESO
		{
			get
			{
				return _id_proceso;
			}
		}
	}
    /// <summary>
    /// Fetches the characteristic definitions of a questionnaire through
    /// negocioImpresion.GetCaracteristicasPCC, creating a fresh business object on each call.
    /// </summary>
    public class GenerarCaracCues
	{
		/// <summary>
		/// Starts as an empty list and is overwritten by every ObtenerCaracteristicasTipo call, so
		/// it only keeps the most recent result.
		/// </summary>
		private System.Collections.Generic.List<dsCaracteristicasCuestionario> _lstCarac = new System.Collections.Generic.List<dsCaracteristicasCuestionario>();

		/// <summary>
		/// Takes the questionnaire code as an int, although each returned row exposes
		/// CODIGO_CUESTIONARIO as a string. Whatever the business call returns, null included, is
		/// passed back unchanged.
		/// </summary>
		public System.Collections.Generic.List<dsCaracteristicasCuestionario> ObtenerCaracteristicasTipo(int codigoCuestionario)
		{
			this._lstCarac = new negocio.Informes.negocioImpresion().GetCaracteristicasPCC(codigoCuestionario);
		
			return this._lstCarac;
		}
	}
}
