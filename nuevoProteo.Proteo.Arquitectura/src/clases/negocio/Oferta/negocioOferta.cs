/*
 * Builds the offer XML documents for the loaded contest from the proposal files stored under the
 * application folder. GenerarOferta loads company, contest, characteristic and questionnaire data
 * once, then walks the proposal file names in order and treats their first two characters as the
 * lote code. Each file's articles become ARTICULO entries, sorted into correct and incomplete
 * lists. When a lote ends, placeholder articles are added for classes flagged as not shown.
 * Depending on the contest setting, one XML file is written per lote, or a single file for all
 * lotes after the last proposal file, and the results of the writes are folded into one overall
 * outcome.
 */
using nuevoProteo.Framework.Infraestructura.Operaciones;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Oferta
{
    /// <summary>
    /// Negocio para la generación de la oferta
    /// </summary>
    public class negocioOferta
    {
        #region ESTRUCTURAS INTERNAS
        /// <summary>
        /// Holds one article characteristic joined with its catalogue entry and questionnaire line:
        /// Codigo and Descripcion come from the catalogue, Orden and Importegebac from the
        /// questionnaire line, and Valor_Caracteristica from the proposal.
        /// </summary>
        public struct stCaracteristicas
        {
            public bool Indicador_valido;
            public string Valor_Caracteristica;
            public int Codigo;
            public string Descripcion;
            public caracteristica CaractArticulo;
            public int Orden;
            public int Importegebac;

            public stCaracteristicas(bool indicador_valido, string valor_caracteristica, int codigo, string descripcion, caracteristica caractArticulo, int orden, int importegebac)
            {
                Indicador_valido = indicador_valido;
                Valor_Caracteristica = valor_caracteristica;
                Codigo = codigo;
                Descripcion = descripcion;
                CaractArticulo = caractArticulo;
                Orden = orden;
                Importegebac = importegebac;
            }
        }

        /// <summary>
        /// Same shape as stCaracteristicas but carries the catalogue row itself; used for
        /// placeholder articles whose values come from questionnaire defaults rather than from a
        /// proposal.
        /// </summary>
        public struct stCaracteristicasFic
        {
            public bool Indicador_valido;
            public string Valor_Caracteristica;
            public int Codigo;
            public string Descripcion;
            public PROT_CARACTERISTICA CaractArticulo;
            public int Orden;
            public int Importegebac;

            public stCaracteristicasFic(bool indicador_valido, string valor_caracteristica, int codigo, string descripcion, PROT_CARACTERISTICA caractArticulo, int orden, int importegebac)
            {
                Indicador_valido = indicador_valido;
                Valor_Caracteristica = valor_caracteristica;
                Codigo = codigo;
                Descripcion = descripcion;
                CaractArticulo = caractArticulo;
                Orden = orden;
                Importegebac = importegebac;
            }
        }
        #endregion
        #region OBJETOS PARA REGISTRO DE CAMBIOS
        /// <summary>
        /// Step messages reported through realizandoOperacion, indexed by _pasoRealizado; progress
        /// percentages are computed against the count of this list.
        /// </summary>
        private List<string> _operaciones;
        private List<string> _detalleDeOperaciones;
        /// <summary>
        /// Index of the next step to report; it must stay below _operaciones.Count, or the indexer
        /// in generandoEventoDeNotificacionDeAvance throws.
        /// </summary>
        private int _pasoRealizado;
        #endregion

        #region EVENTOS
        #region EVENTO DE ESTADO DEL PROCESO DE IMPORTACIÓN
        /// <summary>
        /// Raised with a step message and a whole-number percentage.
        /// </summary>
        public delegate void realizandoOperacionDelegate(string informacion,int pasoRealizado);
        public event realizandoOperacionDelegate realizandoOperacion;
        #endregion

        #region EVENTO DE DEL PASO ACTUAL DEL PROCESO DE VALIDACIÓN
        public delegate void realizandoOperacionDetalleDelegate(string informacion);
        public event realizandoOperacionDetalleDelegate realizandoOperacionDetalle;
        #endregion

        #region OBJETOS PARA ENVIAR EL ESTADO DEL PROCESO DE IMPORTACIÓN
        /// <summary>
        /// Virtual so a subclass can intercept step notifications; subscribers are optional, and
        /// without any the notification is dropped.
        /// </summary>
        protected virtual void negocioOferta_OnRealizandoOperacion(string informacion,int pasoRealizado)
        {
            if (realizandoOperacion != null)
                realizandoOperacion(informacion,pasoRealizado);
        }
        protected virtual void negocioOferta_OnRealizandoOperacionDetalle(string informacion)
        {
            if (realizandoOperacionDetalle != null)
                realizandoOperacionDetalle(informacion);
        }
        #endregion
        #endregion
        /// <summary>
        /// Reports the current step and advances it. With the seven messages built in the
        /// constructor, step 0 reports (1*100)/7 = 14 and step 6 reports 100, since integer
        /// division truncates each value.
        /// </summary>
        private void generandoEventoDeNotificacionDeAvance()
        {
            int progreso = ((_pasoRealizado + 1) * 100) / _operaciones.Count;
            negocioOferta_OnRealizandoOperacion(_operaciones[_pasoRealizado], progreso);
            _pasoRealizado++;
        }
        private void generandoEventoDeNotificacionDeAvanceEnDetalle(string informacion)
        {
            negocioOferta_OnRealizandoOperacionDetalle(informacion);
        }

        /// <summary>
        /// Generated UTE identifier, created on first need and kept for the life of the instance,
        /// so every lote header built by the same negocioOferta carries the same value.
        /// </summary>
        private string CIF1_UTE = string.Empty;
        public negocioOferta()
        {
            // The word "oferta" or "formulario" is chosen here from the global tramitación type,
            // so changing that type later does not change the messages of an existing instance.
            _operaciones = new List<string>() { "Iniciando proceso...", "Obteniendo información de empresa...", "Obteniendo información de concurso...", "Verificando tipo de generación de " + (objetos.ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)objetos.ClaseGlobal.enumTipoTramitacion.AcuerdoMarco ? "oferta" : "formulario") + "...", "Generando " + (objetos.ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)objetos.ClaseGlobal.enumTipoTramitacion.AcuerdoMarco ? "oferta" : "formulario") + "...", "Almacenando informaciones de " + (objetos.ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)objetos.ClaseGlobal.enumTipoTramitacion.AcuerdoMarco ? "oferta" : "formulario") + "...", "Proceso terminado." };
            _pasoRealizado = 0;
        }
        /// <summary>
        /// Returns OK only when at least one file was written and every write succeeded, partial
        /// error when some but not all succeeded, and all-error when none succeeded or nothing was
        /// written. Exceptions from any step propagate to the caller.
        /// </summary>
        public Enumerador.ResultadoGeneracionOferta GenerarOferta(string directorioDestino)
        {
            Enumerador.ResultadoGeneracionOferta retorno;
            List<bool> lstResultados = new List<bool>();

            try
            {


                empresa emp;
                PROT_CONCURSO prot_concurso;
                List<PROT_CARACTERISTICA> prot_caracteristicas;
                List<PROT_DEF_CUESTIONARIO> prot_cuestionarios;
                List<PROT_CONCURSO_CLASES> ConcursoClaseNoMostrados;
                List<string> lstFicheroPropuestas;
                OFERTA ofertaLote = new OFERTA();
                CORRECTOS listaArticulosCorrectos = new CORRECTOS { ARTICULO = new List<ARTICULO>() };
                INCOMPLETOS listaArticulosIncompletos = new INCOMPLETOS { ARTICULO = new List<ARTICULO>() };

                //Obtenemos la información previa de todos los ficheros
                ObtenerDatosConfiguracion(out prot_caracteristicas, out prot_cuestionarios, out emp, out prot_concurso, out ConcursoClaseNoMostrados, out lstFicheroPropuestas);

                //Comprobamos el sistema de generación de ofertas (un único fichero o uno por lote)
                bool unFicheroTodosLosLotes = (prot_concurso.GENERACION_OFERTA == (int)Enumerador.enumGenerarOferta.unFicheroTodosLosLotes);
                // inicializar is true only for the first file; generar marks a lote change in
                // per-lote mode. Files of the same lote must be adjacent in lstFicheroPropuestas,
                // because boundaries are found only by comparing neighbouring names.
                bool inicializar = true;
                bool generar = false;
                foreach (var fic in lstFicheroPropuestas)
                {
                    //Se cambia la clase de generación para que caiga en el if y se inicialice la oferta de 0
                    if (!unFicheroTodosLosLotes && !inicializar)
                    {
                        // Compares the first two characters with the previous name: after "01a",
                        // the file "02b" starts a new offer, while "01c" would continue the
                        // current one.
                        generar = lstFicheroPropuestas[lstFicheroPropuestas.IndexOf(fic) - 1].Substring(0, 2) != fic.Substring(0, 2);
                    }
                    else
                        generar = false;
                    bool generarLote;
                    try
                    {
                        // Looks ahead to the next name to learn whether this file closes its lote;
                        // reading past the end throws, and the catch turns that into "the last
                        // file closes its lote".
                        generarLote = lstFicheroPropuestas[lstFicheroPropuestas.IndexOf(fic) + 1].Substring(0, 2) != fic.Substring(0, 2);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        generarLote = true;
                    }

                    // In per-lote mode, a fresh header and empty lists are created at each lote
                    // start; in single-file mode this happens only for the first file, so articles
                    // accumulate across all lotes.
                    GenerarOfertaLote((!unFicheroTodosLosLotes && (inicializar || generar)) || (unFicheroTodosLosLotes && inicializar), emp, prot_concurso, ref ofertaLote, ref listaArticulosCorrectos, ref listaArticulosIncompletos, fic, prot_caracteristicas, prot_cuestionarios, ConcursoClaseNoMostrados);
                    inicializar = false;
                    if (generarLote)
                    {
                        // Placeholder articles for the not-shown classes of this lote are appended
                        // after all of its files, so their sequentials follow the lote's highest
                        // one.
                        InformarArticuloOfertaNoMostrados(fic.Substring(0, 2), ConcursoClaseNoMostrados, prot_caracteristicas, prot_cuestionarios, ref listaArticulosCorrectos, ref listaArticulosIncompletos);
                    }
                    if (unFicheroTodosLosLotes)
                    {
                        // In single-file mode, the document is written only when the last file is
                        // reached, after every lote's placeholders have been added.
                        if(fic.Equals(lstFicheroPropuestas.Last()))
                        {
                            ofertaLote.CORRECTOS.ARTICULO.AddRange(listaArticulosCorrectos.ARTICULO);
                            ofertaLote.INCOMPLETOS.ARTICULO.AddRange(listaArticulosIncompletos.ARTICULO);
                            // The name joins the contest number, two characters taken from index 2
                            // of CONC_FECHA's string form (a year printed as "2023" gives "23"),
                            // the company CIF or, when that is empty, the generated UTE value, and
                            // a timestamp to the second.
                            string nombreFichero = "Sobre_OFER" + AppManager.acuerdoMarco.CONC_NUMERO + AppManager.acuerdoMarco.CONC_FECHA.ToString().Substring(2, 2) + (emp.cif != string.Empty ? emp.cif : ofertaLote.EMPRESA.UTE.CIF1) + "-" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                            lstResultados.Add(new FicherosManager().generarXMLSinTagArray<OFERTA>(new List<OFERTA>() { ofertaLote }, System.IO.Path.Combine(directorioDestino, nombreFichero + ".xml")));

                        }
                    }
                    else if (generarLote)
                    {
                        // The accumulated lists are copied into the header just before writing;
                        // the next lote's first file then replaces both the header and the lists.
                        ofertaLote.CORRECTOS.ARTICULO.AddRange(listaArticulosCorrectos.ARTICULO);
                        ofertaLote.INCOMPLETOS.ARTICULO.AddRange(listaArticulosIncompletos.ARTICULO);
                        // Same naming as the single-file case, with "Sobre_Lote_" and the
                        // two-character lote code in front.
                        string nombreFichero = "Sobre_Lote_" + fic.Substring(0, 2) + "OFER" + AppManager.acuerdoMarco.CONC_NUMERO + AppManager.acuerdoMarco.CONC_FECHA.ToString().Substring(2, 2) + (emp.cif != string.Empty ? emp.cif : ofertaLote.EMPRESA.UTE.CIF1) + "-" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                        string rutaFichero = System.IO.Path.Combine(directorioDestino, nombreFichero + ".xml");
                        lstResultados.Add(new FicherosManager().generarXMLSinTagArray<OFERTA>(new List<OFERTA>() { ofertaLote }, rutaFichero));
                    }
                }
            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                // Runs even when an exception is rethrown, but the value is then discarded because
                // the return is never reached. Example: results [true, false] give partial error,
                // and an empty list gives all-error.
                if (lstResultados.Any() && lstResultados.All(a => a))
                    retorno = Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaOK;
                else if (lstResultados.Any(a => a))
                    retorno = Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaErrorParcial;
                else
                    retorno = Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaErrorTodos;
            }
            return retorno;
        }

        /// <summary>
        /// Reads everything GenerarOferta needs once, before the loop. Company and contest are the
        /// first rows returned by the proposal builder with an empty file name; characteristics and
        /// questionnaires come from the global caches when those are set, and otherwise from the
        /// data layer.
        /// </summary>
        private void ObtenerDatosConfiguracion(out List<PROT_CARACTERISTICA> prot_caracteristicas, out List<PROT_DEF_CUESTIONARIO> prot_cuestionarios, out empresa empresa, out PROT_CONCURSO concurso, out List<PROT_CONCURSO_CLASES> ConcursoClaseNoMostrados, out List<string> lstFicheroPropuestas)
        {
            try
            {
                empresa = new constructorNegocioPropuesta<empresa>(AppManager.acuerdoMarco, "").ObtenerDatos<empresa>().FirstOrDefault();
                concurso = new constructorNegocioPropuesta<PROT_CONCURSO>(AppManager.acuerdoMarco, "").ObtenerDatos<PROT_CONCURSO>().FirstOrDefault();
                // Deduplication keeps the first characteristic per CODIGO, so the later joins
                // match each code to one catalogue row.
                if (objetos.ClaseGlobal.Global_PROT_CARACTERISTICAS == null)
                    prot_caracteristicas = new constructorNegocio<PROT_CARACTERISTICA>(AppManager.acuerdoMarco).ObtenerDatos<PROT_CARACTERISTICA>().DistinctBy(a => new { a.CODIGO }).ToList();
                else
                    prot_caracteristicas = objetos.ClaseGlobal.Global_PROT_CARACTERISTICAS.DistinctBy(a => new { a.CODIGO }).ToList();
                // Questionnaire lines are kept unique per questionnaire and characteristic pair,
                // so the article join yields at most one line for each characteristic.
                if (objetos.ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS == null)
                    prot_cuestionarios = new constructorNegocio<PROT_DEF_CUESTIONARIO>(AppManager.acuerdoMarco).ObtenerDatos<PROT_DEF_CUESTIONARIO>().DistinctBy(a => new { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();
                else
                    prot_cuestionarios = objetos.ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.DistinctBy(a => new { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();
                // Needs the deduplicated questionnaires, so it runs after they are loaded.
                ConcursoClaseNoMostrados = ObtenerConcursosClaseNoMostrados(prot_cuestionarios);
                // Proposal files are looked up under the startup folder in propuesta and the
                // contest code; their order drives the lote boundaries in GenerarOferta.
                lstFicheroPropuestas = new FicherosManager().ObtenerFicherosPropuesta(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "propuesta", negocioConcurso.obtenerCodigoConcurso(AppManager.acuerdoMarco)));
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the class rows flagged NO_MOSTRAR whose questionnaire code also appears among
        /// the loaded questionnaires. Example: questionnaire codes {1, 2} and flagged rows with
        /// codes {2, 3} keep only the rows with code 2.
        /// </summary>
        private List<PROT_CONCURSO_CLASES> ObtenerConcursosClaseNoMostrados(List<PROT_DEF_CUESTIONARIO> prot_cuestionarios)
        {
            try
            {
                List<PROT_CONCURSO_CLASES> listaCompleta = new List<PROT_CONCURSO_CLASES>();
                // Uses the global cache when it is loaded, applying in memory the same NO_MOSTRAR
                // filter that the data-layer query applies.
                if (objetos.ClaseGlobal.Global_PROT_CONCURSO_CLASES == null)
                    listaCompleta = new constructorNegocio<PROT_CONCURSO_CLASES>(AppManager.acuerdoMarco).ObtenerDatosFiltrados<PROT_CONCURSO_CLASES>(pcc => pcc.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.NO_MOSTRAR);
                else
                    listaCompleta = objetos.ClaseGlobal.Global_PROT_CONCURSO_CLASES.Where(pcc => pcc.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.NO_MOSTRAR).ToList();
                //Comprobamos los cuestionarios que están en la tabla PROT_CONCURSO_CLASES y se filtran por el concurso seleccionado
                //se harán el envío de ficheros ficticios
                //Se obtiene el cruce de ambas listas para obtener los códigos que quitemos en la lista de articulos
                List<int> listaCodCues = new List<int>();
                List<int> listaCodCuesConcClase = new List<int>();
                List<int> listaCodCuesComunes = new List<int>();

                // A questionnaire code appears once per characteristic line here; Intersect
                // collapses repeats before the rows are filtered.
                listaCodCues = prot_cuestionarios.Select(a => a.CUES_CODIGO).ToList();
                listaCodCuesConcClase = listaCompleta.Select(a => a.CUES_CODIGO).ToList();
                listaCodCuesComunes = listaCodCues.Intersect(listaCodCuesConcClase).ToList();

                listaCompleta = listaCompleta.Where(c => listaCodCuesComunes.Any(cu => c.CUES_CODIGO == cu)).ToList();

                return listaCompleta;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Según la configuración del concurso se agrupan los articulos
        /// </summary>
        /// <param name="ofertaLote"></param>
        /// <param name="listaArticulosCorrectos"></param>
        /// <param name="listaArticulosIncompletos"></param>
        /// <param name="ficheroPropuesta"></param>
        /// <param name="prot_caracteristicas"></param>
        /// <param name="prot_cuestionarios"></param>
        private void GenerarOfertaLote(bool inicializar, empresa empresa, PROT_CONCURSO concurso, ref OFERTA ofertaLote, ref CORRECTOS listaArticulosCorrectos, ref INCOMPLETOS listaArticulosIncompletos, string ficheroPropuesta, List<PROT_CARACTERISTICA> prot_caracteristicas, List<PROT_DEF_CUESTIONARIO> prot_cuestionarios, List<PROT_CONCURSO_CLASES> ConcursoClaseNoMostrados)
        {

            // Reassigns through ref, so the caller's header and both lists are replaced and
            // anything accumulated for the previous lote is dropped.
            if (inicializar)
            {
                ofertaLote = InicializarOfertaLote(empresa, concurso);
                ofertaLote.CORRECTOS = new CORRECTOS();
                ofertaLote.INCOMPLETOS = new INCOMPLETOS();
                ofertaLote.CORRECTOS.ARTICULO = new List<ARTICULO>();
                ofertaLote.INCOMPLETOS.ARTICULO = new List<ARTICULO>();
                listaArticulosCorrectos = new CORRECTOS { ARTICULO = new List<ARTICULO>() };
                listaArticulosIncompletos = new INCOMPLETOS { ARTICULO = new List<ARTICULO>() };

            }
            InformarArticuloOferta(ficheroPropuesta, prot_caracteristicas, prot_cuestionarios, ref listaArticulosCorrectos, ref listaArticulosIncompletos);
        }

        /// <summary>
        /// Permite inicializar la cabecera del documento de la oferta
        /// </summary>
        /// <param name="empresa"></param>
        /// <param name="concurso"></param>
        /// <returns></returns>
        private OFERTA InicializarOfertaLote(empresa empresa, PROT_CONCURSO concurso)
        {
            try
            {
                // For UTE companies, the header CIF stays empty and the generated value goes into
                // UTE.CIF1; the value is created once per instance and reused.
                if (empresa.indicador_ute)
                {
                    if (string.IsNullOrEmpty(CIF1_UTE))
                    {
                        // Takes the first 15 characters of the current tick count as text.
                        CIF1_UTE = System.DateTime.Now.Ticks.ToString().Substring(0, 15);
                    }
                }
                // SOBRE is fixed to "B" and CLAVE_REFERENCIA is left empty; the correct and
                // incomplete lists are attached afterwards by GenerarOfertaLote.
                OFERTA ofertaLote = new OFERTA
                {
                    SOBRE = "B",
                    CLAVE_REFERENCIA = "",
                    CONCURSO = new CONCURSO
                    {
                        NUMERO = concurso.CONC_NUMERO,
                        AÑO = concurso.CONC_FECHA.ToString(),
                        DESCRIPCION = concurso.DESCRIPCION
                    },
                    EMPRESA = new EMPRESA
                    {
                        CIF = empresa.indicador_ute ? "" : empresa.cif,
                        CODIGO_POSTAL = empresa.codigo_postal,
                        CODIGO_PROVINCIA = empresa.codProvincia,
                        PAIS = empresa.CodigoPais,
                        CORREO_ELECTRONICO_NOTIFICACION = empresa.correoElectronicoNotificaciones,
                        DIRECCION = empresa.direccion,
                        FAX = empresa.fax,
                        LOCALIDAD = empresa.municipio,
                        NOMBRE = empresa.nombre,
                        SEDE_WEB = empresa.web,
                        TELEFONO = empresa.telefono,
                        PYME = empresa.PYME,
                        UTE = new UTE { CIF1 = empresa.indicador_ute ? CIF1_UTE : "" }
                    }
                };

                return ofertaLote;

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Permite informar los articulos que aparecen en la tabla PROT_CONCURSO_CLASES y que no están en la propuesta
        /// </summary>
        /// <param name="lote"></param>
        /// <param name="ConcursoClaseNoMostrados"></param>
        /// <param name="prot_caracteristicas"></param>
        /// <param name="prot_cuestionarios"></param>
        /// <param name="listaArticulosCorrectos"></param>
        /// <param name="listaArticulosIncompletos"></param>
        private void InformarArticuloOfertaNoMostrados(string lote, List<PROT_CONCURSO_CLASES> ConcursoClaseNoMostrados, List<PROT_CARACTERISTICA> prot_caracteristicas, List<PROT_DEF_CUESTIONARIO> prot_cuestionarios, ref CORRECTOS listaArticulosCorrectos, ref INCOMPLETOS listaArticulosIncompletos)
        {
            try
            {
                // Lambdas cannot capture ref parameters, so these locals are used inside ForEach;
                // they refer to the same ARTICULO lists, so articles added through them reach the
                // caller.
                CORRECTOS listaArticulosCorrectosAux = listaArticulosCorrectos;
                INCOMPLETOS listaArticulosIncompletosAux = listaArticulosIncompletos;
                String codigoInterno = String.Empty;

                // A row belongs to the lote whose code equals the first two characters of its
                // CODIGO_INTERNO.
                List<PROT_CONCURSO_CLASES> lotesNoMostrados = ConcursoClaseNoMostrados.Where(c => c.CODIGO_INTERNO.Substring(0, 2) == lote).ToList();

                lotesNoMostrados.ForEach(loteNoMostrado =>
                {
                    ARTICULO articuloOferta = new ARTICULO();
                    List<CUESTION> lstCuestionariosFicticios = new List<CUESTION>();
                    // Each placeholder gets every questionnaire line of the row's CUES_CODIGO,
                    // filled from the default values.
                    ObtenerCaracteristicasArticuloFicticio(loteNoMostrado, prot_caracteristicas, prot_cuestionarios).ForEach(cues =>
                    {
                        CUESTION caract = new CUESTION();
                        caract.CODIGO = cues.Codigo.ToString();
                        caract.DESC = cues.Descripcion;
                        caract.ORDEN = cues.Orden.ToString();
                        // For the amount question, the value is fixed to "0;0,00" and the price
                        // comes from the default value: the part after the first ';' when there is
                        // one ("1;12,50" gives "12,50"), and otherwise the whole default.
                        if (cues.Importegebac == (int)Enumerador.ImporteGBAC.Si)
                        {
                            caract.VALOR = "0;0,00";
                            if (cues.Valor_Caracteristica.IndexOf(";") == -1)
                            {
                                articuloOferta.PRECIO_OFERTADO = cues.Valor_Caracteristica;
                            }
                            else
                            {
                                articuloOferta.PRECIO_OFERTADO = cues.Valor_Caracteristica.Substring(cues.Valor_Caracteristica.IndexOf(";") + 1);
                            }
                        }
                        else
                        {
                            // Other questions carry the class code and the description joined by
                            // ';', with an empty code when CODIGO_INTERNO is null.
                            caract.VALOR = (loteNoMostrado.CODIGO_INTERNO != null ? loteNoMostrado.CODIGO_INTERNO : string.Empty) + ";" + loteNoMostrado.DESCRIPCION;
                        }
                        lstCuestionariosFicticios.Add(caract);
                    });
                    articuloOferta.DESCORTA = loteNoMostrado.DESCRIPCION;
                    articuloOferta.DESLARGA = loteNoMostrado.DESCRIPCION;

                    List<ARTICULO> lstArticulos = listaArticulosCorrectosAux.ARTICULO.Concat(listaArticulosIncompletosAux.ARTICULO).ToList();
                    // The next sequential is one above the highest among the correct and
                    // incomplete articles, counting placeholders already added in this loop:
                    // existing 3 and 7 give "8", and empty lists give "1". Convert.ToInt32 throws
                    // on a non-numeric SECUENCIAL.
                    articuloOferta.SECUENCIAL = ((lstArticulos.Select(a => Convert.ToInt32(a.SECUENCIAL)).DefaultIfEmpty(0).Max()) + 1).ToString();

                    articuloOferta.CUESTION = lstCuestionariosFicticios;
                    articuloOferta.CLAVECONCURSO = AppManager.acuerdoMarco.CONC_NUMERO;

                    codigoInterno = loteNoMostrado.CODIGO_INTERNO;
                    // Derives the hierarchy from the six-digit code: "120000" fills all three
                    // levels with itself; "123400" gives TIPO "120000" with SUBTIPO and CLASE
                    // "123400"; "123456" gives "120000", "123400" and "123456". A code that
                    // matches none of these leaves all three unset.
                    if (Regex.IsMatch(codigoInterno, "^[0-9]{2}[0]{4}$"))
                    {
                        articuloOferta.TIPO = new TIPO { CODIGO = codigoInterno };
                        articuloOferta.SUBTIPO = new SUBTIPO { CODIGO = codigoInterno };
                        articuloOferta.CLASE = new CLASE { CODIGO = codigoInterno };
                    }
                    else if (Regex.IsMatch(codigoInterno, "^[0-9]{4}[0]{2}$"))
                    {
                        articuloOferta.TIPO = new TIPO { CODIGO = codigoInterno.Substring(0, 2) + "0000" };
                        articuloOferta.SUBTIPO = new SUBTIPO { CODIGO = codigoInterno };
                        articuloOferta.CLASE = new CLASE { CODIGO = codigoInterno };
                    }
                    else if (Regex.IsMatch(codigoInterno, "^[0-9]{6}$"))
                    {
                        articuloOferta.TIPO = new TIPO { CODIGO = codigoInterno.Substring(0, 2) + "0000" };
                        articuloOferta.SUBTIPO = new SUBTIPO { CODIGO = codigoInterno.Substring(0, 4) + "00" };
                        articuloOferta.CLASE = new CLASE { CODIGO = codigoInterno };
                    }

                    // Placeholders are always filed as correct articles.
                    listaArticulosCorrectosAux.ARTICULO.Add(articuloOferta);


                });
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Se informan los articulos correctos e incompletos
        /// </summary>
        /// <param name="ofertaLote"></param>
        /// <param name="ficheroPropuesta"></param>
        /// <param name="prot_caracteristicas"></param>
        /// <param name="prot_cuestionarios"></param>
        /// <param name="listaArticulosCorrectos"></param>
        /// <param name="listaArticulosIncompletos"></param>
        private void InformarArticuloOferta(string ficheroPropuesta, List<PROT_CARACTERISTICA> prot_caracteristicas, List<PROT_DEF_CUESTIONARIO> prot_cuestionarios, ref CORRECTOS listaArticulosCorrectos, ref INCOMPLETOS listaArticulosIncompletos)
        {
            try
            {
                string codigoInterno = String.Empty;
                List<articulo> lstArticulos = new List<articulo>();


                // With the global proposal cache loaded, the entry whose lote equals the file name
                // supplies the articles; otherwise they are read from the file.
                if (objetos.ClaseGlobal.Global_propuesta == null)
                    lstArticulos = new constructorNegocioPropuesta<articulo>(AppManager.acuerdoMarco, ficheroPropuesta).ObtenerDatos<articulo>();
                else
                    lstArticulos = objetos.ClaseGlobal.Global_propuesta.FirstOrDefault(p => p.lote == ficheroPropuesta).articulos;

                foreach (var art in lstArticulos)
                {
                    // Characteristics with no catalogue entry, or with no matching questionnaire
                    // line, are dropped by the joins in ObtenerCaracteristicasArticulo.
                    List<stCaracteristicas> lstCaracteristicas = ObtenerCaracteristicasArticulo(art, prot_caracteristicas, prot_cuestionarios);
                    ARTICULO articuloOferta = new ARTICULO();
                    List<CUESTION> lstCuestionarios = new List<CUESTION>();
                    lstCaracteristicas.ForEach(caractArticulo =>
                    {
                        CUESTION caract = new CUESTION();
                        caract.CODIGO = caractArticulo.Codigo.ToString();
                        caract.DESC = caractArticulo.Descripcion;
                        caract.ORDEN = caractArticulo.Orden.ToString();
                        caract.VALOR = caractArticulo.Valor_Caracteristica;
                        // The amount question keeps its full value, but the price takes only the
                        // part after the first ';' when there is one: "1;12,50" gives a price of
                        // "12,50".
                        if (caractArticulo.Importegebac == (int)Enumerador.ImporteGBAC.Si && caractArticulo.Valor_Caracteristica.IndexOf(";") == -1)
                        {
                            articuloOferta.PRECIO_OFERTADO = caractArticulo.Valor_Caracteristica;
                        }
                        else if (caractArticulo.Importegebac == (int)Enumerador.ImporteGBAC.Si && caractArticulo.Valor_Caracteristica.IndexOf(";") != -1)
                        {
                            articuloOferta.PRECIO_OFERTADO = caractArticulo.Valor_Caracteristica.Substring(caractArticulo.Valor_Caracteristica.IndexOf(";") + 1);
                        }
                        lstCuestionarios.Add(caract);
                    });
                    articuloOferta.DESCORTA = art.descripcion_corta;
                    articuloOferta.DESLARGA = art.descripcion_larga;
                    // secuencial is split at its first '.': "123400.0005" gives SECUENCIAL "5" and
                    // class code "123400". A part made only of zeros after the dot becomes an
                    // empty string.
                    articuloOferta.SECUENCIAL = art.secuencial.Substring(art.secuencial.IndexOf(".") + 1).TrimStart('0');
                    articuloOferta.CUESTION = lstCuestionarios;
                    articuloOferta.CLAVECONCURSO = AppManager.acuerdoMarco.CONC_NUMERO;

                    // Requires a '.' in secuencial; without one, Substring(0, -1) throws
                    // ArgumentOutOfRangeException.
                    codigoInterno = art.secuencial.Substring(0, art.secuencial.IndexOf("."));
                    if (Regex.IsMatch(codigoInterno, "^[0-9]{2}[0]{4}$"))
                    {
                        articuloOferta.TIPO = new TIPO { CODIGO = codigoInterno };
                        articuloOferta.SUBTIPO = new SUBTIPO { CODIGO = codigoInterno };
                        articuloOferta.CLASE = new CLASE { CODIGO = codigoInterno };


                    }
                    else if (Regex.IsMatch(codigoInterno, "^[0-9]{4}[0]{2}$"))
                    {
                        articuloOferta.TIPO = new TIPO { CODIGO = codigoInterno.Substring(0, 2) + "0000" };
                        articuloOferta.SUBTIPO = new SUBTIPO { CODIGO = codigoInterno };
                        articuloOferta.CLASE = new CLASE { CODIGO = codigoInterno };
                    }
                    else if (Regex.IsMatch(codigoInterno, "^[0-9]{6}$"))
                    {
                        articuloOferta.TIPO = new TIPO { CODIGO = codigoInterno.Substring(0, 2) + "0000" };
                        articuloOferta.SUBTIPO = new SUBTIPO { CODIGO = codigoInterno.Substring(0, 4) + "00" };
                        articuloOferta.CLASE = new CLASE { CODIGO = codigoInterno };
                    }
                    // Any validation result other than the correct one sends the article to the
                    // incomplete list.
                    if (art.resultado_validacion != (int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto)
                    {
                        listaArticulosIncompletos.ARTICULO.Add(articuloOferta);
                    }
                    else
                    {
                        listaArticulosCorrectos.ARTICULO.Add(articuloOferta);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Del artículo pasado como parámetro obtenemos todas las caracteristicas que tiene asociado
        /// </summary>
        /// <param name="articulo"></param>
        /// <param name="prot_caracteristicas"></param>
        /// <param name="prot_cuestionarios"></param>
        /// <returns></returns>
        private List<stCaracteristicas> ObtenerCaracteristicasArticulo(articulo articulo, List<PROT_CARACTERISTICA> prot_caracteristicas, List<PROT_DEF_CUESTIONARIO> prot_cuestionarios)
        {
            try
            {
                // Two inner joins: the characteristic code to the catalogue CODIGO, then the pair
                // of catalogue code and questionnaire code to a questionnaire line. Codes are
                // parsed with int.Parse, which throws FormatException on non-numeric text. Output
                // follows the order of the article's characteristics.
                return (from caractArticulo in articulo.caracteristicas
                        join carac in prot_caracteristicas
                        on int.Parse(caractArticulo.codigo_caracteristica) equals carac.CODIGO
                        select new
                        {
                            caractArticulo,
                            caractArticulo.indicador_valido,
                            caractArticulo.valor_caracteristica,
                            caractArticulo.codigo_cuestionario,
                            carac.CODIGO,
                            carac.DESCRIPCION
                        } into caracArt
                        join cues in prot_cuestionarios
                        on new { caracCod = caracArt.CODIGO, cuesCod = int.Parse(caracArt.codigo_cuestionario) } equals new { caracCod = cues.CARA_CODIGO, cuesCod = cues.CUES_CODIGO }
                        select new stCaracteristicas(caracArt.indicador_valido, caracArt.valor_caracteristica, caracArt.CODIGO, caracArt.DESCRIPCION, caracArt.caractArticulo, cues.ORDEN, cues.IMPORTEGEBAC)).ToList();
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Permite obtener la lista de características en el Artículo Ficticio por cada linea de tabla PROT_CONCURSO_CLASES
        /// </summary>
        /// <param name="cc">Linea de la tabla PROT_CONCURSO_CLASES</param>
        /// <param name="prot_caracteristicas"></param>
        /// <param name="prot_cuestionarios"></param>
        /// <returns></returns>
        private List<stCaracteristicasFic> ObtenerCaracteristicasArticuloFicticio(PROT_CONCURSO_CLASES cc, List<PROT_CARACTERISTICA> prot_caracteristicas, List<PROT_DEF_CUESTIONARIO> prot_cuestionarios)
        {
            try
            {
                // Selects every questionnaire line of cc.CUES_CODIGO joined with its catalogue
                // characteristic; each entry is marked valid and takes the line's VALOR_DEFECTO as
                // its value. Lines whose CARA_CODIGO has no catalogue row are dropped.
                return (from cues in prot_cuestionarios
                        join carac in prot_caracteristicas
                        on cues.CARA_CODIGO equals carac.CODIGO
                        select new { cues, carac }).Where(a => a.cues.CUES_CODIGO == cc.CUES_CODIGO)
                        .Select(a => new stCaracteristicasFic(true, a.cues.VALOR_DEFECTO, a.cues.CARA_CODIGO, a.carac.DESCRIPCION, a.carac, a.cues.ORDEN, a.cues.IMPORTEGEBAC)).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
