/*
 * Holds one value-list row with an int code, a description and a process identifier, and defers
 * construction and text output to RegistroDeDatos.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	public class PROT_LISTA_VALOR : RegistroDeDatos 
	{
		/// <summary>
		/// Plain int, so an unset code reads as 0.
		/// </summary>
		public int CODIGO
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
		/// String identifier; no format is enforced here.
		/// </summary>
		public string ID_PROCESO
		{
			get;
			set;
		}

		/// <summary>
		///	Constructor de la clase PROT_LISTA_VALOR.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_LISTA_VALOR(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_LISTA_VALOR.cs
        /// </summary>
        public PROT_LISTA_VALOR()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            // Passes this instance to the base formatter.
            return base.ToString(this);
        }
	}
}
