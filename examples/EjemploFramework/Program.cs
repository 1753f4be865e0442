/*
 * Console example of the framework part (001): runs the jobs the Windows Forms program does not
 * reach and prints one line per job: records in the database through GestorOracle, mail, the
 * document repository, ASCII reading, file encryption and worksheet reading. Settings come from
 * App.config; the first argument (host:port of a local SMTP server) overrides "servidorSMTP", and
 * with neither the mail job is skipped. The exit code is the number of failed jobs.
 *
 *   bash tools/iniciar-postgres.sh
 *   cd examples/EjemploFramework && dotnet build
 *   mono bin/Debug/net48/EjemploFramework.exe                    (sin correo)
 *   python3 -m smtpd -n -c DebuggingServer 127.0.0.1:2525 &      (sumidero SMTP, Python <= 3.11)
 *   mono bin/Debug/net48/EjemploFramework.exe 127.0.0.1:2525
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using nuevoProteo.Framework.Infraestructura.Operaciones.BBDD.oracle;
using nuevoProteo.Framework.Infraestructura.Operaciones.GestionFicheros;
using nuevoProteo.Framework.Infraestructura.Operaciones.Mailing;
using nuevoProteo.Framework.Infraestructura.Operaciones.Seguridad;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.Enums;

namespace EjemploFramework
{
    /// <summary>
    /// Runs each demo job through Trabajo in the order written. The jobs share only the scratch
    /// folder Carpeta, which Main creates before the first job and deletes after the last.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Scratch folder under the system temp path. Ascii and Seguridad write their files here,
        /// and Main removes it recursively at the end.
        /// </summary>
        static readonly string Carpeta = Path.Combine(Path.GetTempPath(), "ejemplo-framework");

        /// <summary>
        /// The + chain is evaluated left to right, so the jobs run in the written order. Each job
        /// adds 0 or 1, so a run where only correo and excel fail returns exit code 2.
        /// </summary>
        static int Main(string[] args)
        {
            Directory.CreateDirectory(Carpeta);
            // A command-line argument takes precedence over the "servidorSMTP" setting. If neither
            // is given, smtp is null or empty and Correo reports the job as skipped instead of
            // failing.
            string smtp = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["servidorSMTP"];
            int fallos = Trabajo("bbdd", BaseDeDatos)
                + Trabajo("correo", () => Correo(smtp))
                + Trabajo("repositorio", Repositorio)
                + Trabajo("ascii", Ascii)
                + Trabajo("seguridad", Seguridad)
                + Trabajo("excel", Excel);
            // The recursive delete also removes traza.txt and the three xml files that Ascii and
            // Seguridad leave in the folder.
            Directory.Delete(Carpeta, true);
            return fallos;
        }

        /// <summary>
        /// Any exception thrown by the job becomes an "ERROR" line with its message and a count of
        /// 1. The job's returned text is printed only when it completes.
        /// </summary>
        static int Trabajo(string nombre, Func<string> trabajo)
        {
            try
            {
                Console.WriteLine(nombre + ": " + trabajo());
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(nombre + ": ERROR " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Round trip of one PROT_PROCESO row. It checks the connection, inserts with state 10,
        /// updates to state 30 with an end time, reads the row back by ID_PROCESO and deletes it. A
        /// null result from insertar or actualizar is turned into an exception, so Trabajo counts
        /// it as a failure.
        /// </summary>
        static string BaseDeDatos()
        {
            // A missing "ICONECTA" entry makes ConnectionStrings return null, and the property
            // access then throws; Trabajo reports it as an ERROR.
            string cadena = ConfigurationManager.ConnectionStrings["ICONECTA"].ConnectionString;
            new GestorOracle(cadena).probarComunicacion();
            var proceso = new PROT_PROCESO(cadena) { ID_TRAMITE = "EJEMPLO", ID_TIPO_PROCESO = 20, ID_ESTADO = 10, FECHA_INICIO_EJECUCION = DateTime.Now };
            if (proceso.insertar() == null) throw new Exception("no se insertó el proceso");
            proceso.ID_ESTADO = 30;
            proceso.FECHA_FIN_EJECUCION = DateTime.Now;
            if (proceso.actualizar() == null) throw new Exception("no se actualizó el proceso");
            // The row is read with a new object, so the state and end time printed come from the
            // database rather than from proceso.
            PROT_PROCESO leido = new PROT_PROCESO(cadena).obtenerProceso(proceso.ID_PROCESO);
            // The value returned by ejecutarSentencia is printed as the "(n fila)" figure in the
            // result.
            int borradas = new GestorOracle(cadena).ejecutarSentencia("DELETE FROM PROT_PROCESO WHERE ID_PROCESO='" + proceso.ID_PROCESO + "'");
            return string.Format("proceso {0} insertado, leído con estado {1} y fin {2:HH:mm:ss}, borrado ({3} fila)", proceso.ID_PROCESO, leido.ID_ESTADO, leido.FECHA_FIN_EJECUCION, borradas);
        }

        static string Correo(string smtp)
        {
            if (string.IsNullOrEmpty(smtp)) return "omitido (indique host:puerto de un servidor SMTP local)";
            string[] partes = smtp.Split(':');
            EMailManager.getInstance(partes[0], Convert.ToInt32(partes[1]), false, false, null, "destino@localhost", "proteo@localhost", "")
                .enviarEmail("<p>Correo del ejemplo del framework</p>", "Ejemplo nuevoProteo");
            EMailManager.dispose();
            return "enviado a destino@localhost por " + smtp;
        }

        /// <summary>
        /// Adds pliego.txt to the repository, reads it back, deletes it and queries it again. The
        /// final query is printed through its TieneErrores flag.
        /// </summary>
        static string Repositorio()
        {
            var servicio = new GestorArchivosService();
            byte[] contenido = System.Text.Encoding.UTF8.GetBytes("Pliego de ejemplo");
            var alta = servicio.CrearDocumento(EnumTipoEstructuraConecta.PROTEO, true, null, "pliego.txt", contenido, "PET1", "AM01", DateTime.Now.Year);
            if (!alta.AgregacionProcesada) throw new Exception(alta.MensajeError);
            // The route is built as "AM01/", then the current year, then "/PET1". The query and
            // delete below both use it.
            string ruta = "AM01/" + DateTime.Now.Year + "/PET1";
            var consulta = servicio.ConsultarDocumento(EnumTipoEstructuraConecta.PROTEO, true, null, "pliego.txt", ruta);
            var baja = servicio.EliminarDocumento(EnumTipoEstructuraConecta.PROTEO, true, null, "pliego.txt", ruta);
            var otra = servicio.ConsultarDocumento(EnumTipoEstructuraConecta.PROTEO, true, null, "pliego.txt", ruta);
            // A null ContenidoBinario is printed as 0 bytes and compared with an empty array, so a
            // failed query shows 0 and false instead of throwing.
            return string.Format("agregado en {0}, consultado ({1} bytes, iguales: {2}), eliminado: {3}, consulta posterior con error: {4}",
                ruta, consulta.ContenidoBinario?.Length ?? 0, contenido.SequenceEqual(consulta.ContenidoBinario ?? new byte[0]), baja.EliminaciónProcesada, otra.TieneErrores);
        }

        /// <summary>
        /// Writes two lines ending in '\n'. RemoveEmptyEntries drops the piece after the final
        /// newline, so the file as written counts 2 lines.
        /// </summary>
        static string Ascii()
        {
            string fichero = Path.Combine(Carpeta, "traza.txt");
            File.WriteAllText(fichero, "línea 1\nlínea 2\n");
            string leido = ASCIIManager.getInstance().leerASCII(fichero);
            return string.Format("leídas {0} líneas de {1}", leido.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length, fichero);
        }

        /// <summary>
        /// Encrypts a small XML file, decrypts it into a third file and compares that with the
        /// plain one. It then checks a string round trip that uses only the key.
        /// </summary>
        static string Seguridad()
        {
            string clave = ConfigurationManager.AppSettings["claveEncriptar"], vector = ConfigurationManager.AppSettings["vectorEncriptar"];
            string plano = Path.Combine(Carpeta, "plano.xml"), cifrado = Path.Combine(Carpeta, "cifrado.xml"), descifrado = Path.Combine(Carpeta, "descifrado.xml");
            File.WriteAllText(plano, "<config><acuerdo>AM01</acuerdo></config>");
            var seguridad = new SeguridadManager();
            seguridad.EncriptarArchivo(plano, cifrado, clave, vector);
            seguridad.DesencriptarArchivo(cifrado, descifrado, clave, vector);
            string token = seguridad.Encriptar("texto", clave);
            // The decrypted and plain files are compared as whole texts, and the encrypted file's
            // size in bytes is reported.
            return string.Format("fichero cifrado ({0} bytes) y descifrado igual: {1}; texto con clave vuelve igual: {2}",
                new FileInfo(cifrado).Length, File.ReadAllText(descifrado) == File.ReadAllText(plano), seguridad.DesEncriptar(token, clave) == "texto");
        }

        /// <summary>
        /// Reads the first sheet of libro.xlsx from the executable's folder through the ACE OLE DB
        /// provider. The workbook path is passed separately to each XLSOleDbManager call.
        /// </summary>
        static string Excel()
        {
            string libro = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libro.xlsx");
            var excel = new XLSOleDbManager("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=$$$fileName$$$;Extended Properties=\"Excel 12.0 Xml;HDR=YES\"");
            // The trailing '$' is trimmed from the first sheet name, so "Hoja1$" becomes "Hoja1".
            // An empty sheet list throws here.
            string hoja = excel.dameListaDeHojas(libro)[0].TrimEnd('$');
            var tabla = excel.cargarHoja(libro, hoja);
            return string.Format("hoja {0}: {1} filas, columnas {2}", hoja, tabla.Rows.Count, string.Join(", ", tabla.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName)));
        }
    }
}
