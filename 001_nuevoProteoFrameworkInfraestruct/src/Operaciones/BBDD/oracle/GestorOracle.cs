/*
 * Runs SQL text against Oracle through System.Data.OracleClient, using one connection string fixed
 * at construction. Every method opens a new connection, runs one statement, and closes and
 * disposes the connection in finally, so no connection or transaction spans two calls. When the
 * connection string is null or empty, ejecutarSELECT, ejecutarSentencia and
 * ejecutarSentenciaYDevolverID quietly return null, 0 or a boxed 0; probarComunicacion does not
 * check it. Any provider error is rethrown as a plain Exception whose message joins type, method,
 * SQL and the original message with "|".
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Reflection;

namespace nuevoProteo.Framework.Infraestructura.Operaciones.BBDD.oracle
{
    /// <summary>
    /// Each error message has the form Type|Method|SQL|message, for example
    /// nuevoProteo.Framework.Infraestructura.Operaciones.BBDD.oracle.GestorOracle|ejecutarSELECT|SELECT
    /// * FROM T|&lt;provider message&gt;. The SQL itself may contain "|", so splitting the message
    /// on it is not reliable.
    /// </summary>
    public class GestorOracle
    {
        /// <summary>
        /// Gestor de conexiones del nuevoProteo de Bases de Datos Oracle
        /// </summary>
        #region constantes

        const string FORMATO_EXCEPCION = "{0}|{1}|{2}|{3}";

        #endregion

        #region campos privados

        /// <summary>
        /// Not validated here. A null or empty value is accepted and is only checked later,
        /// separately in each query method.
        /// </summary>
        string _cadenaDeConexion = string.Empty;

        #endregion

        #region constructores

        public GestorOracle(string auxCadenaDeConexion)
        {
            this._cadenaDeConexion = auxCadenaDeConexion;
        }


        #endregion

        #region metodos publicos

        /// <summary>
        /// Comprueba si la cadena de conexión esta correctamente definida
        /// </summary>
        /// <returns>True en caso de éxito, en otro caso salta una excepción</returns>
        public bool probarComunicacion()
        {
            bool auxCorrecta = false;
            // DUAL yields exactly one row, so success only proves that the connection opens and a
            // query runs.
            String strSQL = "SELECT SYSDATE FROM DUAL";
            DataTable auxTabla = null;
            OracleConnection conexion = null;

            try
            {
                //Creamos el objeto conexión, abrimos la conexion y hacemos la consulta sql
                conexion = new OracleConnection(_cadenaDeConexion);
                conexion.Open();
                OracleDataAdapter sqlDA = new OracleDataAdapter(strSQL, conexion);

                //Se rellena con el resultado el table
                auxTabla = new DataTable();
                sqlDA.Fill(auxTabla);
                auxCorrecta = true;
            }
            catch (Exception ex)
            {
                auxCorrecta = false;
                MethodBase methodInfo = MethodBase.GetCurrentMethod();
                // Every failure is rethrown, so the method never returns false; true is the only
                // value a caller can receive.
                throw new Exception(string.Format(FORMATO_EXCEPCION, methodInfo.DeclaringType.ToString(), methodInfo.Name, strSQL, ex.Message));
            }
            finally
            {
                // conexion is still null when the OracleConnection constructor itself threw, and
                // this check avoids a second exception inside finally.
                if (conexion != null)
                {
                    conexion.Close();
                    conexion.Dispose();
                }
            }

            return auxCorrecta;
          
        }

        /// <summary>
        /// Ejecuta una sentencia SQL de tipo SELECT pasada por parámetro
        /// </summary>
        /// <param name="auxSql">Sentencia SQL SELECT a ejecutar</param>
        /// <returns>Resultado en un DataTable de la sentencia SELECT</returns>
        public DataTable ejecutarSELECT(string auxSql)
        {
            DataTable auxTabla = null;
            OracleConnection conexion = null;

            try
            {
                // With no connection string the method returns null rather than an empty table, so
                // callers must test for null before reading Rows.
                if (!string.IsNullOrEmpty(_cadenaDeConexion))
                {
                    //Creamos el objeto conexión, abrimos la conexion y hacemos la consulta sql
                    conexion = new OracleConnection(_cadenaDeConexion);
                    conexion.Open();
                    OracleDataAdapter sqlDA = new OracleDataAdapter(auxSql, conexion);

                    //Se rellena con el resultado el table
                    auxTabla = new DataTable();
                    sqlDA.Fill(auxTabla);
                }               

            }
            catch (Exception ex)
            {                             
                auxTabla = null;
                MethodBase m = MethodBase.GetCurrentMethod();
                // Callers receive only System.Exception, so catching OracleException above this
                // layer does not work; the provider's error survives only as text in the message.
                throw new Exception(string.Format(FORMATO_EXCEPCION, m.DeclaringType.ToString(), m.Name, auxSql, ex.Message));
            }
            finally 
            {
                //Cerrar la conexion en forma implícita
                if (conexion != null)
                {
                    conexion.Close();
                    conexion.Dispose();
                }
            }

            return auxTabla;
        }

        /// <summary>
        /// Ejecutar una Sentencia de Tipo INSERT/DELETE/UPDATE... en Oracle
        /// </summary>
        /// <param name="auxSql">La sentencia a Ejecutar</param>
        /// <returns>Número de filas afectadas</returns>
        public int ejecutarSentencia(string auxSql)
        {
            // Stays 0 when the connection string is empty, so a 0 result does not by itself prove
            // that the statement ran.
            int numeroFilas = 0;
            OracleConnection conexion = null;

            try
            {
                if (!string.IsNullOrEmpty(_cadenaDeConexion))
                {
                    conexion = new OracleConnection(_cadenaDeConexion);
                    conexion.Open();
                    numeroFilas = new OracleCommand(auxSql, conexion).ExecuteNonQuery();
                }
                
            }
            catch (Exception ex)
            {
                numeroFilas = 0;
                MethodBase m = MethodBase.GetCurrentMethod();                
                throw new Exception(string.Format(FORMATO_EXCEPCION, m.DeclaringType.ToString(), m.Name, auxSql, ex.Message));
            }
            finally
            {
                //Cerrar la conexion en forma implícita
                if (conexion != null)
                {
                    conexion.Close();
                    conexion.Dispose();
                }
            }

            return numeroFilas;
        }

        /// <summary>
        /// Ejecutar una Sentencia de Tipo INSERT en Oracle y devuelve el ID del elemento creado si la sentencia es correcta.
        /// </summary>
        /// <param name="auxSql">La sentencia a Ejecutar</param>
        /// <returns>Id Entero Insertado correctamente; 0 si no hay cadena de conexión</returns>
        public object ejecutarSentenciaYDevolverID(string auxSql)
        {
            // Without a connection string a boxed int 0 is returned. Otherwise the value comes
            // from ExecuteScalar, whose type follows the column type (Oracle NUMBER comes back as
            // decimal), so callers should compare by value, not by type.
            object idInsertado = 0; //asumimos error
            OracleConnection conexion = null;
            try
            {
                if (!string.IsNullOrEmpty(_cadenaDeConexion))
                {
                    conexion = new OracleConnection(_cadenaDeConexion);
                    conexion.Open();

                    // ExecuteScalar gives the first column of the first row, or null when there is
                    // no row.
                    idInsertado = new OracleCommand(auxSql, conexion).ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                idInsertado = null;
                MethodBase m = MethodBase.GetCurrentMethod();
                throw new Exception(string.Format(FORMATO_EXCEPCION, m.DeclaringType.ToString(), m.Name, auxSql, ex.Message));
            }
            finally
            {
                //Cerrar la conexion en forma implícita
                if (conexion != null)
                {
                    conexion.Close();
                    conexion.Dispose();
                }
            }

            return idInsertado;
        }
        #endregion

    }
}
