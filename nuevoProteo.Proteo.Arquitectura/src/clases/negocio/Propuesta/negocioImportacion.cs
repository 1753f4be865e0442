/*
 * Imports an exported proposal package into the proposal directory of one concurso. It either
 * replaces that directory or merges its articles lot by lot in one of three ways, chosen by the
 * TIPO_IMPORTACION given to the constructor. importarPropuesta dispatches to one ejecutar method.
 * Each of these builds a working context in inicializarContexto (a .bak backup, the current
 * directory renamed to .tmp, the package copied beside it as a .zip and extracted), checks that
 * concurso number and date match on both sides, transforms the data and cleans up with
 * cerrarContexto. On failure, rollbackContexto deletes the working files and restores the
 * directory from the .bak copy. Directories, files and a step counter live in instance fields
 * shared by all these methods; progress goes out as eight messages with percentages through
 * realizandoOperacion, and per-lot text goes through realizandoOperacionDetalle and into the log
 * returned by obtenerDetalleDeOperaciones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Framework.Infraestructura.Delegados;
using nuevoProteo.Proteo.Arquitectura.clases.ViewModels;
using nuevoProteo.Proteo.Arquitectura.clases;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta
{
    /// <summary>
    /// Holds the state of a single import run. The step counter is never reset, so each call to
    /// importarPropuesta needs a new instance; a second full run on the same object would index
    /// past the eight progress messages and throw.
    /// </summary>
    public class negocioImportacion
    {
        /// <summary>
        /// The chosen value fixes both the eight progress messages set up in the constructor and
        /// the ejecutar method that importarPropuesta runs. The three MEZCLAR values differ only in
        /// how a lot that has articles on both sides is combined; the other lot cases are handled
        /// identically.
        /// </summary>
        public enum TIPO_IMPORTACION : int
        {
            /// <summary>
            /// Reemplazar Puja directorio con Proteo Exportable
            /// </summary>
            REEMPLAZAR,
            /// <summary>
            /// Mezclar Puja con Proteo exportable:
            ///     AÑADIR-ARTICULOS: Añadir artículos de Proteo exportable dejando los que hay en Puja
            /// </summary>
            MEZCLAR_AÑADIRARTICULOS,
            /// <summary>
            /// Mezclar Puja con Proteo exportable:
            ///     NO-AÑADIR: No añadir artículos de Proteo exportable dejando los que hay en Puja
            /// </summary>
            MEZCLAR_NOAÑADIR,
            /// <summary>
            /// Mezclar Puja con Proteo exportable:
            ///     REEMPLAZAR: Añadir artículos de Proteo exportable dejando sobrescribiendo los de la Puja
            /// </summary>
            MEZCLAR_REEMPLAZAR
        }

        #region "CONSTANTES"
        /// <summary>
        /// Suffix appended to the proposal directory path while the import works, so the current
        /// contents sit in "&lt;dir&gt;.tmp" until the run ends or rolls back.
        /// </summary>
        private const string EXTENSION_TMP = ".tmp";
        /// <summary>
        /// Suffix for the scratch archives built from a directory path: the backup zip before it
        /// becomes .bak, the zipped copy of the imported package, and the zip rebuilt from the .bak
        /// during a restore.
        /// </summary>
        private const string EXTENSION_ZIP = ".zip";
        /// <summary>
        /// Suffix of the backup archive, which crearCopiaDeSeguridad places after a tick count;
        /// cerrarContexto leaves this file on disk after a successful run.
        /// </summary>
        private const string EXTENSION_BAK = ".bak";
        /// <summary>
        /// Company file that every ejecutar method copies from the .tmp directory to the original
        /// path with overwrite; if the .tmp directory lacks it, File.Copy throws and the run rolls
        /// back and rethrows.
        /// </summary>
        private const string NOMBRE_ARCHIVO_EMPRESA = "empresa.xml";
        #endregion

        #region "EVENTOS"

        #region "realizandoOperacion"
        /// <summary>
        /// Signature of the coarse progress event: the text of the current step and a whole-number
        /// percentage from 12 to 100, computed in generandoEventoDeNotificacionDeAvance.
        /// </summary>
        public delegate void realizandoOperacionDelegate(string informacion, int pasoRealizado);

        /// <summary>
        /// Raised once per step: eight times on a completed run, fewer times when the run stops at
        /// the context, the compatibility check or an exception.
        /// </summary>
        public event realizandoOperacionDelegate realizandoOperacion;

        /// <summary>
        /// Protected virtual, so a subclass can intercept every progress report before it reaches
        /// subscribers.
        /// </summary>
        protected virtual void negocioImportacion_OnRealizandoOperacion(string informacion, int pasoRealizado)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null test and the call can't leave a null reference to invoke.
            realizandoOperacionDelegate handler = realizandoOperacion;
            if (handler != null) handler(informacion, pasoRealizado);
        }
        #endregion "realizandoOperacion"

        #region "realizandoOperacionEnDetalle"
        /// <summary>
        /// Signature of the fine-grained event, which carries only text: the "Tratando Lote" and
        /// "Fin tratamiento Lote" lines of the merge modes.
        /// </summary>
        public delegate void realizandoOperacionDetalleDelegate(string informacion);

        /// <summary>
        /// Raised twice per lot in the three merge modes and never in REEMPLAZAR, where no lot loop
        /// runs.
        /// </summary>
        public event realizandoOperacionDetalleDelegate realizandoOperacionDetalle;

        protected virtual void negocioImportacion_OnRealizandoOperacionDetalle(string informacion)
        {
            // Same local copy as in the progress raiser, for the same reason.
            realizandoOperacionDetalleDelegate handler = realizandoOperacionDetalle;
            if (handler != null) handler(informacion);
        }
        #endregion "realizandoOperacionEnDetalle"

        #endregion

        /// <summary>
        /// The eight step messages chosen by the constructor. generandoEventoDeNotificacionDeAvance
        /// reads them by _pasoRealizado, so their count sets the percentage scale.
        /// </summary>
        private List<string> _operaciones;
        /// <summary>
        /// Text log of the last run, assigned a fresh list at the start of each ejecutar method and
        /// null until one runs.
        /// </summary>
        private List<string> _detalleDeOperaciones;
        /// <summary>
        /// Index of the next message in _operaciones; it starts at 0 and only grows.
        /// </summary>
        private int _pasoRealizado;

        /// <summary>
        /// Target concurso, passed to the data readers and writers, to negocioPropuesta for the
        /// directory path, and to the backup compressor through its code.
        /// </summary>
        private PROT_CONCURSO _concurso;
        /// <summary>
        /// Fixed at construction; importarPropuesta switches on it and nothing changes it
        /// afterwards.
        /// </summary>
        private TIPO_IMPORTACION _tipoImportacion;

        /// <summary>
        /// Starts as the proposal directory. After the rename in inicializarContexto it points to
        /// the ".tmp" name, which holds the current contents during the run.
        /// </summary>
        private DirectoryInfo directorioDestino;
        /// <summary>
        /// Separate object for the original proposal path, kept after directorioDestino moves to
        /// the .tmp name. The imported files are read here, and the final result ends up here.
        /// </summary>
        private DirectoryInfo directorioExportable;
        /// <summary>
        /// Parent of the proposal directory. The imported package is copied here and the backup is
        /// extracted here on rollback.
        /// </summary>
        private DirectoryInfo directorioDePropuestas;

        /// <summary>
        /// Copy of the user's package inside directorioDePropuestas, removed by cerrarContexto or
        /// rollbackContexto; null until inicializarContexto gets that far.
        /// </summary>
        private FileInfo proteoExportable;
        /// <summary>
        /// The package copied again as "&lt;original path&gt;.zip" for extraction, also removed at
        /// cleanup.
        /// </summary>
        private FileInfo zipExportable;
        /// <summary>
        /// The .bak archive. rollbackContexto refuses to do anything while it is null, so it marks
        /// whether a restore is possible.
        /// </summary>
        private FileInfo propuestaBackup;

        /// <summary>
        /// Only sets up state; no file is touched until importarPropuesta runs. For a value outside
        /// the four cases _operaciones stays null, but importarPropuesta then calls no ejecutar
        /// method and returns SIN_DETERMINAR.
        /// </summary>
        public negocioImportacion(PROT_CONCURSO concursoDestino, TIPO_IMPORTACION tipoImportacion)
        {
            _tipoImportacion = tipoImportacion;
            switch (tipoImportacion)
            {
                case TIPO_IMPORTACION.REEMPLAZAR:
                    // Every list has eight entries, and they differ only in the sixth, so a given
                    // step reports the same percentage in every mode.
                    _operaciones = new List<string>{"Iniciando proceso...",
                                                "Creando copia de seguridad",
                                                "Preparando entorno para importación...",
                                                "Desempaquetando informaciones...",
                                                "Verificando información elemental de archivos...",
                                                "Iniciando proceso de reemplazo...",
                                                "Eliminando archivos intermedios...",
                                                "Proceso terminado."};
                    break;
                case TIPO_IMPORTACION.MEZCLAR_AÑADIRARTICULOS:
                    _operaciones = new List<string>{"Iniciando proceso...",
                                                "Creando copia de seguridad",
                                                "Preparando entorno para importación...",
                                                "Desempaquetando informaciones...",
                                                "Verificando información elemental de archivos...",
                                                "Iniciando proceso de mezcla (añadiendo artículos importados, en caso de coincidencia)...",
                                                "Eliminando archivos intermedios...",
                                                "Proceso terminado."};
                    break;
                case TIPO_IMPORTACION.MEZCLAR_NOAÑADIR:
                    _operaciones = new List<string>{"Iniciando proceso...",
                                                "Creando copia de seguridad",
                                                "Preparando entorno para importación...",
                                                "Desempaquetando informaciones...",
                                                "Verificando información elemental de archivos...",
                                                "Iniciando proceso de mezcla (descartar artículos importados, en caso de coincidencia)...",
                                                "Eliminando archivos intermedios...",
                                                "Proceso terminado."};
                    break;
                case TIPO_IMPORTACION.MEZCLAR_REEMPLAZAR:
                    _operaciones = new List<string>{"Iniciando proceso...",
                                                "Creando copia de seguridad",
                                                "Preparando entorno para importación...",
                                                "Desempaquetando informaciones...",
                                                "Verificando información elemental de archivos...",
                                                "Iniciando proceso de mezcla (reemplazar artículos destino por artículos importados, en caso de coincidencia)...",
                                                "Eliminando archivos intermedios...",
                                                "Proceso terminado."};
                    break;
            }
            // The counter starts at the first message, "Iniciando proceso...".
            _pasoRealizado = 0;
            _concurso = concursoDestino;
        }
        /// <summary>
        /// Raises the progress event for the current step and advances. Its calls are spread over
        /// the ejecutar methods and inicializarContexto so that a completed run uses exactly the
        /// eight messages.
        /// </summary>
        private void generandoEventoDeNotificacionDeAvance()
        {
            // Integer arithmetic on eight steps gives 12, 25, 37, 50, 62, 75, 87 and 100; step
            // index 2, for instance, gives 3*100/8 = 37. A ninth call would read past the list
            // below and throw ArgumentOutOfRangeException.
            int progreso = (_pasoRealizado + 1) * 100 / _operaciones.Count;
            negocioImportacion_OnRealizandoOperacion(_operaciones[_pasoRealizado],progreso);
            _pasoRealizado ++;
        }
        /// <summary>
        /// Thin wrapper so the merge loops can report per-lot text without touching the step
        /// counter.
        /// </summary>
        private void generandoEventoDeNotificacionDeAvanceEnDetalle(string informacion)
        {
            negocioImportacion_OnRealizandoOperacionDetalle(informacion);
        }
        /// <summary>
        /// Suministra los artículos del lote existentes, bien en Proteo exportable, bien en directorio.
        /// </summary>
        private List<articulo> obtenerArticulos(string _lote, bool _directorioTemporal)
        {
            // Reads one lot's articles through constructorNegocioImportacion, passing the lot code
            // and the flag unchanged. The ejecutar methods treat the false read as origin and the
            // true read as destination. Any exception becomes null, the same value their branches
            // treat as "no articles".
            try
            {
                return new constructorNegocioImportacion<articulo>(_concurso, _lote, _directorioTemporal).ObtenerDatos<articulo>();
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Suministra la empresa existente, bien en Proteo exportable, bien en directorio.
        /// </summary>
        private empresa obtenerEmpresa(bool _directorioTemporal)
        {
            try
            {
                // First() throws on an empty result and that exception is caught here, so an empty
                // read and a failed read both give null.
                return new constructorNegocioImportacion<empresa>(_concurso, "", _directorioTemporal).ObtenerDatos<empresa>().First();
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Suministra el concurso existente, bien en Proteo exportable, bien en directorio.
        /// </summary>
        private List<PROT_CONCURSO> obtenerConcurso(bool _directorioTemporal)
        {
            try
            {
                // Returns the list as read, possibly empty, and null only when the read throws;
                // verificarCoherenciaAM handles both cases.
                return new constructorNegocioImportacion<PROT_CONCURSO>(_concurso, "", _directorioTemporal).ObtenerDatos<PROT_CONCURSO>();
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Modifica los artículos importados.
        /// </summary>
        private bool modificarArticulos(string _lote, List<articulo> listaArticulos, bool _directorioTemporal)
        {
            try
            {
                // Keeps ClaseGlobal.Global_propuesta in step with the saved data. The entry for
                // this lot is removed and a new one with the given list is added; the ?. skips
                // both steps when Global_propuesta is null.
                objetos.ClaseGlobal.Global_propuesta?.Remove(objetos.ClaseGlobal.Global_propuesta.FirstOrDefault(a => a.lote == _lote));
                objetos.ClaseGlobal.Global_propuesta?.Add(new objetos.ClaseGlobal.Global_lotesPropuesta { lote = _lote, articulos = listaArticulos });
                // Persists the list with the same flag used for reads. An exception in any of the
                // three steps turns into false; if the save itself throws, the global entry has
                // already been replaced.
                return new constructorNegocioImportacion<articulo>(_concurso, _lote, _directorioTemporal).GuardarDatos<articulo>(listaArticulos);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Devuelve el código interno de artículo que va a tener un artículo del lote.
        /// Este método es utilizado cuando se ha terminado de operar con los artículos y se debe generar
        /// el código interno que tendrá cada artículo del lote de acuerdo con su posición del mismo.
        /// </summary>
        private string generarSecuencial(string sCODIGO_INTERNO, int iValorSecuencial)
        {
            // Builds the lot code plus a dot and a 1-based, zero-padded number: code "L3" with
            // index 0 gives "L3.0001", and index 41 gives "L3.0042". From index 9999 the number
            // grows to five digits.
            return sCODIGO_INTERNO + String.Format(".{0}", (iValorSecuencial+1).ToString("0000"));
        }
        /// <summary>
        /// Crea copia de seguridad en caso de "RollBack"
        /// </summary>
        private bool crearCopiaDeSeguridad()
        {
            // Returns false on any failure. propuestaBackup is set only once the .bak copy exists,
            // and that is what rollbackContexto checks.
            bool bEjecucionCorrecta = false;
            try
            {
                // Both names derive from the full directory path, as "<dir>.zip" and
                // "<dir>.<ticks>.bak", so they sit beside the directory in its parent. The tick
                // count gives each run its own backup name.
                string sDestinoZipFile = directorioDestino.FullName + EXTENSION_ZIP;
                string sDestinoBAKFile = directorioDestino.FullName + "." + System.DateTime.Now.Ticks.ToString() + EXTENSION_BAK;
                //Comprimimos el contenido del directorio
                new IonicZipFileManager().comprimirDirectorio(directorioDestino.FullName,
                    negocioConcurso.obtenerCodigoConcurso(_concurso), sDestinoZipFile);
                // The 500 ms pauses block the calling thread between file operations; this method
                // waits them out even on success, about 1.5 s in all.
                System.Threading.Thread.Sleep(500);
                // Overwrite is allowed on the copy, though the tick suffix makes a name clash
                // unlikely.
                System.IO.File.Copy(sDestinoZipFile, sDestinoBAKFile, true);
                // From this point a restore is possible.
                propuestaBackup = new FileInfo(sDestinoBAKFile);
                System.Threading.Thread.Sleep(500);
                // Only the .bak remains. inicializarContexto uses the same "<dir>.zip" name again
                // for the imported package.
                System.IO.File.Delete(sDestinoZipFile);
                System.Threading.Thread.Sleep(500);
                bEjecucionCorrecta = true;
            }
            catch (Exception)
            {
                bEjecucionCorrecta = false;
            }
            return bEjecucionCorrecta;
        }
        /// <summary>
        /// Recupera copia de seguridad en caso de "RollBack"
        /// </summary>
        private bool recuperarCopiaDeSeguridad()
        {
            // Requires propuestaBackup to be set, which rollbackContexto checks before calling;
            // otherwise the first line throws and the catch returns false.
            bool bEjecucionCorrecta = false;
            try
            {
                // Built from directorioDestino at call time. Once inicializarContexto has renamed
                // the directory that is the .tmp path, so the scratch zip is "<dir>.tmp.zip".
                string sDestinoZipFile = directorioDestino.FullName + EXTENSION_ZIP;
                System.IO.File.Copy(propuestaBackup.FullName, sDestinoZipFile, true);
                System.Threading.Thread.Sleep(500);
                // Extracts into the parent directory rather than the original path, so the
                // restored layout depends on the paths comprimirDirectorio stored in the archive.
                new IonicZipFileManager().descomprimirDirectorio(sDestinoZipFile, directorioDePropuestas.FullName);
                System.Threading.Thread.Sleep(500);
                // Removing the scratch zip leaves the .bak in place, so the same backup could be
                // restored again.
                System.IO.File.Delete(sDestinoZipFile);
                bEjecucionCorrecta = true;
            }
            catch
            {
                bEjecucionCorrecta = false;
            }
            return bEjecucionCorrecta;
        }
        #region "CONTEXTO DE TRABAJO"
        /// <summary>
        /// Crea contexto de trabajo.
        /// </summary>
        private bool inicializarContexto(string ficheroExportable)
        {
            // The three progress reports here are the run's second to fourth messages; when the
            // backup fails only the second and third are raised.
            bool bEjecucionCorrecta = false;
            try
            {
                // The proposal directory path comes from negocioPropuesta for this concurso, based
                // on the application's startup path.
                directorioDestino = new DirectoryInfo(new negocioPropuesta(_concurso, Application.StartupPath).obtenerDirectorioDePropuesta());
                // A new object over the same path keeps the original location after
                // directorioDestino is reassigned below.
                directorioExportable = new DirectoryInfo(directorioDestino.FullName);
                directorioDePropuestas = directorioDestino.Parent;
                FileInfo ficheroOrigen = new FileInfo(ficheroExportable);
                generandoEventoDeNotificacionDeAvance();
                // Nothing is renamed or copied unless this backup succeeded, so a false here
                // leaves the proposal directory as it was.
                bool bEjecucionBACKUPOK = crearCopiaDeSeguridad();
                generandoEventoDeNotificacionDeAvance();
                if (bEjecucionBACKUPOK)
                {
                    generandoEventoDeNotificacionDeAvance();
                    // Cambiamos de nombre al directorio de destino para operar con el nombre temporal ".tmp"
                    Directory.Move(directorioDestino.FullName, directorioDestino + EXTENSION_TMP);
                    System.Threading.Thread.Sleep(500);
                    // From here on directorioDestino names the renamed directory holding the
                    // current contents. directorioExportable still names the original path, which
                    // stays empty until the package is extracted.
                    directorioDestino = new DirectoryInfo(directorioDestino + EXTENSION_TMP);
                    // Transportamos el fichero Proteo Exportable al directorio "Propuestas"
                    File.Copy(ficheroExportable, Path.Combine(directorioDePropuestas.FullName, ficheroOrigen.Name), true);
                    System.Threading.Thread.Sleep(500);
                    proteoExportable = new FileInfo(Path.Combine(directorioDePropuestas.FullName, ficheroOrigen.Name));
                    // Copiamos el fichero Proteo Exportable a un ".zip" en el directorio de destino
                    File.Copy(proteoExportable.FullName, directorioExportable.FullName + EXTENSION_ZIP, true);
                    System.Threading.Thread.Sleep(500);
                    zipExportable = new FileInfo(directorioExportable.FullName + EXTENSION_ZIP);
                    // Descomprimimos el .zip en el directorio de destino
                    new IonicZipFileManager().descomprimirDirectorio(zipExportable.FullName);
                    System.Threading.Thread.Sleep(500);
                    // Marca de bandera para saber que hemos obrado bien.
                    bEjecucionCorrecta = true;
                }
                else
                {
                    // Marca de bandera para saber que hemos obrado mal.
                    bEjecucionCorrecta = false;
                }
            }
            catch
            {
                // Any exception from the rename, copies or extraction ends as false. The partial
                // state left on disk is cleared by the caller's rollbackContexto.
                bEjecucionCorrecta = false;
            }
            return bEjecucionCorrecta;
        }
        /// <summary>
        /// Cierra el contexto de trabajo para liberar recursos.
        /// </summary>
        private bool cerrarContexto()
        {
            // Deletes the .tmp directory if it is still there, then both copies of the package.
            // The .bak file and the directory at the original path are left alone.
            bool bEjecucionCorrecta = false;
            try
            {
                // Eliminamos los directorios operativos pertinentes.
                if (directorioDestino.Exists)
                {
                    // Recursive delete. On the incompatible-concurso path this removes the current
                    // contents, which then exist only in the .bak copy; the callers follow with
                    // rollbackContexto.
                    System.IO.Directory.Delete(directorioDestino.FullName, true);
                }
                if ((proteoExportable != null) && (File.Exists(proteoExportable.FullName)))
                {
                    File.Delete(proteoExportable.FullName);
                }
                System.Threading.Thread.Sleep(500);
                if ((zipExportable != null) && (File.Exists(zipExportable.FullName)))
                {
                    File.Delete(zipExportable.FullName);
                }
                // Marca de bandera para saber que hemos obrado bien.
                bEjecucionCorrecta = true;
            }
            catch
            {
                // Marca de bandera para saber que hemos obrado mal.
                bEjecucionCorrecta = false;
            }
            // A false return means some working file may still be on disk; the ejecutar methods
            // then report OK_CERRARCONTEXTO instead of OK.
            return bEjecucionCorrecta;
        }
        #endregion "CONTEXTO DE TRABAJO"

        /// <summary>
        /// Verificamos además de CONCURSO CLASE coincidencia de información de 
        /// origen-destino para proceder con la operación.
        /// </summary>
        private bool verificarCoherenciaAM()
        {
            // Compares only the first concurso of each read, and both number and date must match.
            // It returns false when either read fails, comes back empty, or throws.
            bool bCorrecto = false;
            try
            {
                // Reads with false and then true, the same flag values the article reads use, so
                // the two sides compared are the ones later merged.
                List<PROT_CONCURSO> concurso = this.obtenerConcurso(false);
                List<PROT_CONCURSO> concursoTemporal = this.obtenerConcurso(true);
                if ((concurso != null) && (concurso.Count > 0) && (concursoTemporal != null) && (concursoTemporal.Count > 0))
                {
                    bCorrecto = ((concurso[0].CONC_NUMERO == concursoTemporal[0].CONC_NUMERO) && (concurso[0].CONC_FECHA == concursoTemporal[0].CONC_FECHA));
                }
            }
            catch (Exception)
            {
                bCorrecto = false;
            }
            return bCorrecto;
        }
        private bool verificarCoherenciaEmpresa()
        {
            bool bCorrecto = false;
            try
            {
                return true;
            }
            catch (Exception)
            {
                bCorrecto = false;
            }
            return bCorrecto;
        }

        #region "OPERACIÓN DE IMPORTACIÓN"
        #region "EXTERNAS"
        #region "REEMPLAZAR DIRECTORIO CON IMPORTACIÓN"
        /// <summary>
        /// Replaces the current proposal with the imported package, keeping only the current
        /// empresa.xml. The order is: first message, context, concurso check, file swap, cleanup
        /// and the last two messages.
        /// </summary>
        private Enumerador.RESULTADO_IMPORTACION ejecutarREEMPLAZAR(string ficheroPropuesta)
        {
            Enumerador.RESULTADO_IMPORTACION resultado = Enumerador.RESULTADO_IMPORTACION.SIN_DETERMINAR;
            // Starts true, but inicializarContexto below sets the value that matters.
            bool contextoCorrecto = true;
            // A new list per run, so obtenerDetalleDeOperaciones shows only this run's lines.
            _detalleDeOperaciones = new List<string> { };

            try
            {
                // (0) Creamos el contexto de trabajo (directorios a utilizar, proteo exportable existente...)
                generandoEventoDeNotificacionDeAvance();
                contextoCorrecto = inicializarContexto(ficheroPropuesta);
                if (contextoCorrecto)
                {
                    //(1) Cargamos los datos del directorio y del proteo exportable.
                    generandoEventoDeNotificacionDeAvance();
                    //(2) Verificación Concurso
                    if (!verificarCoherenciaAM())
                    {
                        // After a mismatch, cerrarContexto clears the .tmp directory and package
                        // copies. The else branch further down then calls rollbackContexto to
                        // restore from the backup, and the result stays AM_INCOMPATIBLE_CONCURSO.
                        contextoCorrecto = false;
                        resultado = Enumerador.RESULTADO_IMPORTACION.AM_INCOMPATIBLE_CONCURSO;
                        cerrarContexto();
                    }
                    //(3) Verificación Empresa
                    if (contextoCorrecto && !verificarCoherenciaEmpresa())
                    {
                        contextoCorrecto = false;
                        resultado = Enumerador.RESULTADO_IMPORTACION.AM_INCOMPATIBLE_EMPRESA;
                        cerrarContexto();
                    }
                    //(4) Realizamos el proceso de operaciones con datos de proteo exportable.
                    if (contextoCorrecto)
                    {
                        // Sixth message, the mode-specific one.
                        generandoEventoDeNotificacionDeAvance();
                        // proteoExportable appears in its FileInfo string form, the path it was
                        // created with.
                        _detalleDeOperaciones.Add(string.Format("ORIGEN:{0};", proteoExportable));
                        _detalleDeOperaciones.Add(string.Format("DESTINO (tmp):{0};", directorioExportable.Name));
                        _detalleDeOperaciones.Add("Inicio de proceso de reemplazo ORIGEN => DESTINO;");
                        // Both counts cover top-level files only, since GetFiles without options
                        // doesn't recurse. The first counts the .tmp directory, the second the
                        // imported one.
                        int iNumeroArchivosExportableDestino = directorioDestino.GetFiles().Length;
                        int iNumeroArchivosExportableOrigen = directorioExportable.GetFiles().Length;
                        string sOrigenEmpresaFile = Path.Combine(directorioDestino.FullName, NOMBRE_ARCHIVO_EMPRESA);
                        string sDestinoEmpresaFile = Path.Combine(directorioExportable.FullName, NOMBRE_ARCHIVO_EMPRESA);
                        // Overwrites the imported company file with the current one, so the
                        // replacement keeps the company data already in the proposal. A missing
                        // source file throws, and the catch below rolls back.
                        File.Copy(sOrigenEmpresaFile, sDestinoEmpresaFile, true);
                        System.Threading.Thread.Sleep(500);
                        // Dropping the .tmp directory leaves only the imported contents at the
                        // original path; from here the .bak file is the only copy of the former
                        // proposal.
                        Directory.Delete(directorioDestino.FullName, true);
                        // Placeholder {0} is the .tmp file count and {1} the imported file count.
                        _detalleDeOperaciones.Add(string.Format("[ORIGEN={1} archivos.];[DESTINO=Hay {0} artículos.]=>[DESTINO={1} archivos copiados.]", iNumeroArchivosExportableDestino, iNumeroArchivosExportableOrigen));

                        // (5) Cerramos el contexto de trabajo (directorios a utilizar, proteo exportable existente...)
                        contextoCorrecto = cerrarContexto();
                        // A failed cleanup doesn't undo the replacement; it only changes the
                        // result to OK_CERRARCONTEXTO.
                        if (contextoCorrecto)
                        {
                            resultado = Enumerador.RESULTADO_IMPORTACION.OK;
                        }
                        else
                        {
                            resultado = Enumerador.RESULTADO_IMPORTACION.OK_CERRARCONTEXTO;
                        }
                        _detalleDeOperaciones.Add("Fin tratamiento de reemplazo.");

                        // Seventh message; the eighth is raised after the try block.
                        generandoEventoDeNotificacionDeAvance();
                    }
                    else
                    {
                        // Reached only after an incompatible concurso; restores the former
                        // proposal from the backup.
                        rollbackContexto();
                    }
                }
                else
                {
                    // When the backup itself failed, rollbackContexto returns at once and nothing
                    // on disk is removed. When the backup exists, the partly prepared context is
                    // cleared and restored.
                    rollbackContexto();
                    resultado = Enumerador.RESULTADO_IMPORTACION.ERROR_CREARCONTEXTO;
                }
            }
            catch (Exception)
            {
                // The rollback runs before the rethrow, so the caller gets the exception with the
                // directory already restored when a backup exists. The ERROR value is never
                // returned because of the throw.
                rollbackContexto();
                resultado = Enumerador.RESULTADO_IMPORTACION.ERROR;
                throw;
            }
            // Final message; on a completed run this is the eighth call, giving 100.
            generandoEventoDeNotificacionDeAvance();
            return resultado;
        }
        #endregion "REEMPLAZAR DIRECTORIO CON IMPORTACIÓN"

        #region "MERGE DIRECTORIO CON IMPORTACIÓN"
        /// <summary>
        /// Appends every origin article to lots that have articles on both sides, giving them new
        /// article codes, unless the lot's article limit would be exceeded. The lot loop is
        /// followed by the same directory swap used by the other merges.
        /// </summary>
        private Enumerador.RESULTADO_IMPORTACION ejecutarMERGEAñadiendoArticulos(string ficheroPropuesta)
        {
            Enumerador.RESULTADO_IMPORTACION resultado = Enumerador.RESULTADO_IMPORTACION.SIN_DETERMINAR;
            _detalleDeOperaciones = new List<string> { };
            bool contextoCorrecto = true;
            try
            {
                // (0) Creamos el contexto de trabajo (directorios a utilizar, proteo exportable existente...)
                generandoEventoDeNotificacionDeAvance();
                contextoCorrecto = inicializarContexto(ficheroPropuesta);
                if (contextoCorrecto)
                {
                    //(1) Cargamos los datos del directorio y del proteo exportable.
                    generandoEventoDeNotificacionDeAvance();
                    //(2) Verificación Concurso
                    if (!verificarCoherenciaAM())
                    {
                        contextoCorrecto = false;
                        resultado = Enumerador.RESULTADO_IMPORTACION.AM_INCOMPATIBLE_CONCURSO;
                        cerrarContexto();
                    }
                    //(3) Verificación Empresa
                    if (contextoCorrecto && !verificarCoherenciaEmpresa())
                    {
                        contextoCorrecto = false;
                        resultado = Enumerador.RESULTADO_IMPORTACION.AM_INCOMPATIBLE_EMPRESA;
                        cerrarContexto();
                    }
                    //(4) Realizamos el proceso de operaciones con datos de proteo exportable.
                    if (contextoCorrecto)
                    {
                        // Sixth message, raised once before the lot loop rather than per lot.
                        generandoEventoDeNotificacionDeAvance();
                        // The lots come from negocioConcursoClases for AppManager.acuerdoMarco.
                        // Each is keyed by protConcursoClase.CODIGO_INTERNO, which is used for
                        // reads, writes and sequence numbers.
                        List<LotesViewModel> vm = new negocioConcursoClases(AppManager.acuerdoMarco).obtenerListaDeTiposSubtiposClaseDondeIncluirArticulos(false);
                        _detalleDeOperaciones.Add(string.Format("ORIGEN:{0};", proteoExportable));
                        _detalleDeOperaciones.Add(string.Format("DESTINO (tmp):{0};", directorioExportable.Name));
                        _detalleDeOperaciones.Add("Inicio de proceso de mezcla ORIGEN => DESTINO;");
                        foreach (LotesViewModel vmLote in vm)
                        {
                            _detalleDeOperaciones.Add(string.Format("Tratando Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                            generandoEventoDeNotificacionDeAvanceEnDetalle(string.Format("Tratando Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                            // bTratadoLote makes the four branches below exclusive: the first that
                            // matches marks the lot and the rest are skipped.
                            bool bTratadoLote = false;
                            List<articulo> listaArticulosOrigen = obtenerArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, false);
                            List<articulo> listaArticulosDestino = obtenerArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, true);
                            // Both sides null, from no data or a failed read, leaves the lot
                            // unchanged.
                            if ((!bTratadoLote) && (listaArticulosOrigen == null) && (listaArticulosDestino == null))
                            {
                                bTratadoLote = true;
                                _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=No hay artículos.];[DESTINO=No hay artículos.]=>[NO se opera.];", vmLote.protConcursoClase.CODIGO_INTERNO));
                            }

                            // Only the origin has articles, so they are written as the destination
                            // list, keeping their codes and sequence numbers. A lot whose lists
                            // are empty rather than null matches none of the branches and gets
                            // only the start and end log lines.
                            if ((!bTratadoLote) && (listaArticulosOrigen != null) && (listaArticulosOrigen.Count > 0) && (listaArticulosDestino == null))
                            {
                                listaArticulosDestino = listaArticulosOrigen;
                                modificarArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, listaArticulosDestino, true);
                                bTratadoLote = true;
                                _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=Hay {1} artículos.];[DESTINO=No hay artículos.]=>[DESTINO=Se han copiado {2} artículos de origen.];"
                                    , vmLote.protConcursoClase.CODIGO_INTERNO, listaArticulosDestino.Count().ToString(), listaArticulosOrigen.Count().ToString()));
                            }

                            // Only the destination has articles, so nothing is written.
                            if ((!bTratadoLote) && (listaArticulosDestino != null) && (listaArticulosDestino.Count > 0) && (listaArticulosOrigen == null))
                            {
                                bTratadoLote = true;
                                _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=No hay artículos.];[DESTINO=Hay articulos.]=>[NO se opera.];", vmLote.protConcursoClase.CODIGO_INTERNO));
                            }

                            // The only branch that differs between the three merge modes.
                            if ((!bTratadoLote) && (listaArticulosDestino != null) && (listaArticulosDestino.Count > 0) && (listaArticulosOrigen != null) && (listaArticulosOrigen.Count > 0))
                            {
                                // Añadimos a la lista de artículos del lote en la Puja
                                // los artículos del lote externo

                                int numArticulosDestino = listaArticulosDestino.Count();
                                int numArticulosOrigen = listaArticulosOrigen.Count();

                                // Each origin article gets a fresh code from DateTime.Now.Ticks.
                                // The previous code is handed to FuncionesAuxiliares.Sleep before
                                // each new value is taken.
                                string codigo_articuloAux = System.DateTime.UtcNow.Ticks.ToString();
                                listaArticulosOrigen.ForEach(x =>
                                                {
                                                    FuncionesAuxiliares.Sleep(codigo_articuloAux);
                                                    x.codigo_articulo = DateTime.Now.Ticks.ToString();
                                                    codigo_articuloAux = x.codigo_articulo;
                                                });
                                // Origin articles go after the destination ones and take the
                                // higher sequence numbers: 6 destination and 5 origin articles end
                                // as 11, numbered .0001 to .0011.
                                listaArticulosDestino.AddRange(listaArticulosOrigen);
                                // Actualizamos el valor secuencial de cada artículo a su valor real
                                for (int i = 0; i < listaArticulosDestino.Count(); i++)
                                {
                                    // Renumbering the whole list from 0 overwrites the sequence
                                    // values read from both sides.
                                    listaArticulosDestino[i].secuencial = generarSecuencial(vmLote.protConcursoClase.CODIGO_INTERNO, i);
                                }
                                // Comprobamos si está sobrepasado el máximo de artículos permitido
                                // en función del tipo de lote en el que estamos operando.
                                int iNumMaximoArticulos = new negocioConcursoClases(AppManager.acuerdoMarco).ConcursoClaseNumeroMaximoArticulos(vmLote.protConcursoClase.CODIGO_INTERNO);
                                // A limit of 0 or less means no limit. With a limit of 10 and 11
                                // merged articles the save is skipped and the stored destination
                                // keeps its 6, although the in-memory objects already carry new
                                // codes and sequence numbers.
                                if (!(((iNumMaximoArticulos > 0) && (listaArticulosDestino.Count > iNumMaximoArticulos))))
                                {
                                    modificarArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, listaArticulosDestino, true);
                                    _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=Hay {1} artículos.];[DESTINO=Hay {2} artículos.]=>[DESTINO=Se han copiado {1} artículos de origen. Total en DESTINO={3} artículos.];"
                                        , vmLote.protConcursoClase.CODIGO_INTERNO, numArticulosOrigen.ToString(), numArticulosDestino.ToString(), listaArticulosDestino.Count().ToString()));
                                }
                                else
                                {
                                    // In this message {3} is the merged count that was not saved
                                    // and {4} the limit.
                                    _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=Hay {1} artículos.];[DESTINO=Hay {2} artículos.]=>[DESTINO=NO se han copiado los artículos de origen porque sobrepasamos el máximo de artículos permitidos: {4} artículos. Total en DESTINO={3} artículos.];"
                                        , vmLote.protConcursoClase.CODIGO_INTERNO, numArticulosOrigen.ToString(), numArticulosDestino.ToString(), listaArticulosDestino.Count().ToString(), iNumMaximoArticulos.ToString()));
                                }
                                bTratadoLote = true;
                            }
                            // Every lot, handled or not, ends with this log line and detail event.
                            _detalleDeOperaciones.Add(string.Format("Fin tratamiento Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                            generandoEventoDeNotificacionDeAvanceEnDetalle(string.Format("Fin tratamiento Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                        }
                        // Copies the company file from the .tmp directory into the directory at
                        // the original path, which the next step deletes along with the imported
                        // contents.
                        string sOrigenEmpresaFile = Path.Combine(directorioDestino.FullName, NOMBRE_ARCHIVO_EMPRESA);
                        string sDestinoEmpresaFile = Path.Combine(directorioExportable.FullName, NOMBRE_ARCHIVO_EMPRESA);
                        File.Copy(sOrigenEmpresaFile, sDestinoEmpresaFile, true);
                        System.Threading.Thread.Sleep(500);
                        // Removing the imported directory clears the target for the Move below,
                        // which throws when the target exists.
                        Directory.Delete(directorioExportable.FullName, true);
                        System.Threading.Thread.Sleep(500);
                        // The .tmp directory returns to the original path, so the proposal after
                        // the run is whatever that directory holds at this point.
                        Directory.Move(directorioDestino.FullName, directorioExportable.FullName);
                        System.Threading.Thread.Sleep(500);

                        // (5) Cerramos el contexto de trabajo (directorios a utilizar, proteo exportable existente...)
                        contextoCorrecto = cerrarContexto();
                        // As in the other modes, a failed cleanup still counts as a completed
                        // import and yields OK_CERRARCONTEXTO.
                        if (contextoCorrecto)
                        {
                            resultado = Enumerador.RESULTADO_IMPORTACION.OK;
                        }
                        else
                        {
                            resultado = Enumerador.RESULTADO_IMPORTACION.OK_CERRARCONTEXTO;
                        }
                        // Seventh message; the eighth follows the try block.
                        generandoEventoDeNotificacionDeAvance();
                    }
                    else
                    {
                        // Incompatible concurso: restore from backup, keeping the
                        // AM_INCOMPATIBLE_CONCURSO result.
                        rollbackContexto();
                    }
                }
                else
                {
                    // Context creation failed; a restore happens only if the backup was made.
                    rollbackContexto();
                    resultado = Enumerador.RESULTADO_IMPORTACION.ERROR_CREARCONTEXTO;
                }
            }
            catch (Exception)
            {
                // Restore, then rethrow to importarPropuesta.
                rollbackContexto();
                resultado = Enumerador.RESULTADO_IMPORTACION.ERROR;
                throw;
            }
            generandoEventoDeNotificacionDeAvance();
            return resultado;
        }
        /// <summary>
        /// Like the previous merge, but adds only the origin articles that match no destination
        /// article by EqualsXCaracteristicas. Matched destination articles stay as they were.
        /// </summary>
        private Enumerador.RESULTADO_IMPORTACION ejecutarMERGENoAñadirArticulos(string ficheroPropuesta)
        {
            Enumerador.RESULTADO_IMPORTACION resultado = Enumerador.RESULTADO_IMPORTACION.SIN_DETERMINAR;
            _detalleDeOperaciones = new List<string> { };
            bool contextoCorrecto = true;
            try
            {
                // (0) Creamos el contexto de trabajo (directorios a utilizar, proteo exportable existente...)
                generandoEventoDeNotificacionDeAvance();
                contextoCorrecto = inicializarContexto(ficheroPropuesta);
                if (contextoCorrecto)
                {
                    //(1) Cargamos los datos del directorio y del proteo exportable.
                    generandoEventoDeNotificacionDeAvance();
                    //(2) Verificación Concurso
                    if (!verificarCoherenciaAM())
                    {
                        contextoCorrecto = false;
                        resultado = Enumerador.RESULTADO_IMPORTACION.AM_INCOMPATIBLE_CONCURSO;
                        cerrarContexto();
                    }
                    //(3) Verificación Empresa
                    if (contextoCorrecto && !verificarCoherenciaEmpresa())
                    {
                        contextoCorrecto = false;
                        resultado = Enumerador.RESULTADO_IMPORTACION.AM_INCOMPATIBLE_EMPRESA;
                        cerrarContexto();
                    }
                    //(4) Realizamos el proceso de operaciones con datos de proteo exportable.
                    if (contextoCorrecto)
                    {
                        // Sixth message, before the lot loop.
                        generandoEventoDeNotificacionDeAvance();
                        List<LotesViewModel> vm = new negocioConcursoClases(AppManager.acuerdoMarco).obtenerListaDeTiposSubtiposClaseDondeIncluirArticulos(false);
                        _detalleDeOperaciones.Add(string.Format("ORIGEN:{0};", proteoExportable));
                        _detalleDeOperaciones.Add(string.Format("DESTINO (tmp):{0};", directorioExportable.Name));
                        _detalleDeOperaciones.Add("Inicio de proceso de mezcla ORIGEN => DESTINO;");
                        foreach (LotesViewModel vmLote in vm)
                        {
                            _detalleDeOperaciones.Add(string.Format("Tratando Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                            generandoEventoDeNotificacionDeAvanceEnDetalle(string.Format("Tratando Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                            bool bTratadoLote = false;
                            List<articulo> listaArticulosOrigen = obtenerArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, false);
                            List<articulo> listaArticulosDestino = obtenerArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, true);
                            if ((!bTratadoLote) && (listaArticulosOrigen == null) && (listaArticulosDestino == null))
                            {
                                bTratadoLote = true;
                                _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=No hay artículos.];[DESTINO=No hay artículos.]=>[NO se opera.];", vmLote.protConcursoClase.CODIGO_INTERNO));
                            }

                            if ((!bTratadoLote) && (listaArticulosOrigen != null) && (listaArticulosOrigen.Count > 0) && (listaArticulosDestino == null))
                            {
                                listaArticulosDestino = listaArticulosOrigen;
                                modificarArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, listaArticulosDestino, true);
                                bTratadoLote = true;
                                _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=Hay {1} artículos.];[DESTINO=No hay artículos.]=>[DESTINO=Se han copiado {2} artículos de origen.];"
                                    , vmLote.protConcursoClase.CODIGO_INTERNO, listaArticulosDestino.Count().ToString(), listaArticulosOrigen.Count().ToString()));
                            }

                            if ((!bTratadoLote) && (listaArticulosDestino != null) && (listaArticulosDestino.Count > 0) && (listaArticulosOrigen == null))
                            {
                                bTratadoLote = true;
                                _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=No hay artículos.];[DESTINO=Hay articulos.]=>[NO se opera.];", vmLote.protConcursoClase.CODIGO_INTERNO));
                            }

                            // Lots with articles on both sides are where this mode differs from
                            // the others.
                            if ((!bTratadoLote) && (listaArticulosDestino != null) && (listaArticulosDestino.Count > 0) && (listaArticulosOrigen != null) && (listaArticulosOrigen.Count > 0))
                            {
                                // Añadimos a la lista de artículos del lote en la Puja
                                // los artículos del lote externo
                                int numArticulosDestino = listaArticulosDestino.Count();
                                int numArticulosOrigen = listaArticulosOrigen.Count();
                                // noRepetidos and repetidos count origin articles added and
                                // skipped: 4 destination and 3 origin articles with one match give
                                // 2 and 1, and a total of 6.
                                int noRepetidos = 0;
                                int repetidos = 0;
                                List<articulo> añadirArticulos = new List<articulo> { };
                                for (int i = 0; i < listaArticulosOrigen.Count(); i++)
                                {
                                    articulo unArticuloAImportar = listaArticulosOrigen[i];
                                    // The search covers the destination list only, which receives
                                    // the new articles after the loop, so two equal origin
                                    // articles are both added when neither matches a destination
                                    // article.
                                    if (listaArticulosDestino.Find(x => x.EqualsXCaracteristicas(unArticuloAImportar)) == null)
                                    {
                                        // Only added articles get a new code. The 100 ms pause
                                        // after each keeps consecutive tick values apart.
                                        unArticuloAImportar.codigo_articulo = DateTime.Now.Ticks.ToString();
                                        System.Threading.Thread.Sleep(100);
                                        añadirArticulos.Add(unArticuloAImportar);
                                        noRepetidos++;
                                    }
                                    else
                                    {
                                        repetidos++;
                                    }
                                }
                                // Appended after the loop, so the added articles follow the
                                // destination ones in the final order.
                                listaArticulosDestino.AddRange(añadirArticulos);
                                // Actualizamos el valor secuencial de cada artículo a su valor real
                                for (int i = 0; i < listaArticulosDestino.Count(); i++)
                                {
                                    // Sequence numbers run over the destination articles first and
                                    // then the added origin articles.
                                    listaArticulosDestino[i].secuencial = generarSecuencial(vmLote.protConcursoClase.CODIGO_INTERNO, i);
                                }
                                // Comprobamos si está sobrepasado el máximo de artículos permitido
                                // en función del tipo de lote en el que estamos operando.
                                int iNumMaximoArticulos = new negocioConcursoClases(AppManager.acuerdoMarco).ConcursoClaseNumeroMaximoArticulos(vmLote.protConcursoClase.CODIGO_INTERNO);
                                // The same limit test as the other merges, applied to destination
                                // plus added articles; when exceeded, nothing is written for the
                                // lot.
                                if (!(((iNumMaximoArticulos > 0) && (listaArticulosDestino.Count > iNumMaximoArticulos))))
                                {
                                    modificarArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, listaArticulosDestino, true);
                                    _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=Hay {1} artículos.];[DESTINO=Hay {2} artículos.]=>[Artículos NO repetidos: {3}. Artículos repetidos {4}. Total en DESTINO (Destino+NO repetidos)={5} artículos.];"
                                        , vmLote.protConcursoClase.CODIGO_INTERNO, numArticulosOrigen.ToString(), numArticulosDestino.ToString(), noRepetidos.ToString(), repetidos.ToString(), listaArticulosDestino.Count().ToString()));
                                }
                                else
                                {
                                    // Besides the unmatched and matched counts, this message
                                    // reports the limit as {6}.
                                    _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=Hay {1} artículos.];[DESTINO=Hay {2} artículos.]=>[Artículos NO repetidos: {3}. Artículos repetidos {4}. Total en DESTINO (Destino+NO repetidos)={5} artículos.]=>[DESTINO=NO se han copiado los artículos de origen porque sobrepasamos el máximo de artículos permitidos: {6} artículos.];"
                                        , vmLote.protConcursoClase.CODIGO_INTERNO, numArticulosOrigen.ToString(), numArticulosDestino.ToString(), noRepetidos.ToString(), repetidos.ToString(), listaArticulosDestino.Count().ToString(), iNumMaximoArticulos));
                                }
                                bTratadoLote = true;
                            }
                            _detalleDeOperaciones.Add(string.Format("Fin tratamiento Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                            generandoEventoDeNotificacionDeAvanceEnDetalle(string.Format("Fin tratamiento Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                        }
                        string sOrigenEmpresaFile = Path.Combine(directorioDestino.FullName, NOMBRE_ARCHIVO_EMPRESA);
                        string sDestinoEmpresaFile = Path.Combine(directorioExportable.FullName, NOMBRE_ARCHIVO_EMPRESA);
                        File.Copy(sOrigenEmpresaFile, sDestinoEmpresaFile, true);
                        System.Threading.Thread.Sleep(500);
                        // The same closing sequence as the previous merge: the imported directory
                        // is removed, then the .tmp directory moves back to the original path.
                        Directory.Delete(directorioExportable.FullName, true);
                        System.Threading.Thread.Sleep(500);
                        Directory.Move(directorioDestino.FullName, directorioExportable.FullName);
                        System.Threading.Thread.Sleep(500);

                        // (5) Cerramos el contexto de trabajo (directorios a utilizar, proteo exportable existente...)
                        contextoCorrecto = cerrarContexto();
                        // The cleanup result only picks between OK and OK_CERRARCONTEXTO.
                        if (contextoCorrecto)
                        {
                            resultado = Enumerador.RESULTADO_IMPORTACION.OK;
                        }
                        else
                        {
                            resultado = Enumerador.RESULTADO_IMPORTACION.OK_CERRARCONTEXTO;
                        }
                        generandoEventoDeNotificacionDeAvance();
                    }
                    else
                    {
                        // Incompatible concurso: restore from the backup.
                        rollbackContexto();
                    }
                }
                else
                {
                    // Context creation failed; the restore depends on whether the backup was made.
                    rollbackContexto();
                    resultado = Enumerador.RESULTADO_IMPORTACION.ERROR_CREARCONTEXTO;
                }
            }
            catch (Exception)
            {
                // Restore before rethrowing, as in the other modes.
                rollbackContexto();
                resultado = Enumerador.RESULTADO_IMPORTACION.ERROR;
                throw;
            }
            generandoEventoDeNotificacionDeAvance();
            return resultado;
        }
        /// <summary>
        /// Starts from all origin articles and keeps only the destination articles that match none
        /// of them, so on a match the origin version wins. The lot then holds origin articles
        /// followed by the kept destination ones.
        /// </summary>
        private Enumerador.RESULTADO_IMPORTACION ejecutarMERGEReemplazar(string ficheroPropuesta)
        {
            Enumerador.RESULTADO_IMPORTACION resultado = Enumerador.RESULTADO_IMPORTACION.SIN_DETERMINAR;
            _detalleDeOperaciones = new List<string> { };
            bool contextoCorrecto = true;

            try
            {
                // (0) Creamos el contexto de trabajo (directorios a utilizar, proteo exportable existente...)
                generandoEventoDeNotificacionDeAvance();
                contextoCorrecto = inicializarContexto(ficheroPropuesta);
                if (contextoCorrecto)
                {
                    //(1) Cargamos los datos del directorio y del proteo exportable.
                    generandoEventoDeNotificacionDeAvance();
                    //(2) Verificación Concurso
                    if (!verificarCoherenciaAM())
                    {
                        contextoCorrecto = false;
                        resultado = Enumerador.RESULTADO_IMPORTACION.AM_INCOMPATIBLE_CONCURSO;
                        cerrarContexto();
                    }
                    //(3) Verificación Empresa
                    if (contextoCorrecto && !verificarCoherenciaEmpresa())
                    {
                        contextoCorrecto = false;
                        resultado = Enumerador.RESULTADO_IMPORTACION.AM_INCOMPATIBLE_EMPRESA;
                        cerrarContexto();
                    }
                    //(4) Realizamos el proceso de operaciones con datos de proteo exportable.
                    if (contextoCorrecto)
                    {
                        // Sixth message, before the lot loop.
                        generandoEventoDeNotificacionDeAvance();
                        List<LotesViewModel> vm = new negocioConcursoClases(AppManager.acuerdoMarco).obtenerListaDeTiposSubtiposClaseDondeIncluirArticulos(false);
                        _detalleDeOperaciones.Add(string.Format("ORIGEN:{0};", proteoExportable));
                        _detalleDeOperaciones.Add(string.Format("DESTINO (tmp):{0};", directorioExportable.Name));
                        _detalleDeOperaciones.Add("Inicio de proceso de mezcla ORIGEN => DESTINO;");
                        foreach (LotesViewModel vmLote in vm)
                        {
                            _detalleDeOperaciones.Add(string.Format("Tratando Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                            generandoEventoDeNotificacionDeAvanceEnDetalle(string.Format("Tratando Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                            bool bTratadoLote = false;
                            List<articulo> listaArticulosOrigen = obtenerArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, false);
                            List<articulo> listaArticulosDestino = obtenerArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, true);
                            if ((!bTratadoLote) && (listaArticulosOrigen == null) && (listaArticulosDestino == null))
                            {
                                bTratadoLote = true;
                                _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=No hay artículos.];[DESTINO=No hay artículos.]=>[NO se opera.];", vmLote.protConcursoClase.CODIGO_INTERNO));
                            }

                            if ((!bTratadoLote) && (listaArticulosOrigen != null) && (listaArticulosOrigen.Count > 0) && (listaArticulosDestino == null))
                            {
                                listaArticulosDestino = listaArticulosOrigen;
                                modificarArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, listaArticulosDestino, true);
                                bTratadoLote = true;
                                _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=Hay {1} artículos.];[DESTINO=No hay artículos.]=>[DESTINO=Se han copiado {2} artículos de origen.];"
                                    , vmLote.protConcursoClase.CODIGO_INTERNO, listaArticulosDestino.Count().ToString(), listaArticulosOrigen.Count().ToString()));
                            }

                            if ((!bTratadoLote) && (listaArticulosDestino != null) && (listaArticulosDestino.Count > 0) && (listaArticulosOrigen == null))
                            {
                                bTratadoLote = true;
                                _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=No hay artículos.];[DESTINO=Hay articulos.]=>[NO se opera.];", vmLote.protConcursoClase.CODIGO_INTERNO));
                            }

                            // The branch where this mode differs: the result list is built from
                            // the origin side.
                            if ((!bTratadoLote) && (listaArticulosDestino != null) && (listaArticulosDestino.Count > 0) && (listaArticulosOrigen != null) && (listaArticulosOrigen.Count > 0))
                            {
                                // Añadimos a la lista de artículos del lote en la Puja
                                // los artículos del lote externo
                                int numArticulosDestino = listaArticulosDestino.Count();
                                int numArticulosOrigen = listaArticulosOrigen.Count();

                                int noRepetidos = 0;
                                int repetidos = 0;
                                List<articulo> añadirArticulos = new List<articulo> { };
                                // Origin articles keep their codes; only kept destination articles
                                // get new ones.
                                añadirArticulos.AddRange(listaArticulosOrigen);
                                for (int i = 0; i < listaArticulosDestino.Count(); i++)
                                {
                                    articulo articuloDestino = listaArticulosDestino[i];
                                    // The search runs over the growing result list, so a
                                    // destination article equal to an earlier kept destination
                                    // article is dropped too. With 3 origin and 4 destination
                                    // articles and one match, noRepetidos is 3, repetidos is 1,
                                    // and the total is 6.
                                    if (añadirArticulos.Find(x => x.EqualsXCaracteristicas(articuloDestino)) == null)
                                    {
                                        noRepetidos++;
                                        // New code and a 100 ms pause for each kept destination
                                        // article, as in the previous mode.
                                        articuloDestino.codigo_articulo = DateTime.Now.Ticks.ToString();
                                        System.Threading.Thread.Sleep(100);
                                        añadirArticulos.Add(articuloDestino);
                                    }
                                    else
                                    {
                                        repetidos++;
                                    }
                                }
                                // Actualizamos el valor secuencial de cada artículo a su valor real
                                for (int i = 0; i < añadirArticulos.Count(); i++)
                                {
                                    // Origin articles take the first sequence numbers, .0001 to
                                    // .0003 in the example above, and kept destination articles
                                    // follow.
                                    añadirArticulos[i].secuencial = generarSecuencial(vmLote.protConcursoClase.CODIGO_INTERNO, i);
                                }
                                // Comprobamos si está sobrepasado el máximo de artículos permitido
                                // en función del tipo de lote en el que estamos operando.
                                int iNumMaximoArticulos = new negocioConcursoClases(AppManager.acuerdoMarco).ConcursoClaseNumeroMaximoArticulos(vmLote.protConcursoClase.CODIGO_INTERNO);
                                // Limit test on the combined list; when exceeded, nothing is saved
                                // and the stored destination list stays.
                                if (!(((iNumMaximoArticulos > 0) && (añadirArticulos.Count > iNumMaximoArticulos))))
                                {
                                    // The combined list replaces the lot's previous destination
                                    // contents.
                                    modificarArticulos(vmLote.protConcursoClase.CODIGO_INTERNO, añadirArticulos, true);
                                    _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=Hay {1} artículos.];[DESTINO=Hay {2} artículos.]=>[Artículos NO repetidos: {3}. Artículos repetidos {4}. Total en DESTINO (ORIGEN+NO repetidos)={5} artículos.];"
                                        , vmLote.protConcursoClase.CODIGO_INTERNO, numArticulosOrigen.ToString(), numArticulosDestino.ToString(), noRepetidos.ToString(), repetidos.ToString(), añadirArticulos.Count().ToString()));
                                }
                                else
                                {
                                    _detalleDeOperaciones.Add(string.Format("Lote:{0}=[ORIGEN=Hay {1} artículos.];[DESTINO=Hay {2} artículos.]=>[Artículos NO repetidos: {3}. Artículos repetidos {4}. Total en DESTINO (ORIGEN+NO repetidos)={5} artículos.]=>[DESTINO=NO se han copiado los artículos de origen porque sobrepasamos el máximo de artículos permitidos: {6} artículos.];"
                                        , vmLote.protConcursoClase.CODIGO_INTERNO, numArticulosOrigen.ToString(), numArticulosDestino.ToString(), noRepetidos.ToString(), repetidos.ToString(), añadirArticulos.Count().ToString(), iNumMaximoArticulos));
                                }
                                bTratadoLote = true;
                            }
                            _detalleDeOperaciones.Add(string.Format("Fin tratamiento Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                            generandoEventoDeNotificacionDeAvanceEnDetalle(string.Format("Fin tratamiento Lote:{0};", vmLote.protConcursoClase.CODIGO_INTERNO));
                        }
                        string sOrigenEmpresaFile = Path.Combine(directorioDestino.FullName, NOMBRE_ARCHIVO_EMPRESA);
                        string sDestinoEmpresaFile = Path.Combine(directorioExportable.FullName, NOMBRE_ARCHIVO_EMPRESA);
                        File.Copy(sOrigenEmpresaFile, sDestinoEmpresaFile, true);
                        System.Threading.Thread.Sleep(500);
                        // Removing the imported directory lets the .tmp directory move back to the
                        // original path.
                        Directory.Delete(directorioExportable.FullName, true);
                        System.Threading.Thread.Sleep(500);
                        Directory.Move(directorioDestino.FullName, directorioExportable.FullName);
                        System.Threading.Thread.Sleep(500);

                        // (5) Cerramos el contexto de trabajo (directorios a utilizar, proteo exportable existente...)
                        contextoCorrecto = cerrarContexto();
                        // OK when cleanup succeeds, OK_CERRARCONTEXTO otherwise; the merge itself
                        // stands in both cases.
                        if (contextoCorrecto)
                        {
                            resultado = Enumerador.RESULTADO_IMPORTACION.OK;
                        }
                        else
                        {
                            resultado = Enumerador.RESULTADO_IMPORTACION.OK_CERRARCONTEXTO;
                        }
                        generandoEventoDeNotificacionDeAvance();
                    }
                    else
                    {
                        // Incompatible concurso: restore from the backup.
                        rollbackContexto();
                    }
                }
                else
                {
                    // Context creation failed; the restore depends on whether the backup was made.
                    rollbackContexto();
                    resultado = Enumerador.RESULTADO_IMPORTACION.ERROR_CREARCONTEXTO;
                }
            }
            catch (Exception)
            {
                // Restore before rethrowing to importarPropuesta.
                rollbackContexto();
                resultado = Enumerador.RESULTADO_IMPORTACION.ERROR;
                throw;
            }
            generandoEventoDeNotificacionDeAvance();
            return resultado;
        }
        #endregion "MERGE DIRECTORIO CON IMPORTACIÓN"
        #endregion "EXTERNAS"

        #region "GENERALES"
        /// <summary>
        /// Returns the log field itself, null before any run. A list obtained earlier keeps the old
        /// run's lines, because each run assigns a new list.
        /// </summary>
        public List<string> obtenerDetalleDeOperaciones()
        {
            return _detalleDeOperaciones;
        }
        /// <summary>
        /// Public, so a caller can force a restore; the ejecutar methods call it on every failure
        /// path. It deletes the package copies, the directory at the original path and the .tmp
        /// directory, then rebuilds from the .bak file.
        /// </summary>
        public bool rollbackContexto()
        {
            bool resultado = false;
            // Sin copia de seguridad no hay nada que restaurar: no se borra el fichero del usuario ni la propuesta
            if (propuestaBackup == null) return false;
            try
            {
                // Eliminamos los directorios operativos pertinentes.
                if ((proteoExportable != null) && (File.Exists(proteoExportable.FullName)))
                {
                    File.Delete(proteoExportable.FullName);
                }
                System.Threading.Thread.Sleep(500);
                if ((zipExportable != null) && (File.Exists(zipExportable.FullName)))
                {
                    File.Delete(zipExportable.FullName);
                }
                System.Threading.Thread.Sleep(500);
                // The static Directory.Exists checks the disk at call time for both directories.
                if (Directory.Exists(directorioExportable.FullName))
                {
                    // Deletes whatever is at the original path, imported or partly merged contents
                    // alike, before the restore.
                    Directory.Delete(directorioExportable.FullName, true);
                }
                System.Threading.Thread.Sleep(500);
                // The .tmp directory may still hold the current proposal; it is removed too, since
                // the backup replaces it.
                if (Directory.Exists(directorioDestino.FullName))
                {
                    Directory.Delete(directorioDestino.FullName, true);
                }
                System.Threading.Thread.Sleep(500);
                // ROLLBACK:
                resultado = recuperarCopiaDeSeguridad();
            }
            catch
            {
                // A failure during the deletions skips the restore and returns false; the ejecutar
                // methods don't read this value.
                resultado = false;
            }
            return resultado;
        }
        #endregion
        #endregion "OPERACIÓN DE IMPORTACIÓN"

        /// <summary>
        /// Public entry point: runs the mode fixed in the constructor on the given package path. A
        /// value outside the four cases returns SIN_DETERMINAR without touching any file.
        /// </summary>
        public Enumerador.RESULTADO_IMPORTACION importarPropuesta(string ficheroPropuesta)
        {
            Enumerador.RESULTADO_IMPORTACION resultado = Enumerador.RESULTADO_IMPORTACION.SIN_DETERMINAR;
            try
            {
                switch (_tipoImportacion)
                {
                    case TIPO_IMPORTACION.REEMPLAZAR:
                        resultado = ejecutarREEMPLAZAR(ficheroPropuesta);
                        break;
                    case TIPO_IMPORTACION.MEZCLAR_AÑADIRARTICULOS:
                        resultado = ejecutarMERGEAñadiendoArticulos(ficheroPropuesta);
                        break;
                    case TIPO_IMPORTACION.MEZCLAR_NOAÑADIR:
                        resultado = ejecutarMERGENoAñadirArticulos(ficheroPropuesta);
                        break;
                    case TIPO_IMPORTACION.MEZCLAR_REEMPLAZAR:
                        resultado = ejecutarMERGEReemplazar(ficheroPropuesta);
                        break;
                }
            }
            catch (Exception)
            {
                // ERROR is assigned, but the rethrow means the caller sees the exception, with any
                // rollback already done by the ejecutar method.
                resultado = Enumerador.RESULTADO_IMPORTACION.ERROR;
                throw;
            }
            return resultado;
        }
    }
}
