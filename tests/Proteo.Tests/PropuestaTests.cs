/*
 * Tests lot validation, the lot tree, copy and paste between lots, offer generation, company data,
 * removing the proposal, the tramitación setting and the report mappers, all against the sample
 * draft loaded by Entorno. Most tests call the business classes directly with
 * AppManager.acuerdoMarco. A few open real forms and find controls by name to act as the user.
 * Several tests change lists in ClaseGlobal in place before calling the code under test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nuevoProteo.Proteo.Arquitectura.clases;
using nuevoProteo.Proteo.Arquitectura.clases.DataSource;
using nuevoProteo.Proteo.Arquitectura.clases.Informes.clases;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Oferta;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using nuevoProteo.Proteo.Arquitectura.clases.ViewModels;
using nuevoProteo.Proteo.Arquitectura.controles;
using nuevoProteo.Proteo.Arquitectura.formularios;
using Xunit;

namespace Proteo.Tests
{
    public class PropuestaTests : Entorno
    {
        /// <summary>
        /// Reads the lot's articles from the draft through a new negocioPropuesta on each call.
        /// </summary>
        private static List<articulo> Lote(string lote) => new negocioPropuesta(AppManager.acuerdoMarco, lote).ObtenerPropuesta();

        [Fact]
        public void Validar_lote_marca_correctos_e_incompletos_con_sus_errores()
        {
            List<articuloValidacion> validados = new List<articuloValidacion>();
            // Validar adds one entry per article to validados, which is passed by ref so later
            // calls can keep adding to the same list.
            Enumerador.ResultadoValidacion resultado = new negocioPropuesta(AppManager.acuerdoMarco, "010100").Validar(Lote("010100"), ref validados);

            Assert.Equal(Enumerador.ResultadoValidacion.loteNOValidado, resultado);
            // Reading the lot again shows that each article's result was stored: the first article
            // is 1 and the second is 2, while the lot as a whole is not validated.
            Assert.Equal(new[] { 1, 2 }, Lote("010100").Select(a => a.resultado_validacion));
            // Only characteristics with errors carry a non-null list; property and message are
            // joined so each error can be matched by characteristic name and text.
            List<string> errores = validados[1].caracteristicasV.Where(c => c.listaValidaciones != null).SelectMany(c => c.listaValidaciones).Select(v => v.sPROPIEDAD + v.sVALOR).ToList();
            Assert.Equal(2, errores.Count);
            // The second sample article fails on Peso, for being outside its range, and on Color,
            // for two errors in all.
            Assert.Contains(errores, e => e.StartsWith("Peso") && e.Contains("intervalo"));
            Assert.Contains(errores, e => e.StartsWith("Color"));
        }

        [Fact]
        public void Validar_numero_decimal_comprueba_posiciones_decimales_y_limite_minimo_decimal()
        {
            List<articulo> lote = Lote("010100");
            // Under the es-ES culture 0,4 parses as a number below the 0,5 lower limit, and the
            // test also expects a decimal places message for it.
            lote[0].caracteristicas.First(c => c.codigo_caracteristica == "3").valor_caracteristica = "0,4";
            List<articuloValidacion> validados = new List<articuloValidacion>();
            // Take(1) leaves only one entry in validados, so index 0 below is the edited article.
            new negocioPropuesta(AppManager.acuerdoMarco, "010100").Validar(lote.Take(1).ToList(), ref validados, false);

            List<string> errores = validados[0].caracteristicasV.Single(c => c.listaValidaciones != null).listaValidaciones.Select(v => v.sVALOR).ToList();
            Assert.Contains(errores, e => e.Contains("posiciones decimales"));
            Assert.Contains(errores, e => e.Contains("intervalo entre 0,5 y 9999,99"));
        }

        [Fact]
        public void Validar_texto_en_un_numero_y_entero_fuera_de_un_limite_decimal_dan_error()
        {
            List<articulo> lote = Lote("010100");
            lote[0].caracteristicas.First(c => c.codigo_caracteristica == "2").valor_caracteristica = "abc";
            // 10000 is a whole number just above the 9999,99 upper limit, so a decimal range must
            // still reject an integer.
            lote[0].caracteristicas.First(c => c.codigo_caracteristica == "3").valor_caracteristica = "10000";
            List<articuloValidacion> validados = new List<articuloValidacion>();
            new negocioPropuesta(AppManager.acuerdoMarco, "010100").Validar(lote.Take(1).ToList(), ref validados, false);

            List<string> errores = validados[0].caracteristicasV.Where(c => c.listaValidaciones != null).SelectMany(c => c.listaValidaciones).Select(v => v.sPROPIEDAD + v.sVALOR).ToList();
            // The message for non-numeric text starts with the characteristic name, like the range
            // errors do.
            Assert.Contains(errores, e => e.StartsWith("Peso") && e.Contains("numérico"));
            Assert.Contains(errores, e => e.StartsWith("Precio") && e.Contains("intervalo entre 0,5 y 9999,99"));
        }

        [Fact]
        public void Validacion_de_un_tipo_muestra_cada_error_con_su_caracteristica_aunque_otro_lote_este_correcto()
        {
            List<articuloValidacion> validados = new List<articuloValidacion>();
            // Both lots add to the same list; the control for type 010000 must still show each
            // error from 010100 with its characteristic number.
            new negocioPropuesta(AppManager.acuerdoMarco, "010100").Validar(Lote("010100"), ref validados);
            new negocioPropuesta(AppManager.acuerdoMarco, "010200").Validar(Lote("010200"), ref validados);
            LotesViewModel tipo = new LotesViewModel { protConcursoClase = ClaseGlobal.Global_PROT_CONCURSO_CLASES.Single(l => l.CODIGO_INTERNO == "010000") };
            using (Form ventana = new Form())
            {
                itemListValidacionLote control = new itemListValidacionLote(tipo, null, validados, false);
                ventana.Controls.Add(control);
                // Showing the form creates the control's children, so their text can be read.
                ventana.Show();

                string errores = control.Controls.Find("gbContenido_Incidencias", true).Single().Text;
                Assert.Contains("ERROR: Característica 2-", errores);
                Assert.Contains("ERROR: Característica 4-", errores);
            }
        }

        [Fact]
        public void Arbol_de_lotes_con_el_tipo_oculto_muestra_los_subtipos_con_sus_clases()
        {
            // NO_MOSTRAR at 1 hides the type; the two extra classes are added to the in-memory
            // list only.
            ClaseGlobal.Global_PROT_CONCURSO_CLASES.Single(l => l.CODIGO_INTERNO == "010000").NO_MOSTRAR = 1;
            ClaseGlobal.Global_PROT_CONCURSO_CLASES.Add(new PROT_CONCURSO_CLASES { CODIGO_INTERNO = "010101", DESCRIPCION = "Sillas de oficina", CUES_CODIGO = 1 });
            ClaseGlobal.Global_PROT_CONCURSO_CLASES.Add(new PROT_CONCURSO_CLASES { CODIGO_INTERNO = "010201", DESCRIPCION = "Mesas de reunión", CUES_CODIGO = 1 });

            List<LotesViewModel> arbol = new negocioConcursoClases(AppManager.acuerdoMarco).obtenerTipoSubtipoClase();

            // With the type hidden, its subtypes become the top level and each keeps its own
            // classes: 010201 sits under 010200.
            Assert.Equal(new[] { "010100", "010200" }, arbol.Select(l => l.protConcursoClase.CODIGO_INTERNO));
            Assert.Equal("010201", Assert.Single(arbol[1].hijos).protConcursoClase.CODIGO_INTERNO);
        }

        [Fact]
        public void CopiarPegar_anade_copias_al_destino_sin_tocar_el_origen()
        {
            List<articulo> origen = Lote("010100");
            List<articulo> destino = Lote("010200");

            // Copies every source article into the destination lot: 1 existing plus 2 copied gives
            // 3.
            Assert.Equal(Enumerador.ResultadoCopiarPegar.copiadoPegadoTodoOK, new negocioPropuesta(AppManager.acuerdoMarco, "010200").CopiarPegar(origen, destino));

            Assert.Equal(3, Lote("010200").Count);
            // Source characteristics keep questionnaire code 1 after the paste.
            Assert.All(origen.SelectMany(a => a.caracteristicas), c => Assert.Equal("1", c.codigo_cuestionario));
            // Editing a copy must leave the source unchanged, so the copies must be separate
            // objects.
            destino[1].caracteristicas[0].valor_caracteristica = "Otra marca";
            Assert.Equal("Marca A", origen[0].caracteristicas[0].valor_caracteristica);
            // Pasting does not mark the source articles as validated; both stay at 0.
            Assert.Equal(new[] { 0, 0 }, Lote("010100").Select(a => a.resultado_validacion));
        }

        [Fact]
        public void GenerarOferta_escribe_el_sobre_con_los_articulos_del_borrador()
        {
            string directorio = DirectorioTemporal();

            // GenerarOferta takes only the output folder and works from the loaded draft.
            Assert.Equal(Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaOK, new negocioOferta().GenerarOferta(directorio));

            // The sobre file name is fixed up to the dash and varies after it, so a wildcard finds
            // it; Single requires exactly one match.
            string sobre = File.ReadAllText(Directory.GetFiles(directorio, "Sobre_Lote_01OFER0124B00000000-*.xml").Single());
            Assert.Contains("Silla ergonómica", sobre);
            Assert.Contains("Mesa de reunión", sobre);
        }

        [Fact]
        public void Datos_de_la_empresa_se_guardan_desde_su_ventana_y_salen_en_la_oferta()
        {
            using (frmEmpresa ventana = new frmEmpresa())
            {
                ventana.Show();
                // The string indexer looks only at direct children, so these controls must sit on
                // the form itself.
                ventana.Controls["txtCif"].Text = "A12345674";
                ComboBox provincias = (ComboBox)ventana.Controls["cmbProvincia"];
                // Choosing a province fills the municipality list; for 08 the sample data has two.
                provincias.SelectedItem = provincias.Items.Cast<provincia>().Single(p => p.id == "08");
                ComboBox municipios = (ComboBox)ventana.Controls["cmbMunicipio"];
                Assert.Equal(new[] { "Barcelona", "L'Hospitalet de Llobregat" }, municipios.Items.Cast<municipio>().Select(m => m.descripcion));
                municipios.SelectedIndex = 1;
                ((Button)ventana.Controls["btnAceptar"]).PerformClick();
                // Even though the window was shown with Show, the Accept button still sets
                // DialogResult to OK after saving.
                Assert.Equal(DialogResult.OK, ventana.DialogResult);
            }
            empresa guardada = new negocioEmpresa(AppManager.acuerdoMarco).obtenerEmpresa();
            // The name stays as in the sample, while the province code, province and municipality
            // come from the selections made above.
            Assert.Equal(new[] { "08", "Barcelona", "L'Hospitalet de Llobregat", "Empresa de Ejemplo S.L." },
                new[] { guardada.codProvincia, guardada.provincia, guardada.municipio, guardada.nombre });
            string directorio = DirectorioTemporal();

            new negocioOferta().GenerarOferta(directorio);

            // The CIF typed in the window appears both in the sobre file name and in its CIF
            // element.
            Assert.Contains("<CIF>A12345674</CIF>", File.ReadAllText(Directory.GetFiles(directorio, "Sobre_Lote_01OFER0124A12345674-*.xml").Single()));
        }

        [Fact]
        public void Eliminar_propuesta_desde_el_menu_vacia_los_lotes_y_deja_importar_de_nuevo()
        {
            // A copy is exported first, so the emptied proposal can be imported back at the end.
            string copia = DirectorioTemporal();
            Assert.True(new negocioExportacion(AppManager.acuerdoMarco).exportarPropuesta(copia, "copia", Borrador));
            using (frmPrincipal principal = new frmPrincipal())
            {
                principal.Show();
                // The main window opens the lot tree as an MDI child; selecting 010200 makes the
                // article child show that lot.
                TreeView arbol = (TreeView)principal.MdiChildren.OfType<frmPrimerNivel>().Single().Controls.Find("tvTipoSubtipo", true).Single();
                arbol.SelectedNode = arbol.Nodes.Find("010200", true).Single();
                // PerformClick returns only after the confirmation is answered, so a timer running
                // in the same message loop answers Yes.
                System.Windows.Forms.Timer confirmar = new System.Windows.Forms.Timer { Interval = 300 };
                confirmar.Tick += (s, e) =>
                {
                    Form aviso = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (aviso != null) aviso.DialogResult = DialogResult.Yes;
                };
                confirmar.Start();
                principal.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First().DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "E&liminar propuesta...").PerformClick();
                confirmar.Stop();
                //los artículos mostrados son los del borrador vacío: guardarlos no devuelve el lote borrado
                principal.MdiChildren.OfType<frmSegundoNivel>().Single().guardarArticulos();
                Assert.False(File.Exists(Path.Combine(Borrador, "010200.xml")));
            }

            // Every lot in memory is empty, and the company is back to the blank draft's CIF.
            Assert.All(ClaseGlobal.Global_propuesta, l => Assert.Empty(l.articulos));
            Assert.Equal("B00000000", new negocioEmpresa(AppManager.acuerdoMarco).obtenerEmpresa().cif);
            // The removed draft is kept as exactly one backup file, named after the draft folder
            // with a .bak suffix.
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(Borrador), "012024.*.bak"));
            // Importing the earlier copy still works on the emptied draft.
            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.OK, new negocioImportacion(AppManager.acuerdoMarco, negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR)
                .importarPropuesta(Path.Combine(copia, "copia.proteo")));
        }

        [Fact]
        public void El_tipo_de_tramitacion_se_lee_de_config_SDA_al_cargar_la_configuracion()
        {
            AppManager aplicacion = AppManager.getInstance(Application.StartupPath);
            string ruta = Path.Combine(Application.StartupPath, "config", "Aplicacion", "config.xml");
            // The file's bytes and timestamp are saved so that finally can put both back.
            byte[] original = File.ReadAllBytes(ruta);
            System.DateTime fecha = File.GetLastWriteTimeUtc(ruta);
            // Under the sample setting the OK message speaks of an offer; after switching to SDA
            // it speaks of a form.
            Assert.Equal("Oferta generada correctamente.", FuncionesAuxiliares.formatearResultadoOferta(Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaOK));
            try
            {
                AppManager.configuracion.SDA = (int)ClaseGlobal.enumTipoTramitacion.SDA;
                aplicacion.guardarConfiguracion(AppManager.configuracion);
                // Reloading reads the value back from config.xml, which is the step under test.
                aplicacion.obtenerConfiguracion();

                Assert.Equal("Formulario generado correctamente.", FuncionesAuxiliares.formatearResultadoOferta(Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaOK));
            }
            finally
            {
                File.WriteAllBytes(ruta, original);
                File.SetLastWriteTimeUtc(ruta, fecha);
                // Reloads after restoring, so the next tests see the original setting.
                aplicacion.obtenerConfiguracion();
            }
        }

        [Fact]
        public void Informes_de_lotes_y_articulos_salen_del_acuerdo_y_del_borrador()
        {
            // The agreement has three classes, the type and its two lots, and the draft has three
            // articles: two in 010100 and one in 010200.
            Assert.Equal(3, new mapeadorTipoSubtipo().ObtenerProteoConcursoClase().Count);
            Assert.Equal(3, new mapeadorArticulo().ObtenerArticulos(Enumerador.eFiltroEstadoArticulo.TODOS).Count);
            Assert.Equal(3, new GenerarPCC().ObtenerProteoConcursoClase().Count);
            Assert.Equal(new[] { "010100.0001", "010100.0002", "010200.0001" }, new mapeadorArticulo()
                .ObtenerArticulosNiveles(Enumerador.eFiltroEstadoArticulo.TODOS).Select(a => a.CODIGO_SECUENCIAL));
            string codigo = Lote("010200")[0].codigo_articulo;
            Assert.Equal(codigo, new mapeadorArticulo().ObtenerArticulo(codigo).Single().CODIGO_ARTICULO);
            List<dsCaracteristicaInforme> caracteristicas = new List<dsCaracteristicaInforme>();
            // ObtenerArticulos fills caracteristicas by ref alongside the articles it returns;
            // with these arguments all three articles come back.
            Assert.Equal(3, new mapeadorArticuloInforme().ObtenerArticulos(ref caracteristicas, "", mapeadorArticuloInforme.ESTADO_ARTICULO.TODOS).Count);
            // List values reach the report in their stored code;text form.
            Assert.Contains(caracteristicas, c => c.CODIGO_ARTICULO == codigo && c.VALOR == "3;Gris");

            // Sin característica de importe en el cuestionario los artículos salen igual, con el precio vacío.
            ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.ForEach(c => c.IMPORTEGEBAC = 0);
            // The level list and the single-article lookup are checked too, so none of the three
            // queries drops articles in this case.
            Assert.All(new mapeadorArticulo().ObtenerArticulos(Enumerador.eFiltroEstadoArticulo.TODOS), a => Assert.Equal("", a.PRECIO));
            Assert.Equal(3, new mapeadorArticulo().ObtenerArticulosNiveles(Enumerador.eFiltroEstadoArticulo.TODOS).Count);
            Assert.Single(new mapeadorArticulo().ObtenerArticulo(codigo));
        }
    }
}
