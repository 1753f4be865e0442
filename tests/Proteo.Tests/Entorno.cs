/*
 * Base class for every test class. Its constructor rebuilds the working proposal folder from the
 * sample copy, then loads configuration, framework agreement and draft through AppManager and
 * frmPrincipal. That state lives in files and static fields, so test parallelization is disabled
 * for the whole assembly.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using nuevoProteo.Proteo.Arquitectura.formularios;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Proteo.Tests
{
    /// <summary>
    /// Deja el borrador de muestra en propuesta/ y carga configuración, acuerdo marco y borrador como al arrancar el programa
    /// </summary>
    public abstract class Entorno
    {
        /// <summary>
        /// Draft folder that the tests read from and delete lot XML files in directly.
        /// </summary>
        protected static string Borrador => Path.Combine(Application.StartupPath, "propuesta", "012024");

        protected Entorno()
        {
            // Fixes the culture so decimal commas in values and messages compare the same on any
            // machine.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            string propuesta = Path.Combine(Application.StartupPath, "propuesta");
            // Deleting first means each test starts from an exact copy of the sample, with nothing
            // left over by an earlier test.
            if (Directory.Exists(propuesta)) Directory.Delete(propuesta, true);
            foreach (string fichero in Directory.GetFiles(Path.Combine(Application.StartupPath, "muestra", "propuesta"), "*", SearchOption.AllDirectories))
            {
                // Keeps each path relative to the sample folder, so its subfolders are recreated
                // under propuesta.
                string destino = propuesta + fichero.Substring(Path.Combine(Application.StartupPath, "muestra", "propuesta").Length);
                Directory.CreateDirectory(Path.GetDirectoryName(destino));
                File.Copy(fichero, destino);
            }
            AppManager.getInstance(Application.StartupPath).obtenerConfiguracion();
            // Set on AppManager before the two loaders below; the tests pass this same object to
            // every business class they build.
            AppManager.acuerdoMarco = new negocioConcurso(new PROT_CONCURSO { CONC_NUMERO = "01", CONC_FECHA = 2024 }).obtenerConcurso(null);
            frmPrincipal.cargarAcuerdoMarco();
            frmPrincipal.cargarPropuesta();
        }

        protected static string DirectorioTemporal()
        {
            // A random name gives each call its own folder under the system temp path; nothing
            // here removes it afterwards.
            string directorio = Path.Combine(Path.GetTempPath(), "proteo-pruebas-" + Path.GetRandomFileName());
            Directory.CreateDirectory(directorio);
            return directorio;
        }
    }
}
