/*
 * Read-only record pairing a lot with an internal code, an int questionnaire code and a
 * description. The constructor fills it, and mapeadorTipoSubtipo returns lists of it from
 * getTiposXAM.
 */
namespace nuevoProteo.Proteo.Arquitectura.clases.DataSource
{
	public class dsTiposXAM
	{
		private string _lote;
		private string _codigo_interno;
		private int _cues_codigo;
		private string _descripcion;

		public dsTiposXAM(string lote, string codigo_interno, int cues_codigo, string descripcion)
		{
			_lote = lote;
			_codigo_interno = codigo_interno;
			_cues_codigo = cues_codigo;
			_descripcion = descripcion;
		}

		public string LOTE
		{
			get
			{
				return _lote;
			}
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
	}
}
