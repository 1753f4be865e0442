/*
 * Reads, writes and validates a contest's proposal data, held as per-type XML files under the
 * application's propuesta/<contest code> directory. constructorNegocioPropuesta<T> resolves the
 * file path for a data type and lot and relies on the data methods inherited from repositorioLinq;
 * negocioEmpresa wraps it for the bidding company's record. negocioPropuesta works on a lot's
 * articles: it creates and modifies them, copies and pastes them between questionnaires, builds
 * their short and long descriptions and validates each characteristic against the catalog and
 * questionnaire definitions. Catalog data comes from the ClaseGlobal caches when those are loaded
 * and from storage otherwise, and ClaseGlobal.Global_propuesta is kept in step when a lot is
 * created.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using System.Collections.Generic;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Concurso;
using Ionic.Zip;
using System.Threading;
using nuevoProteo.Proteo.Arquitectura.clases.ViewModels;
using nuevoProteo.Proteo.Arquitectura.clases.objetos.CaracteristicaValidaciones;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta
{
     /// <summary>
     /// Path resolver for one proposal data file: the file name comes from T's simple type name, or
     /// from the lot when T is named articulo, and the ObtenerDatos, ObtenerDatosFiltrados and
     /// GuardarDatos called on it are inherited from repositorioLinq.
     /// </summary>
     public class constructorNegocioPropuesta<T> : repositorioLinq where T : class, new()
    {
        private const string DIRECTORIO_PROPUESTA = "propuesta";
        private const string EXTENSION_ARCHIVO_TMP = ".tmp";
        /// <summary>
        /// File name only, without directory, e.g. empresa.xml, or 3.xml for lot 3.
        /// </summary>
        private String _archivoDatos = String.Empty;
        /// <summary>
        /// Contest code, used as the subdirectory under propuesta.
        /// </summary>
        private String _directorioConcurso = String.Empty;
        /// <summary>
        /// Constructor generico, procesa
        /// </summary>
        ///<param name="lote">en caso de artículo le pasa el lote</param> 
        public constructorNegocioPropuesta(PROT_CONCURSO concurso, String lote = "")
        {
            string nombreTipoObjeto = typeof (T).Name;
            // Matches by simple name only, so any type called articulo gets one file per lot; with
            // an empty lot the name is just .xml.
            if (nombreTipoObjeto == "articulo")
            {
                _archivoDatos = lote + ".xml";
            }
            else
            {
                // Every other type gets one file per contest, e.g. T = PROT_CONCURSO gives
                // PROT_CONCURSO.xml.
                _archivoDatos = nombreTipoObjeto + ".xml";
            }
            _directorioConcurso = negocioConcurso.obtenerCodigoConcurso(concurso);
            // Sets the two inherited path properties: the data file, e.g.
            // <startup>/propuesta/<code>/empresa.xml, and the same path with .tmp appended.
            RutaArchivoXMLEncriptado = Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA,_directorioConcurso,
                _archivoDatos);
            RutaArchivoXMLDesencriptado = Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA,_directorioConcurso,_archivoDatos + EXTENSION_ARCHIVO_TMP);
        }

        public string directorioDePropuesta()
        {
            // Depends only on the contest, so callers that need the directory can build this class
            // with any T and no lot.
            return Path.Combine(Application.StartupPath, DIRECTORIO_PROPUESTA, _directorioConcurso);
        }
    }

    /// <summary>
    /// Company data stored in empresa.xml for the contest; every method turns a failure into a
    /// neutral result instead of throwing.
    /// </summary>
    public class negocioEmpresa :
         constructorNegocioPropuesta<Arquitectura.clases.objetos.empresa>
    {
        /// <summary>
        /// Informacion internas de la empresa licitante
        /// </summary> 
        public negocioEmpresa(PROT_CONCURSO concurso):base(concurso,"")
        {
            // negocio para obtener la informaciones de la empresa.
        }
        /// <summary>
        /// Obtiene los datos de la empresa
        /// </summary> 
        public empresa obtenerEmpresa()
        {
            try
            {
                // First() throws on an empty file, so both a missing company and any read failure
                // give null.
                return this.ObtenerDatos<empresa>().First();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public Boolean existeDatosDeEmpresaEnAcuerdoMarco()
        {
            try
            {
                // False both when no company is stored and when reading fails, so callers cannot
                // tell the two apart.
                return this.ObtenerDatos<empresa>().Any();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public Boolean guardarEmpresa(empresa empresa)
        {
            try
            {
                // Any exception while writing gives false.
                return this.GuardarDatos<empresa>(empresa);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }




    /// <summary>
    /// Article operations for one contest and one lot; the lot selects the XML file and the
    /// ClaseGlobal.Global_propuesta entry that each method uses.
    /// </summary>
    public class negocioPropuesta
    {
        /// <summary>
        /// Contest whose code selects the proposal directory for every file.
        /// </summary>
        PROT_CONCURSO _concurso;
        /// <summary>
        /// Lot identifier; the empty default suits only the methods that use the contest alone,
        /// such as EliminarPropuesta, GuardarConcurso, ObtenerConcurso and
        /// obtenerDirectorioDePropuesta.
        /// </summary>
        string _lote;
        public negocioPropuesta(PROT_CONCURSO concurso, string lote = "")
        {
            this._concurso = concurso;
            this._lote = lote;

        }

        #region Métodos públicos

        /// <summary>
        /// Eliminar todos los datos que pueda haber en las propuestas en curso de todos los lotes
        /// </summary>
        public bool EliminarPropuesta()
        {
            // Archives and clears the proposal directory while keeping the company data: the
            // directory is renamed with a tick suffix and zipped, the zip is copied to a .bak
            // file, an empty directory is recreated with empresa.xml copied back, then the zip and
            // the renamed directory are deleted, leaving only the .bak beside the new directory.
            // Any exception returns false, with the steps already done left in place.
            try
            {
                // Any T works here since only the directory is used.
                string directorioPropuesta = new constructorNegocioPropuesta<PROT_CONCURSO>(_concurso).directorioDePropuesta();
                // The tick suffix keeps names distinct across calls, giving <dir>.<ticks>, with
                // <dir>.<ticks>.zip and <dir>.<ticks>.bak beside it.
                string directorioPropuestaRenombrado = directorioPropuesta + String.Format(".{0}", System.DateTime.Now.Ticks.ToString());
                // Path of empresa.xml inside the renamed directory, which is the copy source once
                // the move has run.
                string ficheroEmpresa = Path.Combine(directorioPropuestaRenombrado, "empresa.xml");
                string ficheroEmpresaOriginal = Path.Combine(directorioPropuesta, "empresa.xml");
                // The zip is temporary; the .bak copy with the same content is what remains.
                string pathcurrentZip = directorioPropuestaRenombrado + ".zip";
                string pathBakZip = directorioPropuestaRenombrado + ".bak";
                //Renombramos la carpeta de la propuesta
                Directory.Move(directorioPropuesta, directorioPropuestaRenombrado);
                //Empaquetar el zip
                new IonicZipFileManager().comprimirDirectorio(directorioPropuestaRenombrado, negocioConcurso.obtenerCodigoConcurso(AppManager.acuerdoMarco), pathcurrentZip);
                Thread.Sleep(500);
                //Creación archivo bak
                File.Copy(pathcurrentZip, pathBakZip, true);
                // Directory.CreateDirectory then runs on the original path, freed by the earlier
                // move; the copy that follows needs empresa.xml to have existed there, and if it
                // did not, false is returned with the empty directory already created.
                Thread.Sleep(500);
                //Creamos la carpeta de la propuesta
                Directory.CreateDirectory(directorioPropuesta);
                //Mover el archivo empresa.xml a la nueva carpeta
                File.Copy(ficheroEmpresa, ficheroEmpresaOriginal, true);
                Thread.Sleep(500);
                //Borramos el zip
                File.Delete(pathcurrentZip);
                //Borramos la carpeta renombrada
                Directory.Delete(directorioPropuestaRenombrado, true);
                Thread.Sleep(500);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Actualiza los datos asociados al concurso
        /// </summary>
        /// <returns></returns>
        public bool GuardarConcurso()
        {
            try
            {
                // Writes the single contest object to PROT_CONCURSO.xml in the contest's
                // directory; failure gives false.
                return new constructorNegocioPropuesta<PROT_CONCURSO>(this._concurso).GuardarDatos(this._concurso);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Obtiene los datos asociados al concurso
        /// </summary>
        /// <returns></returns>
        public List<PROT_CONCURSO> ObtenerConcurso()
        {
            try
            {
                // Reads PROT_CONCURSO.xml; null on failure, so callers must check for null as well
                // as for an empty list.
                return new constructorNegocioPropuesta<PROT_CONCURSO>(this._concurso).ObtenerDatos<PROT_CONCURSO>();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Permite obtener el directorio de la propuesta en curso
        /// </summary>
        /// <returns></returns>
        public String obtenerDirectorioDePropuesta()
        {
            // Built with articulo and no lot; the file name does not matter here because only the
            // directory is returned.
            return new constructorNegocioPropuesta<articulo>(this._concurso).directorioDePropuesta();
        }

        /// <summary>
        /// Obtiene los artículos de una propuesta en curso
        /// </summary>
        /// <returns></returns>
        public List<articulo> ObtenerPropuesta()
        {
            try
            {
                // When the global proposal cache is loaded it is the only source; the lot file is
                // read only while Global_propuesta is null.
                if (ClaseGlobal.Global_propuesta == null)
                {
                    return new constructorNegocioPropuesta<articulo>(this._concurso, this._lote).ObtenerDatos<articulo>();
                }
                else
                {
                    // If the cache holds no entry for this lot, FirstOrDefault yields null, the
                    // property access throws and the method returns null.
                    return (ClaseGlobal.Global_propuesta.FirstOrDefault(p => p.lote == this._lote)).articulos; 
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Obtiene el articulo de una propuesta en curso
        /// </summary>
        /// <returns></returns>
        public articulo ObtenerArticuloPropuesta(string art)
        {
            try
            {
                if (ClaseGlobal.Global_propuesta == null)
                {
                    // Reads the lot file and filters by article code; an unknown code gives null.
                    return new constructorNegocioPropuesta<articulo>(this._concurso, this._lote).ObtenerDatosFiltrados<articulo>(a => a.codigo_articulo == art).FirstOrDefault();
                }
                else
                {
                    // Same cache rule as ObtenerPropuesta; both a missing lot entry and a missing
                    // article give null.
                    return ClaseGlobal.Global_propuesta.FirstOrDefault(p => p.lote == this._lote).articulos.FirstOrDefault(a => a.codigo_articulo == art);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Crear una nueva propuesta en blanco del concurso, lote y de los artículos asociados
        /// </summary>
        /// <param name="listaArticulos"></param>
        /// <returns></returns>
        public bool NuevaPropuesta(List<articulo> listaArticulos)
        {
            try
            {
                #region "Limpia los datos de la validación"
                // Resets validation on the caller's own article objects, so the passed list is
                // changed in place before it is stored.
                listaArticulos.ForEach(a =>
                {
                    a.resultado_validacion = (int)articulo.enumResultado_validacion.articuloNOValidado;
                    a.caracteristicas.ForEach(b => { b.indicador_valido = false; });
                });
                #endregion

                #region "Actualiza las variables globales de la propuesta"
                if (ClaseGlobal.Global_propuesta != null)
                {
                    // Replaces the lot's cache entry; when there is none, Remove finds nothing and
                    // the new entry is simply added. When the cache is null it stays null and only
                    // the lot file is written.
                    ClaseGlobal.Global_propuesta.Remove(ClaseGlobal.Global_propuesta.FirstOrDefault(a => a.lote == this._lote));
                    ClaseGlobal.Global_propuesta.Add(
                        new ClaseGlobal.Global_lotesPropuesta
                        {
                            lote = this._lote,
                            articulos = listaArticulos,
                        });
                }
                #endregion
                //Guarda el XML con la propuesta
                return new constructorNegocioPropuesta<articulo>(this._concurso, this._lote).GuardarDatos(listaArticulos);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Modificar la propuesta de un art
        /// </summary>
        /// <param name="listaArticulos"></param>
        /// <returns></returns>
        public bool ModificarPropuesta(List<articulo> listaArticulos)
        {
            try
            {
                // Writes the list as the lot's whole content; unlike NuevaPropuesta it neither
                // resets validation nor updates Global_propuesta.
                if (new constructorNegocioPropuesta<articulo>(this._concurso, this._lote).GuardarDatos(listaArticulos))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Añade un artículo al lote
        /// </summary>
        /// <param name="articulosLote"></param>
        /// <param name="nuevoArticulo"></param>
        /// <returns></returns>
        public List<articulo> AñadirArticulo(List<articulo> articulosLote, articulo nuevoArticulo)
        {
            try
            {
                // Adds to the caller's list and returns that same list; null only when the add
                // throws, e.g. for a null list.
                articulosLote.Add(nuevoArticulo);
                return articulosLote;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Eliminar de un lote los articulos seleccionados a eliminar
        /// </summary>
        /// <param name="articulosLote"></param>
        /// <param name="articulosAEliminar"></param>
        /// <param name="idLoteDeArticulos"></param>
        /// <returns></returns>
        public List<articulo> EliminarArticulosLote(List<articulo> articulosLote, List<articulo> articulosAEliminar, string idLoteDeArticulos)
        {
            try
            {
                // Except compares through articuloEqualityComparer and returns distinct items, so
                // duplicates within articulosLote also collapse to one; the result is a new list,
                // and the caller must use the return value because reassigning the parameter does
                // not reach it.
                articulosLote = articulosLote.Except(articulosAEliminar, new articuloEqualityComparer()).ToList();

                if (articulosLote.Any())
                {
                    return articulosLote;
                }
                else
                {
                    // An emptied lot has its file deleted; the path is built from
                    // idLoteDeArticulos, not from the _lote field.
                    File.Delete(new constructorNegocioPropuesta<articulo>(this._concurso, idLoteDeArticulos).RutaArchivoXMLEncriptado);
                    return articulosLote;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Método para Copiar y pegar artículos en todos los lotes del destino sin artículos
        /// </summary>
        /// <param name="articulosOrigen"></param>
        /// <param name="codCuestionarioDestino"></param>
        /// <returns></returns>
        public Enumerador.ResultadoCopiarPegar CopiarPegar(List<articulo> articulosOrigen, string codCuestionarioDestino, ref List<articulo> articulosDestino, articulo articuloAuxDescripcion =null)
        {
            // Assigned only in the catch; every path through the try returns directly.
            Enumerador.ResultadoCopiarPegar respuesta;
            try
            {
                // Preconditions: a non-empty origin, a destination questionnaire code and an empty
                // destination list; a null articulosDestino throws here and ends as
                // copiadoPegadoError.
                if (articulosOrigen == null || !articulosOrigen.Any() || String.IsNullOrEmpty(codCuestionarioDestino) || articulosDestino.Count() > 0)
                {
                    return Enumerador.ResultadoCopiarPegar.copiadoPegadoNoPosible;
                }
                // codCuestionarioDestino must be numeric, or int.Parse throws and the result is
                // copiadoPegadoError.
                int numeroMaximoDeArticulos = new negocioConcursoClases(this._concurso).ConcursoClaseNumeroMaximoArticulos(int.Parse(codCuestionarioDestino), this._lote);
                // Zero or less means no limit; otherwise, e.g. a maximum of 10 with 12 origin
                // articles, the paste is refused.
                if (numeroMaximoDeArticulos > 0 && (numeroMaximoDeArticulos < articulosOrigen.Count()))
                {
                    return Enumerador.ResultadoCopiarPegar.superadoNumeroMaximoArticulos;
                }

                var listaAnyadirCaracteristicas = new negocioProtValor().GetValores().ToList();

				List<PROT_DEF_CUESTIONARIO> caracteristicasDefCuestionario = new List<PROT_DEF_CUESTIONARIO>();

				// Questionnaire definitions come from the global cache when it is loaded,
				// otherwise from storage; DistinctBy keeps one row per characteristic code.
				if (ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS == null)
				{
					 caracteristicasDefCuestionario = new constructorNegocio<PROT_DEF_CUESTIONARIO>(this._concurso).ObtenerDatosFiltrados<PROT_DEF_CUESTIONARIO>(x=> x.CUES_CODIGO == int.Parse(codCuestionarioDestino) ). DistinctBy(a => a.CARA_CODIGO).ToList();
				}
				else
				{
					 caracteristicasDefCuestionario = ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.Where(x => x.CUES_CODIGO == int.Parse(codCuestionarioDestino)).DistinctBy(a => a.CARA_CODIGO).ToList();
				}

				#region "Copiar los artículos añadiendo las características no presentes originalmente"

				List<string> listaCodcaracteristicasComunes = new List<string>();
                List<string> caracteristicasOrigen = new List<string>();
                List<string> caracteristicasDestino = new List<string>();

                //Obtenemos las características comunes del lote origen y en destino
                caracteristicasOrigen = articulosOrigen.First().caracteristicas.Select(a => a.codigo_caracteristica).ToList();
                // Origin codes were taken from the first article only, so the code treats all
                // origin articles as having its characteristics; destination codes come from the
                // questionnaire definitions, as strings.
                caracteristicasDestino = caracteristicasDefCuestionario.Select(a => a.CARA_CODIGO.ToString()).ToList();
                listaCodcaracteristicasComunes = caracteristicasOrigen.Intersect(caracteristicasDestino).ToList();

                //Listas de características 
                List<string> listaCodcaracteristicasNoEnDestino = caracteristicasOrigen.Except(caracteristicasDestino).ToList(); //En origen y no en destino
                // Example: origin {1,2,3} and destination {2,3,4} give common {2,3},
                // not-in-destination {1} and not-in-origin {4}.
                List<string> listaCodcaracteristicasNoEnOrigen = caracteristicasDestino.Except(caracteristicasOrigen).ToList(); //En destino y no en origen

                //Lista auxiliar para copiar los artículos a otro lote (antes de buscar en qué lotes de destino pegar la copia)
                List<articulo> articulosDestinoAux = new List<articulo>();
                List<articulo> articulosOrigenAux = new List<articulo>();
                // Works on clones so that the caller's origin articles keep their codes,
                // descriptions and questionnaire references.
                articulosOrigen.ForEach(a => articulosOrigenAux.Add(a.Clone()));

                // Intersect returns distinct codes, so this holds only when every origin code
                // exists in the destination and the first origin article repeats no code;
                // otherwise the partial branch runs.
                if (listaCodcaracteristicasComunes.Count() == caracteristicasOrigen.Count())
                {
                    #region "Las características de origen coinciden en el destino"
                    // Seed passed to FuncionesAuxiliares.Sleep before the first article; each new
                    // code is the current tick count as a string and becomes the value passed for
                    // the next article.
                    string codigo_articuloAux = DateTime.UtcNow.Ticks.ToString();
                    articulosOrigenAux.ForEach(articulo =>
                    {
                        FuncionesAuxiliares.Sleep(codigo_articuloAux);
                        articulo.codigo_articulo = DateTime.Now.Ticks.ToString();
                        codigo_articuloAux = articulo.codigo_articulo;
                        articulo.resultado_validacion = (int)articulo.enumResultado_validacion.articuloNOValidado;
                        //Obtenemos la descripción de los artículos al pegarlos en destino
                        string sDescCorta = string.Empty;
                        string sDescLarga = string.Empty;
                        // Descriptions use the destination questionnaire's definitions, with
                        // articuloAuxDescripcion supplying list values when given.
                        obtenerDescripcion(ref sDescCorta, ref sDescLarga, caracteristicasDefCuestionario, articulo, articuloAuxDescripcion);
                        articulo.descripcion_corta = sDescCorta;
                        articulo.descripcion_larga = sDescLarga;
                        //Asignamos el código de cuestionario destino a cada artículo
                        articulo.caracteristicas.ForEach(caracteristica => { caracteristica.codigo_cuestionario = codCuestionarioDestino; });
                    });
					#endregion
					// A second clone goes to the destination; the ref assignment hands the caller
					// this new list, and NuevaPropuesta then resets validation flags, updates the
					// cache entry for _lote and writes the lot file.
					articulosOrigenAux.ForEach(a => articulosDestinoAux.Add(a.Clone()));
					articulosDestino = articulosDestinoAux;
					if (NuevaPropuesta(articulosDestino) == false)
						return Enumerador.ResultadoCopiarPegar.copiadoPegadoError;
				   
                    // A full match reports copiadoPegadoTodoOK; the partial branch below reports
                    // copiadoPegadoParcialOK.
                    return Enumerador.ResultadoCopiarPegar.copiadoPegadoTodoOK;
                }
                else
                {
                    #region "La características de origen **NO** coinciden en el destino"
                    // Same code generation as in the full-match branch.
                    string codigo_articuloAux = DateTime.UtcNow.Ticks.ToString();
                    articulosOrigenAux.ForEach(articulo =>
                    {
                        FuncionesAuxiliares.Sleep(codigo_articuloAux);
                        articulo.codigo_articulo = DateTime.Now.Ticks.ToString();
                        codigo_articuloAux = articulo.codigo_articulo;
                        // Common characteristics are moved to the destination questionnaire, and
                        // those absent from it are removed through caracteristicaEqualityComparer
                        // before the missing ones are added.
                        articulo.resultado_validacion = (int)articulo.enumResultado_validacion.articuloNOValidado;
                        //Asignamos el código de cuestionario destino a las características comunes
                        articulo.caracteristicas.Where(carac => listaCodcaracteristicasComunes.Any(car => carac.codigo_caracteristica == car)).ToList().ForEach(caracteristica => { caracteristica.codigo_cuestionario = codCuestionarioDestino; });
                        //Eliminamos las características que no están en el destino
                        articulo.caracteristicas = articulo.caracteristicas.Except(articulo.caracteristicas.Where(carac => listaCodcaracteristicasNoEnDestino.Any(car => carac.codigo_caracteristica == car)), new caracteristicaEqualityComparer()).ToList();
                        //Añadimos las que el destino había que en el origen no se ha copiado
                        caracteristicasDefCuestionario.Where(carac => listaCodcaracteristicasNoEnOrigen.Any(car => carac.CARA_CODIGO == int.Parse(car))).ToList().ForEach(cues =>
                        {
                            // For the example above, characteristic 1 has been dropped and 4 is
                            // added here with the definition's order and default value, or an
                            // empty string when it has none.
                            caracteristica a = new caracteristica
                            {
                                codigo_caracteristica = cues.CARA_CODIGO.ToString(),
                                codigo_cuestionario = codCuestionarioDestino,
                                indicador_valido = false,
                                orden = cues.ORDEN,
                                valor_caracteristica = String.IsNullOrEmpty(cues.VALOR_DEFECTO) ? "" : cues.VALOR_DEFECTO
                            };
                            articulo.caracteristicas.Add(a);
                        });
                        //Obtenemos la descripción de los artículos al pegarlos en destino
                        string sDescCorta = string.Empty;
                        string sDescLarga = string.Empty;
                        // Runs after the additions, so new characteristics with a default value
                        // can appear in the descriptions.
                        obtenerDescripcion(ref sDescCorta, ref sDescLarga, caracteristicasDefCuestionario, articulo, articuloAuxDescripcion);
                        articulo.descripcion_corta = sDescCorta;
                        articulo.descripcion_larga = sDescLarga;
                    });
					#endregion
					articulosOrigenAux.ForEach(a => articulosDestinoAux.Add(a.Clone()));
					articulosDestino = articulosDestinoAux;
					if (NuevaPropuesta(articulosDestino) == false)
						return Enumerador.ResultadoCopiarPegar.copiadoPegadoError;
					
					return Enumerador.ResultadoCopiarPegar.copiadoPegadoParcialOK;
                }
                #endregion
            }
            catch (Exception)
            {
                // Any exception, including one while building a description, ends as
                // copiadoPegadoError.
                respuesta = Enumerador.ResultadoCopiarPegar.copiadoPegadoError;
            }
            return respuesta;
        }

        /// <summary>
        ///  Método para Copiar y pegar artículos en el lote con artículos
        /// </summary>
        /// <param name="articulosOrigen"></param>
        /// <param name="articulosDestino"></param>
        /// <returns></returns>
        public Enumerador.ResultadoCopiarPegar CopiarPegar(List<articulo> articulosOrigen, List<articulo> articulosDestino, articulo articuloAuxDescripcion = null)
        {

            Enumerador.ResultadoCopiarPegar respuesta;
            try
            {
                // Here the destination lot must already hold articles; null or empty on either
                // side refuses the paste.
                if (articulosOrigen == null || !articulosOrigen.Any() || (articulosDestino == null || !articulosDestino.Any()))
                {
                    return Enumerador.ResultadoCopiarPegar.copiadoPegadoNoPosible;
                }
                // The destination questionnaire is read from the first characteristic of the first
                // destination article, so that article needs at least one characteristic.
                string codCuestionarioDestino = articulosDestino.First().caracteristicas.First().codigo_cuestionario;

                int numeroMaximoDeArticulos = new negocioConcursoClases(this._concurso).ConcursoClaseNumeroMaximoArticulos(int.Parse(codCuestionarioDestino), this._lote);
                // The limit counts the combined lot, e.g. a maximum of 10 with 7 existing and 4
                // pasted articles gives 11 and refuses the paste.
                if (numeroMaximoDeArticulos > 0 && (numeroMaximoDeArticulos < (articulosOrigen.Count() + articulosDestino.Count())))
                {
                    return Enumerador.ResultadoCopiarPegar.superadoNumeroMaximoArticulos;
                }
                #region Copiar y pegar artículos en lote con artículos
                //Comprobar que las columnas de origen están en la lista de columnas del lote destino
                List<string> listaCodcaracteristicasComunes = new List<string>();
                List<string> caracteristicasOrigen = new List<string>();
                List<string> caracteristicasDestino = new List<string>();

                //Obtenemos las características comunes del lote origen y en destino
                caracteristicasOrigen = articulosOrigen.First().caracteristicas.Select(a => a.codigo_caracteristica).ToList();
                // Destination codes come from the first existing destination article instead of
                // from the questionnaire definitions used by the other overload.
                caracteristicasDestino = articulosDestino.First().caracteristicas.Select(a => a.codigo_caracteristica).ToList();
                listaCodcaracteristicasComunes = caracteristicasOrigen.Intersect(caracteristicasDestino).ToList();

                //Listas de características 
                List<string> listaCodcaracteristicasNoEnDestino = caracteristicasOrigen.Except(caracteristicasDestino).ToList(); //En origen y no en destino
                List<string> listaCodcaracteristicasNoEnOrigen = caracteristicasDestino.Except(caracteristicasOrigen).ToList(); //En destino y no en origen

                List<PROT_DEF_CUESTIONARIO> lstGruposCuest = new List<PROT_DEF_CUESTIONARIO>();
                // Definitions for the descriptions come from negocioProtDefCuestionario for the
                // destination questionnaire, built with AppManager.acuerdoMarco rather than
                // _concurso.
                lstGruposCuest = (new negocioProtDefCuestionario(AppManager.acuerdoMarco).GetGrupoCuestionario(Convert.ToInt32(codCuestionarioDestino))).ToList();

                #region Descripción
                //Listas auxiliar para copiar los artículos a otro lote (antes de buscar en qué lotes de destino pegar la copia)
                List<articulo> auxArticulosOrigen = new List<articulo>();
                // Clones keep the caller's origin list unchanged; the destination list, in
                // contrast, is changed in place below.
                articulosOrigen.ForEach(a => auxArticulosOrigen.Add(a.Clone()));
                #endregion
                if (listaCodcaracteristicasComunes.Count() == caracteristicasOrigen.Count())
                {
                    #region "Las características de origen coinciden en el destino"
                    //Preparamos los artículos de origen para añadirlos al lote destino
                    string codigo_articuloAux = DateTime.UtcNow.Ticks.ToString();
                    auxArticulosOrigen.ForEach(articulo =>
                    {
                        FuncionesAuxiliares.Sleep(codigo_articuloAux);
                        articulo.codigo_articulo = DateTime.Now.Ticks.ToString();
                        codigo_articuloAux = articulo.codigo_articulo;
                        articulo.resultado_validacion = (int)articulo.enumResultado_validacion.articuloNOValidado;
                        //Obtenemos la descripción de los artículos al pegarlos en destino
                        string sDescCorta = string.Empty;
                        string sDescLarga = string.Empty;
                        obtenerDescripcion(ref sDescCorta, ref sDescLarga, lstGruposCuest, articulo, articuloAuxDescripcion);
                        articulo.descripcion_corta = sDescCorta;
                        // No NuevaPropuesta follows in this overload, so the validity flag is
                        // cleared here directly on each characteristic along with the
                        // questionnaire change.
                        articulo.descripcion_larga = sDescLarga;
                        //Cambiamos el código del cuestionario a las caracteristicas
                        articulo.caracteristicas.ForEach(caracteristica => { caracteristica.codigo_cuestionario = codCuestionarioDestino; caracteristica.indicador_valido = false; });
                    });
                    #endregion
                    // Pasted clones are appended to the caller's destination list, and
                    // ModificarPropuesta writes the whole list as the lot file without touching
                    // Global_propuesta.
                    auxArticulosOrigen.ForEach(a => articulosDestino.Add(a.Clone()));
                    if (ModificarPropuesta(articulosDestino) == false)
                        return Enumerador.ResultadoCopiarPegar.copiadoPegadoError;
                    return Enumerador.ResultadoCopiarPegar.copiadoPegadoTodoOK;
                }
                else
                {
                    #region "La características de origen **NO** coinciden en el destino"
                    string codigo_articuloAux = DateTime.UtcNow.Ticks.ToString();
                    auxArticulosOrigen.ForEach(articulo =>
                    {
                        FuncionesAuxiliares.Sleep(codigo_articuloAux);
                        articulo.codigo_articulo = DateTime.Now.Ticks.ToString();
                        codigo_articuloAux = articulo.codigo_articulo;
                        articulo.resultado_validacion = (int)articulo.enumResultado_validacion.articuloNOValidado;
                        //Cambiamos el código del cuestionario en las características comunes de origen
                        articulo.caracteristicas.Where(carac => listaCodcaracteristicasComunes.Any(car => carac.codigo_caracteristica == car)).ToList().ForEach(caracteristica => { caracteristica.codigo_cuestionario = codCuestionarioDestino; caracteristica.indicador_valido = false; });
                        //Eliminamos las características que no están en el destino
                        articulo.caracteristicas = articulo.caracteristicas.Except(articulo.caracteristicas.Where(carac => listaCodcaracteristicasNoEnDestino.Any(car => carac.codigo_caracteristica == car)), new caracteristicaEqualityComparer()).ToList();
                        //Características que el destino tiene y que el origen no ha copiado
                        IEnumerable<caracteristica> caracAux = articulosDestino.First().caracteristicas.Where(carac => listaCodcaracteristicasNoEnOrigen.Any(car => carac.codigo_caracteristica == car));
                        //Obtenemos la descripción de los artículos al pegarlos en destino
                        string sDescCorta = string.Empty;
                        // caracAux is a lazy query over the first destination article, enumerated
                        // only by the AddRange below, so the added characteristics carry that
                        // article's current values rather than questionnaire defaults as in the
                        // other overload.
                        string sDescLarga = string.Empty;
                        // The description is built before those characteristics are added, so they
                        // do not contribute to it.
                        obtenerDescripcion(ref sDescCorta, ref sDescLarga, lstGruposCuest, articulo, articuloAuxDescripcion);
                        articulo.descripcion_corta = sDescCorta;
                        articulo.descripcion_larga = sDescLarga;
                        //Añadimos las características que el destino tiene y que el origen no ha copiado
                        articulo.caracteristicas.AddRange(caracAux);
                    });
                    #endregion
                    auxArticulosOrigen.ForEach(a => articulosDestino.Add(a.Clone()));
                    // Same write path as the full match, but the result is copiadoPegadoParcialOK.
                    if (ModificarPropuesta(articulosDestino) == false)
                        return Enumerador.ResultadoCopiarPegar.copiadoPegadoError;
                    return Enumerador.ResultadoCopiarPegar.copiadoPegadoParcialOK;
                }
                #endregion
            }
            catch (Exception)
            {
                respuesta = Enumerador.ResultadoCopiarPegar.copiadoPegadoError;
            }
            return respuesta;
        }

        /// <summary>
        /// Checks only the article's GBAC amount: after the same two joins Validar uses, the first
        /// characteristic flagged importeGebac Si decides the result, and its label is returned
        /// through etiqueta.
        /// </summary>
        public Enumerador.ResultadoValidacion ValidarImporteGBACInformado(articulo articulo,ref string etiqueta)
        {
            try
            {
                List<PROT_CARACTERISTICA> listaCaracteristicas = new List<PROT_CARACTERISTICA>();

                if (ClaseGlobal.Global_PROT_CARACTERISTICAS == null)
                {
                    // Catalog characteristics, one per CODIGO, from the global cache when it is
                    // loaded, otherwise from storage.
                    listaCaracteristicas = new constructorNegocio<PROT_CARACTERISTICA>(this._concurso).ObtenerDatos<PROT_CARACTERISTICA>().DistinctBy(a => a.CODIGO).ToList();
                }
                else
                {
                    listaCaracteristicas = ClaseGlobal.Global_PROT_CARACTERISTICAS.DistinctBy(a => a.CODIGO).ToList();
                }

				List<PROT_DEF_CUESTIONARIO> listaCuestionarios = new List<PROT_DEF_CUESTIONARIO>();

				if (ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS == null)
				{
					// Definitions are kept one per questionnaire and characteristic pair, which is
					// the key of the second join.
					listaCuestionarios = new constructorNegocio<PROT_DEF_CUESTIONARIO>(this._concurso).ObtenerDatos<PROT_DEF_CUESTIONARIO>().DistinctBy(a => new { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();
				}
				else
				{
					listaCuestionarios = ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.DistinctBy(a => new { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();
				}

				// Inner joins: a characteristic whose numeric code has no catalog row, or whose
				// questionnaire and code pair has no definition, is left out, and a non-numeric
				// code makes int.Parse throw.
				List<validacionViewModel> caracteristicasPropuesta = articulo.caracteristicas.Join(
                    listaCaracteristicas,
                    caractArticulo => int.Parse(caractArticulo.codigo_caracteristica),
                    caract => caract.CODIGO,
                    (caractArticulo, caract) => new { caractArticulo.indicador_valido, caractArticulo.valor_caracteristica, caract.DESCRIPCION, caract.CODIGO, caractArticulo.codigo_cuestionario, caract.ETIQUETA, caract.INDICADOR_IMPORTE, caract.LONGITUD_MAXIMA, caract.POSICIONES_DECIMALES, caract.POSICIONES_ENTERAS, caract.TIPO_DATO, caractArticulo }).ToList().Join(
                    listaCuestionarios,
                    caracArt => new { cuesCod = int.Parse(caracArt.codigo_cuestionario), caracCod = caracArt.CODIGO },
                    cues => new { cuesCod = cues.CUES_CODIGO, caracCod = cues.CARA_CODIGO },
                    (caracArt, cues) => new validacionViewModel
                    {
                        carac = caracArt.caractArticulo,
                        indicador_valido = caracArt.indicador_valido,
                        valor_caracteristica = caracArt.valor_caracteristica,
                        descripcion_caracteristica = caracArt.DESCRIPCION,
                        codCaracteristica = caracArt.CODIGO,
                        etiqueta = caracArt.ETIQUETA,
                        indicador_importe = caracArt.INDICADOR_IMPORTE,
                        longitud_maxima = caracArt.LONGITUD_MAXIMA,
                        posiciones_decimales = caracArt.POSICIONES_DECIMALES,
                        posiciones_enteras = caracArt.POSICIONES_ENTERAS,
                        tipo_dato = caracArt.TIPO_DATO,
                        consignacion = cues.CONSIGNACION,
                        indicaciones = cues.INDICACIONES,
                        indicador_etiqueta = cues.INDICADOR_ETIQUETA,
                        valor_maximo = cues.VALOR_MAXIMO,
                        valor_minimo = cues.VALOR_MINIMO,
                        importeGebac = cues.IMPORTEGEBAC,
                        cumplimiento = cues.CUMPLIMIENTO
                    }).ToList();
                // With no flagged characteristic, FirstOrDefault yields null and the access
                // throws, so the method returns error.
                var valorImporteGebac = caracteristicasPropuesta.Where(a => a.importeGebac == (int)Enumerador.ImporteGBAC.Si).FirstOrDefault().valor_caracteristica;
                var importeGebacValido = caracteristicasPropuesta.Where(a => a.importeGebac == (int)Enumerador.ImporteGBAC.Si).FirstOrDefault().indicador_valido;
                // Reports a missing amount only when the value is empty and the stored flag is not
                // already true; otherwise etiqueta is left unchanged.
                if(String.IsNullOrEmpty(valorImporteGebac) && importeGebacValido == false)
                {
                    etiqueta = caracteristicasPropuesta.Where(a => a.importeGebac == (int)Enumerador.ImporteGBAC.Si).FirstOrDefault().etiqueta;
                    return Enumerador.ResultadoValidacion.sinImporteGBAC;
                }
                return Enumerador.ResultadoValidacion.loteValidado;
            }
            catch (Exception)
            {
                return Enumerador.ResultadoValidacion.error;
            }
        }

        #endregion

        #region Métodos privados
        
        /// <summary>
        /// Validates every article of the list, appends one articuloValidacion per article to the
        /// caller's list, updates the caller's article objects in place and, when
        /// guardarInformacion is true, writes the checked articles as the lot file.
        /// </summary>
        public Enumerador.ResultadoValidacion Validar(List<articulo> lote, ref List<articuloValidacion> listaArticulosValidados, Boolean guardarInformacion = true)
        {
            try
            {
                // Clones to store, each holding only the characteristics that passed both joins.
                List<articulo> articulosModificados = new List<articulo>();

                List<PROT_CARACTERISTICA> listaCaracteristicas = new List<PROT_CARACTERISTICA>();

                if (ClaseGlobal.Global_PROT_CARACTERISTICAS == null)
                {
                    // Same cache-or-storage lookup as ValidarImporteGBACInformado, done once for
                    // the whole lot.
                    listaCaracteristicas = new constructorNegocio<PROT_CARACTERISTICA>(this._concurso).ObtenerDatos<PROT_CARACTERISTICA>().DistinctBy(a => a.CODIGO).ToList();
                }
                else
                {
                    listaCaracteristicas = ClaseGlobal.Global_PROT_CARACTERISTICAS.DistinctBy(a => a.CODIGO).ToList();
                }

				List<PROT_DEF_CUESTIONARIO> listaCuestionarios = new List<PROT_DEF_CUESTIONARIO>();

				if (ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS == null)
				{
					listaCuestionarios = new constructorNegocio<PROT_DEF_CUESTIONARIO>(this._concurso).ObtenerDatos<PROT_DEF_CUESTIONARIO>().DistinctBy(a => new { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();
				}
				else
				{
					listaCuestionarios = ClaseGlobal.Global_PROT_DEF_CUESTIONARIOS.DistinctBy(a => new { a.CUES_CODIGO, a.CARA_CODIGO }).ToList();
				}

				// Articles are processed in list order; an exception in any of them abandons the
				// rest, and nothing is written.
				foreach (articulo articulo in lote)
                {
                    #region "Recorremos todas las características del artículo"
                    // Same joins as ValidarImporteGBACInformado; carac in each row is the
                    // article's own characteristic object, so flags set on it change the caller's
                    // article.
                    List<validacionViewModel> datos = articulo.caracteristicas.Join(
                        listaCaracteristicas,
                        caractArticulo => int.Parse(caractArticulo.codigo_caracteristica),
                        caract => caract.CODIGO,
                        (caractArticulo, caract) => new { caractArticulo.indicador_valido, caractArticulo.valor_caracteristica, caract.DESCRIPCION, caract.CODIGO, caractArticulo.codigo_cuestionario, caract.ETIQUETA, caract.INDICADOR_IMPORTE, caract.LONGITUD_MAXIMA, caract.POSICIONES_DECIMALES, caract.POSICIONES_ENTERAS, caract.TIPO_DATO, caractArticulo }).ToList().Join(
                        listaCuestionarios,
                        caracArt => new { cuesCod = int.Parse(caracArt.codigo_cuestionario), caracCod = caracArt.CODIGO },
                        cues => new { cuesCod = cues.CUES_CODIGO, caracCod = cues.CARA_CODIGO },
                        (caracArt, cues) => new validacionViewModel
                        {
                            carac = caracArt.caractArticulo,
                            indicador_valido = caracArt.indicador_valido,
                            valor_caracteristica = caracArt.valor_caracteristica,
                            descripcion_caracteristica = caracArt.DESCRIPCION,
                            codCaracteristica = caracArt.CODIGO,
                            etiqueta = caracArt.ETIQUETA,
                            indicador_importe = caracArt.INDICADOR_IMPORTE,
                            longitud_maxima = caracArt.LONGITUD_MAXIMA,
                            posiciones_decimales = caracArt.POSICIONES_DECIMALES,
                            posiciones_enteras = caracArt.POSICIONES_ENTERAS,
                            tipo_dato = caracArt.TIPO_DATO,
                            consignacion = cues.CONSIGNACION,
                            indicaciones = cues.INDICACIONES,
                            indicador_etiqueta = cues.INDICADOR_ETIQUETA,
                            valor_maximo = cues.VALOR_MAXIMO,
                            valor_minimo = cues.VALOR_MINIMO,
                            importeGebac = cues.IMPORTEGEBAC,
                            cumplimiento = cues.CUMPLIMIENTO
                        }).ToList();

                    // One entry per joined characteristic; listaValidaciones null marks a
                    // characteristic that passed.
                    List<caracteristicaValidacion> caracteristicasValidadas = new List<caracteristicaValidacion>();
                    // Characteristics kept in the stored clone, in join order.
                    List<caracteristica> caracteristicasArticulo = new List<caracteristica>();

                    datos.ForEach(carac =>
                    {
                        // List-type characteristics (cumplimiento L) get only the required-value
                        // check; all others go through the text and numeric branch.
                        if (carac.cumplimiento == Enumerador.TipoCumplimentacion.L.ToString())
                        {
                            #region "Validación características lista"
                            List<caracteristicaValidacion.stValidacion> validacionresultado = new List<caracteristicaValidacion.stValidacion>();

                            // The value after the first semicolon, e.g. '3;Rojo' gives 'Rojo';
                            // with no semicolon IndexOf gives -1 and the whole string is used. A
                            // null value throws, and the whole validation returns error.
                            var valor = carac.valor_caracteristica.Substring(carac.valor_caracteristica.IndexOf(";") + 1);

                            //Validar si la característica forma parte de la consignación requerida, en caso de serlo y no tenga datos
                            if (carac.consignacion == Enumerador.CONSIGNACION.R.ToString() && String.IsNullOrEmpty(valor.Trim()))
                            {
                                carac.indicador_valido = false;
                                // The message pairs the label with the questionnaire's indications
                                // text.
                                caracteristicaValidacion.stValidacion v = new caracteristicaValidacion.stValidacion()
                                {
                                    sPROPIEDAD = carac.etiqueta,
                                    sVALOR = carac.indicaciones
                                };
                                validacionresultado.Add(v);
                            }

                            // Any message marks both the row and the stored characteristic
                            // invalid; otherwise both become valid.
                            if (validacionresultado.Any())
                            {
                                #region "Características sin validar"
                                carac.indicador_valido = false;
                                carac.carac.indicador_valido = false;
                                //Insertar caracteristica sin validar
                                caracteristicasValidadas.Add(new caracteristicaValidacion()
                                {
                                    caracteristica = carac.carac,
                                    descripcion = carac.descripcion_caracteristica,
                                    listaValidaciones = validacionresultado
                                });
                                caracteristicasArticulo.Add(carac.carac);

                                #endregion
                            }
                            else
                            {
                                #region "Características validadas"
                                carac.indicador_valido = true;
                                carac.carac.indicador_valido = true;
                                //Insertar caracteristica validada
                                caracteristicasValidadas.Add(new caracteristicaValidacion()
                                {
                                    caracteristica = carac.carac,
                                    descripcion = carac.descripcion_caracteristica,
                                    listaValidaciones = null
                                });
                                caracteristicasArticulo.Add(carac.carac);
                                #endregion
                            }
                            #endregion
                        }
                        else
                        {
                            #region "Validación características caja/área de texto"
                            List<caracteristicaValidacion.stValidacion> validacionresultado = new List<caracteristicaValidacion.stValidacion>();

                            var valor = carac.valor_caracteristica.Substring(carac.valor_caracteristica.IndexOf(";") + 1);

                            // Whether a missing required value is reported for this
                            // characteristic.
                            bool esCarConsigObligatoria = false;
                            //La característica es de consignación requerida
                            if (carac.importeGebac == (int)Enumerador.ImporteGBAC.Si)
                            {
                                // For the GBAC amount, the requirement looks at the current
                                // indicador_valido of the first GBAC row in datos, not at the
                                // value, so a required amount is reported unless that flag is
                                // already true.
                                esCarConsigObligatoria =
                                    carac.consignacion == Enumerador.CONSIGNACION.R.ToString() &&
                                    !datos.Where(a => a.importeGebac == (int)Enumerador.ImporteGBAC.Si).FirstOrDefault().indicador_valido;
                            }
                            else
                            {
                                // Other characteristics are reported only when required and blank.
                                esCarConsigObligatoria = (carac.consignacion == Enumerador.CONSIGNACION.R.ToString() && String.IsNullOrEmpty(valor.Trim()));
                            }

                            // Blank values skip the numeric checks; only the requirement above can
                            // then fail them.
                            if (!String.IsNullOrEmpty(valor.Trim()))
                            {
                                // Characteristics of other data types get no format checks.
                                if (carac.tipo_dato == Enumerador.TipoDatoCaracteristica.N.ToString())
                                {
                                    #region "VALIDACION NUMÉRICA"
                                    // A GBAC amount whose minimum and maximum are both "0" skips
                                    // every numeric check.
                                    Boolean importeSinLimites =
                                        carac.importeGebac == (int)Enumerador.ImporteGBAC.Si &&
                                        !String.IsNullOrEmpty(carac.valor_minimo) && carac.valor_minimo == "0" &&
                                        !String.IsNullOrEmpty(carac.valor_maximo) && carac.valor_maximo == "0";

                                    if (!importeSinLimites)
                                    {
                                        decimal numerico;
                                        int numericoEntero;
                                        // Each check defaults to passing, so a branch that does
                                        // not run a check leaves it satisfied.
                                        Boolean posicionesEnterasValidas = true, posicionesDecimalesValidas = true, intervalo = true, intervalo_min = true, intervalo_max = true, longitudValida = true;

                                        // Whole numbers: only length and range are checked, and
                                        // the length counts every character including a sign, e.g.
                                        // '-123' against a maximum of 3 fails.
                                        if (Int32.TryParse(valor, out numericoEntero))
                                        {
                                            #region "VALIDACION NUMERICO ENTERO"

                                            longitudValida = valor.Length <= carac.longitud_maxima;

                                            if (!String.IsNullOrWhiteSpace(carac.valor_maximo))
                                            {
                                                // Compare <= 0 means at most the maximum; bounds are
                                                // parsed from the definition and throw if not
                                                // numeric.
                                                intervalo_max = decimal.Compare(numericoEntero, decimal.Parse(carac.valor_maximo)) <= 0;
                                            }
                                            if (!String.IsNullOrWhiteSpace(carac.valor_minimo))
                                            {
                                                intervalo_min = decimal.Compare(numericoEntero, decimal.Parse(carac.valor_minimo)) >= 0;
                                            }
                                            intervalo = intervalo_max && intervalo_min;
                                            #endregion
                                        }
                                        else if (decimal.TryParse(valor, out numerico))
                                        {
                                            #region "VALIDACION NUMERICO DECIMAL"

                                            // Decimals, parsed in the current culture: the length
                                            // ignores '.', ',', '-' and '+', e.g. '-1.234,56'
                                            // counts 6.
                                            longitudValida = valor.Replace(".", "").Replace(",", "").Replace("-", "").Replace("+", "").Length <= carac.longitud_maxima;

                                            // The code treats ',' as the decimal separator: with
                                            // none, the definition must allow zero decimals; with
                                            // one, the digits after it must match exactly, e.g.
                                            // '12,5' fails when two decimals are required.
                                            if (valor.IndexOf(",") == -1)
                                            {
                                                posicionesDecimalesValidas = carac.posiciones_decimales == 0;
                                            }
                                            else
                                            {
                                                posicionesDecimalesValidas = valor.Substring(valor.IndexOf(",") + 1).Length == carac.posiciones_decimales;
                                            }
                                            // Integer digits of the truncated absolute value, e.g.
                                            // 123,45 has 3 and needs posiciones_enteras of at
                                            // least 3.
                                            posicionesEnterasValidas = carac.posiciones_enteras >= Math.Truncate(Math.Abs(numerico)).ToString().Length;

                                            if (!String.IsNullOrWhiteSpace(carac.valor_maximo))
                                            {
                                                // Compare != 1 means not greater, so both bounds are
                                                // inclusive, e.g. 100,5 against a maximum of 100
                                                // fails.
                                                intervalo_max = decimal.Compare(numerico, decimal.Parse(carac.valor_maximo)) != 1;
                                            }
                                            if (!String.IsNullOrWhiteSpace(carac.valor_minimo))
                                            {
                                                intervalo_min = decimal.Compare(decimal.Parse(carac.valor_minimo), numerico) != 1;
                                            }
                                            intervalo = intervalo_max && intervalo_min;

                                            #endregion
                                        }
                                        else
                                        {
                                            // Text that parses as neither reports only this
                                            // message, since the other flags stay true.
                                            validacionresultado.Add(new caracteristicaValidacion.stValidacion()
                                            {
                                                sPROPIEDAD = carac.etiqueta + ": ",
                                                sVALOR = "El valor debe ser numérico"
                                            });
                                        }

                                        // All failed checks are collected, so one value can yield
                                        // several messages.
                                        if (!longitudValida)
                                        {
                                            caracteristicaValidacion.stValidacion x = new caracteristicaValidacion.stValidacion()
                                            {
                                                sPROPIEDAD = carac.etiqueta + ": ",
                                                sVALOR = "La longitud debe ser igual o inferior a " + carac.longitud_maxima
                                            };

                                            validacionresultado.Add(x);
                                        }
                                        if (!posicionesDecimalesValidas)
                                        {
                                            caracteristicaValidacion.stValidacion x = new caracteristicaValidacion.stValidacion()
                                            {
                                                sPROPIEDAD = carac.etiqueta + ": ",
                                                sVALOR = "El número de posiciones decimales es " + carac.posiciones_decimales
                                            };

                                            validacionresultado.Add(x);
                                        }
                                        if (!posicionesEnterasValidas)
                                        {
                                            caracteristicaValidacion.stValidacion x = new caracteristicaValidacion.stValidacion()
                                            {
                                                sPROPIEDAD = carac.etiqueta + ": ",
                                                sVALOR = "El número máximo de posiciones enteras es " + carac.posiciones_enteras
                                            };

                                            validacionresultado.Add(x);
                                        }
                                        if (!intervalo)
                                        {
                                            caracteristicaValidacion.stValidacion x = new caracteristicaValidacion.stValidacion()
                                            {
                                                sPROPIEDAD = carac.etiqueta + ": ",
                                                sVALOR = "El número debe estar en un intervalo entre " + carac.valor_minimo + " y " + carac.valor_maximo
                                            };

                                            validacionresultado.Add(x);
                                        }
                                    }
                                    #endregion

                                }
                            }

                            // The requirement message is added after any format messages.
                            if (esCarConsigObligatoria)
                            {
                                carac.indicador_valido = false;
                                caracteristicaValidacion.stValidacion v = new caracteristicaValidacion.stValidacion()
                                {
                                    sPROPIEDAD = carac.etiqueta,
                                    sVALOR = carac.indicaciones
                                };
                                validacionresultado.Add(v);
                            }

                            if (validacionresultado.Any())
                            {
                                #region "Características sin validar"
                                carac.indicador_valido = false;
                                carac.carac.indicador_valido = false;
                                //Insertar caracteristica sin validar
                                caracteristicasValidadas.Add(new caracteristicaValidacion()
                                {
                                    caracteristica = carac.carac,
                                    descripcion = carac.descripcion_caracteristica,
                                    listaValidaciones = validacionresultado
                                });
                                caracteristicasArticulo.Add(carac.carac);
                                #endregion
                            }
                            else
                            {
                                #region "Características validadas"
                                carac.indicador_valido = true;
                                carac.carac.indicador_valido = true;
                                //Insertar característica validada
                                caracteristicasValidadas.Add(new caracteristicaValidacion()
                                {
                                    caracteristica = carac.carac,
                                    descripcion = carac.descripcion_caracteristica,
                                    listaValidaciones = null
                                });
                                caracteristicasArticulo.Add(carac.carac);
                                #endregion
                            }
                            #endregion
                        }
                    });

                    //Actualizamos la información del artículo

                    articulo.resultado_validacion = ((caracteristicasValidadas.Any(x => x.listaValidaciones != null)) ? (int)articulo.enumResultado_validacion.articuloValidadoResultadoIncompleto : (int)articulo.enumResultado_validacion.articuloValidadoResultadoCorrecto);
                    // The article's result, set just above, is incomplete as soon as one
                    // characteristic has messages; the article and its per-characteristic results
                    // go to the caller's list.
                    listaArticulosValidados.Add(new articuloValidacion()
                    {
                        articuloV = articulo,
                        caracteristicasV = caracteristicasValidadas
                    });

                    // The stored copy replaces the characteristic list with the joined ones, so
                    // characteristics missing from the catalog or definitions are dropped from the
                    // saved file.
                    articulo articuloModificado = articulo.Clone();
                    articuloModificado.caracteristicas = caracteristicasArticulo;

                    articulosModificados.Add(articuloModificado);
                    #endregion
                }
                if (guardarInformacion)
                {
                    // Writes only the checked articles, as the whole lot file for _lote.
                    if (!ModificarPropuesta(articulosModificados))
                    {
                        return Enumerador.ResultadoValidacion.errorModificarPropuesta;
                    }
                }
                // Checks the whole caller list, so entries it held before this call also count.
                if (listaArticulosValidados.Any(a => a.caracteristicasV.Any(b => b.listaValidaciones != null))) return Enumerador.ResultadoValidacion.loteNOValidado;
                return Enumerador.ResultadoValidacion.loteValidado;

            }
            catch (Exception)
            {
                // Any exception, such as a non-numeric code or bound, returns error; by then
                // earlier articles may already have been updated in memory.
                return Enumerador.ResultadoValidacion.error;
            }
        }
        /// <summary>
        /// Appends a dot and the next number padded to four digits, e.g. ("ABC", 4) gives
        /// "ABC.0005"; beyond that the number just grows, e.g. 9999 gives "ABC.10000".
        /// </summary>
        public static string generarSecuencial(string sCODIGO_INTERNO, int iValorSecuencial)
        {
            return sCODIGO_INTERNO + String.Format(".{0}", ((iValorSecuencial + 1).ToString("0000")));
        }

        /// <summary>
        /// Builds both descriptions from lstGruposCuest in list order: each definition with a
        /// non-empty value in artPropuesta adds its display value to the short text directly and to
        /// the long text through a dictionary keyed by DESCLARGA_ORDEN, sorted at the end.
        /// sDescCorta is appended to what the caller passed; sDescLarga is replaced.
        /// </summary>
        public void obtenerDescripcion(ref string sDescCorta, ref string sDescLarga, List<PROT_DEF_CUESTIONARIO> lstGruposCuest, articulo artPropuesta, articulo artCopiarPegar = null)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Dictionary<int, string> dcDescLarga = new Dictionary<int, string>();
            string sDescLargaAux = string.Empty;
            foreach (PROT_DEF_CUESTIONARIO definicion in lstGruposCuest.ToList())
            {
                // The definition's flags decide membership: DESCCORTA_COMPONE for the short text,
                // DESCLARGA_COMPONE for the long one and INDICADOR_ETIQUETA for a label in the
                // short one.
                bool bDescCorta = Convert.ToBoolean(definicion.DESCCORTA_COMPONE);
                bool bDescLarga = Convert.ToBoolean(definicion.DESCLARGA_COMPONE);
                bool bEtiqueta = Convert.ToBoolean(definicion.INDICADOR_ETIQUETA);
                int? iCODIGO_LISTA = definicion.LIST_CODIGO;
                string cumplimiento = definicion.CUMPLIMIENTO;

                // One catalog lookup per definition, for its label.
                PROT_CARACTERISTICA prot_caracteristica = new negocioProtCaracteristica().GetDescripcionCaracteristica(definicion.CARA_CODIGO);
                string etiqueta = prot_caracteristica.ETIQUETA;

                string dato = string.Empty;
                string datoAux = string.Empty;
                // A characteristic missing from the article, or with an empty value, adds nothing
                // to either description.
                if (artPropuesta.caracteristicas.Where(x => x.codigo_caracteristica.Equals(Convert.ToString(definicion.CARA_CODIGO))).FirstOrDefault() != null) { datoAux = artPropuesta.caracteristicas.Where(x => x.codigo_caracteristica.Equals(Convert.ToString(definicion.CARA_CODIGO))).FirstOrDefault().valor_caracteristica; }

                // When artCopiarPegar is given it must hold every code in lstGruposCuest, or the
                // value access throws.
                if (artCopiarPegar != null)  { dato = artCopiarPegar.caracteristicas.Where(x => x.codigo_caracteristica.Equals(Convert.ToString(definicion.CARA_CODIGO))).FirstOrDefault().valor_caracteristica; }

                string valorDescripcion = string.Empty;
                if (!String.IsNullOrEmpty(datoAux))                
                {
                    // List values: with LIST_CODIGO not 0 (a null code also passes) and the
                    // separator not at the start, the text after the separator is shown, e.g.
                    // '5;Azul' with ';' gives 'Azul'; a missing separator gives the whole value.
                    if ((cumplimiento == Enumerador.TipoCumplimentacion.L.ToString() && iCODIGO_LISTA != 0) && datoAux.IndexOf(definicion.LISTA_SEPARADOR) != 0)
                    {
                        // Taken from artCopiarPegar when given, although the emptiness test above
                        // used artPropuesta's value.
                        valorDescripcion = artCopiarPegar != null ? dato.Substring(dato.IndexOf(definicion.LISTA_SEPARADOR) + 1) : datoAux.Substring(datoAux.IndexOf(definicion.LISTA_SEPARADOR) + 1);
                    }
                    else if(definicion.IMPORTEGEBAC == (int)Enumerador.ImporteGBAC.Si && datoAux.IndexOf(definicion.LISTA_SEPARADOR) != -1)
                    {
                        // GBAC amounts drop the part up to the separator only when the separator
                        // is present.
                        valorDescripcion = datoAux.Substring(datoAux.IndexOf(definicion.LISTA_SEPARADOR) + 1);
                    }
                    else
                    {
                        valorDescripcion = datoAux;
                    }
                    if (bDescCorta)
                    {
                        // The short text follows lstGruposCuest order, e.g. label Color and value
                        // Rojo give 'Color: Rojo. ' with INDICADOR_ETIQUETA set, else 'Rojo. '.
                        sDescCorta = sDescCorta + (bEtiqueta ? etiqueta + ": " + valorDescripcion + ". " : valorDescripcion + ". ");
                    }
                    if (bDescLarga)
                    {
                        // The long text always carries the label; two definitions with the same
                        // DESCLARGA_ORDEN make Add throw ArgumentException, which CopiarPegar
                        // reports as copiadoPegadoError.
                        dcDescLarga.Add(definicion.DESCLARGA_ORDEN, etiqueta + ": " + valorDescripcion + ". ");
                    }
                }
            }
            if (dcDescLarga.Any())
            {
                // Ascending DESCLARGA_ORDEN fixes the long-text order regardless of list order.
                dcDescLarga.OrderBy(a => a.Key).ToList().ForEach(item => { sDescLargaAux += item.Value; });
            }
            // Empty when no definition contributes to the long text.
            sDescLarga = sDescLargaAux;
        }
        #endregion
    }
 }
