/*
 * One test per job of the framework part, each going through the framework's classes the way a
 * caller does: XML records, database records through GestorOracle, worksheet reading, mail,
 * encrypted XML files, ASCII reading and the document repository. Settings come from App.config.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using nuevoProteo.Framework.Infraestructura.Operaciones;
using nuevoProteo.Framework.Infraestructura.Operaciones.BBDD.oracle;
using nuevoProteo.Framework.Infraestructura.Operaciones.GestionFicheros;
using nuevoProteo.Framework.Infraestructura.Operaciones.Mailing;
using nuevoProteo.Framework.Infraestructura.Operaciones.Seguridad;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService;
using nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.Enums;
using netDumbster.smtp;
using Xunit;
using ICONECTA = nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.ICONECTA;
using nP = nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;

namespace Framework.Tests
{
    public class TrabajosFrameworkTest : IDisposable
    {
        /// <summary>
        /// Read from the "ICONECTA" entry of App.config when the type is first used. A missing
        /// entry makes every test fail with a type initialization error. It is internal so
        /// ErroresFrameworkTest can reuse it.
        /// </summary>
        internal static readonly string CadenaConexion = ConfigurationManager.ConnectionStrings["ICONECTA"].ConnectionString;
        /// <summary>
        /// The workbook copied to the output folder must have a single sheet Hoja1 with columns
        /// CODIGO and VALOR and two data rows below the header.
        /// </summary>
        internal static readonly string LibroExcel = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datos", "libro.xlsx");
        /// <summary>
        /// Data Source holds the literal $$$fileName$$$; the workbook path is passed separately to
        /// dameListaDeHojas and cargarHoja. HDR=YES makes the first row the column names.
        /// </summary>
        internal const string ConexionExcel = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=$$$fileName$$$;Extended Properties=\"Excel 12.0 Xml;HDR=YES\"";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty temporary
        /// folder.
        /// </summary>
        readonly string _carpeta = Path.Combine(Path.GetTempPath(), "framework-tests-" + Guid.NewGuid().ToString("N"));

        public TrabajosFrameworkTest() { Directory.CreateDirectory(_carpeta); }

        /// <summary>
        /// Deletes the folder recursively. If a test leaves a file in it open, the delete throws
        /// and that test fails at cleanup.
        /// </summary>
        public void Dispose() { Directory.Delete(_carpeta, true); }

        [Fact]
        public void RegistrosXML_SeGuardanCambianYVuelvenALeerse()
        {
            // The record object is bound to its XML file; guardar writes a list to it and leer
            // reads the list back.
            var registro = new nP.PROT_CONCURSO(Path.Combine(_carpeta, "concursos.xml"));
            Assert.True(registro.guardar(new List<nP.PROT_CONCURSO> {
                new nP.PROT_CONCURSO { CONC_NUMERO = "01/2024", DESCRIPCION = "Papelería", VIGENCIA_FECHAINICIAL = new DateTime(2024, 1, 2) },
                new nP.PROT_CONCURSO { CONC_NUMERO = "02/2024", DESCRIPCION = "Mobiliario", SDA = 1 } }));

            List<nP.PROT_CONCURSO> leidos = registro.leer<nP.PROT_CONCURSO>();
            leidos[1].DESCRIPCION = "Mobiliario de oficina";
            // Saving the two read items again leaves Count at 2, which shows guardar rewrites the
            // file instead of appending.
            Assert.True(registro.guardar(leidos));

            leidos = registro.leer<nP.PROT_CONCURSO>();
            Assert.Equal(2, leidos.Count);
            Assert.Equal(new DateTime(2024, 1, 2), leidos[0].VIGENCIA_FECHAINICIAL);
            Assert.Equal("Mobiliario de oficina", leidos[1].DESCRIPCION);
            Assert.Equal(1, leidos[1].SDA);
            // The second record never set its start date, so null must survive the round trip
            // instead of turning into a default date.
            Assert.Null(leidos[1].VIGENCIA_FECHAINICIAL);
        }

        [Fact]
        public void RegistroEnBaseDeDatos_SeInsertaLeeActualizaYBorra()
        {
            // Checked first so that a wrong connection string fails here, not inside insertar.
            Assert.True(new GestorOracle(CadenaConexion).probarComunicacion());
            // A random tramite id keeps repeated runs from clashing on existing rows.
            var proceso = new ICONECTA.PROT_PROCESO(CadenaConexion) { ID_TRAMITE = "T" + Guid.NewGuid().ToString("N").Substring(0, 8), ID_TIPO_PROCESO = 20, ID_ESTADO = 10, FECHA_INICIO_EJECUCION = new DateTime(2024, 5, 6, 7, 8, 9) };
            Assert.NotNull(proceso.insertar());
            // insertar builds ID_PROCESO from ID_TRAMITE, ID_ESTADO and the start date as
            // yyyyMMddHHmmss joined by '-'. For example, T1a2b3c4d, 10 and 2024-05-06 07:08:09
            // give T1a2b3c4d-10-20240506070809.
            Assert.Equal(proceso.ID_TRAMITE + "-10-20240506070809", proceso.ID_PROCESO);

            ICONECTA.PROT_PROCESO leido = new ICONECTA.PROT_PROCESO(CadenaConexion).obtenerProceso(proceso.ID_PROCESO);
            Assert.Equal(proceso.FECHA_INICIO_EJECUCION, leido.FECHA_INICIO_EJECUCION);
            // An end date never set is read back as DateTime.MinValue, not as an error.
            Assert.Equal(DateTime.MinValue, leido.FECHA_FIN_EJECUCION);

            proceso.ID_ESTADO = 30;
            proceso.FECHA_FIN_EJECUCION = new DateTime(2024, 5, 6, 8, 0, 0);
            Assert.NotNull(proceso.actualizar());
            leido = new ICONECTA.PROT_PROCESO(CadenaConexion).obtenerProceso(proceso.ID_PROCESO);
            Assert.Equal(30, leido.ID_ESTADO);
            Assert.Equal(proceso.FECHA_FIN_EJECUCION, leido.FECHA_FIN_EJECUCION);

            // The row is removed with raw SQL, which must report one affected row. obtenerProceso
            // then gives null for the missing id.
            Assert.Equal(1, new GestorOracle(CadenaConexion).ejecutarSentencia("DELETE FROM PROT_PROCESO WHERE ID_PROCESO='" + proceso.ID_PROCESO + "'"));
            Assert.Null(new ICONECTA.PROT_PROCESO(CadenaConexion).obtenerProceso(proceso.ID_PROCESO));
        }

        /// <summary>
        /// A test-only record with long, double, bool and decimal properties and a getter-only
        /// ETIQUETA, so the SQL built by generarINSERT and generarUPDATE can be inspected as text.
        /// </summary>
        class RegistroNumerico : nuevoProteo.Framework.Infraestructura.Persistencia.Bases.ICONECTA.RegistroDeDatos
        {
            public RegistroNumerico() : base(CadenaConexion) { }
            public long GRANDE { get; set; }
            public double FRACCION { get; set; }
            public bool ACTIVO { get; set; }
            public decimal IMPORTE { get; set; }
            public string ETIQUETA => "solo lectura";
            public string Insert() => generarINSERT(this);
            public string Update() => generarUPDATE(this);
        }

        /// <summary>
        /// An XML record with a getter-only DOBLE; the test only checks that it can be built and
        /// that its bool starts false.
        /// </summary>
        class RegistroXMLNumerico : nuevoProteo.Framework.Infraestructura.Persistencia.Bases.nuevoProteo.RegistroDeDatos
        {
            public RegistroXMLNumerico(string ruta) : base(ruta) { }
            public long GRANDE { get; set; }
            public bool ACTIVO { get; set; }
            public int DOBLE => 2;
        }

        [Fact]
        public void Registros_ConLongDoubleBoolYSoloLectura_SeCreanYSuSQLGuardaLosValores()
        {
            // A record built from just the connection string leaves its int key at 0.
            Assert.Equal(0, new ICONECTA.PROT_ESTADOS_TRAMITES_AM(CadenaConexion).COD_ESTADO);
            Assert.False(new RegistroXMLNumerico(Path.Combine(_carpeta, "r.xml")).ACTIVO);

            CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
            // es-ES writes decimals with a comma, so finding "1.5" and "2.25" in the SQL shows the
            // generators format numbers independently of the current culture. The finally block
            // restores the culture even when an assertion fails.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            try
            {
                var registro = new RegistroNumerico { GRANDE = 5000000000, FRACCION = 1.5, ACTIVO = true, IMPORTE = 2.25m };
                foreach (string sql in new[] { registro.Insert(), registro.Update() })
                {
                    // 5000000000 is beyond the int range, so it must appear whole; the decimal
                    // must be quoted, and the getter-only ETIQUETA must be left out of both
                    // statements.
                    Assert.Contains("5000000000", sql);
                    Assert.Contains("1.5", sql);
                    Assert.Contains("'2.25'", sql);
                    Assert.DoesNotContain("ETIQUETA", sql);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void SQLDeOracle_NVLYLIKESobreEnteros_CorrenEnLaBase()
        {
            // A GUID-based process id keeps this test's rows apart from any others in the tables.
            string id = "P" + Guid.NewGuid().ToString("N");
            var traza = new ICONECTA.PROT_PROCESO_TRAZAS(CadenaConexion) { ID_PROCESO = id, ID_TIPO_TRAZA = 1, FECHA_ALTA_REGISTRO = new DateTime(2024, 5, 6) };
            Assert.NotNull(traza.insertar());
            // The trace list for the id must hold exactly the one inserted trace, identified by
            // the ID_TRAZA that insertar set.
            Assert.Equal(traza.ID_TRAZA, Assert.Single(new ICONECTA.PROT_PROCESO_TRAZAS(CadenaConexion).obtenerTrazasDeUnProceso(id)).ID_TRAZA);

            // CODIGO LIKE '%973141' sobre la columna integer borra solo el código que acaba así.
            foreach (int codigo in new[] { 1973141, 1973142 })
                Assert.NotNull(new ICONECTA.PROT_VALOR(CadenaConexion) { CODIGO = codigo, ID_PROCESO = id }.insertar());
            // The AM and year arguments are joined, "97" + "3141" giving 973141. Of 1973141 and
            // 1973142, only the first ends with it.
            new ICONECTA.PROT_VALOR(CadenaConexion).eliminarPorAMYYYY("97", "3141");
            // obtenerPorProceso needs only ID_PROCESO set on the process it is given.
            Assert.Equal(1973142, Assert.Single(new ICONECTA.PROT_VALOR(CadenaConexion).obtenerPorProceso(new ICONECTA.PROT_PROCESO { ID_PROCESO = id })).CODIGO);
            // Con el hueco del código borrado, el último ID es el mayor código y no el número de filas.
            Assert.Equal(1973142, new ICONECTA.PROT_VALOR(CadenaConexion).dameIDUltimoRegistro());

            // El borrado por AM y año filtra, como la lectura, por el código de cuestionario.
            Assert.NotNull(new ICONECTA.PROT_CUESTIONARIOWEB(CadenaConexion) { CODIGO = 1, CODIGO_INTERNO = id, CUES_CODIGO = 1972024 }.insertar());
            // CUES_CODIGO 1972024 ends in "97" + "2024", the same pattern as in the PROT_VALOR
            // case.
            Assert.Single(new ICONECTA.PROT_CUESTIONARIOWEB(CadenaConexion).obtenerPorAMYYYY("97", "2024"));
            // The delete reports how many rows it removed, here the single questionnaire inserted
            // above.
            Assert.Equal(1, new ICONECTA.PROT_CUESTIONARIOWEB(CadenaConexion).eliminarPorAMYYYY("97", "2024"));
            Assert.Empty(new ICONECTA.PROT_CUESTIONARIOWEB(CadenaConexion).obtenerPorAMYYYY("97", "2024"));

            // Only PROT_VALOR and trace rows need cleanup, since the questionnaire row was already
            // deleted. If an assertion fails earlier, these rows stay behind under the unique id.
            new GestorOracle(CadenaConexion).ejecutarSentencia("DELETE FROM PROT_VALOR WHERE ID_PROCESO='" + id + "'");
            new GestorOracle(CadenaConexion).ejecutarSentencia("DELETE FROM PROT_PROCESO_TRAZAS WHERE ID_PROCESO='" + id + "'");
        }

        [Fact]
        public void HojaExcel_SeListaYSeCarga()
        {
            var excel = new XLSOleDbManager(ConexionExcel);
            // Sheet names are listed with the '$' suffix of OLE DB Excel table names.
            Assert.Equal(new List<string> { "Hoja1$" }, excel.dameListaDeHojas(LibroExcel));

            // cargarHoja is given the sheet name without the '$'.
            var hoja = excel.cargarHoja(LibroExcel, "Hoja1");
            // With HDR=YES the header row is not counted, so two rows remain.
            Assert.Equal(2, hoja.Rows.Count);
            Assert.Equal("dos", hoja.Rows[1]["VALOR"]);
            // Cell values come back untyped (a numeric Excel cell is usually read as double), so
            // CODIGO is converted before comparing.
            Assert.Equal(2, Convert.ToInt32(hoja.Rows[1]["CODIGO"]));
        }

        [Fact]
        public void Correo_LlegaAlServidorSMTPConAsuntoYCuerpo()
        {
            // A netDumbster SMTP server on loopback and a random free port collects whatever is
            // sent.
            using (SimpleSmtpServer servidor = netDumbster.smtp.Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build())
            {
                // The static dispose runs on both sides of getInstance so the instance used here
                // is the one built from these arguments.
                EMailManager.dispose();
                // Two comma-separated To addresses, a sender and one Cc address; no credentials
                // and both bool options off.
                EMailManager.getInstance("127.0.0.1", servidor.Configuration.Port, false, false, null, "uno@localhost,dos@localhost", "proteo@localhost", "copia@localhost")
                    .enviarEmail("<p>Proceso terminado</p>", "Aviso de Proteo");
                EMailManager.dispose();

                SmtpMessage correo = Assert.Single(servidor.ReceivedEmail);
                Assert.Equal("Aviso de Proteo", correo.Headers["Subject"]);
                Assert.Contains("<p>Proceso terminado</p>", correo.MessageParts[0].BodyData);
                // Two To addresses plus one Cc give 3, which shows the comma list is split into
                // separate recipients.
                Assert.Equal(3, correo.ToAddresses.Length + correo.CcAddresses.Length);
            }
        }

        [Fact]
        public void Correo_ConAdjunto_DejaLibreElFicheroAunqueElEnvioFalle()
        {
            string adjunto = Path.Combine(_carpeta, "informe.txt");
            File.WriteAllText(adjunto, "informe");
            // Binding to port 0 picks a free port; stopping the listener right away leaves nothing
            // listening there, so the send must fail.
            var sinServidor = new TcpListener(IPAddress.Loopback, 0);
            sinServidor.Start();
            int puerto = ((IPEndPoint)sinServidor.LocalEndpoint).Port;
            sinServidor.Stop();

            EMailManager.dispose();
            Assert.ThrowsAny<Exception>(() => EMailManager.getInstance("127.0.0.1", puerto, false, false, null, "uno@localhost", "proteo@localhost", null)
                .enviarEmail("<p>Adjunto</p>", new List<string> { adjunto }));
            EMailManager.dispose();

            // Opening with FileShare.None succeeds only if no handle on the attachment is still
            // open after the failed send; otherwise it throws IOException.
            File.Open(adjunto, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void XMLCifrado_SeGuardaIlegibleYSeRecupera()
        {
            string cifrado = Path.Combine(_carpeta, "config.xml"), temporal = Path.Combine(_carpeta, "config.tmp");
            var ficheros = new FicherosManager();
            // generarXML takes the temporary path and then the final path. The plain XML goes
            // through the temporary file, which must be gone afterwards.
            Assert.True(ficheros.generarXML(new List<nP.PROT_VALOR> { new nP.PROT_VALOR { VALOR = "Ñandú" } }, temporal, cifrado));
            Assert.False(File.Exists(temporal));
            // The text with non-ASCII letters must not appear in clear in the saved file.
            Assert.DoesNotContain("Ñandú", File.ReadAllText(cifrado));

            // Reading goes through the same temporary path and must remove it again.
            List<nP.PROT_VALOR> leidos = ficheros.obtenerXML<nP.PROT_VALOR>(cifrado, temporal);
            Assert.Equal("Ñandú", Assert.Single(leidos).VALOR);
            Assert.False(File.Exists(temporal));
        }

        [Fact]
        public void XMLSinTagArray_EscribeCadaElementoSinLista()
        {
            string fichero = Path.Combine(_carpeta, "oferta.xml");
            // Each element is written as its own root with no enclosing array element, so the file
            // is an XML fragment, not a document.
            Assert.True(new FicherosManager().generarXMLSinTagArray(new List<nP.PROT_VALOR> { new nP.PROT_VALOR { VALOR = "uno" }, new nP.PROT_VALOR { VALOR = "dos" } }, fichero));

            var leidos = new List<string>();
            var serializador = new XmlSerializer(typeof(nP.PROT_VALOR));
            // Fragment conformance is needed to read several roots. MoveToContent skips whitespace
            // to the next element, Deserialize consumes it, and the loop ends at end of file.
            using (XmlReader lector = XmlReader.Create(fichero, new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }))
                while (lector.MoveToContent() == XmlNodeType.Element)
                    leidos.Add(((nP.PROT_VALOR)serializador.Deserialize(lector)).VALOR);
            Assert.Equal(new List<string> { "uno", "dos" }, leidos);
        }

        [Fact]
        public void CifradoBinario_SobreFicherosExistentes_LosReemplaza()
        {
            string claro = Path.Combine(_carpeta, "claro.bin"), cifrado = Path.Combine(_carpeta, "cifrado.bin"), descifrado = Path.Combine(_carpeta, "descifrado.bin");
            File.WriteAllBytes(claro, new byte[] { 1, 2, 3 });
            // The 1000-byte files already at the output paths check that a 3-byte result replaces
            // them, with none of the old bytes left after it.
            File.WriteAllBytes(cifrado, new byte[1000]);
            File.WriteAllBytes(descifrado, new byte[1000]);

            var seguridad = new SeguridadManager();
            Assert.True(seguridad.EncriptarBinario(claro, cifrado));
            Assert.True(seguridad.DesencriptarBinario(cifrado, descifrado));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(descifrado));

            // El cifrado con clave y vector tampoco cambia bytes que no son texto UTF-8.
            byte[] binario = { 0xFF, 0x00, 0xE9, 0x41, 0xC3 };
            File.WriteAllBytes(claro, binario);
            // The key and vector are given as 16-character strings.
            Assert.True(seguridad.EncriptarArchivo(claro, cifrado, "0123456789abcdef", "fedcba9876543210"));
            Assert.True(seguridad.DesencriptarArchivo(cifrado, descifrado, "0123456789abcdef", "fedcba9876543210"));
            Assert.Equal(binario, File.ReadAllBytes(descifrado));
        }

        [Fact]
        public void FicheroASCII_SeLeeEntero()
        {
            string fichero = Path.Combine(_carpeta, "traza.txt");
            File.WriteAllText(fichero, "línea 1\r\nlínea 2\r\n");
            // File.WriteAllText writes UTF-8 without a BOM, so leerASCII must decode UTF-8 to
            // return the accented text unchanged, final line break included.
            Assert.Equal("línea 1\r\nlínea 2\r\n", ASCIIManager.getInstance().leerASCII(fichero));
        }

        [Fact]
        public void DocumentoRepositorio_SeAgregaConsultaYElimina()
        {
            var servicio = new GestorArchivosService();
            // The bytes include 0x00 and 0xFF, so they must be stored and returned as raw binary.
            byte[] contenido = { 0x25, 0x50, 0x44, 0x46, 0x00, 0xFF };
            // The repository folder sits under the program folder, not under _carpeta, so Dispose
            // does not clean it. A random name avoids clashes and the test deletes its own
            // document.
            string nombre = Guid.NewGuid().ToString("N") + ".pdf";

            // Repository settings come from appSettings (true) with no data-access object. The
            // folder path checked below shows acuerdoMarco, year and petition stored as
            // AM23/2024/PET1, the relative path later passed to consult and delete.
            var alta = servicio.CrearDocumento(EnumTipoEstructuraConecta.PROTEO, true, null, nombre, contenido, "PET1", "AM23", 2024);
            // MensajeError is the assertion message, so a failure shows the repository's error
            // text.
            Assert.True(alta.AgregacionProcesada, alta.MensajeError);
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "repositorio", "PROTEO", "AM23", "2024", "PET1", nombre)));

            var consulta = servicio.ConsultarDocumento(EnumTipoEstructuraConecta.PROTEO, true, null, nombre, "AM23/2024/PET1");
            Assert.True(consulta.ConsultaProcesada);
            Assert.Equal(contenido, consulta.ContenidoBinario);

            Assert.True(servicio.EliminarDocumento(EnumTipoEstructuraConecta.PROTEO, true, null, nombre, "AM23/2024/PET1").EliminaciónProcesada);
            // Consulting a deleted document must fail through the reply: the error is recorded in
            // TieneErrores, ConsultaProcesada stays false and no content is set.
            consulta = servicio.ConsultarDocumento(EnumTipoEstructuraConecta.PROTEO, true, null, nombre, "AM23/2024/PET1");
            Assert.True(consulta.TieneErrores);
            Assert.False(consulta.ConsultaProcesada);
            Assert.Null(consulta.ContenidoBinario);
        }
    }
}
