/*
 * Builds a parent/child tree of LotesViewModel entries from a contest's six-digit CODIGO_INTERNO
 * classification codes, which come in three levels: AA0000, AABB00 and AABBCC. It also counts the
 * articles in the shared ClaseGlobal.Global_propuesta list that fall under each code. Class rows
 * come from the shared ClaseGlobal.Global_PROT_CONCURSO_CLASES cache when it is set, and from the
 * repository otherwise, and are sorted by code. obtenerTipoSubtipoClase and
 * actualizarGlobal_dicLoteNumeroArticulos both rebuild ClaseGlobal.Global_dicLoteNumeroArticulos
 * from Global_propuesta, so that list must be loaded first. The remaining members format codes and
 * look up the maximum number of articles per code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Framework.Negocio;
using ClaseGlobal = nuevoProteo.Proteo.Arquitectura.clases.objetos.ClaseGlobal;
using articulo = nuevoProteo.Proteo.Arquitectura.clases.objetos.articulo;
using LotesViewModel = nuevoProteo.Proteo.Arquitectura.clases.ViewModels.LotesViewModel;
using System.Text.RegularExpressions;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
    /// <summary>
    /// Business object for PROT_CONCURSO_CLASES rows. Reads go through the base class helpers
    /// ObtenerDatos and ObtenerDatosFiltrados, or through the global cache.
    /// </summary>
    public class negocioConcursoClases : constructorNegocio<PROT_CONCURSO_CLASES>
    {
        /// <summary>
        /// Produces "code - description", e.g. "010100 - Mesas".
        /// </summary>
        private const string DESCRIPTIVO_CLASE = "{0} - {1}";
        private const string KEYS_CLASE = "{0};{1}";

        /// <summary>
        /// The contest is handed to the base class, which performs the repository reads used below.
        /// </summary>
        public negocioConcursoClases(PROT_CONCURSO concurso) : base(concurso) { }

        /// <summary>
        /// Obtiene los lotes de articulos dentro de un concurso
        /// </summary>
        /// <returns></returns>
        public List<LotesViewModel> obtenerTipoSubtipoClase(bool todos = false)
        {
            List<LotesViewModel> objListLotes = new List<LotesViewModel>();
            List<LotesViewModel> objListaResultado = new List<LotesViewModel>();
            // The dictionary is cleared before the try block. If an exception occurs, it stays
            // empty or holds only the codes counted before the failure.
            ClaseGlobal.Global_dicLoteNumeroArticulos.Clear();
            try
            {
                //Obtiene todos los tipos/subtipos de clases del concurso
                List<PROT_CONCURSO_CLASES> objlstLotes = null;

                if (!todos)
                {
                    // A non-null global cache is used instead of a repository read. The cache is
                    // filtered and sorted here the same way as the repository result.
                    if(ClaseGlobal.Global_PROT_CONCURSO_CLASES == null)
                    {
                        objlstLotes = ObtenerDatosFiltrados<PROT_CONCURSO_CLASES>(l => l.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.MOSTRAR).OrderBy(x => x.CODIGO_INTERNO).ToList();
                    }
                    else
                    {
                        objlstLotes = ClaseGlobal.Global_PROT_CONCURSO_CLASES.Where(l => l.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.MOSTRAR).OrderBy(x => x.CODIGO_INTERNO).ToList();
                    }
                    
                }
                else
                {
                    if(ClaseGlobal.Global_PROT_CONCURSO_CLASES == null)
                    {
                        objlstLotes = ObtenerDatos<PROT_CONCURSO_CLASES>().OrderBy(x => x.CODIGO_INTERNO).ToList();
                    }
                    else
                    {
                        objlstLotes = ClaseGlobal.Global_PROT_CONCURSO_CLASES.OrderBy(x => x.CODIGO_INTERNO).ToList();
                    }
                }
               

                //Se convierten los lotes en un viewmodel
                objListLotes = objlstLotes.Select(concursoClase => new LotesViewModel()
                {
                    protConcursoClase = concursoClase
                }).ToList();


                // The list is sorted ascending, so a type such as 010000 is processed before its
                // subtypes 010100 and 010101. The duplicate checks further down rely on that
                // order.
                foreach (LotesViewModel loteViewModel in objListLotes)
                {
                    
                    // Every code is assumed to have six characters. In the Where filters below,
                    // Substring throws on a shorter code, and the catch then makes the whole
                    // method return null.
                    string codigoInterno = loteViewModel.protConcursoClase.CODIGO_INTERNO;


                    //Montar hijos
                    List<ClaseGlobal.Global_lotesPropuesta> objListaArticulos = new List<ClaseGlobal.Global_lotesPropuesta>();

                    // Codes are tested in the order AA0000, AABB00, AABBCC. "010000" also matches
                    // the second pattern, but the first branch takes it.
                    if (Regex.IsMatch(codigoInterno, "^[0-9]{2}[0]{4}$"))//Caso de codigo interno tipo AA0000
                    {
                        // Children of a type are rows with the same first two digits, a middle
                        // pair other than 00 and a last pair of 00. For example, 010000 gets
                        // 010100 and 010200 but not 010101.
                        IEnumerable<LotesViewModel> subtipos = objListLotes.Where(a => a.protConcursoClase.CODIGO_INTERNO.Substring(0, 2) == codigoInterno.Substring(0, 2) && a.protConcursoClase.CODIGO_INTERNO.Substring(2, 2) != "00" && a.protConcursoClase.CODIGO_INTERNO.Substring(4, 2) == "00");
                        loteViewModel.hijos = subtipos.ToList();
                        // With subtypes, every proposal lot starting with the two-digit prefix is
                        // counted. For 010000 that includes lots 010000, 010100 and 010101.
                        // Without subtypes, only an exact match counts.
                        if (loteViewModel.hijos.Any())
                        {
                            //El tipo tiene subtipo
                            objListaArticulos.AddRange(ClaseGlobal.Global_propuesta.Where(a => a.lote.StartsWith(codigoInterno.Substring(0, 2))));
                        }
                        else
                        {
                            //El tipo no tiene subtipo
                            objListaArticulos.AddRange(ClaseGlobal.Global_propuesta.Where(a => a.lote == codigoInterno));
                        }
                    }
                    else if (Regex.IsMatch(codigoInterno, "^[0-9]{4}[0]{2}$"))//Caso de codigo interno tipo AABB00
                    {
                        // Children of a subtype are rows with the same first four digits and a
                        // last pair other than 00. For example, 010100 gets 010101 but not 010200.
                        IEnumerable<LotesViewModel> subTipoClase = objListLotes.Where(a =>  a.protConcursoClase.CODIGO_INTERNO.Substring(4, 2) != "00" && a.protConcursoClase.CODIGO_INTERNO.Substring(0, 4) == codigoInterno.Substring(0, 4));
                        loteViewModel.hijos = subTipoClase.ToList();
                        if (loteViewModel.hijos.Any())
                        {
                            //El tipo tiene subtipo
                            objListaArticulos.AddRange(ClaseGlobal.Global_propuesta.Where(a => a.lote.StartsWith(codigoInterno.Substring(0, 4))));
                        }
                        else
                        {
                            //El tipo no tiene subtipo
                            objListaArticulos.AddRange(ClaseGlobal.Global_propuesta.Where(a => a.lote == codigoInterno));
                        }
                    }
                    else if (Regex.IsMatch(codigoInterno, "^[0-9]{6}$")) //Caso de codigo interno tipo AABBCC
                    {
                        //No tiene hijos
                        loteViewModel.hijos = null;
                        // A leaf gets null children, which keeps it out of the top-level result.
                        // Codes matching none of the three patterns keep the view model's default
                        // hijos and an empty article list, so they are counted as 0.
                        objListaArticulos = ClaseGlobal.Global_propuesta.Where(a => a.lote == codigoInterno).ToList();
                    }

                    
                    // Example trace for sorted codes 010000, 010100, 010101, 020000. 010000 is
                    // added with child 010100. 010100 is skipped because it is already a child of
                    // 010000. 010101 has null hijos and is skipped. 020000 has an empty child list
                    // and is added.
                    if (loteViewModel.hijos != null && loteViewModel.hijos.Any())
                    {
                        //Si es un tipo
                        if (!objListaResultado.Any(a =>
                                                    a.protConcursoClase.CODIGO_INTERNO == loteViewModel.protConcursoClase.CODIGO_INTERNO ||
                                                    a.hijos.Any(b =>
                                                            b.protConcursoClase.CODIGO_INTERNO == loteViewModel.protConcursoClase.CODIGO_INTERNO ||
                                                            (b.hijos != null && b.hijos.Any(c => c.protConcursoClase.CODIGO_INTERNO == loteViewModel.protConcursoClase.CODIGO_INTERNO)))))
                        {
                            // Only an entry not already present at the top level, as a child, or
                            // as a grandchild is added. This keeps each node in one place of the
                            // tree.
                            objListaResultado.Add(loteViewModel);
                        }
                    }
                    else if((loteViewModel.hijos != null) && !objListaResultado.Any(a =>
                                                    a.protConcursoClase.CODIGO_INTERNO == loteViewModel.protConcursoClase.CODIGO_INTERNO ||
                                                    a.hijos.Any(b =>
                                                                b.protConcursoClase.CODIGO_INTERNO == loteViewModel.protConcursoClase.CODIGO_INTERNO)))
                    {
                        //Si es un tipo o subtipo sin hijos
                        objListaResultado.Add(loteViewModel);
                    }


                    //Se añaden los artículos al lote
                    if (objListaArticulos.Any())
                    {
                        // The per-code count is the total number of articulos across all matching
                        // proposal lots, not the number of lots.
                        List<articulo> listaArticulosAuxiliar = new List<articulo>();
                        objListaArticulos.ForEach(a => listaArticulosAuxiliar.AddRange(a.articulos));
                        // Dictionary.Add throws if two class rows share a CODIGO_INTERNO. The
                        // method then returns null.
                        ClaseGlobal.Global_dicLoteNumeroArticulos.Add(codigoInterno, listaArticulosAuxiliar.Count());
                    }
                    else
                    {
                        // Codes with no matching proposal lot are still registered with a count of
                        // 0.
                        ClaseGlobal.Global_dicLoteNumeroArticulos.Add(codigoInterno, 0);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure returns null rather than a partial tree, so callers must handle
                // null.
                return null;
            }
            // Only nodes with non-null child lists reach the result. Their nested hijos lists are
            // the same view model instances that were built in the loop.
            objListaResultado = objListaResultado.OrderBy(a => a.protConcursoClase.CODIGO_INTERNO).ToList();
            return objListaResultado;
        }

        /// <summary>
        /// Obtiene una lista de tipos subtipos de clase donde se incluyen sus articulos
        /// </summary>
        /// <returns></returns>
        public List<LotesViewModel> obtenerListaDeTiposSubtiposClaseDondeIncluirArticulos(bool todos = false)
        {
            // Returns the same filtered and sorted rows as obtenerTipoSubtipoClase, but as a flat
            // list with no children assigned.
            List<LotesViewModel> objListLotes = new List<LotesViewModel>();
            // The article count dictionary is emptied here and not refilled by this method. Counts
            // are only available again after one of the counting methods runs.
            ClaseGlobal.Global_dicLoteNumeroArticulos.Clear();
            try
            {
                //Obtiene todos los tipos/subtipos de clases del concurso
                List<PROT_CONCURSO_CLASES> objlstLotes = null;

                if (!todos)
                {
                    if (ClaseGlobal.Global_PROT_CONCURSO_CLASES == null)
                    {
                        objlstLotes = ObtenerDatosFiltrados<PROT_CONCURSO_CLASES>(l => l.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.MOSTRAR).OrderBy(x => x.CODIGO_INTERNO).ToList();
                    }
                    else
                    {
                        objlstLotes = ClaseGlobal.Global_PROT_CONCURSO_CLASES.Where(l => l.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.MOSTRAR).OrderBy(x => x.CODIGO_INTERNO).ToList();
                    }

                }
                else
                {
                    if (ClaseGlobal.Global_PROT_CONCURSO_CLASES == null)
                    {
                        objlstLotes = ObtenerDatos<PROT_CONCURSO_CLASES>().OrderBy(x => x.CODIGO_INTERNO).ToList();
                    }
                    else
                    {
                        objlstLotes = ClaseGlobal.Global_PROT_CONCURSO_CLASES.OrderBy(x => x.CODIGO_INTERNO).ToList();
                    }
                }


                //Se convierten los lotes en un viewmodel
                objListLotes = objlstLotes.Select(concursoClase => new LotesViewModel()
                {
                    protConcursoClase = concursoClase
                }).ToList();                
                
            }
            catch (Exception e)
            {
                // A failure yields null, not an empty list.
                objListLotes = null;
            }
            // The list is ordered by CODIGO_INTERNO.
            return objListLotes;
        }

        /// <summary>
        /// Actualiza el diccionario Global_dicLoteNumeroArticulos con el número de artículos por cada tipo/subtipo/clase
        /// </summary>
        /// <returns></returns>
        public bool actualizarGlobal_dicLoteNumeroArticulos()
        {
            List<LotesViewModel> objList = new List<LotesViewModel>();
            // Cleared before counting, so a failure leaves the dictionary empty or partially
            // filled while the method returns false.
            ClaseGlobal.Global_dicLoteNumeroArticulos.Clear();

            try
            {
                //Obtiene todos los tipos/subtipos de clases del concurso
                List<PROT_CONCURSO_CLASES> objlstLotes = null;

                if (ClaseGlobal.Global_PROT_CONCURSO_CLASES == null)
                {
                    objlstLotes = ObtenerDatosFiltrados<PROT_CONCURSO_CLASES>(l => l.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.MOSTRAR).OrderBy(x => x.CODIGO_INTERNO).ToList();
                }
                else
                {
                    objlstLotes = ClaseGlobal.Global_PROT_CONCURSO_CLASES.Where(l => l.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.MOSTRAR).OrderBy(x => x.CODIGO_INTERNO).ToList();
                }

                //Se convierten los lotes en un viewmodel
                objList = objlstLotes.Select(concursoClase => new LotesViewModel()
                {
                    protConcursoClase = concursoClase
                }).ToList();


                // Repeats the counting loop of obtenerTipoSubtipoClase without building the tree.
                // Here hijos is set only to decide whether a type counts by prefix or by exact lot
                // code.
                foreach (LotesViewModel loteViewModel in objList)
                {

                    string codigoInterno = loteViewModel.protConcursoClase.CODIGO_INTERNO;


                    //Montar hijos
                    List<ClaseGlobal.Global_lotesPropuesta> objListaArticulos = new List<ClaseGlobal.Global_lotesPropuesta>();

                    // For an AA0000 type with subtypes, the count covers every proposal lot whose
                    // code starts with its two digits. Otherwise only lots equal to the code are
                    // counted.
                    if (Regex.IsMatch(codigoInterno, "^[0-9]{2}[0]{4}$"))//Caso de codigo interno tipo AA0000
                    {
                        IEnumerable<LotesViewModel> subtipos = objList.Where(a => a.protConcursoClase.CODIGO_INTERNO.Substring(0, 2) == codigoInterno.Substring(0, 2) && a.protConcursoClase.CODIGO_INTERNO.Substring(2, 2) != "00" && a.protConcursoClase.CODIGO_INTERNO.Substring(4, 2) == "00");
                        loteViewModel.hijos = subtipos.ToList();
                        if (loteViewModel.hijos.Any())
                        {
                            //El tipo tiene subtipo
                            objListaArticulos.AddRange(ClaseGlobal.Global_propuesta.Where(a => a.lote.StartsWith(codigoInterno.Substring(0, 2))));
                        }
                        else
                        {
                            //El tipo no tiene subtipo
                            objListaArticulos.AddRange(ClaseGlobal.Global_propuesta.Where(a => a.lote == codigoInterno));
                        }
                    }
                    else if (Regex.IsMatch(codigoInterno, "^[0-9]{4}[0]{2}$"))//Caso de codigo interno tipo AABB00
                    {
                        IEnumerable<LotesViewModel> subTipoClase = objList.Where(a => a.protConcursoClase.CODIGO_INTERNO.Substring(4, 2) != "00" && a.protConcursoClase.CODIGO_INTERNO.Substring(0, 4) == codigoInterno.Substring(0, 4));
                        loteViewModel.hijos = subTipoClase.ToList();
                        if (loteViewModel.hijos.Any())
                        {
                            //El tipo tiene subtipo
                            objListaArticulos.AddRange(ClaseGlobal.Global_propuesta.Where(a => a.lote.StartsWith(codigoInterno.Substring(0, 4))));
                        }
                        else
                        {
                            //El tipo no tiene subtipo
                            objListaArticulos.AddRange(ClaseGlobal.Global_propuesta.Where(a => a.lote == codigoInterno));
                        }
                    }
                    else if (Regex.IsMatch(codigoInterno, "^[0-9]{6}$")) //Caso de codigo interno tipo AABBCC
                    {
                        //No tiene hijos
                        loteViewModel.hijos = null;
                        objListaArticulos = ClaseGlobal.Global_propuesta.Where(a => a.lote == codigoInterno).ToList();
                    }

                    //Se añaden los artículos al lote
                    if (objListaArticulos.Any())
                    {
                        List<articulo> listaArticulosAuxiliar = new List<articulo>();
                        objListaArticulos.ForEach(a => listaArticulosAuxiliar.AddRange(a.articulos));
                        // A duplicate CODIGO_INTERNO makes Add throw, and the method then returns
                        // false.
                        ClaseGlobal.Global_dicLoteNumeroArticulos.Add(codigoInterno, listaArticulosAuxiliar.Count());
                    }
                    else
                    {
                        ClaseGlobal.Global_dicLoteNumeroArticulos.Add(codigoInterno, 0);
                    }
                }
            }
            catch (Exception e)
            {
                // False signals that the dictionary may be incomplete.
                return false;
            }

            return true;
        }


        /// <summary>
        /// Devuelve el descriptivo de un concurso clase
        /// </summary>
        /// <param name="concursoClase"></param>
        /// <returns></returns>
        public static string obtenerDescriptivo(PROT_CONCURSO_CLASES concursoClase)
        {
            // A null concursoClase throws here, since the method has no check.
            return string.Format(DESCRIPTIVO_CLASE, concursoClase.CODIGO_INTERNO, concursoClase.DESCRIPCION);
        }
        /// <summary>
        /// Splits a six-digit code into three dot-separated pairs. A null or empty input returns an
        /// empty string.
        /// </summary>
        public static string formatearCodigoInterno(string codigoInterno)
        {
            string resultado = string.Empty;
            if(!string.IsNullOrEmpty(codigoInterno))
            {
                // Example: "010203" becomes "01.02.03". A non-empty code shorter than six
                // characters throws, because this method has no catch.
                resultado = codigoInterno.Substring(0, 2) + "." + codigoInterno.Substring(2, 2) + "." + codigoInterno.Substring(4, 2);
            }
            return resultado;
        }

        /// <summary>
        /// Devuelve el máximo número de articulos de un tipo/subtipo/clase de un concurso dado
        /// </summary>
        /// <param name="codCuest"></param>
        /// <param name="codInterno"></param>
        /// <returns></returns>
        public int ConcursoClaseNumeroMaximoArticulos(int codCuest, string codInterno)
        {
            try
            {

                // Matches on both questionnaire code and internal code. The global cache is used
                // when set, otherwise the repository.
                if(ClaseGlobal.Global_PROT_CONCURSO_CLASES == null)
                {
                    // If no row matches, FirstOrDefault yields null and reading NUMERO_MAXIMO
                    // throws. The catch turns that into -1.
                    return ObtenerDatosFiltrados<PROT_CONCURSO_CLASES>(p => p.CUES_CODIGO == codCuest && p.CODIGO_INTERNO == codInterno).FirstOrDefault().NUMERO_MAXIMO;
                }
                else
                {
                    return ClaseGlobal.Global_PROT_CONCURSO_CLASES.Where(p => p.CUES_CODIGO == codCuest && p.CODIGO_INTERNO == codInterno).FirstOrDefault().NUMERO_MAXIMO;
                }
            }
            catch (Exception)
            {

                // -1 is returned for a missing row and for any other failure alike.
                return -1;
            }
        }
        /// <summary>
        /// Devuelve el máximo número de articulos de un tipo/subtipo/clase 
        /// </summary>
        /// <param name="codInterno"></param>
        /// <returns></returns>
        public int ConcursoClaseNumeroMaximoArticulos(string codInterno)
        {
            try
            {
                // This overload always queries the repository, ignoring the global cache. It takes
                // the first row with the given code without checking the questionnaire. No match,
                // or any error, gives -1.
                return ObtenerDatosFiltrados<PROT_CONCURSO_CLASES>(p =>  p.CODIGO_INTERNO == codInterno).FirstOrDefault().NUMERO_MAXIMO;
            }
            catch (Exception)
            {

                return -1;
            }
        }
    }
}
