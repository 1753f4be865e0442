/*
 * Holds one tender row, including an optional validity window, and relies on RegistroDeDatos for
 * construction and for its text form. The class carries the Serializable attribute, so the runtime
 * includes its fields when it serializes an instance.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	[System.Serializable()] 
	public class PROT_CONCURSO : RegistroDeDatos 
	{
		public string CONC_NUMERO
		{
			get;
			set;
		}

		/// <summary>
		/// Stored as a plain int; no conversion to or from a date happens here.
		/// </summary>
		public int CONC_FECHA
		{
			get;
			set;
		}

		public string ID_PROCESO
		{
			get;
			set;
		}

		public string DESCRIPCION
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a missing start of validity stays null instead of becoming
		/// DateTime.MinValue.
		/// </summary>
		public System.DateTime? VIGENCIA_FECHAINICIAL
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable like the start date; nothing here checks that the end falls after the start.
		/// </summary>
		public System.DateTime? VIGENCIA_FECHAFINAL
		{
			get;
			set;
		}

		public string AVISO
		{
			get;
			set;
		}

		public int TIPO_VALORACION
		{
			get;
			set;
		}

		public int GENERACION_OFERTA
		{
			get;
			set;
		}

		public int SDA
		{
			get;
			set;
		}

		/// <summary>
		///	Constructor de la clase PROT_CONCURSO.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_CONCURSO(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_CONCURSO.cs
        /// </summary>
        public PROT_CONCURSO()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            return base.ToString(this);
        }
	}
}
