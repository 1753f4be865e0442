/*
 * Reads worksheets from an Excel workbook through an OLE DB provider. The connection string given
 * to the constructor is a template: each call replaces the text "$$$fileName$$$" with the file
 * path, so one instance serves any number of workbooks and keeps no other state. cargarHoja
 * returns one sheet as a DataTable whose rows and columns come from the provider. dameListaDeHojas
 * lists the table names the provider reports, which can be used to pick a sheet. Each call opens
 * and closes its own connection, and errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
namespace nuevoProteo.Framework.Infraestructura.Operaciones.GestionFicheros
{
    /// <summary>
    /// Clase wrapper de uso para carga de ficheros Excel formato XLS. 
    /// Se puede cargar solo la hoja que se indique en la llamada
    /// </summary>
    [Serializable]
    public class XLSOleDbManager
    {
        #region contantes

        const int _ZERO = 0;

        #endregion

        #region atributos privados

        /// <summary>
        /// Connection string template. It must contain "$$$fileName$$$" where the path goes;
        /// without it the Replace calls change nothing and every call opens the same fixed source.
        /// </summary>
        string _conexion = String.Empty;

        #endregion

        #region constructores

        public XLSOleDbManager(string auxConexion)
        {
            // initialize runs first and blanks the field, so the assignment after it is what sets
            // the template. Swapping the two lines would leave an empty connection string.
            initialize();
            _conexion = auxConexion;
        }

        #endregion

        #region metodos privados

        /// <summary>
        /// Inicializacion de los atributos privados
        /// </summary>
        void initialize()
        {
            _conexion = String.Empty;
        }

        #endregion

        #region metodos publicos

        /// <summary>
        /// Carga la hoja que se indica de un fichero Excel en un DataTable
        /// </summary>
        /// <param name="fileName">Nombre y ruta del fichero</param>
        /// <param name="sheetName">Nombre de la hoja de Excel</param>
        /// <returns>DataTable con los datos de la hoja; en caso de fallo se relanza la excepción</returns>
        public DataTable cargarHoja(string fileName, string sheetName)
        {
            //Óbtenemos la cadena de conexión 
            string myConnectionString = _conexion.Replace("$$$fileName$$$", fileName);
            //Creamos el datatable
            DataTable auxExcel = new DataTable();
            using (OleDbConnection myConnection = new OleDbConnection(myConnectionString))
            {
                // The sheet name is wrapped as [name$], the form the Excel provider uses for a
                // whole worksheet. For sheet "Datos" the query is select * from [Datos$], so
                // callers pass the name without a trailing "$".
                try
                {
                    //Abrimos la conexión
                    myConnection.Open();
                    //Hacemos la consulta sql a la tabla Excel
                    OleDbDataAdapter adaptador = new OleDbDataAdapter("select * from [" + sheetName + "$]", myConnection);
                    //Se rellena con los datos de la hoja de Excel el DataTable
                    adaptador.Fill(auxExcel);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (myConnection.State == ConnectionState.Open)
                    {
                        myConnection.Close();
                    }
                }
            }//end using: Cierre implícito del OleDbConnection

            // A sheet name that does not exist makes Fill throw, so no partly filled table is ever
            // returned.
            return auxExcel;

        }

        /// <summary>
        /// Obtiene una lista con los nombres de cada hoja de un fichero excel
        /// </summary>
        /// <param name="fileName">Nombre y ruta del fichero</param>
        /// <returns>Lista con el nombre de cada hoja de un fichero excel; en caso de fallo se relanza la excepción</returns>
        public List<string> dameListaDeHojas(string fileName)
        {
            // Stays null if the provider gives no schema table, so callers must handle null as
            // well as an empty list.
            List<string> nombresHojas = null;
            DataTable dtSheet = null;
            using (OleDbConnection myconnection = new OleDbConnection(_conexion.Replace("$$$fileName$$$", fileName)))
            {
                try
                {
                    myconnection.Open();
                    // For a workbook the Tables schema can list named ranges as well as
                    // worksheets, and worksheet names come with a trailing "$". cargarHoja appends
                    // "$" itself, so a name taken from this list must have it removed first.
                    dtSheet = myconnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    if (dtSheet != null)
                    {
                        nombresHojas = new List<string>();
                        foreach (DataRow dtRow in dtSheet.Rows)
                        {
                            nombresHojas.Add(dtRow["TABLE_NAME"].ToString());
                        }
                    }
                    return nombresHojas;
                }
                catch (Exception e)
                { throw e; }
                finally
                {
                    if (myconnection.State == ConnectionState.Open)
                    {
                        myconnection.Close();
                    }
                }
            }//end using: Cierre de la conexion de forma implícita
        }
        #endregion

    }
}
