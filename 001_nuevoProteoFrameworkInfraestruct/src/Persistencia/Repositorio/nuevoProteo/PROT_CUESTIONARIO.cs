/*
 * Holds one questionnaire row made of an int code, a short description and a process identifier,
 * with construction and text output handled by RegistroDeDatos.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	public class PROT_CUESTIONARIO : RegistroDeDatos 
	{
		/// <summary>
		/// An int property, so an instance built with the parameterless constructor starts at 0
		/// until set.
		/// </summary>
		public int CODIGO
		{
			get;
			set;
		}

		public string DESCRIPCION_CORTA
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
		///	Constructor de la clase PROT_CUESTIONARIO.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_CUESTIONARIO(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_CUESTIONARIO.cs
        /// </summary>
        public PROT_CUESTIONARIO()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            // Gives the base this instance to format.
            return base.ToString(this);
        }
	}
}
