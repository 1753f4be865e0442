/*
 * Round-trip tests that export the draft to a .proteo file and import it back with each import
 * mode, plus the failure and undo paths. Each test first exports the freshly loaded sample draft.
 * It then alters the draft or the side folder with the .tmp suffix, imports, and checks article
 * counts per lot, which files survived and whether the side folder was cleaned up. One test runs
 * the main window on its own UI thread to cover the menu path.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using nuevoProteo.Proteo.Arquitectura.clases;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using nuevoProteo.Proteo.Arquitectura.formularios;
using Xunit;

namespace Proteo.Tests
{
    public class ImportacionTests : Entorno
    {
        private static string Exportar()
        {
            string directorio = DirectorioTemporal();
            // The exporter takes a target folder, a base name and the draft folder, and writes the
            // file with the .proteo extension.
            Assert.True(new negocioExportacion(AppManager.acuerdoMarco).exportarPropuesta(directorio, "copia", Borrador));
            return Path.Combine(directorio, "copia.proteo");
        }

        /// <summary>
        /// Each call builds a fresh importer, so no rollback state is shared between calls.
        /// </summary>
        private static Enumerador.RESULTADO_IMPORTACION Importar(negocioImportacion.TIPO_IMPORTACION tipo, string fichero) =>
            new negocioImportacion(AppManager.acuerdoMarco, tipo).importarPropuesta(fichero);

        /// <summary>
        /// Counts through negocioPropuesta, which reads the lot back from the draft.
        /// </summary>
        private static int ArticulosDelLote(string lote) => new negocioPropuesta(AppManager.acuerdoMarco, lote).ObtenerPropuesta().Count;

        /// <summary>
        /// The sample has 2 articles in 010100 and 1 in 010200, and veces is how many copies of
        /// each set remain. Adding articles doubles them to 4 and 2, while replacing, or merging
        /// without adding, keeps 2 and 1.
        /// </summary>
        [Theory]
        [InlineData(negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR, 1)]
        [InlineData(negocioImportacion.TIPO_IMPORTACION.MEZCLAR_AÑADIRARTICULOS, 2)]
        [InlineData(negocioImportacion.TIPO_IMPORTACION.MEZCLAR_NOAÑADIR, 1)]
        [InlineData(negocioImportacion.TIPO_IMPORTACION.MEZCLAR_REEMPLAZAR, 1)]
        public void Importar_lo_exportado_reemplaza_o_mezcla_los_articulos(negocioImportacion.TIPO_IMPORTACION tipo, int veces)
        {
            string fichero = Exportar();

            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.OK, Importar(tipo, fichero));

            Assert.Equal(2 * veces, ArticulosDelLote("010100"));
            Assert.Equal(veces, ArticulosDelLote("010200"));
            Assert.True(File.Exists(Path.Combine(Borrador, "empresa.xml")));
            Assert.True(File.Exists(fichero));
            // A successful import removes the side folder next to the draft.
            Assert.False(Directory.Exists(Borrador + ".tmp"));
        }

        [Fact]
        public void Exportar_otra_vez_con_la_misma_exportacion_escribe_la_segunda_copia()
        {
            string directorio = DirectorioTemporal();
            negocioExportacion exportacion = new negocioExportacion(AppManager.acuerdoMarco);

            Assert.True(exportacion.exportarPropuesta(directorio, "primera", Borrador));
            // Checks that the same exporter object can export twice in a row; only the second file
            // is asserted.
            Assert.True(exportacion.exportarPropuesta(directorio, "segunda", Borrador));

            Assert.True(File.Exists(Path.Combine(directorio, "segunda.proteo")));
        }

        [Fact]
        public void Importar_con_una_carpeta_temporal_anterior_no_borra_el_fichero_elegido_y_deja_el_borrador()
        {
            string fichero = Exportar();
            // A leftover .tmp folder holding a file makes the import fail to create its context.
            Directory.CreateDirectory(Borrador + ".tmp");
            File.WriteAllText(Path.Combine(Borrador + ".tmp", "010100.xml"), "");

            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.ERROR_CREARCONTEXTO, Importar(negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR, fichero));

            Assert.True(File.Exists(fichero));
            // The draft still has its two original articles, and the chosen file is still there,
            // so the failure changed neither.
            Assert.Equal(2, ArticulosDelLote("010100"));
        }

        [Fact]
        public void Mezclar_guarda_el_lote_importado_aunque_no_haya_articulos_en_memoria()
        {
            string fichero = Exportar();
            File.Delete(Path.Combine(Borrador, "010100.xml"));
            // With the in-memory proposal cleared and the lot file gone, merging must still save
            // the imported lot.
            ClaseGlobal.Global_propuesta = null;

            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.OK, Importar(negocioImportacion.TIPO_IMPORTACION.MEZCLAR_AÑADIRARTICULOS, fichero));

            Assert.Equal(2, ArticulosDelLote("010100"));
        }

        [Fact]
        public void Primera_importacion_sin_borrador_no_borra_el_fichero_ni_da_exito()
        {
            string fichero = Exportar();
            // Without a draft folder the import cannot build its context, and rollback then
            // reports false because there is nothing to restore.
            Directory.Delete(Borrador, true);
            negocioImportacion importacion = new negocioImportacion(AppManager.acuerdoMarco, negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR);

            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.ERROR_CREARCONTEXTO, importacion.importarPropuesta(fichero));

            Assert.True(File.Exists(fichero));
            Assert.False(importacion.rollbackContexto());
        }

        [Fact]
        public void Tras_importar_desde_el_menu_el_programa_termina()
        {
            string fichero = Exportar();
            bool importando = false;
            // The program runs with its own message loop on a background thread while a timer on
            // that loop plays the user; the test thread only waits.
            Thread programa = new Thread(() =>
            {
                frmPrincipal principal = new frmPrincipal();
                //Responde como el usuario a la ventana que está encima: importar, elegir el fichero, aceptar cada aviso
                System.Windows.Forms.Timer usuario = new System.Windows.Forms.Timer { Interval = 300 };
                usuario.Tick += (s, e) =>
                {
                    // The last open form is taken to be the one on top.
                    Form arriba = Application.OpenForms.Cast<Form>().LastOrDefault();
                    // The flag answers the import dialog only once; later ticks only confirm
                    // result windows and messages.
                    if (arriba is frmImportar importar && !importando)
                    {
                        importando = true;
                        importar.Controls.Find("txtPathFicheroImportable", true)[0].Text = fichero;
                        Button aceptar = (Button)importar.Controls.Find("btnAceptar", true)[0];
                        aceptar.Enabled = true;
                        // Posted with BeginInvoke so the click runs later on the message loop and
                        // this tick handler returns first.
                        importar.BeginInvoke(new MethodInvoker(aceptar.PerformClick));
                    }
                    else if (arriba is frmImportarResultados || arriba?.GetType().Name == "MessageBoxForm")
                        arriba.DialogResult = DialogResult.Yes;
                };
                principal.Shown += (s, e) =>
                {
                    usuario.Start();
                    // Expects the import item in the first top-level menu; the ampersand in the
                    // text marks its access key.
                    principal.BeginInvoke(new MethodInvoker(principal.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First()
                        .DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "&Importar propuesta...").PerformClick));
                };
                Application.Run(principal);
                usuario.Stop();
            }) { IsBackground = true };
            programa.Start();

            // Passes only if the program closes by itself within 60 seconds after importing, and
            // the import dialog was actually reached.
            Assert.True(programa.Join(60000));
            Assert.True(importando);
        }

        [Fact]
        public void Deshacer_tras_importar_recupera_el_borrador_anterior()
        {
            string fichero = Exportar();
            // Lot 010200 is deleted before importing, so undo can be checked against a draft where
            // that file did not exist.
            File.Delete(Path.Combine(Borrador, "010200.xml"));
            negocioImportacion importacion = new negocioImportacion(AppManager.acuerdoMarco, negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR);
            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.OK, importacion.importarPropuesta(fichero));
            Assert.Equal(1, ArticulosDelLote("010200"));

            // Rollback restores the draft as it was before the import: 010200 is absent again and
            // 010100 is back to two articles.
            Assert.True(importacion.rollbackContexto());

            Assert.False(File.Exists(Path.Combine(Borrador, "010200.xml")));
            Assert.Equal(2, ArticulosDelLote("010100"));
        }
    }
}
