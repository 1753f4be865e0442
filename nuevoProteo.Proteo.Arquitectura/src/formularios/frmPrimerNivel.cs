/*
 * Shows the framework agreement's lots as a tree and lets the user copy one lot's articles into
 * another. The tree is built recursively from nested view models, and each node is keyed and
 * tagged with its lot. Its label carries the lot's article count from a shared global dictionary.
 * Selecting a node sends that lot's stored articles to the second-level form given to the
 * constructor. Copy only remembers a lot. Paste copies the remembered lot's articles into the
 * selected one, refreshes the counts and re-runs the selection handler so the second level shows
 * the result.
 */
namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
    using nuevoProteo.Proteo.Arquitectura.clases;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
    using nuevoProteo.Proteo.Arquitectura.clases.objetos;
    using nuevoProteo.Proteo.Arquitectura.clases.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Primer nivel: árbol de tipos/subtipos (lotes) del acuerdo marco; copiar y pegar los artículos de un lote en otro
    /// </summary>
    public class frmPrimerNivel : Form
    {
        private TreeView tvTipoSubtipo;
        private Button btnCopiar;
        private Button btnPegar;
        private frmSegundoNivel _frmSegundoNivel;
        /// <summary>
        /// Lot remembered by Copy; its articles are read only when Paste runs, so later edits to it
        /// are included.
        /// </summary>
        private PROT_CONCURSO_CLASES _loteCopiado;

        public PROT_CONCURSO_CLASES loteSeleccionado
        {
            // Null when no node is selected; every node's Tag is the lot set in añadirNodos.
            get { return this.tvTipoSubtipo.SelectedNode?.Tag as PROT_CONCURSO_CLASES; }
        }

        public frmPrimerNivel(frmSegundoNivel segundoNivel)
        {
            this._frmSegundoNivel = segundoNivel;
            this.InitializeComponent();
            this.cargarLotes();
        }

        /// <summary>
        /// Rehace el árbol con los lotes y, si había un lote elegido, lo vuelve a elegir para que los artículos mostrados sean los del borrador
        /// </summary>
        public void cargarLotes()
        {
            // The code is captured before the nodes are cleared, because clearing drops the
            // selection.
            string seleccionado = this.loteSeleccionado?.CODIGO_INTERNO;
            this.tvTipoSubtipo.Nodes.Clear();
            this.añadirNodos(this.tvTipoSubtipo.Nodes, new negocioConcursoClases(AppManager.acuerdoMarco).obtenerTipoSubtipoClase());
            this.tvTipoSubtipo.ExpandAll();
            // Find searches all levels by node key, which is the lot code set in añadirNodos. A
            // lot that no longer exists leaves nothing selected. Setting SelectedNode raises
            // AfterSelect, which reloads the articles shown in the second level.
            if (seleccionado != null) this.tvTipoSubtipo.SelectedNode = this.tvTipoSubtipo.Nodes.Find(seleccionado, true).FirstOrDefault();
        }

        private void añadirNodos(TreeNodeCollection nodos, List<LotesViewModel> lotes)
        {
            if (lotes == null) return;
            foreach (LotesViewModel lote in lotes)
            {
                // The lot code is the node key, so cargarLotes can find the node again by code.
                TreeNode nodo = nodos.Add(lote.protConcursoClase.CODIGO_INTERNO, textoNodo(lote.protConcursoClase));
                nodo.Tag = lote.protConcursoClase;
                this.añadirNodos(nodo.Nodes, lote.hijos);
            }
        }

        private static string textoNodo(PROT_CONCURSO_CLASES lote)
        {
            int numero;
            // A lot missing from the dictionary leaves numero at 0, giving a label such as
            // "descriptive (0)".
            ClaseGlobal.Global_dicLoteNumeroArticulos.TryGetValue(lote.CODIGO_INTERNO, out numero);
            return negocioConcursoClases.obtenerDescriptivo(lote) + " (" + numero + ")";
        }

        /// <summary>
        /// Vuelve a contar los artículos de cada lote del borrador en memoria y los muestra en el árbol
        /// </summary>
        public void actualizarNumeroArticulos()
        {
            new negocioConcursoClases(AppManager.acuerdoMarco).actualizarGlobal_dicLoteNumeroArticulos();
            this.actualizarNodos(this.tvTipoSubtipo.Nodes);
        }

        private void actualizarNodos(TreeNodeCollection nodos)
        {
            foreach (TreeNode nodo in nodos)
            {
                // The cast relies on every node having been tagged with its lot in añadirNodos.
                nodo.Text = textoNodo((PROT_CONCURSO_CLASES)nodo.Tag);
                this.actualizarNodos(nodo.Nodes);
            }
        }

        private List<articulo> articulosDelLote(PROT_CONCURSO_CLASES lote)
        {
            return new negocioPropuesta(AppManager.acuerdoMarco, lote.CODIGO_INTERNO).ObtenerPropuesta() ?? new List<articulo>();
        }

        private void tvTipoSubtipo_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Paste is only possible into a lot that has a questionnaire linked to it.
            this.btnPegar.Enabled = new negocioProtCuestionario(AppManager.acuerdoMarco).LoteConCuestionarioAsociado(this.loteSeleccionado);
            List<articulo> articulos = this.articulosDelLote(this.loteSeleccionado);
            // The first article is preselected, or none when the lot is empty.
            this._frmSegundoNivel.cargaInfArticulos(articulos, articulos.Count > 0 ? articulos[0] : null, this.loteSeleccionado, Enumerador.TipoAccion.VisualizaciónArticulo);
        }

        private void btnCopiar_Click(object sender, EventArgs e)
        {
            this._loteCopiado = this.loteSeleccionado;
        }

        private void btnPegar_Click(object sender, EventArgs e)
        {
            // Both a copied lot and a target lot are required; otherwise the click does nothing.
            if (this._loteCopiado == null || this.loteSeleccionado == null) return;
            MessageBox.Show("Resultado de copiar y pegar: " + this.pegarArticulos(this._loteCopiado, this.loteSeleccionado), AppManager.descriptivoAplicacion() + "Aviso de aplicación.");
            // Re-running the selection handler with null arguments reloads the target lot's
            // articles into the second level.
            this.tvTipoSubtipo_AfterSelect(this, null);
        }

        /// <summary>
        /// Pega los artículos del lote origen en el destino: en un lote vacío con el cuestionario del lote, en uno con artículos añadiéndolos
        /// </summary>
        public Enumerador.ResultadoCopiarPegar pegarArticulos(PROT_CONCURSO_CLASES origen, PROT_CONCURSO_CLASES destino)
        {
            List<articulo> articulos = this.articulosDelLote(destino);
            negocioPropuesta negocio = new negocioPropuesta(AppManager.acuerdoMarco, destino.CODIGO_INTERNO);
            // A target that already has articles gets the copied ones added to its list. An empty
            // target goes through the overload that also receives the lot's questionnaire code and
            // fills articulos by ref.
            Enumerador.ResultadoCopiarPegar resultado = articulos.Any()
                ? negocio.CopiarPegar(this.articulosDelLote(origen), articulos)
                : negocio.CopiarPegar(this.articulosDelLote(origen), destino.CUES_CODIGO.ToString(), ref articulos);
            // The counts are refreshed after either branch so the tree labels match the stored
            // articles.
            this.actualizarNumeroArticulos();
            return resultado;
        }

        private void InitializeComponent()
        {
            this.tvTipoSubtipo = new TreeView { Name = "tvTipoSubtipo", Dock = DockStyle.Fill, HideSelection = false };
            this.btnCopiar = new Button { Text = "Copiar artículos", Dock = DockStyle.Bottom };
            this.btnPegar = new Button { Text = "Pegar artículos", Dock = DockStyle.Bottom };
            this.tvTipoSubtipo.AfterSelect += new TreeViewEventHandler(this.tvTipoSubtipo_AfterSelect);
            this.btnCopiar.Click += new EventHandler(this.btnCopiar_Click);
            this.btnPegar.Click += new EventHandler(this.btnPegar_Click);
            this.Controls.Add(this.tvTipoSubtipo);
            this.Controls.Add(this.btnCopiar);
            this.Controls.Add(this.btnPegar);
            this.ControlBox = false;
            this.Text = "Tipos y subtipos";
        }
    }
}
