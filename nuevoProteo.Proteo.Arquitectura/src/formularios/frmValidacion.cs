/*
 * Builds a window that validates the articles of each lot for the current AppManager.acuerdoMarco
 * while a wait form is shown. The lots come from negocioConcursoClases.obtenerTipoSubtipoClase and
 * are walked depth-first: for each lot the proposal articles are read, validated, and shown as one
 * itemListValidacionLote in a top-down scrolling panel, then its hijos are visited the same way.
 * So a parent's panel always comes before its children's panels.
 */
namespace nuevoProteo.Proteo.Arquitectura.formularios
{
    using nuevoProteo.Proteo.Arquitectura.clases;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
    using nuevoProteo.Proteo.Arquitectura.clases.objetos;
    using nuevoProteo.Proteo.Arquitectura.clases.ViewModels;
    using nuevoProteo.Proteo.Arquitectura.controles;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Valida los artículos de cada lote y muestra el resultado por lote (itemListValidacionLote)
    /// </summary>
    public class frmValidacion : Form
    {
        private FlowLayoutPanel flpLotes;

        public frmValidacion(bool mostrarSoloErroneos)
        {
            // Must run before añadirLotes, which adds the lot panels to flpLotes.
            this.InitializeComponent();
            using (frmWorkInProcess espera = new frmWorkInProcess("Validando los artículos..."))
            {
                espera.Show();
                espera.Refresh();
                this.añadirLotes(new negocioConcursoClases(AppManager.acuerdoMarco).obtenerTipoSubtipoClase(), mostrarSoloErroneos);
            }
        }

        private void añadirLotes(List<LotesViewModel> lotes, bool mostrarSoloErroneos)
        {
            // A null list ends that branch without error, so a lot whose hijos is null is a leaf.
            foreach (LotesViewModel lote in lotes ?? new List<LotesViewModel>())
            {
                List<articulo> articulos = new negocioPropuesta(AppManager.acuerdoMarco, lote.protConcursoClase.CODIGO_INTERNO).ObtenerPropuesta();
                // Lots with a null or empty article list get no panel, but the recursion below
                // still visits their children.
                if (articulos != null && articulos.Any())
                {
                    List<articuloValidacion> validados = new List<articuloValidacion>();
                    // A second negocioPropuesta for the same lot fills validados through ref; the
                    // panel receives both the articles read and their validation results.
                    new negocioPropuesta(AppManager.acuerdoMarco, lote.protConcursoClase.CODIGO_INTERNO).Validar(articulos, ref validados);
                    this.flpLotes.Controls.Add(new itemListValidacionLote(lote, articulos, validados, mostrarSoloErroneos));
                }
                this.añadirLotes(lote.hijos, mostrarSoloErroneos);
            }
        }

        private void InitializeComponent()
        {
            this.flpLotes = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            this.Controls.Add(this.flpLotes);
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Text = "Validación de lotes y artículos";
        }
    }
}
