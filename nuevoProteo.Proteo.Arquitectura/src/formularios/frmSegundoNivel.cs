/*
 * Edits the articles of one lot. The article list sits on top, and under it one box per
 * questionnaire group holds an input control for each characteristic, kept in a dictionary keyed
 * by characteristic code. The edited values live only in the controls until leerControles copies
 * them into the article being shown. That copy runs before switching articles, saving, adding or
 * deleting, so edits are never lost or written into the wrong article. Saving writes the lot's
 * list through the proposal business class and refreshes the article counts in the lot tree form
 * found among the MDI children. cargaInfArticulos must run first, because it sets the lot every
 * other method uses.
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
    /// Segundo nivel: artículos de un lote y las características del artículo elegido, por grupos del cuestionario
    /// </summary>
    public class frmSegundoNivel : Form
    {
        private ListBox lbArticulos;
        private FlowLayoutPanel flpCaracteristicas;
        private Button btnGuardar;
        private Button btnAñadir;
        private Button btnEliminar;
        /// <summary>
        /// Articles of the current lot; this is the list bound to lbArticulos.
        /// </summary>
        private List<articulo> _articulos;
        /// <summary>
        /// The article whose values are shown in the controls, and the target of leerControles;
        /// null when none is shown.
        /// </summary>
        private articulo _articuloMostrado;
        /// <summary>
        /// Input controls keyed by characteristic code as a string, matching
        /// caracteristica.codigo_caracteristica.
        /// </summary>
        private Dictionary<string, Control> _controles = new Dictionary<string, Control>();
        private PROT_CONCURSO_CLASES _lote;
        private Enumerador.TipoAccion _accion;

        public frmSegundoNivel()
        {
            this.InitializeComponent();
        }

        public void cargaInfArticulos(List<articulo> articulos, articulo articuloSeleccionado, PROT_CONCURSO_CLASES lote, Enumerador.TipoAccion accion)
        {
            this._lote = lote;
            this._accion = accion;
            // When no list is passed, the lot's stored proposal is read, falling back to an empty
            // list. The lot must not be null, because the next line reads its code.
            this._articulos = articulos ?? new negocioPropuesta(AppManager.acuerdoMarco, lote.CODIGO_INTERNO).ObtenerPropuesta() ?? new List<articulo>();
            this.Text = "Artículos de " + lote.CODIGO_INTERNO + " - " + lote.DESCRIPCION;
            this.btnAñadir.Enabled = new negocioProtCuestionario(AppManager.acuerdoMarco).LoteConCuestionarioAsociado(lote);
            // The controls are rebuilt before the list is bound, because binding fills the
            // controls of the newly selected article.
            this.cargarControles();
            this.mostrarArticulos(articuloSeleccionado);
            this.Show();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Un recuadro por grupo del cuestionario del lote, con el nombre, el control y las indicaciones de cada característica
        /// </summary>
        private void cargarControles()
        {
            // Clearing the shown article first stops the selection change that follows from
            // copying the new lot's controls into an article of the previous lot.
            this._articuloMostrado = null;
            this._controles.Clear();
            this.flpCaracteristicas.Controls.Clear();
            List<int> grupos = new negocioProtDefCuestionario(AppManager.acuerdoMarco).GetCodigosGrupoCuestionario(this._lote.CUES_CODIGO) ?? new List<int>();
            Dictionary<int, string> titulos = new negocioProtCaracteristicaGrupo().obtenerCodigoDescripcionGruposCuestionario(grupos) ?? new Dictionary<int, string>();
            foreach (int grupo in grupos)
            {
                string titulo;
                // A group without a title leaves titulo null, so the box has no caption.
                titulos.TryGetValue(grupo, out titulo);
                GroupBox gbGrupo = new GroupBox { Text = titulo, Width = 440 };
                int y = 20;
                foreach (DetalleViewModel detalle in new negocioCargaControles().CargaControles(this._lote.CUES_CODIGO, grupo) ?? new List<DetalleViewModel>())
                {
                    PROT_CARACTERISTICA caracteristica = detalle.definicionCuestionario.caracteristica;
                    Control control;
                    // A characteristic with a list of values gets a drop-down list of key/value
                    // pairs showing the Value; any other gets free text.
                    if (detalle.valoresCombo != null)
                    {
                        ComboBox cbValores = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" };
                        cbValores.Items.AddRange(detalle.valoresCombo.Cast<object>().ToArray());
                        control = cbValores;
                    }
                    else
                        control = new TextBox();
                    control.Name = "caracteristica" + caracteristica.CODIGO;
                    control.SetBounds(190, y, 230, 21);
                    gbGrupo.Controls.Add(new Label { Text = caracteristica.DESCRIPCION, Left = 8, Top = y + 3, Width = 180 });
                    gbGrupo.Controls.Add(control);
                    gbGrupo.Controls.Add(new Label { Text = detalle.definicionCuestionario.indicaciones, Left = 190, Top = y + 23, Width = 240, ForeColor = System.Drawing.SystemColors.GrayText });
                    // If a code repeats, the later control replaces the earlier one in the
                    // dictionary, although both stay on screen.
                    this._controles[caracteristica.CODIGO.ToString()] = control;
                    // Each characteristic takes 45 pixels: its control row plus its hint line.
                    // With three characteristics y ends at 155 and the box is 160 high.
                    y += 45;
                }
                gbGrupo.Height = y + 5;
                this.flpCaracteristicas.Controls.Add(gbGrupo);
            }
        }

        private void mostrarArticulos(articulo articuloSeleccionado)
        {
            // Clearing DataSource before binding the same list again forces the ListBox to rebuild
            // its items after the list has changed.
            this.lbArticulos.DataSource = null;
            this.lbArticulos.DisplayMember = "descripcion_corta";
            this.lbArticulos.DataSource = this._articulos;
            if (articuloSeleccionado != null)
                this.lbArticulos.SelectedItem = this._articulos.FirstOrDefault(a => a.codigo_articulo == articuloSeleccionado.codigo_articulo);
            // Called directly so the controls are filled even when rebinding raises no selection
            // change.
            this.lbArticulos_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void lbArticulos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The pending edits are read into the previously shown article before
            // _articuloMostrado moves to the new selection.
            this.leerControles();
            this._articuloMostrado = this.lbArticulos.SelectedItem as articulo;
            foreach (KeyValuePair<string, Control> par in this._controles)
            {
                // A characteristic missing from the article, or with no shown article, clears the
                // control.
                string valor = this._articuloMostrado?.caracteristicas.FirstOrDefault(c => c.codigo_caracteristica == par.Key)?.valor_caracteristica ?? "";
                ComboBox cbValores = par.Value as ComboBox;
                if (cbValores == null)
                    par.Value.Text = valor;
                else
                {
                    // A stored "12;Red" selects key "12", an empty value selects key "-1", and any
                    // other value is used as the key. When no item matches, FindIndex returns -1,
                    // which leaves the list with no selection.
                    string clave = valor.Contains(";") ? valor.Substring(0, valor.IndexOf(";")) : (valor == "" ? "-1" : valor);
                    cbValores.SelectedIndex = cbValores.Items.Cast<KeyValuePair<string, string>>().ToList().FindIndex(v => v.Key == clave);
                }
            }
            // Editing and deletion are only possible while an article is shown.
            this.flpCaracteristicas.Enabled = this.btnEliminar.Enabled = this._articuloMostrado != null;
        }

        /// <summary>
        /// Pasa los valores de los controles al artículo mostrado (las listas como "clave;valor") y, si cambian, rehace sus descripciones
        /// </summary>
        private void leerControles()
        {
            if (this._articuloMostrado == null) return;
            bool cambiado = false;
            foreach (KeyValuePair<string, Control> par in this._controles)
            {
                caracteristica caracteristica = this._articuloMostrado.caracteristicas.FirstOrDefault(c => c.codigo_caracteristica == par.Key);
                string valor = par.Value.Text;
                if (par.Value is ComboBox cbValores)
                {
                    KeyValuePair<string, string>? elegido = (KeyValuePair<string, string>?)cbValores.SelectedItem;
                    // This is the inverse of the loading step. No selection or key "-1" stores "",
                    // and a pair ("12","Red") stores "12;Red".
                    valor = elegido == null || elegido.Value.Key == "-1" ? "" : elegido.Value.Key + ";" + elegido.Value.Value;
                }
                // A null stored value counts as "", so an untouched empty field is not treated as
                // a change. Characteristics the article lacks are skipped.
                if (caracteristica == null || (caracteristica.valor_caracteristica ?? "") == valor) continue;
                caracteristica.valor_caracteristica = valor;
                cambiado = true;
            }
            // Descriptions are rebuilt only when at least one value changed.
            if (cambiado) this.actualizarDescripcion(this._articuloMostrado);
        }

        private void actualizarDescripcion(articulo articulo)
        {
            string sDescCorta = string.Empty;
            string sDescLarga = string.Empty;
            // Both descriptions are produced by ref from the lot questionnaire's definitions and
            // the article's values.
            new negocioPropuesta(AppManager.acuerdoMarco, this._lote.CODIGO_INTERNO).obtenerDescripcion(ref sDescCorta, ref sDescLarga,
                new negocioProtDefCuestionario(AppManager.acuerdoMarco).GetGrupoCuestionario(this._lote.CUES_CODIGO), articulo);
            articulo.descripcion_corta = sDescCorta;
            articulo.descripcion_larga = sDescLarga;
        }

        /// <summary>
        /// Guarda los artículos del lote (con lo escrito en los controles; sin artículos no hay fichero) y actualiza la lista y el número de artículos del árbol
        /// </summary>
        public bool guardarArticulos(articulo articuloSeleccionado = null)
        {
            this.leerControles();
            // False when there is no lot. An empty list counts as success without calling
            // NuevaPropuesta, so nothing is written for it.
            bool resultado = this._lote != null && (!this._articulos.Any() || new negocioPropuesta(AppManager.acuerdoMarco, this._lote.CODIGO_INTERNO).NuevaPropuesta(this._articulos));
            // The list is rebound after saving, keeping the requested article selected, or the one
            // shown before.
            this.mostrarArticulos(articuloSeleccionado ?? this._articuloMostrado);
            // The lot tree form is found among the MDI children, and First assumes it is there.
            this.MdiParent?.MdiChildren.OfType<frmPrimerNivel>().First().actualizarNumeroArticulos();
            return resultado;
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            bool resultado = this.guardarArticulos();
            // When saving in revision mode, the revision flag is cleared and the lot tree,
            // disabled during the revision, is enabled again.
            if (this._accion == Enumerador.TipoAccion.RevisionArticulo)
            {
                ClaseGlobal.vieneDeRevision = false;
                this.MdiParent.MdiChildren.OfType<frmPrimerNivel>().First().Enabled = true;
            }
            MessageBox.Show(resultado ? "Artículos guardados." : "No se han podido guardar los artículos.", AppManager.descriptivoAplicacion() + "Aviso de aplicación.");
        }

        /// <summary>
        /// Añade al lote un artículo con una característica por cada definición del cuestionario, con su valor por defecto
        /// </summary>
        public articulo añadirArticulo()
        {
            // Pending edits of the shown article are read before the list is replaced.
            this.leerControles();
            articulo nuevo = new articulo
            {
                codigo_articulo = DateTime.Now.Ticks.ToString(),
                secuencial = negocioPropuesta.generarSecuencial(this._lote.CODIGO_INTERNO, this._articulos.Select(a => int.Parse(a.secuencial.Substring(a.secuencial.LastIndexOf(".") + 1))).DefaultIfEmpty(0).Max()),
                caracteristicas = new negocioProtDefCuestionario(AppManager.acuerdoMarco).GetGrupoCuestionario(this._lote.CUES_CODIGO).Select(d => new caracteristica
                {
                    codigo_caracteristica = d.CARA_CODIGO.ToString(),
                    codigo_cuestionario = d.CUES_CODIGO.ToString(),
                    orden = d.ORDEN,
                    valor_caracteristica = d.VALOR_DEFECTO ?? ""
                }).ToList()
            };
            // The descriptions are computed before the article joins the list, so the list shows
            // them at once.
            this.actualizarDescripcion(nuevo);
            this._articulos = new negocioPropuesta(AppManager.acuerdoMarco, this._lote.CODIGO_INTERNO).AñadirArticulo(this._articulos, nuevo);
            // Saving with the new article makes it the selected one once the list is rebound.
            this.guardarArticulos(nuevo);
            return nuevo;
        }

        /// <summary>
        /// Quita el artículo del lote; el lote que se queda sin artículos no guarda fichero
        /// </summary>
        public bool eliminarArticulo(articulo articulo)
        {
            List<articulo> resto = new negocioPropuesta(AppManager.acuerdoMarco, this._lote.CODIGO_INTERNO).EliminarArticulosLote(this._articulos, new List<articulo> { articulo }, this._lote.CODIGO_INTERNO);
            // A null result means the removal failed, and the list is left as it was.
            if (resto == null) return false;
            this._articulos = resto;
            // Clearing the shown article stops guardarArticulos from reading the controls into the
            // removed article or trying to reselect it.
            this._articuloMostrado = null;
            // guardarArticulos does not call NuevaPropuesta for an empty list, so this lot's entry
            // in the global draft is emptied here.
            if (!resto.Any()) ClaseGlobal.Global_propuesta.First(p => p.lote == this._lote.CODIGO_INTERNO).articulos = resto;
            return this.guardarArticulos();
        }

        private void btnAñadir_Click(object sender, EventArgs e)
        {
            this.añadirArticulo();
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            articulo seleccionado = this.lbArticulos.SelectedItem as articulo;
            // Nothing happens without a selected article or if the user does not confirm.
            if (seleccionado == null || MessageBox.Show("¿Eliminar el artículo " + seleccionado.secuencial + "?", AppManager.descriptivoAplicacion() + "Aviso de aplicación.", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            if (!this.eliminarArticulo(seleccionado))
                MessageBox.Show("No se ha podido eliminar el artículo.", AppManager.descriptivoAplicacion() + "Aviso de aplicación.");
        }

        /// <summary>
        /// The list items are formatted so each shows its sequence number before its short
        /// description, for example "1.2 Chair".
        /// </summary>
        private void InitializeComponent()
        {
            this.lbArticulos = new ListBox { Dock = DockStyle.Top, Height = 150, FormattingEnabled = true };
            this.lbArticulos.Format += (s, e) => e.Value = ((articulo)e.ListItem).secuencial + " " + e.Value;
            this.flpCaracteristicas = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            this.btnGuardar = new Button { Text = "Guardar", Dock = DockStyle.Bottom };
            this.btnAñadir = new Button { Text = "Añadir artículo", Dock = DockStyle.Bottom };
            this.btnEliminar = new Button { Text = "Eliminar artículo", Dock = DockStyle.Bottom };
            this.lbArticulos.SelectedIndexChanged += new EventHandler(this.lbArticulos_SelectedIndexChanged);
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            this.btnAñadir.Click += new EventHandler(this.btnAñadir_Click);
            this.btnEliminar.Click += new EventHandler(this.btnEliminar_Click);
            this.Controls.Add(this.flpCaracteristicas);
            this.Controls.Add(this.lbArticulos);
            this.Controls.Add(this.btnAñadir);
            this.Controls.Add(this.btnEliminar);
            this.Controls.Add(this.btnGuardar);
            this.ControlBox = false;
            this.Text = "Artículos";
        }
    }
}
