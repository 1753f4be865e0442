/*
 * Holds one row of two int codes, VALO_CODIGO and LIVA_CODIGO, with no other data, and relies on
 * RegistroDeDatos for construction and text output.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	public class PROT_VALOR_LISTA : RegistroDeDatos 
	{
		/// <summary>
		/// Both codes are non-nullable ints, so an instance with only one code set carries 0 in the
		/// other.
		/// </summary>
		public int VALO_CODIGO
		{
			get;
			set;
		}

		public int LIVA_CODIGO
		{
			get;
			set;
		}

		/// <summary>
		///	Constructor de la clase PROT_VALOR_LISTA.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_VALOR_LISTA(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_VALOR_LISTA.cs
        /// </summary>
        public PROT_VALOR_LISTA()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            // Formats this pair through the base.
            return base.ToString(this);
        }
	}
}
