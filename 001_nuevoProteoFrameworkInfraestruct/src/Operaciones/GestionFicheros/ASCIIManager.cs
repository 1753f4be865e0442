/*
 * Lazily created singleton that reads a whole text file into a string. The constructor is private,
 * so getInstance is the only way to obtain the instance.
 */
using System;
using System.IO;

namespace nuevoProteo.Framework.Infraestructura.Operaciones.GestionFicheros
{
	[Serializable]
	public class ASCIIManager
	{
		#region CAMPOS DE CLASE

		private static ASCIIManager instance = null;

		#endregion CAMPOS DE CLASE

		#region CAMPOS de INSTANCIA



		#endregion CAMPOS de INSTANCIA

		#region Propiedades



		#endregion PROPIEDADES

		#region Constructores

		private ASCIIManager()
		{
			//Nada que hacer
		}

		#endregion CONSTRUCTORES

		#region Metodos

		public static ASCIIManager getInstance()
		{
			if (instance == null)
			{
				instance = new ASCIIManager();
			}
			return instance;
		}

		/// <summary>
		/// A null or empty path returns an empty string without touching the disk. Otherwise
		/// StreamReader reads the whole file, detecting the encoding from a byte order mark and
		/// defaulting to UTF-8. Read errors propagate to the caller.
		/// </summary>
		public string leerASCII(String auxASCIIFilePath)
		{
			String _asciiContent = string.Empty;
			try
			{
				if (!String.IsNullOrEmpty(auxASCIIFilePath))
				{
					using (StreamReader _objReader = new StreamReader(auxASCIIFilePath))
					{
						_asciiContent = _objReader.ReadToEnd();
					}
				}
			}
			catch (Exception ee)
			{
				throw ee;
			}
			return _asciiContent;
		}
		#endregion METODOS
	}
}
