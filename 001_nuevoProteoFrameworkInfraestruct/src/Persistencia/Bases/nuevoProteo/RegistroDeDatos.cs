/*
 * Base record class with reflection helpers over an object's public properties. They reset the
 * properties to empty defaults, print them as key=value text or as one delimited line, and pick
 * chosen properties out as a string array for CSV. It also loads and saves lists of records as XML
 * through XMLManager, using the file path handed to the constructor; that path is the only state
 * an instance keeps. Each helper walks GetProperties, whose order reflection does not guarantee,
 * so its output follows that order rather than declaration order.
 */
namespace nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using global::nuevoProteo.Framework.Infraestructura.Operaciones.GestionFicheros;

    public class RegistroDeDatos : ICloneable {

        #region CONSTANTES
        /// <summary>
        /// Zero value that initialize writes to numeric properties.
        /// </summary>
        protected const int _ZERO = 0;
        #endregion

        #region ATRIBUTOS
        /// <summary>
        /// Read by leer and guardar; stays empty for records built with the parameterless
        /// constructor.
        /// </summary>
        private string _pathFicheroXML = string.Empty;
        #endregion

        #region CONSTRUCTORES
        /// <summary>
        /// Stores the XML path and then resets this object's properties through initialize, so
        /// records built this way start with empty strings and zeros.
        /// </summary>
        public RegistroDeDatos(string auxPathFicheroXML) {
            _pathFicheroXML = auxPathFicheroXML;
            initialize(this);
        }
        /// <summary>
        /// Leaves properties at their CLR defaults, so strings are null rather than empty.
        /// </summary>
        public RegistroDeDatos() {
        }
        #endregion

        #region MÉTODOS



        #region HERRAMIENTAS
        /// <summary>
        /// Este método devuelve la SHALLOW copy del objeto.
        /// </summary>
        public object Clone() {
            // The copy shares every reference-typed property value with the original.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Este método inicializa a vacío las propiedades de los registros. Si son números se inicializan a 0.
        /// En el caso de las fechas a '1/01/01'
        /// </summary>
        public void initialize(Object Objeto) {
            // Properties whose type has generic arguments, such as Nullable<int>, and read-only
            // properties are left untouched, so they keep their current value.
            PropertyInfo[] Campos = Objeto.GetType().GetProperties();

            try {
                string pTipo = string.Empty;
                foreach (PropertyInfo campo in Campos) {
                    bool esGenerico = false;
                    // buscamos el nombre del tipo del campo o propiedad
                    if (campo.PropertyType.GetGenericArguments().Length == 0) {
                        pTipo = campo.PropertyType.FullName;
                    }
                    else {
                        // si es un Nullable el tipo será el generico. El type.GetGenericArguments()[0] buscará el tipo generico si existe.
                        pTipo = campo.PropertyType.GetGenericArguments()[0].FullName;
                        esGenerico = true;
                    }
                    if (esGenerico == false && campo.CanWrite) {
                        switch (pTipo) {
                            case "System.String": { campo.SetValue(Objeto, string.Empty, null); break; }
                            case "System.DateTime": { campo.SetValue(Objeto, DateTime.MinValue, null); break; }// "'1/1/0001 00:00:00'"
                            case "System.Decimal": { campo.SetValue(Objeto, Convert.ToDecimal(_ZERO), null); break; }
                            // Any other non-generic value type, such as int, long or bool, receives
                            // its own zero value; a class-typed property receives null.
                            default: { campo.SetValue(Objeto, campo.PropertyType.IsValueType ? Activator.CreateInstance(campo.PropertyType) : null, null); break; }
                        }
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Convierte cualquier objeto en un String con formato clave=valor por cada atributo. Útil para trazas en las que queremos 'imprimir' un objeto como cadena.
        /// </summary>
        public string ToString(Object Objeto) {
            string auxCadena = string.Empty;
            try {
                Type auxType = Objeto.GetType();
                PropertyInfo[] Campos = auxType.GetProperties();
                // For properties A = 1 and B = null the result is "Name={A=1,B=null};", where Name
                // is the runtime type name, not the declared one.
                auxCadena = auxType.Name + "={";
                foreach (PropertyInfo campo in Campos) {
                    auxCadena = auxCadena + campo.Name.ToUpper() + "=";
                    if (campo.GetValue(Objeto, null) != null) {
                        auxCadena = auxCadena + campo.GetValue(Objeto, null).ToString() + ",";
                    }
                    else {
                        auxCadena = auxCadena + "null,";
                    }
                }
                // Removes the comma left by the last property; with no properties it would remove
                // the opening brace instead.
                auxCadena = auxCadena.Substring(0, auxCadena.Length - 1);
                auxCadena = auxCadena + "};";
            }
            catch (Exception ex) {
                auxCadena = string.Empty;
                throw ex;
            }
            return auxCadena;
        }

        /// <summary>
        /// Convierte cualquier objeto en un String separado por comas de los valores de los campos de este objeto. No incluimos el nombre del atributo. Se utiliza para convertir en CSV.
        /// </summary>
        public string ToStringCSV(Object Objeto, char caracterSeparador) {
            string auxCadena = string.Empty;
            try {
                PropertyInfo[] Campos = Objeto.GetType().GetProperties();
                auxCadena = string.Empty;
                foreach (PropertyInfo campo in Campos) {
                    // Null values are written as the text null; values are not quoted, so a value
                    // that contains the separator splits into extra fields.
                    if (campo.GetValue(Objeto, null) != null) {
                        auxCadena = auxCadena + campo.GetValue(Objeto, null).ToString() + Convert.ToString(caracterSeparador);
                    }
                    else {
                        auxCadena = auxCadena + "null" + Convert.ToString(caracterSeparador);
                    }
                }
                // Drops the separator added after the last value.
                auxCadena = auxCadena.Substring(0, auxCadena.Length - 1);
            }
            catch (Exception ex) {
                auxCadena = string.Empty;
                throw ex;
            }
            return auxCadena;
        }
        #endregion



        #region MÉTODOS PARA EXPORTAR E IMPORTAR OBJETOS



        /// <summary>
        /// Este método lee un objeto marshalizado a xml
        /// donde T es la clase a deserializar.
        /// </summary>
        public List<T> leer<T>() where T : class, new() {
            try {
                // The result and any deserialization error come straight from
                // XMLManager.obtenerXML for the path given at construction.
                return new XMLManager().obtenerXML<T>(_pathFicheroXML);
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Método qUE genera en XML los objetos pasados por parámetro,
        /// en la ruta del fichero XML indicada al construir el registro
        /// </summary>
        public bool guardar<T>(List<T> objetos) where T : class, new() {
            try {
                // The returned flag is XMLManager.generarXML's result for writing the list to the
                // constructor's path.
                return new XMLManager().generarXML(objetos, _pathFicheroXML);
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Este método recibe una lista de String con los nombre de las propiedades que 
        /// nos interesa convertir en un array de cadenas de texto, para poder grabar un registro en 
        /// un CSV. El parámetro de entrada 'Objeto' contiene 
        /// un objeto de cualquier tipo que queremos grabar en CSV.
        /// </summary>
        public string[] toArray(List<String> lstPropiedades, Object Objeto) {
            List<string> auxRegistro = null;
            string auxElementos = string.Empty;
            if (lstPropiedades != null && lstPropiedades.Count > 0) {
                try {
                    // Matching is a case-insensitive test of whole names against the joined list, so a
                    // property named ID is not picked when the list holds only ID_PROCESO.
                    auxElementos = ";" + string.Join(";", lstPropiedades.ToArray()).ToUpper() + ";";
                    PropertyInfo[] Campos = Objeto.GetType().GetProperties();
                    // Output order follows the object's properties, not the order of
                    // lstPropiedades, and names in the list that match no property are ignored.
                    foreach (PropertyInfo campo in Campos) {
                        if (auxElementos.Contains(";" + campo.Name.ToUpper() + ";")) {
                            if (auxRegistro == null) {
                                auxRegistro = new List<string>();
                            }
                            if (campo.GetValue(Objeto, null) != null) {
                                auxRegistro.Add(campo.GetValue(Objeto, null).ToString());
                            }
                            else {
                                // Null values become empty strings so the number of columns stays
                                // the same.
                                auxRegistro.Add(string.Empty);
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    auxRegistro = null;
                    throw ex;
                }
            }

            // A null or empty list, or no matching property, gives null rather than an empty
            // array.
            if (auxRegistro != null && auxRegistro.Count() > 0) {
                return auxRegistro.ToArray();
            }
            else {
                return null;
            }
        }
        #endregion
        #endregion

    }
}
