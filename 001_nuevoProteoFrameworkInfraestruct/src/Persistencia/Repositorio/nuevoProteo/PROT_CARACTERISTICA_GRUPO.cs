/*
 * Holds one characteristic-group row with a code, a description and a process identifier, and
 * passes construction and text output to RegistroDeDatos.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	public class PROT_CARACTERISTICA_GRUPO : RegistroDeDatos 
	{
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
		/// Typed as string while CODIGO is int; the two are never converted into each other here.
		/// </summary>
		public string ID_PROCESO
		{
			get;
			set;
		}

		/// <summary>
		///	Constructor de la clase PROT_CARACTERISTICA_GRUPO.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_CARACTERISTICA_GRUPO(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_CARACTERISTICA_GRUPO.cs
        /// </summary>
        public PROT_CARACTERISTICA_GRUPO()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            // Hands the current instance to the base formatter, which builds the record's data
            // string.
            return base.ToString(this);
        }
	}
}
