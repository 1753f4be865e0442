/*
 * The error branches the framework jobs rest on: a missing file or folder gives null or false, a
 * database error reaches the caller as Type|Method|SQL|message, and an unknown sheet throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using nuevoProteo.Framework.Infraestructura.Operaciones;
using nuevoProteo.Framework.Infraestructura.Operaciones.BBDD.oracle;
using nuevoProteo.Framework.Infraestructura.Operaciones.GestionFicheros;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using Xunit;

namespace Framework.Tests
{
    public class ErroresFrameworkTest
    {
        [Fact]
        public void FicheroOCarpetaInexistente_DaNullOFalse()
        {
            // A new GUID in the name makes sure the folder does not exist, so both calls take
            // their missing-path branch.
            string carpeta = Path.Combine(Path.GetTempPath(), "no-existe-" + Guid.NewGuid().ToString("N"));
            var ficheros = new FicherosManager();
            Assert.Null(ficheros.obtenerXML<PROT_VALOR>(Path.Combine(carpeta, "a.xml"), Path.Combine(carpeta, "a.tmp")));
            Assert.False(ficheros.generarXML(new List<PROT_VALOR> { new PROT_VALOR() }, Path.Combine(carpeta, "a.tmp"), Path.Combine(carpeta, "a.xml")));
        }

        [Fact]
        public void ErrorDeBaseDeDatos_LlegaConTipoMetodoYSQL()
        {
            var e = Assert.Throws<Exception>(() => new GestorOracle(TrabajosFrameworkTest.CadenaConexion).ejecutarSELECT("SELECT * FROM NO_EXISTE"));
            // The message must start with the full type name, the method name and the SQL text,
            // each followed by '|'.
            string cabecera = typeof(GestorOracle).FullName + "|ejecutarSELECT|SELECT * FROM NO_EXISTE|";
            Assert.StartsWith(cabecera, e.Message);
            // The database's own text follows the header. The table name is looked for in lower
            // case because PostgreSQL, which the OracleClient classes reach through Npgsql, folds
            // unquoted identifiers to lower case.
            Assert.Contains("no_existe", e.Message.Substring(cabecera.Length));
        }

        [Fact]
        public void HojaInexistente_Lanza()
        {
            // No exception type is fixed: ThrowsAny accepts any exception raised for a sheet name
            // the workbook does not have.
            Assert.ThrowsAny<Exception>(() => new XLSOleDbManager(TrabajosFrameworkTest.ConexionExcel).cargarHoja(TrabajosFrameworkTest.LibroExcel, "NoExiste"));
        }
    }
}
