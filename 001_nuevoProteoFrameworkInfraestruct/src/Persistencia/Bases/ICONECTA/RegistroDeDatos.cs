/*
 * Base class for record objects that reflect over their own public properties to build Oracle SQL
 * text and to map ADO.NET rows, holding a GestorOracle for subclasses. The constructors that take
 * a GestorOracle or a connection string reset writable non-generic properties through initialize.
 * The parameterless constructor leaves them untouched. The generar methods use the runtime type
 * name as the table name and the property names as columns. The mapear overloads copy DataRow
 * values into properties with Convert.ChangeType.
 */
using nuevoProteo.Framework.Infraestructura.Operaciones.BBDD.oracle;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA
{
	public class RegistroDeDatos : IDisposable
	{
		#region CAMPOS

		/// <summary>
		/// Converted to decimal by initialize to give Decimal properties a zero value.
		/// </summary>
		protected const int _ZERO = 0;
		protected GestorOracle _gestorOracle;

		#endregion CAMPOS

		#region CONSTRUCTORES

        public RegistroDeDatos(GestorOracle auxGestorOracle)
		{
			_gestorOracle = auxGestorOracle;
			// Runs before the derived constructor body, so values set there survive, while derived
			// field and property initializers, which run earlier, are overwritten.
			initialize(this);
		}

        public RegistroDeDatos(String auxCadenaConexion)
        {
            _gestorOracle = new GestorOracle(auxCadenaConexion);
            initialize(this);
        }

        public RegistroDeDatos()
		{
			//Ninguna accion requerida
		}

		#endregion CONSTRUCTORES

		#region METODOS

		/// <summary>
		/// Only drops the reference; no method is called on the GestorOracle.
		/// </summary>
		public void Dispose()
		{
			_gestorOracle = null;
		}

		/// <summary>
		/// Works on any object passed in, not only this one. Writable String properties become
		/// empty, DateTime becomes MinValue, Decimal becomes zero, other value types get their
		/// default, and reference types become null. Generic properties such as int? keep their
		/// current value.
		/// </summary>
		public void initialize(object Objeto)
		{
            PropertyInfo[] _pis = Objeto.GetType().GetProperties();

			try 
			{
				string _valorTipo = string.Empty;
				
				foreach (PropertyInfo _pi in _pis)
				{
					
					bool _isGenericType = false;

					// For int? the single generic argument makes _valorTipo System.Int32 and flags
					// the property as generic, so it is skipped below.
					if(_pi.PropertyType.GetGenericArguments().Length == 0)
					{
						_valorTipo = _pi.PropertyType.FullName;
					}
					else
					{
						_valorTipo = _pi.PropertyType.GetGenericArguments()[0].FullName;
						_isGenericType = true ;
					}

					// Una propiedad de tipo genérico tendrá valor NULL
					// A una propiedad genérica, ni me voy a molestar en inicializarla.
					if(!_isGenericType && _pi.CanWrite)
					{

						switch (_valorTipo)
						{
							case "System.String"	: _pi.SetValue(Objeto, string.Empty, null);
								continue;
							case "System.DateTime"	: _pi.SetValue(Objeto, DateTime.MinValue, null);
								continue;
                            case "System.Decimal": _pi.SetValue(Objeto, Convert.ToDecimal(_ZERO), null);
                                continue;
							// Activator.CreateInstance yields a value type's zero value, for
							// example 0 for Int32, false for Boolean, or an enum's zero value.
							default					: _pi.SetValue(Objeto, _pi.PropertyType.IsValueType ? Activator.CreateInstance(_pi.PropertyType) : null, null);
								continue;
						}
					}

				}
			}
			catch (Exception ee) 
			{
				throw ee;
			}
		}

		/// <summary>
		/// Produces text such as Cliente={CODIGO=7,NOMBRE=null};. Values use their own ToString, so
		/// dates and decimals follow the current culture. With no properties, the Substring removes
		/// the brace and the result is Cliente=};.
		/// </summary>
		public string ToString(object Objeto)
		{
			string _toString = string.Empty;
			

			try
			{
				Type entityType = Objeto.GetType();
				PropertyInfo[] _pis = entityType.GetProperties();
				_toString = entityType.Name + "={";
				

				foreach (PropertyInfo _pi in _pis)
				{
					_toString += _pi.Name.ToUpper() + "=";

					if (_pi.GetValue(Objeto, null) != null)
					{
						_toString += _pi.GetValue(Objeto, null).ToString() + ",";
					}
					else
					{
						_toString += "null,";
					}					
				}


				_toString = _toString.Substring(0, _toString.Length - 1);
				_toString += "};";
			}
			catch (Exception ee)
			{
				_toString = string.Empty;
				throw ee;
			}
			return _toString;
		}

		/// <summary>
		/// Values are joined in property order with the separator; they are neither quoted nor
		/// escaped, and null appears as the text null. With no properties, Substring gets length -1
		/// and throws ArgumentOutOfRangeException, which is rethrown.
		/// </summary>
		public string ToStringCSV(object Objeto, char caracterSeparador)
		{
			string _toString = string.Empty;
			

			try
			{
				PropertyInfo[] _pis = Objeto.GetType().GetProperties();
				_toString = string.Empty;

				foreach (PropertyInfo _pi in _pis)
				{
					if (_pi.GetValue(Objeto, null) != null)
					{
						_toString += _pi.GetValue(Objeto, null).ToString() + Convert.ToString(caracterSeparador);
					}
					else
					{
						_toString += "null" + Convert.ToString(caracterSeparador);
					}					
				}


				_toString = _toString.Substring(0, _toString.Length - 1);
				
			}
			catch (Exception ee)
			{
				_toString = string.Empty;
				throw ee;
			}
			return _toString;
		}        
        #endregion METODOS

        #region Conexion
        /// <summary>
        /// If GestorOracle construction throws, the field becomes null and the caller receives no
        /// exception.
        /// </summary>
        public void establecerConexion(String auxCadenaConexion)
        {
            try
            {
                _gestorOracle = new GestorOracle(auxCadenaConexion);
            }
            catch
            {
                _gestorOracle = null;
            }


        }

        /// <summary>Mappea un 'DataRow' y vuelca los datos del row al 'Objeto' recibido como parámetro.</summary>
        protected void mapear(object Objeto, DataRow objRow)
        {
            try
            {
                PropertyInfo[] _pis = Objeto.GetType().GetProperties();
                string _tipo = string.Empty;

                foreach (PropertyInfo _pi in _pis)
                {

                    // The DataRow must have a column for every public property, otherwise the
                    // indexer throws ArgumentException, which is rethrown. DBNull values leave the
                    // property unchanged.
                    if (objRow[_pi.Name.ToUpper()] != DBNull.Value)
                    {
                        if (_pi.PropertyType.GetGenericArguments().Length == 0)
                        {
                            _tipo = _pi.PropertyType.FullName;
                        }
                        else
                        {
                            _tipo = _pi.PropertyType.GetGenericArguments()[0].FullName;
                        }
                        // Nullable properties convert to their underlying type; for example, a
                        // decimal 5 assigned to an int? property goes through System.Int32.
                        // Type.GetType resolves a bare FullName only in mscorlib or the calling
                        // assembly, and otherwise returns null, which makes ChangeType throw.
                        _pi.SetValue(Objeto, Convert.ChangeType(objRow[_pi.Name.ToUpper()], Type.GetType(_tipo)), null);
                    }
                }
            }
            catch (Exception ee)
            {
                Objeto = null;
                throw ee;
            }
        }

        /// <summary>Mappea un 'DataRow' y devuelve como resultado un 'Objeto' instanciado a partir de los datos del 'DataRow'.</summary>
        protected T mapear<T>(DataRow row) where T : class, new()
        {
            try
            {
                T item = new T();

                foreach (PropertyInfo pi in item.GetType().GetProperties())
                {
                    try
                    {
                        string _tipo = string.Empty;
                        if (pi.PropertyType.GetGenericArguments().Length == 0)
                        {
                            _tipo = pi.PropertyType.FullName;
                        }
                        else
                        {
                            _tipo = pi.PropertyType.GetGenericArguments()[0].FullName;
                        }
                        // Unlike the non-generic overload, there is no DBNull test and any failure
                        // for one property is swallowed. A missing column or an unconvertible
                        // value therefore leaves that property as new T() set it.
                        pi.SetValue(item, Convert.ChangeType(row[pi.Name], Type.GetType(_tipo)), null);
                    }
                    catch
                    {

                    }

                }
                return item;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Mappea un 'DataTable' y devuelve como resultado una lista 'List&lt;T&gt;'</summary>
        protected List<T> mapear<T>(DataTable table) where T : class, new()
        {
            try
            {
                List<T> result = new List<T>();

                // A null table makes the catch return null, and an empty table returns an empty
                // list. Otherwise there is one entry per row, in table order.
                foreach (var row in table.AsEnumerable())
                {
                    result.Add(this.mapear<T>(row));
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Lists writable properties as columns. For example, a type Cliente with Codigo and Nombre
        /// gives "SELECT Codigo, Nombre FROM Cliente WHERE 1=1 ", and callers append AND conditions
        /// after it. With no writable property the Substring length is -2, which throws, and the
        /// exception is rethrown.
        /// </summary>
        protected string generarSELECT(object Objeto)
        {
            string __SELECT = "SELECT {0} FROM {1} WHERE 1=1 ";
            try
            {
                Type entityType = Objeto.GetType();

                PropertyInfo[] _pis = entityType.GetProperties();
                string __columnas = string.Empty;
                foreach (var _pi in _pis)
                {
                    if (_pi.CanWrite)
                    {
                        __columnas = __columnas + _pi.Name + ", ";
                    }
                }

                //Se quitan los dos ultimos caracteres de la cadena (',' + ' ')
                __columnas = __columnas.Substring(0, (__columnas.Length - 2));

                
                __SELECT = string.Format(__SELECT, __columnas, entityType.Name);
                

            }
            catch (Exception ee)
            {
                __SELECT = string.Empty;
                throw ee;
            }

            return __SELECT;
        }

        protected string generarINSERT(object Objeto)
        {
            string __INSERT = "INSERT INTO {0} ({1}) VALUES ({2})";
            try
            {
                Type entityType = Objeto.GetType();

                PropertyInfo[] _pis = entityType.GetProperties();
                string __columnas = string.Empty;
                string __valores = string.Empty;
                string _tipo = string.Empty;
                foreach (var _pi in _pis)
                {
                    if (_pi.CanWrite)
                    {
                        // Columns and values are appended in the same pass over the same
                        // properties, so their positions stay aligned.
                        __columnas = __columnas + _pi.Name + ", ";
                        object _valor = null;
                        //El valor de las columnas de tipo fecha ha de ir de la forma TO_DATE('01/02/2013 01:02:03', 'DD/MM/RRRR HH24:MI:SS')
                        if (_pi.PropertyType.GetGenericArguments().Length == 0)
                        {
                            _tipo = _pi.PropertyType.FullName;
                        }
                        else
                        {
                            _tipo = _pi.PropertyType.GetGenericArguments()[0].FullName;
                        }
                        // Nullable types are classified by their underlying type, so a null int?
                        // reaches the default branch and is written as NULL.
                        switch (_tipo)
                        {
                            case "System.String":
                                _valor = _pi.GetValue(Objeto, null);
                                if (_valor != null)
                                {
                                    string _vString = _valor.ToString();
                                    // Empty strings are written as NULL, and single quotes are
                                    // doubled, so l'agua becomes 'l''agua'.
                                    if (string.IsNullOrEmpty(_vString))
                                    {
                                        __valores += "NULL, ";
                                    }
                                    else
                                    {
                                        __valores += "'" + _vString.Replace("'", "''") + "', ";
                                    }
                                }
                                else
                                {
                                    __valores += "NULL, ";
                                }
                                break;
                            case "System.DateTime":
                                _valor = _pi.GetValue(Objeto, null);
                                if (_valor != null)
                                {
                                    DateTime _vDateTime = Convert.ToDateTime(_valor);
                                    // DateTime.MinValue, the value initialize assigns, is written
                                    // as NULL. Other dates are formatted with the invariant
                                    // culture so the day-month-year order matches the TO_DATE
                                    // mask.
                                    if (_vDateTime == DateTime.MinValue)
                                    {
                                        __valores += "NULL, ";
                                    }
                                    else
                                    {
                                        __valores += string.Format("TO_DATE('{0}','DD/MM/RRRR HH24:MI:SS')", _vDateTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture)) + ", ";
                                    }
                                }
                                else
                                {
                                    __valores += "NULL, ";
                                }
                                break;
                            case "System.Decimal":
                                _valor = _pi.GetValue(Objeto, null);
                                if (_valor != null)
                                {
                                    decimal _vDecimal = Convert.ToDecimal(_valor);
                                    // Decimals are emitted as quoted literals; the invariant
                                    // culture keeps a dot as separator, so 3.5m becomes '3.5'.
                                    __valores += "'" + _vDecimal.ToString(CultureInfo.InvariantCulture) + "', ";
                                }
                                else
                                {
                                    __valores += "NULL, ";
                                }
                                break;                     
                            default:
                                _valor = _pi.GetValue(Objeto, null);
                                if (_valor != null)
                                {
                                    // Every other type goes through Convert.ToDecimal: int 7 gives
                                    // 7 and bool true gives 1. A type with no decimal conversion,
                                    // such as Guid or char, throws InvalidCastException, which is
                                    // rethrown.
                                    decimal _vNumero = Convert.ToDecimal(_valor);
                                    __valores += _vNumero.ToString(CultureInfo.InvariantCulture) + ", ";
                                }
                                else
                                {
                                    __valores += "NULL, ";
                                }
                                break;  
                        }
                    }
                }

                //Se quitan los dos ultimos caracteres de la cadena (',' + ' ')
                __columnas = __columnas.Substring(0, (__columnas.Length - 2));
                // Removes the final ", "; with no writable properties both strings are empty and
                // Substring throws.
                __valores = __valores.Substring(0, (__valores.Length - 2));

                
                __INSERT = string.Format(__INSERT, entityType.Name, __columnas, __valores);
                

            }
            catch (Exception ee)
            {
                __INSERT = string.Empty;
                throw ee;
            }

            return __INSERT;
        }

        protected string generarDELETE(object Objeto)
        {
            // Only the table prefix is built; the caller must append a condition after the
            // trailing AND to complete the statement.
            string __DELETE = "DELETE FROM {0} WHERE 1=1 AND ";
            try
            {
                Type entityType = Objeto.GetType();
                __DELETE = string.Format(__DELETE, entityType.Name);
            }
            catch (Exception ee)
            {
                __DELETE = string.Empty;
                throw ee;
            }

            return __DELETE;
        }

        /// <summary>
        /// Formats values as generarINSERT does, but as name=value pairs, for example Nombre='x',
        /// Alta=NULL. Every writable property is included, so empty strings and MinValue dates are
        /// set to NULL. The text ends in WHERE 1=1 AND, and the caller must append the row
        /// condition.
        /// </summary>
        protected string generarUPDATE(object Objeto)
        {
            string __UPDATE = "UPDATE {0} SET {1} WHERE 1=1 AND ";
            try
            {
                Type entityType = Objeto.GetType();
                PropertyInfo[] _pis = entityType.GetProperties();
                string __columnasValores = string.Empty;
                string _tipo = string.Empty;
                foreach (var _pi in _pis)
                {
                    if (_pi.CanWrite)
                    {
                        if (_pi.PropertyType.GetGenericArguments().Length == 0)
                        {
                            _tipo = _pi.PropertyType.FullName;
                        }
                        else
                        {
                            _tipo = _pi.PropertyType.GetGenericArguments()[0].FullName;
                        }

                        object _valor = null;
                        // Para las columnas de tipo fecha se pondrá el siguiente formato: TO_DATE('01/02/2013 01:02:03', 'DD/MM/RRRR HH24:MI:SS')
                        switch (_tipo)
                        {
                            case "System.String":
                                _valor = _pi.GetValue(Objeto, null);
                                if (_valor != null)
                                {
                                    string _vString = _valor.ToString();
                                    if (string.IsNullOrEmpty(_vString))
                                    {
                                        __columnasValores += _pi.Name + "=NULL, ";
                                    }
                                    else
                                    {
                                        __columnasValores += _pi.Name + "='" + _vString.Replace("'", "''") + "', ";
                                    }
                                }
                                else
                                {

                                    __columnasValores += _pi.Name + "=NULL, ";
                                }
                                break;
                            case "System.DateTime":
                                _valor = _pi.GetValue(Objeto, null);
                                if (_valor != null)
                                {
                                    DateTime _vDateTime = Convert.ToDateTime(_valor);
                                    if (_vDateTime == DateTime.MinValue)
                                    {
                                        __columnasValores += _pi.Name + "=NULL, ";
                                    }
                                    else
                                    {
                                        __columnasValores += _pi.Name + "=" + string.Format("TO_DATE('{0}','DD/MM/RRRR HH24:MI:SS')", _vDateTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture)) + ", ";
                                    }
                                }
                                else
                                {
                                    __columnasValores += _pi.Name + "=NULL, ";
                                }
                                break;
                            case "System.Decimal":
                                _valor = _pi.GetValue(Objeto, null);
                                if (_valor != null)
                                {
                                    decimal _vDecimal = Convert.ToDecimal(_valor);
                                    __columnasValores += _pi.Name + "='" + _vDecimal.ToString(CultureInfo.InvariantCulture) + "', ";
                                }
                                else
                                {
                                    __columnasValores += _pi.Name + "=NULL, ";
                                }
                                break;
                            default:
                                _valor = _pi.GetValue(Objeto, null);
                                if (_valor != null)
                                {
                                    decimal _vNumero = Convert.ToDecimal(_valor);
                                    __columnasValores += _pi.Name + "=" + _vNumero.ToString(CultureInfo.InvariantCulture) + ", ";
                                }
                                else
                                {
                                    __columnasValores += _pi.Name + "=NULL, ";
                                }
                                break;
                        }
                    }
                }

                // Strips the last ", "; a type with no writable properties makes this throw, and
                // the exception is rethrown.
                __columnasValores = __columnasValores.Substring(0, (__columnasValores.Length - 2));
                __UPDATE = string.Format(__UPDATE, entityType.Name, __columnasValores);

            }
            catch (Exception ee)
            {
                __UPDATE = string.Empty;
                throw ee;
            }

            return __UPDATE;
        }
        #endregion
    }
}
