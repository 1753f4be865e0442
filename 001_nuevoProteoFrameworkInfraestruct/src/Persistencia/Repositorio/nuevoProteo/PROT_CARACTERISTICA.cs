/*
 * Holds one characteristic row as a set of public auto-properties and leaves construction and text
 * output to RegistroDeDatos. No persistence calls appear here, so loading and saving happen only
 * through code that works with the base class.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	/// <summary>
	/// Every property is a plain get/set pair with no validation, so values such as negative
	/// lengths or digit positions pass through unchanged.
	/// </summary>
	public class PROT_CARACTERISTICA : RegistroDeDatos 
	{
		public int CODIGO
		{
			get;
			set;
		}

		public string TIPO_DATO
		{
			get;
			set;
		}

		public string DESCRIPCION
		{
			get;
			set;
		}

		public string ETIQUETA
		{
			get;
			set;
		}

		public int LONGITUD_MAXIMA
		{
			get;
			set;
		}

		public int POSICIONES_ENTERAS
		{
			get;
			set;
		}

		public int POSICIONES_DECIMALES
		{
			get;
			set;
		}

		public int INDICADOR_SIGNO
		{
			get;
			set;
		}

		public int INDICADOR_IMPORTE
		{
			get;
			set;
		}

		public string UNIDADES_MEDIDA
		{
			get;
			set;
		}

		public string ID_PROCESO
		{
			get;
			set;
		}

		/// <summary>
		///	Constructor de la clase PROT_CARACTERISTICA.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_CARACTERISTICA(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_CARACTERISTICA.cs
        /// </summary>
        public PROT_CARACTERISTICA()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            // Passes this instance so the base formats this record's own properties.
            return base.ToString(this);
        }
	}
}
