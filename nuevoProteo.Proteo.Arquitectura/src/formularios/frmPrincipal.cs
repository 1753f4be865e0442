/*
 * Main MDI window: it loads the agreement tables and the draft into shared globals, hosts the lot
 * tree and the article form, and drives the menus. On load the article form is created first
 * because the lot form's constructor needs it; both are tiled side by side. Importing, deleting
 * and exporting act on the stored draft, and importing or deleting rebuilds the lot tree
 * afterwards. Every report goes through informe_Click. It picks its data source from the clicked
 * item's Name, and from its Tag where a filter or article code is needed. The lot-based reports
 * read the lot selected in the tree form.
 */
namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using nuevoProteo.Proteo.Arquitectura.clases;
    using nuevoProteo.Proteo.Arquitectura.clases.DataSource;
    using nuevoProteo.Proteo.Arquitectura.clases.Informes.clases;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
    using nuevoProteo.Proteo.Arquitectura.clases.objetos;
    using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Ventana principal (MDI): sus hijas fijas son frmSegundoNivel (artículos) y frmPrimerNivel (lotes), en ese orden
    /// </summary>
    public class frmPrincipal : Form
    {
        private MenuStrip msMenu;
        private frmSegundoNivel _frmSegundoNivel;
        private frmPrimerNivel _frmPrimerNivel;

        public frmPrincipal()
        {
            this.InitializeComponent();
            // The window title is the application prefix followed by the configured description.
            this.Text = AppManager.descriptivoAplicacion() + AppManager.configuracion.descriptivoAplicacion;
        }

        /// <summary>
        /// Carga en memoria las tablas del acuerdo marco que leen los informes y las validaciones
        /// </summary>
        public static void cargarAcuerdoMarco()
        {
            // Seven tables are loaded, each through a generic business builder for the current
            // agreement, and replace whatever the globals held before.
            ClaseGlobal.Global_PROT_CARACTERISTICAS = new constructorNegocio<PROT_CARACTERISTICA>(AppManager.acuerdoMarco).ObtenerDatos<PROT_CARACTERISTICA>();
            ClaseGlobal.Global_PROT_CARACTERISTICAS_GRUPOS = new constructorNegocio<PROT_CARACTERISTICA_GRUPO>(AppManager.acuerdoMarco).ObtenerDatos<PROT_CARACTERISTICA_GRUPO>();
            ClaseGlobal.Global_PROT_CONCURSO_CLASES = new constructorNegocio<PROT_CONCURSO_CLASES>(AppManager.acuerdoMarco).ObtenerDatos<PROT_CONCURSO_CLASES>();
            ClaseGlobal.Global_PROT_CUESTIONARIOS = new constructorNegocio<PROT_CUESTIONARIO>(AppManager.acuerdoMarco).ObtenerDatos<PROT_CUESTIONARIO>();
            ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS = new constructorNegocio<PROT_DEF_CUESTIONARIO>(AppManager.acuerdoMarco).ObtenerDatos<PROT_DEF_CUESTIONARIO>();
            ClaseGlobal.Global_PROT_VALORES = new constructorNegocio<PROT_VALOR>(AppManager.acuerdoMarco).ObtenerDatos<PROT_VALOR>();
            ClaseGlobal.Global_PROT_VALORES_LISTAS = new constructorNegocio<PROT_VALOR_LISTA>(AppManager.acuerdoMarco).ObtenerDatos<PROT_VALOR_LISTA>();
        }

        /// <summary>
        /// Carga en memoria los artículos del borrador de cada lote del acuerdo marco (tras cargarAcuerdoMarco)
        /// </summary>
        public static void cargarPropuesta()
        {
            ClaseGlobal.Global_propuesta = null;
            // One entry is built per lot in the loaded lot table. A lot without stored articles
            // gets an empty list, so later code can enumerate the articles without null checks.
            ClaseGlobal.Global_propuesta = ClaseGlobal.Global_PROT_CONCURSO_CLASES
                .Select(l => new ClaseGlobal.Global_lotesPropuesta { lote = l.CODIGO_INTERNO, articulos = new negocioPropuesta(AppManager.acuerdoMarco, l.CODIGO_INTERNO).ObtenerPropuesta() ?? new System.Collections.Generic.List<articulo>() })
                .ToList();
        }

        private void frmPrincipal_Load(object sender, EventArgs e)
        {
            // The article form is created first because frmPrimerNivel's constructor takes it and
            // loads the tree straight away.
            this._frmSegundoNivel = new frmSegundoNivel { MdiParent = this };
            this._frmPrimerNivel = new frmPrimerNivel(this._frmSegundoNivel) { MdiParent = this };
            this._frmSegundoNivel.Show();
            this._frmPrimerNivel.Show();
            // The two child forms are tiled vertically so both levels are visible at once.
            this.LayoutMdi(MdiLayout.TileVertical);
            new ProgressForm().CargarVentanaInicio(this);
        }

        private void importar_Click(object sender, EventArgs e)
        {
            using (frmImportar f = new frmImportar())
            {
                //frmImportar termina con Abort cuando PROTEO debe cerrarse tras la importación
                if (f.ShowDialog(this) == DialogResult.Abort) Application.Exit();
            }
            // The tree is rebuilt after the dialog closes so the lot counts reflect what was
            // imported.
            this._frmPrimerNivel.cargarLotes();
        }

        private void frmPrincipal_Shown(object sender, EventArgs e)
        {
            // The company dialog opens by itself on first access, or when the agreement has no
            // company data yet.
            if (AppManager.configuracion.acceso1eraVez == 1 || !new negocioEmpresa(AppManager.acuerdoMarco).existeDatosDeEmpresaEnAcuerdoMarco())
                this.empresa_Click(sender, e);
        }

        private void empresa_Click(object sender, EventArgs e)
        {
            using (frmEmpresa f = new frmEmpresa())
            {
                f.ShowDialog(this);
            }
        }

        private void eliminar_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("¿Está seguro de eliminar la propuesta actual? Se borrarán los artículos de todos los lotes y se conservarán los datos de la empresa.",
                AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // This helper is created without a lot code, because it acts on the whole draft rather
            // than on a single lot.
            negocioPropuesta propuesta = new negocioPropuesta(AppManager.acuerdoMarco);
            //EliminarPropuesta sólo conserva empresa.xml; sin el PROT_CONCURSO.xml del borrador no se podría importar ni generar la oferta
            if (!propuesta.EliminarPropuesta() || !propuesta.GuardarConcurso())
                MessageBox.Show("No se ha podido eliminar la propuesta.", AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            // The in-memory draft and the tree are reloaded even when deletion failed, so the
            // screen shows whatever is actually stored.
            cargarPropuesta();
            this._frmPrimerNivel.cargarLotes();
        }

        private void exportar_Click(object sender, EventArgs e)
        {
            // The suggested file name is the agreement's code.
            using (SaveFileDialog dialogo = new SaveFileDialog { Filter = "Propuesta (*.proteo)|*.proteo", FileName = negocioConcurso.obtenerCodigoConcurso(AppManager.acuerdoMarco) })
            {
                if (dialogo.ShowDialog(this) != DialogResult.OK) return;
                bool resultado;
                using (frmWorkInProcess espera = new frmWorkInProcess("Exportando la propuesta..."))
                {
                    // The wait window is shown and repainted before the export runs on the UI
                    // thread. Without Refresh it could stay blank until the export ends. The using
                    // block closes it before the result message appears.
                    espera.Show(this);
                    espera.Refresh();
                    // The export receives the chosen folder, the name without its .proteo
                    // extension, and the draft's directory as the source.
                    resultado = new negocioExportacion(AppManager.acuerdoMarco).exportarPropuesta(Path.GetDirectoryName(dialogo.FileName),
                        Path.GetFileNameWithoutExtension(dialogo.FileName), new negocioPropuesta(AppManager.acuerdoMarco).obtenerDirectorioDePropuesta());
                }
                MessageBox.Show(resultado ? "Propuesta exportada en " + dialogo.FileName : "No se ha podido exportar la propuesta.", AppManager.descriptivoAplicacion() + "Aviso de aplicación.");
            }
        }

        private void generarOferta_Click(object sender, EventArgs e)
        {
            using (frmGenerarOferta f = new frmGenerarOferta())
            {
                f.ShowDialog(this);
            }
        }

        private void validar_Click(object sender, EventArgs e)
        {
            // Whether the validation form shows only erroneous lots depends on which of the two
            // menu items was clicked.
            new frmValidacion(sender == this.validarErroneos) { MdiParent = this }.Show();
        }

        private void informe_Click(object sender, EventArgs e)
        {
            // The report is chosen by item Name. Items without a name, which are the three plain
            // article reports, fall through to the final else and use their Tag as the state
            // filter.
            ToolStripItem item = (ToolStripItem)sender;
            System.Collections.IEnumerable datos;
            if (item.Name == "informeLotes")
                datos = new mapeadorTipoSubtipo().ObtenerProteoConcursoClase();
            else if (item.Name == "informeCaracteristicas")
            {
                // Reports that depend on a lot do nothing when no lot is selected in the tree.
                if (this._frmPrimerNivel.loteSeleccionado == null) return;
                datos = new mapeadorCaracteristica().ObtenerCaracteristicasTipo(this._frmPrimerNivel.loteSeleccionado.CUES_CODIGO);
            }
            else if (item.Name == "informeCuestionario")
            {
                if (this._frmPrimerNivel.loteSeleccionado == null) return;
                datos = new GenerarCaracCues().ObtenerCaracteristicasTipo(this._frmPrimerNivel.loteSeleccionado.CUES_CODIGO);
            }
            else if (item.Name == "informeConcursoClases")
                datos = new GenerarPCC().ObtenerProteoConcursoClase();
            else if (item.Name == "informeArticulo")
                datos = new mapeadorArticulo().ObtenerArticulo((string)item.Tag);
            else if (item.Name == "informeArticulosNiveles")
                datos = new mapeadorArticulo().ObtenerArticulosNiveles((Enumerador.eFiltroEstadoArticulo)item.Tag);
            else if (item.Name == "informeArticulosCaracteristicas")
            {
                List<dsCaracteristicaInforme> caracteristicas = new List<dsCaracteristicaInforme>();
                // ObtenerArticulos fills caracteristicas by ref. The join yields one row per
                // article and characteristic pair, so an article with three characteristics gives
                // three rows, and an article with none gives no rows.
                datos = new mapeadorArticuloInforme().ObtenerArticulos(ref caracteristicas, "", (mapeadorArticuloInforme.ESTADO_ARTICULO)item.Tag)
                    .Join(caracteristicas, a => a.CODIGO_ARTICULO, c => c.CODIGO_ARTICULO, (a, c) => new { a.COD_LOTE, a.CODIGO_ARTICULO, a.DESCRIPCION_CORTA,
                        a.RESULTADO_VALIDACION, c.CODIGO_CARACTERISTICA, c.DESCRIPCION, c.VALOR, c.INDICACION_VALIDACION }).ToList();
            }
            else
                datos = new mapeadorArticulo().ObtenerArticulos((Enumerador.eFiltroEstadoArticulo)item.Tag);
            // Items two menu levels deep get their submenu's text as a prefix. For example
            // "Correctos" under "Artículos por tipo y subtipo" becomes "Artículos por tipo y
            // subtipo: Correctos", while a direct child of Informes keeps its own text.
            new frmInforme(item.OwnerItem?.OwnerItem != null ? item.OwnerItem.Text + ": " + item.Text : item.Text, datos) { MdiParent = this }.Show();
        }

        /// <summary>
        /// Submenú de un informe de artículos con sus tres filtros por estado
        /// </summary>
        private ToolStripMenuItem informePorEstado(string texto, string nombre, object todos, object correctos, object erroneos)
        {
            // All three items share the same Name, so informe_Click takes one branch, and the Tag
            // carries that report's own filter value.
            ToolStripMenuItem menu = new ToolStripMenuItem(texto);
            menu.DropDownItems.Add(new ToolStripMenuItem("Todos", null, this.informe_Click, nombre) { Tag = todos });
            menu.DropDownItems.Add(new ToolStripMenuItem("Correctos", null, this.informe_Click, nombre) { Tag = correctos });
            menu.DropDownItems.Add(new ToolStripMenuItem("Erróneos", null, this.informe_Click, nombre) { Tag = erroneos });
            return menu;
        }

        private void acercaDe_Click(object sender, EventArgs e)
        {
            using (frmAbout f = new frmAbout())
            {
                f.ShowDialog(this);
            }
        }

        /// <summary>
        /// Kept as a field so validar_Click can tell its two menu items apart by reference.
        /// </summary>
        private ToolStripMenuItem validarErroneos;

        /// <summary>
        /// Builds the menus in code. Most report items are told apart by Name, and the filter or
        /// article code they need travels in Tag.
        /// </summary>
        private void InitializeComponent()
        {
            this.msMenu = new MenuStrip();
            ToolStripMenuItem propuesta = new ToolStripMenuItem("&Propuesta");
            propuesta.DropDownItems.Add("&Importar propuesta...", null, this.importar_Click);
            propuesta.DropDownItems.Add("&Exportar propuesta...", null, this.exportar_Click);
            propuesta.DropDownItems.Add("&Generar oferta...", null, this.generarOferta_Click);
            propuesta.DropDownItems.Add("E&liminar propuesta...", null, this.eliminar_Click);
            propuesta.DropDownItems.Add("&Datos de la empresa...", null, this.empresa_Click);
            propuesta.DropDownItems.Add(new ToolStripSeparator());
            propuesta.DropDownItems.Add("&Salir", null, (s, e) => this.Close());
            ToolStripMenuItem validacion = new ToolStripMenuItem("&Validación");
            validacion.DropDownItems.Add("Validar &todos los lotes", null, this.validar_Click);
            this.validarErroneos = new ToolStripMenuItem("Validar y ver sólo los &erróneos", null, this.validar_Click);
            validacion.DropDownItems.Add(this.validarErroneos);
            ToolStripMenuItem informes = new ToolStripMenuItem("&Informes");
            informes.DropDownItems.Add(new ToolStripMenuItem("Tipos y subtipos del acuerdo marco", null, this.informe_Click, "informeLotes"));
            informes.DropDownItems.Add(new ToolStripMenuItem("Características del lote seleccionado", null, this.informe_Click, "informeCaracteristicas"));
            informes.DropDownItems.Add(new ToolStripMenuItem("Todos los artículos", null, this.informe_Click) { Tag = Enumerador.eFiltroEstadoArticulo.TODOS });
            informes.DropDownItems.Add(new ToolStripMenuItem("Artículos correctos", null, this.informe_Click) { Tag = Enumerador.eFiltroEstadoArticulo.CORRECTOS });
            informes.DropDownItems.Add(new ToolStripMenuItem("Artículos erróneos", null, this.informe_Click) { Tag = Enumerador.eFiltroEstadoArticulo.ERRONEOS });
            informes.DropDownItems.Add(new ToolStripMenuItem("Lotes del acuerdo marco (detalle)", null, this.informe_Click, "informeConcursoClases"));
            informes.DropDownItems.Add(new ToolStripMenuItem("Cuestionario del lote seleccionado", null, this.informe_Click, "informeCuestionario"));
            informes.DropDownItems.Add(this.informePorEstado("Artículos con sus características", "informeArticulosCaracteristicas",
                mapeadorArticuloInforme.ESTADO_ARTICULO.TODOS, mapeadorArticuloInforme.ESTADO_ARTICULO.CORRECTOS, mapeadorArticuloInforme.ESTADO_ARTICULO.ERRONEOS));
            informes.DropDownItems.Add(this.informePorEstado("Artículos por tipo y subtipo", "informeArticulosNiveles",
                Enumerador.eFiltroEstadoArticulo.TODOS, Enumerador.eFiltroEstadoArticulo.CORRECTOS, Enumerador.eFiltroEstadoArticulo.ERRONEOS));
            ToolStripMenuItem informeArticulo = new ToolStripMenuItem("Artículo");
            informes.DropDownItems.Add(informeArticulo);
            //El submenú de un artículo lista los artículos del borrador al abrir Informes
            informes.DropDownOpening += (s, e) =>
            {
                informeArticulo.DropDownItems.Clear();
                foreach (articulo a in ClaseGlobal.Global_propuesta.SelectMany(l => l.articulos))
                    informeArticulo.DropDownItems.Add(new ToolStripMenuItem(a.secuencial + " " + a.descripcion_corta, null, this.informe_Click, "informeArticulo") { Tag = a.codigo_articulo });
            };
            ToolStripMenuItem ayuda = new ToolStripMenuItem("&Ayuda");
            ayuda.DropDownItems.Add("&Acerca de...", null, this.acercaDe_Click);
            this.msMenu.Items.AddRange(new ToolStripItem[] { propuesta, validacion, informes, ayuda });
            this.MainMenuStrip = this.msMenu;
            this.Controls.Add(this.msMenu);
            this.IsMdiContainer = true;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.frmPrincipal_Load);
            this.Shown += new EventHandler(this.frmPrincipal_Shown);
        }
    }
}
