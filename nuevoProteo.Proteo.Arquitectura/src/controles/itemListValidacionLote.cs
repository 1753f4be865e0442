/*
 * User control that shows one lot's code and description as a header and, below it, either one
 * itemListValidacionArticulo per article needing attention or a single message label. The
 * constructors only store the data and fill the header; the list is built in the Load handler from
 * those fields. With the four-argument constructor the validation results and the only-errors flag
 * drive the list, while the two-argument constructor leaves the results null, so Load shows only a
 * message.
 */
using nuevoProteo.Proteo.Arquitectura.clases;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using nuevoProteo.Proteo.Arquitectura.clases.operaciones;
using nuevoProteo.Proteo.Arquitectura.clases.ViewModels;
using nuevoProteo.Proteo.Arquitectura.controles.Dialogos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static nuevoProteo.Proteo.Arquitectura.clases.Enumerador;
using static nuevoProteo.Proteo.Arquitectura.controles.Dialogos.dlgPrincipal;

namespace nuevoProteo.Proteo.Arquitectura.controles
{
    public partial class itemListValidacionLote : UserControl
    {
        private LotesViewModel _unLote;
        private List<articulo> _lstArticulos;
        private List<articuloValidacion> _lstArticulosValidados;
        private bool _mostrarSoloErroneos;

        public itemListValidacionLote(LotesViewModel unLote, List<articulo> lstArticulos, List<articuloValidacion> lstArticulosValidados, bool mostrarSoloErroneos)
        {
            this._unLote = unLote;
            this._lstArticulos = lstArticulos;
            this._lstArticulosValidados = lstArticulosValidados;
            this._mostrarSoloErroneos = mostrarSoloErroneos;
            // Fields are set before InitializeComponent, which wires the Load handler that reads
            // them; protConcursoClase must be non-null or the header lines below throw.
            InitializeComponent();

            gbContenido_Codigo.Text = unLote.protConcursoClase.CODIGO_INTERNO;
            gbContenido_Nombre.Text = unLote.protConcursoClase.DESCRIPCION;
        }

        public itemListValidacionLote(LotesViewModel unLote, List<articulo> lstArticulos)
        {
            this._unLote = unLote;
            this._lstArticulos = lstArticulos;
            InitializeComponent();

            gbContenido_Codigo.Text = unLote.protConcursoClase.CODIGO_INTERNO;
            gbContenido_Nombre.Text = unLote.protConcursoClase.DESCRIPCION;
        }

        private void itemListValidacion_Load(object sender, EventArgs e)
        {
            gbContenedorDetalle_Contenido.Controls.Clear();
            if (this._lstArticulosValidados != null)
            {
                string codigoLote = string.Empty;

                foreach (articuloValidacion articuloValidado in _lstArticulosValidados)
                {
                    // The lot code is the part of secuencial before the first dot, for example "3"
                    // from "3.12".
                    codigoLote = articuloValidado.articuloV.secuencial.Split('.')[0];

                    // Correct articles never get their own control. When the whole validated list
                    // holds no non-correct article, the container is replaced by a single "all
                    // correct" label, the group box shrinks to 100 pixels high and scrolling is
                    // turned off; this check repeats for each correct article with the same
                    // outcome.
                    if (articuloValidado.articuloV.resultado_validacion.Equals((int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto))
                    {
                        if (codigoLote.Equals(articuloValidado.articuloV.secuencial.Split('.')[0]))
                        {
                            List<articuloValidacion> lstArticulosNoCorrectos = new List<articuloValidacion>();

                            lstArticulosNoCorrectos = _lstArticulosValidados.FindAll(y => y.articuloV.resultado_validacion.Equals((int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto) == false).ToList();

                            if (lstArticulosNoCorrectos.Count == 0)
                            {
                                gbContenedorDetalle_Contenido.Controls.Clear();

                                Label label = new Label
                                {
                                    Text = "Todos estos artículos son correctos.",
                                    AutoSize = true
                                };

                                gbContenido.Height = 100;
                                gbContenedorDetalle_Contenido.Controls.Add(label);
                                gbContenedorDetalle_Contenido.AutoScroll = false;
                            }
                        }
                        continue;
                    }
                    // Without the filter every non-correct article gets a control, given a null
                    // article list; with it, only articles marked incomplete are shown and they
                    // receive _lstArticulos, so not-reviewed articles appear only when the filter
                    // is off.
                    if (!_mostrarSoloErroneos)
                    {
                        itemListValidacionArticulo auxControl = new itemListValidacionArticulo(articuloValidado, _unLote.protConcursoClase, null);
                        gbContenedorDetalle_Contenido.Controls.Add(auxControl);
                        this.Refresh();
                    }
                    else
                    {
                        if (articuloValidado.articuloV.resultado_validacion.Equals((int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto))
                        {
                            itemListValidacionArticulo auxControl = new itemListValidacionArticulo(articuloValidado, _unLote.protConcursoClase, _lstArticulos);
                            gbContenedorDetalle_Contenido.Controls.Add(auxControl);
                            this.Refresh();
                        }
                    }
                }
            }
            else
            {
                // Reached when no validation results were given: a non-null article list, even an
                // empty one, shows the "all correct" text, while a null list says the lot has no
                // articles.
                gbContenedorDetalle_Contenido.Controls.Clear();

                Label label;

                if (_lstArticulos != null)
                {
                    label = new Label
                    {
                        Text = "Todos estos artículos son correctos.",
                        AutoSize = true
                    };
                }
                else
                {
                    label = new Label
                    {
                        Text = "No hay artículos en este lote.",
                        AutoSize = true
                    };
                }
                gbContenido.Height = 100;
                gbContenedorDetalle_Contenido.Controls.Add(label);
                this.Refresh();
            }
        }
    }
}
