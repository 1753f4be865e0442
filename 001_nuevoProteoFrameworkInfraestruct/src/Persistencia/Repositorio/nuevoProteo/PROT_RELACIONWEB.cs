/*
 * Holds one row that pairs a process identifier with the int CUWE_CODIGO and a description, and
 * relies on RegistroDeDatos for construction and text output.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	public class PROT_RELACIONWEB : RegistroDeDatos 
	{
		public string ID_PROCESO
		{
			get;
			set;
		}

		/// <summary>
		/// Non-nullable int, so an unset value reads as 0.
		/// </summary>
		public int CUWE_CODIGO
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
		///	Constructor de la clase PROT_RELACIONWEB.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_RELACIONWEB(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_RELACIONWEB.cs
        /// </summary>
        public PROT_RELACIONWEB()
        {
        }

        /// <summary>
        /// Metodo público que devuelve la cadena de datos correspondiente al registro.
        /// </summary>
        /// <returns>Cadena de datos correspondiente al registro.</returns>
        public override string ToString()
        {
            // Formats this record through the base.
            return base.ToString(this);
        }
	}
}
