/*
 * Builds the list of view models that drive the controls for one questionnaire and characteristic
 * group. Definitions, characteristics, list entries and values come from the ClaseGlobal caches
 * when those are set. Otherwise each is loaded through constructorNegocio with
 * AppManager.acuerdoMarco, so a non-null concurso makes it read under
 * config/AcuerdosMarco/<code>/<type>.xml instead of config/Aplicacion. Each definition becomes one
 * DetalleViewModel, and list-type ones also get a key/text dictionary for a combo box.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using nuevoProteo.Proteo.Arquitectura.clases.ViewModels;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
    public class negocioCargaControles
    {
        /// <summary>
        /// Returns one entry per matching definition, in ORDEN order; an empty list when nothing
        /// matches, and null when any step throws.
        /// </summary>
        public List<DetalleViewModel> CargaControles(int cuestionario, int grupoCarac)
        {
            List<DetalleViewModel> listaDetalleVM = new List<DetalleViewModel>();

            try
            {
                List<PROT_DEF_CUESTIONARIO> definicionesCuestionario = new List<PROT_DEF_CUESTIONARIO>();
                List<PROT_CARACTERISTICA> caracteristicas = new List<PROT_CARACTERISTICA>();
                List<PROT_VALOR_LISTA> valores_codigos = new List<PROT_VALOR_LISTA>();
                List<PROT_VALOR> valores = new List<PROT_VALOR>();

                // A null cache means it was never filled, so only the rows of this questionnaire
                // and group are loaded and sorted; a filled cache is filtered the same way.
                if (ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS == null)
                {
                    definicionesCuestionario = (new constructorNegocio<PROT_DEF_CUESTIONARIO>(AppManager.acuerdoMarco)).ObtenerDatosFiltrados<PROT_DEF_CUESTIONARIO>(a => a.CUES_CODIGO == cuestionario && a.GRCA_CODIGO == grupoCarac).OrderBy(b => b.ORDEN).ToList();
                }
                else
                {
                    definicionesCuestionario = ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.Where(a => a.CUES_CODIGO == cuestionario && a.GRCA_CODIGO == grupoCarac).OrderBy(b => b.ORDEN).ToList();
                }

                if (ClaseGlobal.Global_PROT_CARACTERISTICAS == null)
                {
                    caracteristicas = (new constructorNegocio<PROT_CARACTERISTICA>(AppManager.acuerdoMarco)).ObtenerDatos<PROT_CARACTERISTICA>();
                }
                else
                {
                    caracteristicas = ClaseGlobal.Global_PROT_CARACTERISTICAS;
                }

                if (ClaseGlobal.Global_PROT_VALORES_LISTAS == null)
                {
                    valores_codigos = (new constructorNegocio<PROT_VALOR_LISTA>(AppManager.acuerdoMarco)).ObtenerDatos<PROT_VALOR_LISTA>();
                }
                else
                {
                    valores_codigos = ClaseGlobal.Global_PROT_VALORES_LISTAS;
                }

                if (ClaseGlobal.Global_PROT_VALORES == null)
                {
                    valores = (new constructorNegocio<PROT_VALOR>(AppManager.acuerdoMarco)).ObtenerDatos<PROT_VALOR>();
                }
                else
                {
                    valores = ClaseGlobal.Global_PROT_VALORES;
                }

                // Returning here skips building combos when no definition matches, and the result
                // is the empty list.
                if (!definicionesCuestionario.Any())
                {
                    return listaDetalleVM;
                }

                definicionesCuestionario.ForEach(e =>
                {
                    DetalleViewModel detalleVM = new DetalleViewModel();
                    // FirstOrDefault passes null as the characteristic when no PROT_CARACTERISTICA
                    // has the definition's CARA_CODIGO.
                    detalleVM.definicionCuestionario = new stDefinicion_Cuestionario(e.INDICACIONES, e.CUMPLIMIENTO, e.VALOR_DEFECTO, e.VALOR_MINIMO, e.VALOR_MAXIMO, e.IMPORTEGEBAC, e.CONSIGNACION, e.ORDEN, caracteristicas.FirstOrDefault(a => a.CODIGO == e.CARA_CODIGO));

                    // Only definitions with CUMPLIMIENTO "L" get combo values; others keep
                    // valoresCombo unset.
                    if (e.CUMPLIMIENTO == "L")
                    {
                        // Maps the definition's LIST_CODIGO to the value codes that belong to that
                        // list.
                        var codigosValor = valores_codigos.Where(a => a.LIVA_CODIGO == e.LIST_CODIGO).Select(a => a.VALO_CODIGO);
                        detalleVM.valoresCombo = new Dictionary<string, string>();

                        foreach (var valo_codigo in codigosValor)
                        {
                            // Each VALOR holds key and text split at its first ';', so "2;Yes"
                            // gives key "2" and text "Yes". A VALOR without ';' makes Substring
                            // throw. If two values share a CODIGO and key, ToDictionary throws on
                            // the duplicate key.
                            Dictionary<string, string> claveValor = valores.Where(a => a.CODIGO == valo_codigo).ToDictionary(b => b.VALOR.Substring(0, b.VALOR.IndexOf(";")), b => b.VALOR.Substring(b.VALOR.IndexOf(";") + 1));
                            // Only the first pair per code is kept. A code with no matching value
                            // makes ToString run on null, and a key already in the combo makes Add
                            // throw; the catch below turns either case into a null result.
                            detalleVM.valoresCombo.Add(claveValor.Keys.FirstOrDefault().ToString(), claveValor.Values.FirstOrDefault().ToString());
                        }

                        if (detalleVM.valoresCombo.Any())
                        {
                            // An empty "-1" entry is put first when DESCCORTA_COMPONE is false, or
                            // when it is true but the only value has key "1". With keys "2","10"
                            // the combo becomes "-1","10","2", since keys sort as strings.
                            if (!Convert.ToBoolean(e.DESCCORTA_COMPONE) || (Convert.ToBoolean(e.DESCCORTA_COMPONE) && detalleVM.valoresCombo.Count == 1 && detalleVM.valoresCombo.First().Key == "1"))
                            {
                                Dictionary<string, string> valoresConVacio = new Dictionary<string, string>();
                                valoresConVacio.Add("-1", "");
                                // Concat keeps the "-1" entry ahead of the sorted values before
                                // the dictionary is rebuilt.
                                valoresConVacio = valoresConVacio.Concat(detalleVM.valoresCombo.ToList().OrderBy(pair => pair.Key)).ToDictionary(pair => pair.Key, pair => pair.Value);
                                detalleVM.valoresCombo = valoresConVacio;
                            }
                            else if (detalleVM.valoresCombo.Count > 1)
                            {
                                // With DESCCORTA_COMPONE true and several values, they are only
                                // sorted by key, with no empty entry; a single value other than
                                // "1" is left as is.
                                detalleVM.valoresCombo = detalleVM.valoresCombo.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
                            }
                        }
                    }

                    listaDetalleVM.Add(detalleVM);
                });

                return listaDetalleVM;
            }
            catch (Exception)
            {
                // Any failure yields null rather than a partial list, so callers must tell null
                // apart from an empty list.
                return null;
            }
        }
    }
}
