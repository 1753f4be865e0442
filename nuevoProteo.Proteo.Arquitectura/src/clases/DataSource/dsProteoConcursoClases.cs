/*
 * Read-only record for a competition class entry, holding internal code, questionnaire code,
 * description, child count, type, maximum, display flag and process id. It also contains
 * GenerarPCC, which loads these records through negocioImpresion.GetProteoConcursoClase.
 */
namespace nuevoProteo.Proteo.Arquitectura.clases.DataSource
{
	public class dsProtConcursoClase
	{
		private string _codigo_interno;
		private int _cues_codigo;
		private string _descripcion;
		private int _numero_hijos;
		private int _tipo_am;
		private int _numero_maximo;
		private int _no_mostrar;
		private string _id_proceso;

		/// <summary>
		/// All values are copied once into fields. The ints are not range-checked, so a negative
		/// NUMERO_HIJOS or NUMERO_MAXIMO is kept as given.
		/// </summary>
		public dsProtConcursoClase(string codigo_interno, int cues_codigo, string descripcion, int numero_hijos, int tipo_am, int numero_maximo, int no_mostrar, string id_proceso)
		{
			_codigo_interno = codigo_interno;
			_cues_codigo = cues_codigo;
			_descripcion = descripcion;
			_numero_hijos = numero_hijos;
			_tipo_am = tipo_am;
			_numero_maximo = numero_maximo;
			_no_mostrar = no_mostrar;
			_id_proceso = id_proceso;
		}

		public string CODIGO_INTERNO
		{
			get
			{
				return _codigo_interno;
			}
		}

		public int CUES_CODIGO
		{
			get
			{
				return _cues_codigo;
			}
		}

		public string DESCRIPCION
		{
			get
			{
				return _descripcion;
			}
		}

		public int NUMERO_HIJOS
		{
			get
			{
				return _numero_hijos;
			}
		}

		public int TIPO_AM
		{
			get
			{
				return _tipo_am;
			}
		}

		public int NUMERO_MAXIMO
		{
			get
			{
				return _numero_maximo;
			}
		}

		/// <summary>
		/// Kept as an int flag exactly as supplied; this class does not interpret it.
		/// </summary>
		public int NO_MOSTRAR
		{
			get
			{
				return _no_mostrar;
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
    /// Each call builds a new negocioImpresion and replaces _lstPCC. The field stays null until the
    /// first call.
    /// </summary>
    public class GenerarPCC
	{
		private System.Collections.Generic.List<dsProtConcursoClase> _lstPCC;

		/// <summary>
		/// The optional code, "" by default, is forwarded unchanged to GetProteoConcursoClase.
		/// </summary>
		public System.Collections.Generic.List<dsProtConcursoClase> ObtenerProteoConcursoClase(string codigoInterno = "")
		{
            _lstPCC = new negocio.Informes.negocioImpresion().GetProteoConcursoClase(codigoInterno);
		
			return _lstPCC;
		}
	}
}
