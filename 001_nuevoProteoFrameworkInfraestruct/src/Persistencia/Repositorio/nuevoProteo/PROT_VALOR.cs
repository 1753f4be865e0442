/*
 * Holds one value row made of an int code, the value text, an int flag and a process identifier,
 * with construction and text output left to RegistroDeDatos.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo
{
	public class PROT_VALOR : RegistroDeDatos 
	{
		public int CODIGO
		{
			get;
			set;
		}

		/// <summary>
		/// The value is kept as text whatever it holds, so no parsing happens here.
		/// </summary>
		public string VALOR
		{
			get;
			set;
		}

		/// <summary>
		/// Int flag that reads as 0 when unset.
		/// </summary>
		public int INDICADOR_ORIGINAL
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
		///	Constructor de la clase PROT_VALOR.cs.
		/// </summary>
		/// <param name="pathFicheroXML">Ruta del fichero XML de configuracion.</param>
		public PROT_VALOR(string pathFicheroXML)
			: base(pathFicheroXML)
		{
		}

        /// <summary>
        /// Constructor de la clase PROT_VALOR.cs
        /// </summary>
        public PROT_VALOR()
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
