/*
 * Tests for the article screen and for pasting articles between lots in the lot tree. Each test
 * starts from the sample draft that Entorno copies and loads. The helpers look up a lot by
 * internal code in the global class list, open the article form for that lot in view mode, and
 * read back the articles stored for a lot. Each test then compares what the forms did against what
 * ended up in the draft files.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using nuevoProteo.Proteo.Arquitectura.formularios;
using Xunit;

namespace Proteo.Tests
{
    /// <summary>
    /// Pantalla de artículos (frmSegundoNivel) y pegado en el árbol de lotes (frmPrimerNivel)
    /// </summary>
    public class ArticulosTests : Entorno
    {
        /// <summary>
        /// Single throws if the code is missing or repeated in the global list, so a broken sample
        /// fails here rather than later.
        /// </summary>
        private static PROT_CONCURSO_CLASES Lote(string codigo) => ClaseGlobal.Global_PROT_CONCURSO_CLASES.Single(l => l.CODIGO_INTERNO == codigo);

        /// <summary>
        /// Reads the lot's stored data through constructorNegocioPropuesta, so assertions see what
        /// was saved rather than what the form holds.
        /// </summary>
        private static articulo[] DelFichero(string lote) => new constructorNegocioPropuesta<articulo>(AppManager.acuerdoMarco, lote).ObtenerDatos<articulo>().ToArray();

        private static frmSegundoNivel Articulos(string lote)
        {
            frmSegundoNivel articulos = new frmSegundoNivel();
            // The first two arguments are passed as null; only the lot and the view action are
            // given.
            articulos.cargaInfArticulos(null, null, Lote(lote), Enumerador.TipoAccion.VisualizaciónArticulo);
            return articulos;
        }

        [Fact]
        public void Editar_guarda_texto_y_lista_como_clave_valor_y_rehace_las_descripciones()
        {
            using (frmSegundoNivel articulos = Articulos("010100"))
            {
                // Controls are searched by name through all nested children; Single fails if the
                // layout has none or several with that name.
                articulos.Controls.Find("caracteristica1", true).Single().Text = "Zeta";
                ComboBox color = (ComboBox)articulos.Controls.Find("caracteristica4", true).Single();
                color.SelectedIndex = color.FindStringExact("Blanco");

                Assert.True(articulos.guardarArticulos());
            }

            articulo editado = DelFichero("010100")[0];
            // The list value is stored as code and text joined by a semicolon, while free text and
            // numbers stay as typed; the decimal comma follows the es-ES culture set in Entorno.
            Assert.Equal(new[] { "Zeta", "120", "85,50", "2;Blanco" }, editado.caracteristicas.Select(c => c.valor_caracteristica));
            Assert.Equal("Marca: Zeta. ", editado.descripcion_corta);
            // The short description takes only Marca, while the long one also takes Peso and
            // Color, each written as "Name: value. ".
            Assert.Equal("Marca: Zeta. Peso: 120. Color: Blanco. ", editado.descripcion_larga);
        }

        [Fact]
        public void Anadir_da_las_caracteristicas_del_cuestionario_y_eliminar_el_ultimo_borra_el_fichero()
        {
            using (frmSegundoNivel articulos = Articulos("010200"))
            {
                articulo nuevo = articulos.añadirArticulo();

                // The new sequential is the lot code plus the next four-digit number after the one
                // article already in the lot.
                Assert.Equal("010200.0002", nuevo.secuencial);
                Assert.Equal(new[] { "1", "2", "3", "4" }, DelFichero("010200")[1].caracteristicas.Select(c => c.codigo_caracteristica));

                // ToList takes a snapshot, so deleting articles does not change the sequence being
                // iterated.
                foreach (articulo articulo in new negocioPropuesta(AppManager.acuerdoMarco, "010200").ObtenerPropuesta().ToList())
                    Assert.True(articulos.eliminarArticulo(articulo));
            }

            // Removing the last article deletes the lot's XML file instead of leaving an empty
            // one.
            Assert.False(File.Exists(Path.Combine(Borrador, "010200.xml")));
            Assert.Empty(new negocioPropuesta(AppManager.acuerdoMarco, "010200").ObtenerPropuesta());
        }

        [Fact]
        public void Pegar_en_un_lote_vacio_toma_su_cuestionario_y_el_arbol_cuenta_los_articulos()
        {
            // The target lot is emptied on disk and the proposal reloaded, so the paste lands in a
            // lot with no articles of its own.
            File.Delete(Path.Combine(Borrador, "010200.xml"));
            frmPrincipal.cargarPropuesta();
            using (frmPrimerNivel lotes = new frmPrimerNivel(new frmSegundoNivel()))
            {
                Assert.Equal(Enumerador.ResultadoCopiarPegar.copiadoPegadoTodoOK, lotes.pegarArticulos(Lote("010100"), Lote("010200")));

                TreeView arbol = (TreeView)lotes.Controls.Find("tvTipoSubtipo", true).Single();
                // Node text ends with the article count in parentheses; the type node 010000
                // totals its lots, 2 pasted into 010200 plus 2 in 010100 giving 4.
                Assert.EndsWith("(2)", arbol.Nodes.Find("010200", true).Single().Text);
                Assert.EndsWith("(4)", arbol.Nodes.Find("010000", true).Single().Text);
            }
            Assert.Equal(2, DelFichero("010200").Length);
        }
    }
}
