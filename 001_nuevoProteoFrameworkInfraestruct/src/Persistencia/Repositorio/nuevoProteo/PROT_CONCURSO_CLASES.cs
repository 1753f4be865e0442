/*
 * Holds one tender-class row with a string internal code and several int fields, including
 * CUES_CODIGO, and relies on RegistroDeDatos for construction and text output; the Serializable
 * attribute lets the runtime serialize its fields.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	[System.Serializable()] 
	public class PROT_CONCURSO_CLASES : RegistroDeDatos 
	{
		/// <summary>
		/// The internal code is text, while the numeric fields below are plain ints that read as 0
		/// when never set.
		/// </summary>
		public string CODIGO_INTERNO
		{
			get;
			set;
		}

		public int CUES_CODIGO
		{
			get;
			set;
		}

		public string DESCRIPCION
		{
			get;
			set;
		}

		public int NUMERO_HIJOS
		{
			get;
			set;
		}

		public int TIPO_AM
		{
			get;
			set;
		}

		public int NUMERO_MAXIMO
		{
			get;
			set;
		}

		public int NO_MOSTRAR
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
		///	Constructor de la clase PROT_CONCURSO_CLASES.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_CONCURSO_CLASES(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_CONCURSO_CLASES.cs
        /// </summary>
        public PROT_CONCURSO_CLASES()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            // Formats this record through the base class.
            return base.ToString(this);
        }
	}
}
