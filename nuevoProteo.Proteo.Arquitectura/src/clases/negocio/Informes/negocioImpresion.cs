/*
 * Builds the row lists that the reports bind to, taking data from the framework-agreement tables
 * and from the loaded proposal articles. The catalogue methods read lots (PROT_CONCURSO_CLASES)
 * and questionnaire characteristics. Some always read from the database through
 * constructorNegocio, and others use the ClaseGlobal caches whenever those are non-null. The
 * article methods walk each lot of the proposal, filter its articles by validation result and join
 * their characteristics against the catalogue. Each article is then flattened into one report row.
 * Every list-returning method catches any exception and returns null, so callers must test the
 * result for null before binding it.
 */
using nuevoProteo.Framework.Infraestructura.Operaciones;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.DataSource;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using nuevoProteo.Proteo.Arquitectura.clases.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Informes
{
    /// <summary>
    /// Holds no fields. Each call creates its own constructorNegocio or negocioConcursoClases bound
    /// to AppManager.acuerdoMarco and reads shared data only from ClaseGlobal.
    /// </summary>
    public class negocioImpresion
    {
        /// <summary>
        /// Clase constructora
        /// </summary>
        public negocioImpresion()
        {

        }

        /// <summary>
        /// Estructura para definir las características de un articulo.
        /// </summary>
        public struct stCaracteristicas
        {
            /// <summary>
            /// Raw characteristic value as stored in the article. getArticulo and the getArticulos
            /// variants show only the part after the first semicolon when there is one. A
            /// default-constructed struct has this field null, which is why callers give
            /// DefaultIfEmpty an explicit placeholder.
            /// </summary>
            public string Valor_Caracteristica;
            /// <summary>
            /// IMPORTEGEBAC flag of the questionnaire row that the characteristic was joined to. It
            /// is compared against Enumerador.ImporteGBAC.Si to pick the value shown.
            /// </summary>
            public int Importegebac;

            public stCaracteristicas(string valor_caracteristica, int importegebac)
            {
                this.Valor_Caracteristica = valor_caracteristica;
                this.Importegebac = importegebac;
            }
        }

        #region -->E S T R U C T U R A S   P R O G R A M A

        /// <summary>
        /// Estructura en la que se definen los distintos informes
        /// </summary>
        public enum TIPO_INFORME
        {
            /// <summary>
            /// The members are numbered explicitly from 0 to 10, so reordering them does not change
            /// the integer each one maps to. The methods in this class do not reference them.
            /// </summary>
            INFORME10_TIPOSYCARACTERISTICAS = 0,
            INFORME20_ARTICULOSVALIDADOS = 1,
            INFORME30_ARTICULOSERRONEOS = 2,
            INFORME40_TODOSLOSARTICULOS = 3,
            INFORME50_ARTICULOS = 4,
            INFORME60_ARTICULOSERRONEOS = 5,
            INFORME70_ARTICULOSVALIDADOS = 6,
            INFORME80_ARTICULOLOTES = 7,
            INFORME90_ARTICULOS2X = 8,
            INFORME90_ARTICULOS2XERRONEOS = 9,
            INFORME90_ARTICULOS2XVALIDADOS = 10,
         }

        #endregion

        #region -->R U T I N A S   D E   L I B R E R I A

        /// <summary>
        /// Devuelve una lista de PROT_CONCURSO_CLASES dependiendo del código interno que coincida
        /// si no se pasa el código devuelve todos los PROT_CONCURSO_CLASES
        /// </summary>
        /// <param name="codigoInterno"></param>
        /// <returns></returns>
        public List<dsProtConcursoClase> GetProteoConcursoClase(string codigoInterno = "")
        {
            // Both lists start empty, so a query with no matching rows gives an empty list rather
            // than null. Null is reserved for a failure caught below.
            List<dsProtConcursoClase> lstPCC = new List<dsProtConcursoClase>();
            List<PROT_CONCURSO_CLASES> lstLotes = new List<PROT_CONCURSO_CLASES>();
            try
            {
                // A null or empty code loads every lot row. Any other value keeps only the rows
                // whose CODIGO_INTERNO equals it under the given predicate.
                if(string.IsNullOrEmpty(codigoInterno)) lstLotes = new constructorNegocio<PROT_CONCURSO_CLASES>(AppManager.acuerdoMarco).ObtenerDatos<PROT_CONCURSO_CLASES>();
                else lstLotes = new constructorNegocio<PROT_CONCURSO_CLASES>(AppManager.acuerdoMarco).ObtenerDatosFiltrados<PROT_CONCURSO_CLASES>(p => p.CODIGO_INTERNO == codigoInterno);

                lstLotes.ForEach(lote =>
                {
                    // Copies the eight lot columns into the report object in constructor order.
                    // Adding a column means changing both this call and the dsProtConcursoClase
                    // constructor.
                    dsProtConcursoClase item = new dsProtConcursoClase(lote.CODIGO_INTERNO, lote.CUES_CODIGO, lote.DESCRIPCION,
                               lote.NUMERO_HIJOS, lote.TIPO_AM, lote.NUMERO_MAXIMO, lote.NO_MOSTRAR, lote.ID_PROCESO);
                    lstPCC.Add(item);
                });
                return lstPCC;
            }
            catch (Exception)
            {
                // Any failure while loading or mapping comes back as null, never as an exception.
                return null;
            }
        }

        /// <summary>
        /// Devuelve una lista de PROT_CARACTERISTICA que estén en el PROT_DEF_CUESTIONARIO por
        /// el código de cuestionario
        /// </summary>
        /// <param name="codigoCuestionario"></param>
        /// <returns></returns>
        public List<dsCaracteristicasCuestionario> GetCaracteristicasPCC(int codigoCuestionario)
        {
            try
            {
                // Always reads both tables from the database, unlike getCaracteristicasXTipo,
                // which prefers the ClaseGlobal caches. Both methods pass the same columns.
                List<dsCaracteristicasCuestionario> lstCarac = new List<dsCaracteristicasCuestionario>();
                //Cargar datos del dataSource 
                List<PROT_DEF_CUESTIONARIO> lstCues = new constructorNegocio<PROT_DEF_CUESTIONARIO>(AppManager.acuerdoMarco).ObtenerDatos<PROT_DEF_CUESTIONARIO>().DistinctBy(a => new
                { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();
                // Questionnaire rows are deduplicated by (CUES_CODIGO, CARA_CODIGO) and
                // characteristics by CODIGO. This keeps the inner join to one row per
                // characteristic of the questionnaire; a repeated row would otherwise list the
                // characteristic twice.
                List<PROT_CARACTERISTICA> lstCaract = new constructorNegocio<PROT_CARACTERISTICA>(AppManager.acuerdoMarco).ObtenerDatos<PROT_CARACTERISTICA>().DistinctBy(a => a.CODIGO).ToList();
                // This is an inner join, so questionnaire rows whose CARA_CODIGO has no
                // characteristic are dropped. Example: questionnaire 5 has rows for
                // characteristics 10 and 11, but only 10 exists in PROT_CARACTERISTICA, so the
                // result has a single item.
                var lstCuesCarac = from cues in lstCues join carac in lstCaract on cues.CARA_CODIGO equals carac.CODIGO
                               where cues.CUES_CODIGO == codigoCuestionario
                               select new { cues, carac };

                lstCuesCarac.ToList().ForEach(cc =>
                {
                    // CUES_CODIGO is turned into text for the report object; every other value is
                    // passed on as read.
                    dsCaracteristicasCuestionario item = new dsCaracteristicasCuestionario(cc.cues.CUES_CODIGO.ToString(), cc.carac.CODIGO, cc.carac.TIPO_DATO,
                        cc.carac.DESCRIPCION, cc.carac.ETIQUETA, cc.carac.LONGITUD_MAXIMA, cc.carac.POSICIONES_ENTERAS, cc.carac.POSICIONES_DECIMALES,
                        cc.carac.INDICADOR_SIGNO, cc.carac.INDICADOR_IMPORTE, cc.carac.UNIDADES_MEDIDA, cc.carac.ID_PROCESO);

                    lstCarac.Add(item);
                });
                return lstCarac;
            }
            catch (Exception)
            {
                // Any failure while loading or joining gives null.
                return null;
            }
        }

        /// <summary>
        /// Devuelve una lista de PROT_CARACTERISTICA que estén en el PROT_DEF_CUESTIONARIO por
        /// el código de cuestionario
        /// </summary>
        /// <param name="codigoCuestionario"></param>
        /// <returns></returns>
        public List<dsCaracteristicasXTipo> getCaracteristicasXTipo(int codigoCuestionario)
        {
            try
            {
                List<dsCaracteristicasXTipo> lstCarac = new List<dsCaracteristicasXTipo>();
                //Cargar datos del dataSource 
                List<PROT_DEF_CUESTIONARIO> lstCues = new List<PROT_DEF_CUESTIONARIO>();
                // A non-null cache is used as it is, even when it is empty. An empty
                // Global_PROT_DEF_CUESTIONARIOS therefore gives an empty result and no database
                // read.
                if(ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS == null) lstCues = new constructorNegocio<PROT_DEF_CUESTIONARIO>(AppManager.acuerdoMarco).ObtenerDatos<PROT_DEF_CUESTIONARIO>().DistinctBy(a => new
                { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();
                else lstCues = ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.DistinctBy(a => new
                { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();

                List<PROT_CARACTERISTICA> lstCaract = new List<PROT_CARACTERISTICA>();
                // Same rule for the characteristic catalogue: the cache is used whenever it is
                // non-null, and the database only when it is null.
                if(ClaseGlobal.Global_PROT_CARACTERISTICAS == null) lstCaract = new constructorNegocio<PROT_CARACTERISTICA>(AppManager.acuerdoMarco).ObtenerDatos<PROT_CARACTERISTICA>().DistinctBy(a => a.CODIGO).ToList();
                else lstCaract = ClaseGlobal.Global_PROT_CARACTERISTICAS.DistinctBy(a => a.CODIGO).ToList();

                // Inner join filtered to the requested questionnaire. A questionnaire code with no
                // rows gives an empty list.
                var lstCuesCarac = from cues in lstCues join carac in lstCaract on cues.CARA_CODIGO equals carac.CODIGO
                               where cues.CUES_CODIGO == codigoCuestionario
                               select new { cues, carac };

                lstCuesCarac.ToList().ForEach(cc =>
                {
                    dsCaracteristicasXTipo item = new dsCaracteristicasXTipo(cc.cues.CUES_CODIGO.ToString(), cc.carac.CODIGO, cc.carac.TIPO_DATO,
                        cc.carac.DESCRIPCION, cc.carac.ETIQUETA, cc.carac.LONGITUD_MAXIMA, cc.carac.POSICIONES_ENTERAS, cc.carac.POSICIONES_DECIMALES,
                        cc.carac.INDICADOR_SIGNO, cc.carac.INDICADOR_IMPORTE, cc.carac.UNIDADES_MEDIDA, cc.carac.ID_PROCESO);

                    lstCarac.Add(item);
                });
                return lstCarac;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Devuelve la lista de TIPOS X AM
        /// </summary>
        /// <returns></returns>
        public List<dsTiposXAM> getTiposXAM()
        {
            // Rows are added depth-first: each top lot, then each of its children followed at once
            // by that child's own children. The flat list therefore keeps the order of the tree.
            List<dsTiposXAM> lstTiposXAM = new List<dsTiposXAM>();
            try
            {
                // Only three levels are walked: the lot, its hijos and their hijos. Any deeper
                // descendants would not be listed.
                new negocioConcursoClases(AppManager.acuerdoMarco).obtenerTipoSubtipoClase(true).ForEach(lote =>
                {
                    // The first column is filled only when the top code has the type shape of two
                    // digits then four zeros, for example 120000. Any other top code leaves the
                    // column empty.
                    dsTiposXAM item = new dsTiposXAM(
                        Regex.IsMatch(lote.protConcursoClase.CODIGO_INTERNO, "^[0-9]{2}[0]{4}$") ? lote.protConcursoClase.CODIGO_INTERNO : "",
                        lote.protConcursoClase.CODIGO_INTERNO,
                        lote.protConcursoClase.CUES_CODIGO,
                        lote.protConcursoClase.DESCRIPCION);
                    lstTiposXAM.Add(item);

                    lote.hijos.ForEach(hijo =>
                    {
                        // A child code with the subtype shape of four digits then two zeros is
                        // shown together with its parent: parent 120000 and child 123400 give
                        // 120000/123400. The pattern also matches a code such as 120000.
                        dsTiposXAM itemHijo = new dsTiposXAM(
                           Regex.IsMatch(hijo.protConcursoClase.CODIGO_INTERNO, "^[0-9]{4}[0]{2}$") ? lote.protConcursoClase.CODIGO_INTERNO + "/" + hijo.protConcursoClase.CODIGO_INTERNO : "",
                           hijo.protConcursoClase.CODIGO_INTERNO,
                           hijo.protConcursoClase.CUES_CODIGO,
                           hijo.protConcursoClase.DESCRIPCION);
                        lstTiposXAM.Add(itemHijo);

                        hijo.hijos.ForEach(nieto =>
                        {
                            // A grandchild with any six-digit code, for example 123456, is shown
                            // on its own. Any other code leaves the first column empty.
                            dsTiposXAM itemNieto = new dsTiposXAM(
                               Regex.IsMatch(nieto.protConcursoClase.CODIGO_INTERNO, "^[0-9]{6}$") ?   nieto.protConcursoClase.CODIGO_INTERNO : "",
                               nieto.protConcursoClase.CODIGO_INTERNO,
                               nieto.protConcursoClase.CUES_CODIGO,
                               nieto.protConcursoClase.DESCRIPCION);
                            lstTiposXAM.Add(itemNieto);
                        });
                    });
                });
                return lstTiposXAM;
            }
            catch (Exception)
            {
                // Any failure while building the tree gives null.
                return null;
            }
        }

        /// <summary>
        /// Devuelve la lista de articulos construida para informe correspondiente
        /// según el filtrado de articulos que se pase como parámetro
        /// </summary>
        /// <param name="caracteristicas"></param>
        /// <param name="codigoInterno"></param>
        /// <returns></returns>
        public List<dsArticuloInforme> getArticulosDePropuesta(ref List<dsCaracteristicaInforme> caracteristicas, string codigoInterno = "", bool soloCorrectos = true, bool soloIncorrectos = true)
        {

            // Returns the article rows and also appends the matching characteristic rows to the
            // caller's list. The ref list is never cleared here, so it must be non-null, and it
            // keeps whatever the caller already put in it.
            List<dsArticuloInforme> lstArticulosInfo = new List<dsArticuloInforme>();
            try
            {
                // Proposal files are looked for under the application start-up folder, in
                // propuesta/<contest code>.
                string pathDirectorioFicheros = Path.Combine(Application.StartupPath, "propuesta", negocioConcurso.obtenerCodigoConcurso(AppManager.acuerdoMarco));

                FicherosManager ficherosManager = new FicherosManager();
                // Each name returned is treated as a lot code. It is compared with codigoInterno,
                // with the lot keys in the proposal cache and with CODIGO_INTERNO.
                List<string> lstTodos = ficherosManager.ObtenerFicherosPropuesta(pathDirectorioFicheros);

                // When a code is given, only that lot is processed. If no name equals it, the
                // result is an empty list.
                if (!string.IsNullOrEmpty(codigoInterno))
                {
                    lstTodos = lstTodos.Where(f => f == codigoInterno).ToList();
                }

                foreach (string ficheroPropuesta in lstTodos)
                {
                    //Cargamos los articulos del fichero de texto
                    List<articulo> lstArticulos = new List<articulo>();
                    PROT_CONCURSO_CLASES lote = new PROT_CONCURSO_CLASES();

                    List<PROT_CARACTERISTICA> lstCarac = new List<PROT_CARACTERISTICA>();
                    // Without the proposal cache, the articles are read from the file through
                    // constructorNegocioPropuesta. With the cache loaded, a lot missing from it
                    // makes FirstOrDefault return null, and the call ends in the null result.
                    if (ClaseGlobal.Global_propuesta == null) lstArticulos = new constructorNegocioPropuesta<articulo>(AppManager.acuerdoMarco, ficheroPropuesta).ObtenerDatos<articulo>();
                    else lstArticulos = ClaseGlobal.Global_propuesta.FirstOrDefault(p => p.lote == ficheroPropuesta).articulos;

                    // The lot row is used only for its DESCRIPCION. If no row matches and the file
                    // has articles, reading that description fails and the whole call returns
                    // null.
                    if(ClaseGlobal.Global_PROT_CONCURSO_CLASES == null) lote = new constructorNegocio<PROT_CONCURSO_CLASES>(AppManager.acuerdoMarco).ObtenerDatosFiltrados<PROT_CONCURSO_CLASES>(a => a.CODIGO_INTERNO == ficheroPropuesta).FirstOrDefault();
                    else lote = ClaseGlobal.Global_PROT_CONCURSO_CLASES.FirstOrDefault(a => a.CODIGO_INTERNO == ficheroPropuesta);

                    // The characteristic catalogue is fetched and deduplicated again for every
                    // file processed.
                    if(ClaseGlobal.Global_PROT_CARACTERISTICAS == null) lstCarac = new constructorNegocio<PROT_CARACTERISTICA>(AppManager.acuerdoMarco).ObtenerDatos<PROT_CARACTERISTICA>().DistinctBy(a => a.CODIGO).ToList();
                    else lstCarac = ClaseGlobal.Global_PROT_CARACTERISTICAS.DistinctBy(a => a.CODIGO).ToList();

                    //Parseamos los artículos/características a DsArticulo, DsCaracteristica
                    //Construimos la lista de dsArticuloInforme y dsCaracteristicaInforme que serán enviadas al informe
                    foreach (var articulo in lstArticulos)
                    {
                        // codigo_caracteristica is text and is parsed to int for the join, so a
                        // non-numeric code throws and the call returns null. Article
                        // characteristics with no catalogue entry are left out of the report.
                        var lstAllCaract = from caractArticulo in articulo.caracteristicas
                                           join caract in lstCarac on int.Parse(caractArticulo.codigo_caracteristica) equals caract.CODIGO
                                           select new
                                           {
                                               caractArticulo.indicador_valido,
                                               caractArticulo.valor_caracteristica,
                                               caract.CODIGO,
                                               caract.DESCRIPCION,
                                               caractArticulo.codigo_cuestionario,
                                               caract.ETIQUETA,
                                               caract.INDICADOR_IMPORTE,
                                               caract.LONGITUD_MAXIMA,
                                               caract.POSICIONES_DECIMALES,
                                               caract.POSICIONES_ENTERAS,
                                               caract.TIPO_DATO,
                                               caractArticulo
                                           };

                        // The validity flag becomes the literal Correcto or Incorrecto. Maximum
                        // length and integer and decimal positions are turned into text for the
                        // report.
                        var lstCarArt = lstAllCaract.Select(caracArt => new dsCaracteristicaInforme(
                            articulo.codigo_articulo,
                            caracArt.CODIGO.ToString(),
                            caracArt.valor_caracteristica,
                            caracArt.indicador_valido ? "Correcto" : "Incorrecto",
                            caracArt.TIPO_DATO,
                            caracArt.DESCRIPCION,
                            caracArt.ETIQUETA,
                            caracArt.LONGITUD_MAXIMA.ToString(),
                            caracArt.POSICIONES_ENTERAS.ToString(),
                            caracArt.POSICIONES_DECIMALES.ToString())).ToList();

                        // The raw resultado_validacion integer is cast to the article enum and
                        // formatted for display by FuncionesAuxiliares.
                        dsArticuloInforme dsArticulosinfo = new dsArticuloInforme(
                            ficheroPropuesta,
                            lote.DESCRIPCION,
                            articulo.codigo_articulo,
                            articulo.secuencial,
                            articulo.descripcion_corta,
                            articulo.descripcion_larga,
                            FuncionesAuxiliares.formatearResultadoValidacionArticulo((articulo.enumResultado_validacion)articulo.resultado_validacion));

                        //Añadimos solo si coinciden los filtros de validados y erróneos
                        if (soloCorrectos && soloIncorrectos) // sacaba todo
                        {
                            // With both flags set, which is the default, every article is kept
                            // whatever its result. With both flags false no branch matches, so
                            // nothing is added and the list comes back empty.
                            lstArticulosInfo.Add(dsArticulosinfo);
                            caracteristicas.AddRange(lstCarArt);
                        }
                        else if (soloCorrectos && !soloIncorrectos) //solo corectos
                        {
                            // Only the correct result passes; incomplete and not-validated
                            // articles are left out. An article's characteristic rows are added
                            // only when the article itself is added.
                            if (articulo.resultado_validacion.Equals((int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto))
                            {
                                lstArticulosInfo.Add(dsArticulosinfo);
                                caracteristicas.AddRange(lstCarArt);
                            }
                        }
                        else if (soloIncorrectos && !soloCorrectos) // solo erroneos
                        {
                            // Incomplete and not-validated articles count as erroneous. Any other
                            // code, including correct, is skipped.
                            if (articulo.resultado_validacion.Equals((int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto) ||
                                articulo.resultado_validacion.Equals((int)articulo.enumResultado_validacion.articuloNOValidado))
                            {
                                lstArticulosInfo.Add(dsArticulosinfo);
                                caracteristicas.AddRange(lstCarArt);
                            }
                        }
                    }
                }

                return lstArticulosInfo;
            }
            catch (Exception)
            {
                // When this happens, the ref list may already hold rows from the articles
                // processed before the exception.
                return null;
            }
        }
        /// <summary>
        /// Builds a one-item list for a single article, found by its code in the cached proposal.
        /// It reads only the ClaseGlobal caches, so Global_propuesta, Global_PROT_CARACTERISTICAS,
        /// Global_PROT_DEF_CUESTIONARIOS and Global_PROT_CONCURSO_CLASES must be loaded first, or
        /// the call returns null.
        /// </summary>
        public List<dsArticulos> getArticulo(string codigoArticulo)
        {
            try
            {
                List<dsArticulos> lstArticulosInfo = new List<dsArticulos>();

                // Takes the first match from each lot, then the first one that is non-null. If the
                // same code appears in several lots, the earliest lot wins. With no match at all,
                // articulo stays null and the next access ends in the null result.
                articulo articulo = (from a in ClaseGlobal.Global_propuesta
                                     select a.articulos.FirstOrDefault(b => b.codigo_articulo == codigoArticulo)).FirstOrDefault(b => b != null);

                //Parseamos los artículos/características a DsArticulo, DsCaracteristica
                //Construimos la lista de dsArticuloInforme y dsCaracteristicaInforme que serán enviadas al informe
                List<PROT_CARACTERISTICA> lstCarac = ClaseGlobal.Global_PROT_CARACTERISTICAS.DistinctBy(a => a.CODIGO).ToList();
                // Only questionnaire rows whose CUMPLIMIENTO equals the name of
                // TipoCumplimentacion.V take part. They are deduplicated per questionnaire and
                // characteristic pair.
                List<PROT_DEF_CUESTIONARIO> lstCues = ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.Where(x => x.CUMPLIMIENTO == Enumerador.TipoCumplimentacion.V.ToString()).DistinctBy(a => new
                { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();

                //cojo la que me piden, que será la última,
                var lote = from a in ClaseGlobal.Global_propuesta
                           where a.articulos.Contains(articulo)
                           select a.lote;

                // lote is a deferred query that runs again at each First call. It yields the code
                // of the first lot whose article list contains the article found above.
                PROT_CONCURSO_CLASES clases = ClaseGlobal.Global_PROT_CONCURSO_CLASES.FirstOrDefault(a => a.CODIGO_INTERNO == lote.First());
                // The second join matches on the pair of characteristic code and questionnaire
                // code taken from the article. A characteristic therefore counts only under the
                // questionnaire it was answered in. Both codes are parsed as int.
                var lstAllCaract = from caractArticulo in articulo.caracteristicas
                                   join caract in lstCarac on int.Parse(caractArticulo.codigo_caracteristica) equals caract.CODIGO
                                   join cues in lstCues on new { caracCod = int.Parse(caractArticulo.codigo_caracteristica), cuesCod = int.Parse(caractArticulo.codigo_cuestionario) }
                                                           equals new { caracCod = cues.CARA_CODIGO, cuesCod = cues.CUES_CODIGO }

                                   select new { caractArticulo.valor_caracteristica, caractArticulo.codigo_cuestionario, caract.CODIGO, caract.DESCRIPCION, importegebac = cues.IMPORTEGEBAC };

                // Keeps only the characteristics whose questionnaire row marks IMPORTEGEBAC as Si.
                // These supply the value shown in the report.
                var lstCarArt = from caracArt in lstAllCaract
                                where (caracArt.importegebac == (int)Enumerador.ImporteGBAC.Si) select new stCaracteristicas(caracArt.valor_caracteristica, caracArt.importegebac);

                var resultadoValidacion = articulo.resultado_validacion;
                string estado = "";
                // Turns the three known validation codes into their display texts from
                // Constantes.Validaciones.
                switch (resultadoValidacion)
                {
                    case (int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto:
                        estado = Constantes.Validaciones.articuloValidadoResultadoCorrecto;
                        break;
                    case (int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto:
                        estado = Constantes.Validaciones.articuloValidadoResultadoIncompleto;
                        break;
                    case (int)articulo.enumResultado_validacion.articuloNOValidado:
                        estado = Constantes.Validaciones.articuloNOValidado;
                        break;
                    default:
                        // Any other code is shown as its number. In getArticulos and
                        // getArticulosNiveles such a code leaves the status empty instead.
                        estado = Convert.ToString(resultadoValidacion);
                        break;

                }
                // When no characteristic qualifies, a placeholder with empty text stands in. The
                // placeholder carries Si so that the predicate still matches it; a default struct
                // would have a null value, and IndexOf below would throw. When several
                // characteristics qualify, only the first one is used.
                stCaracteristicas stCaract = lstCarArt.DefaultIfEmpty(new stCaracteristicas(string.Empty, (int)Enumerador.ImporteGBAC.Si)).FirstOrDefault(a => a.Importegebac == (int)Enumerador.ImporteGBAC.Si);
                string valor_caract = string.Empty;
                // A value without a semicolon is shown whole.
                if (stCaract.Valor_Caracteristica.IndexOf(";") == -1)
                {
                    valor_caract = stCaract.Valor_Caracteristica;
                }
                else
                {
                    // Otherwise only the text after the first semicolon is kept: 7;12,50 gives
                    // 12,50, and a;b;c gives b;c.
                    valor_caract = stCaract.Valor_Caracteristica.Substring(stCaract.Valor_Caracteristica.IndexOf(";") + 1);
                }
                // The lot code comes from the deferred query, and the description from its
                // PROT_CONCURSO_CLASES row.
                dsArticulos dsArticulosinfo = new dsArticulos(
                    lote.First(),
                    clases.DESCRIPCION,
                    articulo.codigo_articulo,
                    articulo.secuencial,
                    articulo.descripcion_corta,
                    articulo.descripcion_larga,
                    estado,
                    valor_caract);

                lstArticulosInfo.Add(dsArticulosinfo);
                return lstArticulosInfo;
            }
            catch (Exception)
            {
                // Any failure, including an article that was not found, gives null.
                return null;
            }

        }
        /// <summary>
        /// Sobrecarga Devuelve la lista de articulos construida para informe correspondiente
        /// según el filtrado de articulos que se pase como parámetro
        /// </summary>
        /// <param name="estadoArticulos"></param>
        /// <param name="lote"></param>
        /// <returns></returns>
        public List<dsArticulos> getArticulos(Enumerador.eFiltroEstadoArticulo estadoArticulos, string lote = "")
        {
            // Builds the same row shape as getArticulo, but for every article of one lot or of the
            // whole cached proposal, filtered by validation state. It relies on the same
            // ClaseGlobal caches being loaded.
            try
            {
                List<dsArticulos> lstArticulosInfo = new List<dsArticulos>();
                // Both catalogues are prepared once per call and reused for every lot and article.
                List<PROT_CARACTERISTICA> lstCarac = ClaseGlobal.Global_PROT_CARACTERISTICAS.DistinctBy(a => a.CODIGO).ToList();

                List<PROT_DEF_CUESTIONARIO> lstCues = ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.Where(x => x.CUMPLIMIENTO == Enumerador.TipoCumplimentacion.V.ToString()).DistinctBy(a => new
                { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();

                List<ClaseGlobal.Global_lotesPropuesta> lstPropuesta;

                // An empty or blank lot code processes every cached lot. A null code throws at
                // Trim, so the call returns null. A code that is not in the proposal gives an
                // empty list.
                if (string.IsNullOrEmpty(lote.Trim())) lstPropuesta = ClaseGlobal.Global_propuesta;
                else lstPropuesta = ClaseGlobal.Global_propuesta.Where(a => a.lote == lote).ToList();

                foreach (ClaseGlobal.Global_lotesPropuesta ficheroLotes in lstPropuesta)
                {
                    // Only DESCRIPCION is read from this row. A lot with no PROT_CONCURSO_CLASES
                    // row fails as soon as one of its articles is mapped.
                    PROT_CONCURSO_CLASES clases = ClaseGlobal.Global_PROT_CONCURSO_CLASES.FirstOrDefault(a => a.CODIGO_INTERNO == ficheroLotes.lote);

                    List<articulo> lstArticulos;
                    //Filtramos los artículos que queremos
                    switch (estadoArticulos)
                    {
                        case Enumerador.eFiltroEstadoArticulo.ERRONEOS:
                            // Erroneous means incomplete or not validated. The non-short-circuit |
                            // gives the same result as || here, because both sides are plain
                            // comparisons.
                            lstArticulos = ficheroLotes.articulos.Where(a => a.resultado_validacion == (int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto | a.resultado_validacion == (int)articulo.enumResultado_validacion.articuloNOValidado).ToList();
                            break;
                        case Enumerador.eFiltroEstadoArticulo.CORRECTOS:
                            lstArticulos = ficheroLotes.articulos.Where(a => a.resultado_validacion == (int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto).ToList();
                            break;
                        case Enumerador.eFiltroEstadoArticulo.TODOS:
                            lstArticulos = ficheroLotes.articulos;
                            break;
                        default:
                            // Any other filter value gives an empty list for the lot, so that lot
                            // produces no rows.
                            lstArticulos = new List<articulo>();
                            break;
                    }

                    //Parseamos los artículos/características a DsArticulo, DsCaracteristica
                    //Construimos la lista de dsArticuloInforme y dsCaracteristicaInforme que serán enviadas al informe
                    foreach (var articulo in lstArticulos)
                    {
                        // Joins each article characteristic to the catalogue and to the
                        // questionnaire row for its own questionnaire. Codes are parsed as int,
                        // and a non-numeric code ends in the null result.
                        var lstAllCaract = from caractArticulo in articulo.caracteristicas
                                           join caract in lstCarac on int.Parse(caractArticulo.codigo_caracteristica) equals caract.CODIGO
                                           join cues in lstCues on new { caracCod = int.Parse(caractArticulo.codigo_caracteristica), cuesCod = int.Parse(caractArticulo.codigo_cuestionario) }
                                                                   equals new { caracCod = cues.CARA_CODIGO, cuesCod = cues.CUES_CODIGO }

                                           select new { caractArticulo.valor_caracteristica, caractArticulo.codigo_cuestionario, caract.CODIGO, caract.DESCRIPCION, importegebac= cues.IMPORTEGEBAC };

                        // Only the characteristics flagged Si for IMPORTEGEBAC can supply the
                        // shown value.
                        var lstCarArt = from caracArt in lstAllCaract
                                        where (caracArt.importegebac == (int)Enumerador.ImporteGBAC.Si)
                                        select new stCaracteristicas(caracArt.valor_caracteristica, caracArt.importegebac);

                        var resultadoValidacion = articulo.resultado_validacion;
                        string estado = "";
                        // Codes other than the three known results leave estado empty.
                        switch (resultadoValidacion)
                        {
                            case (int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto:
                                estado = Constantes.Validaciones.articuloValidadoResultadoCorrecto;
                                break;
                            case (int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto:
                                estado = Constantes.Validaciones.articuloValidadoResultadoIncompleto;
                                break;
                            case (int)articulo.enumResultado_validacion.articuloNOValidado:
                                estado = Constantes.Validaciones.articuloNOValidado;
                                break;
                        }
                        // The empty placeholder carries Si so that the predicate still picks it
                        // when nothing qualifies. This keeps Valor_Caracteristica non-null for the
                        // semicolon check below.
                        stCaracteristicas stCaract = lstCarArt.DefaultIfEmpty(new stCaracteristicas(string.Empty, (int)Enumerador.ImporteGBAC.Si)).FirstOrDefault(a => a.Importegebac
                                            == (int)Enumerador.ImporteGBAC.Si);


                        string valor_caract = string.Empty;
                        // Shows the whole value, or only the text after its first semicolon, so
                        // 7;12,50 gives 12,50.
                        if (stCaract.Valor_Caracteristica.IndexOf(";") == -1)
                        {
                            valor_caract = stCaract.Valor_Caracteristica;
                        }
                        else
                        {
                            valor_caract = stCaract.Valor_Caracteristica.Substring(stCaract.Valor_Caracteristica.IndexOf(";") + 1);
                        }

                        // The row uses the cached lot code and its catalogue description. Rows
                        // follow lot order first, then article order within each lot.
                        dsArticulos dsArticulosinfo = new dsArticulos(
                            ficheroLotes.lote,
                            clases.DESCRIPCION,
                            articulo.codigo_articulo,
                            articulo.secuencial,
                            articulo.descripcion_corta,
                            articulo.descripcion_larga,
                            estado,
                            valor_caract);
                                
                        lstArticulosInfo.Add(dsArticulosinfo);
                    }


                }

                return lstArticulosInfo;
            }
            catch (Exception)
            {
                // Any failure, including an unloaded cache, gives null.
                return null;
            }
        }

        /// <summary>
        /// Sobrecarga Devuelve la lista de articulos con el código de articulo y los niveles (tipos-subtipo-clase).
        /// construida para informe correspondiente
        /// según el filtrado de articulos que se pase como parámetro
        /// </summary>
        /// <param name="estadoArticulos"></param>
        /// <returns></returns>
        public List<dsArticulosNiveles> getArticulosNiveles(Enumerador.eFiltroEstadoArticulo estadoArticulos)
        {
            try
            {
                // Adds type and sublot columns to each article row. The hierarchy level is decided
                // once, from the first cached lot's code, and applied to every lot. The parent
                // codes are rebuilt from prefixes of each lot code.
                List<dsArticulosNiveles> lstArticulosInfo = new List<dsArticulosNiveles>();

                List<PROT_CARACTERISTICA> lstCarac = ClaseGlobal.Global_PROT_CARACTERISTICAS.DistinctBy(a => a.CODIGO).ToList();

                List<PROT_DEF_CUESTIONARIO> lstCues = ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.Where(x => x.CUMPLIMIENTO == Enumerador.TipoCumplimentacion.V.ToString()).DistinctBy(a => new
                { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();

                // With an empty proposal, FirstOrDefault below gives null and the call returns
                // null.
                List<ClaseGlobal.Global_lotesPropuesta> lstPropuesta = ClaseGlobal.Global_propuesta;
                List<PROT_CONCURSO_CLASES> lstConcCla = null;

                // Only lots marked MOSTRAR are kept, and they serve only to decide whether any
                // type or subtype lots exist. The per-lot lookups below use the whole
                // Global_PROT_CONCURSO_CLASES.
                if (ClaseGlobal.Global_PROT_CONCURSO_CLASES == null) lstConcCla = new constructorNegocio<PROT_CONCURSO_CLASES>(AppManager.acuerdoMarco)
                            .ObtenerDatosFiltrados<PROT_CONCURSO_CLASES>(l => l.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.MOSTRAR).OrderBy(x => x.CODIGO_INTERNO).ToList();
                else lstConcCla = ClaseGlobal.Global_PROT_CONCURSO_CLASES.Where(l => l.NO_MOSTRAR == (int)Enumerador.enumNoMostrar.MOSTRAR).OrderBy(x => x.CODIGO_INTERNO).ToList();
                
                // Codes have six digits. A type code ends in four zeros, a subtype code in two,
                // and a class code is any six digits. The patterns overlap: 120000 matches all
                // three, and 123400 matches subtype and class.
                string patronTIPO = @"^[0-9]{2}[0]{4}$";
                string patronSUBTIPO = @"^[0-9]{4}[0]{2}$";
                string patronCLASE = @"^[0-9]{6}$";

                bool hayTipos, haySubtipos;

                // haySubtipos leaves out type codes, so it is true only when a code such as 123400
                // exists, not just 120000.
                hayTipos = lstConcCla.Any(l => Regex.IsMatch(l.CODIGO_INTERNO, patronTIPO));
                haySubtipos = lstConcCla.Any(l => Regex.IsMatch(l.CODIGO_INTERNO, patronSUBTIPO)&&!Regex.IsMatch(l.CODIGO_INTERNO, patronTIPO));

                // ERROR remains when the first lot code is none of the three shapes. The switch
                // below has no case for it, so all four level columns stay empty.
                Enumerador.NivelesAM nivelAM = Enumerador.NivelesAM.ERROR;

                // The level is taken from the first lot alone; later lots are assumed to share it.
                if (Regex.IsMatch(lstPropuesta.FirstOrDefault().lote, patronTIPO))
                {
                    nivelAM = Enumerador.NivelesAM.TIPO;
                }
                else if (Regex.IsMatch(lstPropuesta.FirstOrDefault().lote, patronSUBTIPO)&&!Regex.IsMatch(lstPropuesta.FirstOrDefault().lote, patronTIPO))
                {
                    // A code such as 123400 lands here, because type codes were caught by the
                    // previous test.
                    nivelAM = Enumerador.NivelesAM.SUBTIPO;
                }
                else if (Regex.IsMatch(lstPropuesta.FirstOrDefault().lote, patronCLASE) && !Regex.IsMatch(lstPropuesta.FirstOrDefault().lote, patronSUBTIPO))
                {
                    // A code such as 123456 lands here; 123400 was already caught as a subtype.
                    nivelAM = Enumerador.NivelesAM.CLASE;
                }              
                
                foreach (ClaseGlobal.Global_lotesPropuesta ficheroLotes in lstPropuesta)
                {
                    // Each lot's own catalogue row supplies its code and description in the level
                    // columns.
                    PROT_CONCURSO_CLASES clases = ClaseGlobal.Global_PROT_CONCURSO_CLASES.FirstOrDefault(a => a.CODIGO_INTERNO == ficheroLotes.lote);

                    PROT_CONCURSO_CLASES clasePadre = new PROT_CONCURSO_CLASES();
                    string cod_tipo = string.Empty; string desc_tipo = string.Empty;
                    string cod_sublote = string.Empty; string desc_sublote = string.Empty;
                    //Filtramos Los tipos
                    switch (nivelAM)
                        {
                            // A type-level lot is its own type, and the sublot columns stay empty.
                            // Here cod_tipo is the full six-digit code, while the other levels use
                            // only its first two digits.
                            case Enumerador.NivelesAM.TIPO:

                                cod_tipo = clases.CODIGO_INTERNO;
                                desc_tipo = clases.DESCRIPCION;
                                break;
                            case Enumerador.NivelesAM.SUBTIPO:
                                if (hayTipos)
                                {
                                    // With type lots present, the parent type is found from the
                                    // first two digits: lot 123400 looks up 120000, and cod_tipo
                                    // becomes 12.
                                    clasePadre = ClaseGlobal.Global_PROT_CONCURSO_CLASES.FirstOrDefault(a => a.CODIGO_INTERNO == ficheroLotes.lote.Substring(0, 2) + "0000");
                                    cod_tipo = clasePadre.CODIGO_INTERNO.Substring(0, 2);
                                    desc_tipo = clasePadre.DESCRIPCION;
                                }
                                else
                                {
                                    // Without type lots, the subtype itself supplies both the
                                    // two-digit type code and the description.
                                    cod_tipo = clases.CODIGO_INTERNO.Substring(0, 2);
                                    desc_tipo = clases.DESCRIPCION;
                                }

                                cod_sublote = clases.CODIGO_INTERNO;
                                desc_sublote = clases.DESCRIPCION;
                                break;
                            case Enumerador.NivelesAM.CLASE:
                                if (hayTipos)
                                {
                                    // With type lots present, lot 123456 gets type 120000 (code
                                    // 12) and subtype 123400. The sublot description joins the
                                    // subtype and class descriptions with a slash.
                                    clasePadre = ClaseGlobal.Global_PROT_CONCURSO_CLASES.FirstOrDefault(a => a.CODIGO_INTERNO == ficheroLotes.lote.Substring(0, 2) + "0000");
                                    cod_tipo = clasePadre.CODIGO_INTERNO.Substring(0, 2);
                                    desc_tipo = clasePadre.DESCRIPCION;
                                    PROT_CONCURSO_CLASES claseSubtipo = ClaseGlobal.Global_PROT_CONCURSO_CLASES.FirstOrDefault(a => a.CODIGO_INTERNO == ficheroLotes.lote.Substring(0, 4) + "00");
                                    cod_sublote = clases.CODIGO_INTERNO;
                                    desc_sublote = (claseSubtipo.DESCRIPCION + "/" + clases.DESCRIPCION);
                                }
                                else if (haySubtipos)
                                {
                                    // With subtypes but no types, subtype 123400 acts as the
                                    // parent: its description fills desc_tipo and cod_tipo becomes
                                    // 12. The sublot columns stay empty.
                                    clasePadre = ClaseGlobal.Global_PROT_CONCURSO_CLASES.FirstOrDefault(a => a.CODIGO_INTERNO == (ficheroLotes.lote.Substring(0, 4) + "00"));
                                    cod_tipo = clasePadre.CODIGO_INTERNO.Substring(0, 2);
                                    desc_tipo = clasePadre.DESCRIPCION;
                                }
                                else
                                {
                                    // With neither types nor subtypes, the class row fills both
                                    // levels itself.
                                    cod_tipo = clases.CODIGO_INTERNO.Substring(0, 2);
                                    desc_tipo = clases.DESCRIPCION;
                                    cod_sublote = clases.CODIGO_INTERNO;
                                    desc_sublote = clases.DESCRIPCION;
                                }
                                break;
                        }

                    // Applies the same state filter as getArticulos: erroneous means incomplete or
                    // not validated, and any unknown filter yields no rows.
                    List<articulo> lstArticulos;
                    //Filtramos los artículos que queremos
                    switch (estadoArticulos)
                    {
                        case Enumerador.eFiltroEstadoArticulo.ERRONEOS:
                            lstArticulos = ficheroLotes.articulos.Where(a => a.resultado_validacion == (int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto | a.resultado_validacion == (int)articulo.enumResultado_validacion.articuloNOValidado).ToList();
                            break;
                        case Enumerador.eFiltroEstadoArticulo.CORRECTOS:
                            lstArticulos = ficheroLotes.articulos.Where(a => a.resultado_validacion == (int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto).ToList();
                            break;
                        case Enumerador.eFiltroEstadoArticulo.TODOS:
                            lstArticulos = ficheroLotes.articulos;
                            break;
                        default:
                            lstArticulos = new List<articulo>();
                            break;
                    }

                    //Parseamos los artículos/características a DsArticulo, DsCaracteristica
                    //Construimos la lista de dsArticuloInforme y dsCaracteristicaInforme que serán enviadas al informe
                    foreach (var articulo in lstArticulos)
                    {
                        // The join keys on both the characteristic code and the questionnaire code
                        // recorded in the article, each parsed as int.
                        var lstAllCaract = from caractArticulo in articulo.caracteristicas
                                           join caract in lstCarac on int.Parse(caractArticulo.codigo_caracteristica) equals caract.CODIGO
                                           join cues in lstCues on new { caracCod = int.Parse(caractArticulo.codigo_caracteristica), cuesCod = int.Parse(caractArticulo.codigo_cuestionario) }
                                                                   equals new { caracCod = cues.CARA_CODIGO, cuesCod = cues.CUES_CODIGO }
                                           select new { caractArticulo.valor_caracteristica, caractArticulo.codigo_cuestionario, caract.CODIGO, caract.DESCRIPCION, cues.IMPORTEGEBAC };

                                        // Keeps only the characteristics flagged Si for
                                        // IMPORTEGEBAC; the first of them supplies the shown
                                        // value.
                                        var lstCarArt = from caracArt in lstAllCaract
                                         where (caracArt.IMPORTEGEBAC == (int)Enumerador.ImporteGBAC.Si)
                                         select new stCaracteristicas(caracArt.valor_caracteristica, caracArt.IMPORTEGEBAC);

                        var resultadoValidacion = articulo.resultado_validacion;
                        string estado = "";
                        // Codes outside the three known results leave estado empty.
                        switch (resultadoValidacion)
                        {
                            case (int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto:
                                estado = Constantes.Validaciones.articuloValidadoResultadoCorrecto;
                                break;
                            case (int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto:
                                estado = Constantes.Validaciones.articuloValidadoResultadoIncompleto;
                                break;
                            case (int)articulo.enumResultado_validacion.articuloNOValidado:
                                estado = Constantes.Validaciones.articuloNOValidado;
                                break;
                        }
                        // The placeholder carrying Si stands in when nothing qualifies, so the
                        // value shown is empty rather than null.
                        stCaracteristicas stCaract = lstCarArt.DefaultIfEmpty(new stCaracteristicas(string.Empty, (int)Enumerador.ImporteGBAC.Si)).FirstOrDefault(a => a.Importegebac
                                            == (int)Enumerador.ImporteGBAC.Si);


                        string valor_caract = string.Empty;
                        // Shows only the text after the first semicolon when there is one, for
                        // example 7;12,50 gives 12,50.
                        if (stCaract.Valor_Caracteristica.IndexOf(";") == -1)
                        {
                            valor_caract = stCaract.Valor_Caracteristica;
                        }
                        else
                        {
                            valor_caract = stCaract.Valor_Caracteristica.Substring(stCaract.Valor_Caracteristica.IndexOf(";") + 1);
                        }

                        // The level columns computed for the lot are repeated on every article row
                        // of that lot.
                        dsArticulosNiveles dsArticulosinfo = new dsArticulosNiveles(
                            cod_tipo,
                            desc_tipo,
                            cod_sublote,
                            desc_sublote,
                            articulo.codigo_articulo,
                            articulo.secuencial,
                            articulo.descripcion_corta,
                            articulo.descripcion_larga,
                            estado,
                            valor_caract);

                        lstArticulosInfo.Add(dsArticulosinfo);
                    }
                }

                return lstArticulosInfo;
            }
            catch (Exception)
            {
                // Any failure, including an empty proposal or a missing parent lot, gives null.
                return null;
            }
        }

        #endregion
    }
}
