/*
 * Holds one web questionnaire row that pairs an int code and a string internal code with the int
 * CUES_CODIGO, leaving construction and text output to RegistroDeDatos.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	public class PROT_CUESTIONARIOWEB : RegistroDeDatos 
	{
		public int CODIGO
		{
			get;
			set;
		}

		public string CODIGO_INTERNO
		{
			get;
			set;
		}

		/// <summary>
		/// Non-nullable int, so an unset value reads as 0 rather than null.
		/// </summary>
		public int CUES_CODIGO
		{
			get;
			set;
		}

		/// <summary>
		///	Constructor de la clase PROT_CUESTIONARIOWEB.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_CUESTIONARIOWEB(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_CUESTIONARIOWEB.cs
        /// </summary>
        public PROT_CUESTIONARIOWEB()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            // Base formatting of this record.
            return base.ToString(this);
        }
	}
}
