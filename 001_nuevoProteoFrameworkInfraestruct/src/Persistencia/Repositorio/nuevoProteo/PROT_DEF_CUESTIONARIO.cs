/*
 * Holds one question-definition row that ties CUES_CODIGO, CARA_CODIGO and GRCA_CODIGO together
 * with an optional list code, an order, limits, a default and several int flags; construction and
 * text output go through RegistroDeDatos.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	public class PROT_DEF_CUESTIONARIO : RegistroDeDatos 
	{
		public int CUES_CODIGO
		{
			get;
			set;
		}

		public int CARA_CODIGO
		{
			get;
			set;
		}

		public int GRCA_CODIGO
		{
			get;
			set;
		}

		/// <summary>
		/// The only nullable field in the record, so a definition can carry no list code while
		/// every other int falls back to 0.
		/// </summary>
		public int? LIST_CODIGO
		{
			get;
			set;
		}

		public int ORDEN
		{
			get;
			set;
		}

		/// <summary>
		/// Maximum and minimum are kept as strings, so no numeric comparison between them happens
		/// in this class.
		/// </summary>
		public string VALOR_MAXIMO
		{
			get;
			set;
		}

		public string VALOR_MINIMO
		{
			get;
			set;
		}

		public string CONSIGNACION
		{
			get;
			set;
		}

		public string VALOR_DEFECTO
		{
			get;
			set;
		}

		public string CUMPLIMIENTO
		{
			get;
			set;
		}

		public string INDICACIONES
		{
			get;
			set;
		}

		public int LISTA_TIPO
		{
			get;
			set;
		}

		/// <summary>
		/// Text field; nothing here checks its length or content.
		/// </summary>
		public string LISTA_SEPARADOR
		{
			get;
			set;
		}

		public int DESCCORTA_COMPONE
		{
			get;
			set;
		}

		public int DESCLARGA_COMPONE
		{
			get;
			set;
		}

		public int IMPORTEGEBAC
		{
			get;
			set;
		}

		public int DESCLARGA_ORDEN
		{
			get;
			set;
		}

		public int VALORACION
		{
			get;
			set;
		}

		public int INDICADOR_ETIQUETA
		{
			get;
			set;
		}

		/// <summary>
		///	Constructor de la clase PROT_DEF_CUESTIONARIO.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_DEF_CUESTIONARIO(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_DEF_CUESTIONARIO.cs
        /// </summary>
        public PROT_DEF_CUESTIONARIO()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            // Formats this definition via the base class.
            return base.ToString(this);
        }
	}
}
