/*
 * Static helpers that turn result enums into Spanish messages for the user, plus a short wait that
 * loops until the system tick count moves on. Each formatter switches on one enum and starts from
 * a fallback text, so values with no case return that fallback. formatearResultadoOferta also
 * reads the tramitación type stored in ClaseGlobal by AppManager.obtenerConfiguracion to choose
 * between offer and form wording.
 */
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using System;
using System.Security.Cryptography;
using System.Threading;
using static nuevoProteo.Proteo.Arquitectura.clases.Enumerador;
using static nuevoProteo.Proteo.Arquitectura.clases.objetos.ClaseGlobal;
using static nuevoProteo.Proteo.Arquitectura.clases.objetos.articulo;

namespace nuevoProteo.Proteo.Arquitectura.clases
{
    /// <summary>
    /// Clase con funciones que pueden ser utilizadas en cualquier clase.
    /// </summary>
    public static class FuncionesAuxiliares
    {
        /// <summary>
        /// Wait until the tick count changes
        /// </summary>
        /// <returns>True when the tick count changes</returns>
        public static bool Sleep(string valor)
        {
            // Sleeps 1 ms per pass and returns true once the current DateTime.Now.Ticks, as a
            // string, differs from valor; if valor is not the current tick string the loop ends
            // after the first pass.
            do
            {
                Thread.Sleep(1);
            } while (valor == DateTime.Now.Ticks.ToString());

            return true;
        }

        /// <summary>
        /// Texts describe the lot-level outcome of the rules-engine validation.
        /// </summary>
        public static string formatearResultadoValidacion(Enumerador.ResultadoValidacion resultado)
        {
            // Returned for values with no case below: errorModificarPropuesta, sinImporteGBAC, or
            // any undefined cast value.
            string auxValor = @"Imposible determinar el mapeo del valor";

            switch (resultado)
            {
                case Enumerador.ResultadoValidacion.loteValidado:
                    auxValor = @"Se ha pasado el proceso de validación y el lote es correcto.";
                    break;
                case Enumerador.ResultadoValidacion.loteNOValidado:
                    auxValor = @"Se ha pasado el proceso de validación y el lote contiene artículos que deben ser revisados.";
                    break;
                case Enumerador.ResultadoValidacion.error:
                    // The two NewLine calls leave a blank line between the failure statement and
                    // the advice, as in the copy-paste messages.
                    auxValor = @"El proceso de validación ha generado un error." + Environment.NewLine + Environment.NewLine
                    + @"Revise los artículos contenidos en el lote y vuelva a ejecutar el proceso de validación sobre dicho lote.";
                    break;
                default:
                    break;
            }

            return auxValor;
        }

        public static string formatearResultadoOferta(Enumerador.ResultadoGeneracionOferta resultado)
        {
            // Starts empty, so an undefined enum value returns an empty string.
            string auxValor = string.Empty;

            // Each of these four picks offer wording only when the loaded type equals AcuerdoMarco
            // and form wording for any other value. Example: with AcuerdoMarco the OK case yields
            // "Oferta generada correctamente.", otherwise "Formulario generado correctamente."
            string nombreConArticulo = ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)enumTipoTramitacion.AcuerdoMarco ? "la oferta" : "el formulario";
            string nombre = ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)enumTipoTramitacion.AcuerdoMarco ? "oferta" : "formulario";
            string textoGenerado = ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)enumTipoTramitacion.AcuerdoMarco ? "Oferta generada" : "Formulario generado";
            string textoIncorrecto = ClaseGlobal._nTipoTramitacion_AM_SDA_Cargada == (int)enumTipoTramitacion.AcuerdoMarco ? "la oferta incorrecta" : "el formulario incorrecto";

            switch (resultado)
            {
                case Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaErrorParcial:
                    // Example with a non-AcuerdoMarco type: "El sistema no ha podido realizar el
                    // formulario correctamente. Ha habido operaciones indeterminadas que han
                    // dejado el formulario incorrecto."
                    auxValor = @"El sistema no ha podido realizar " + nombreConArticulo + " correctamente. Ha habido operaciones indeterminadas que han dejado " + textoIncorrecto + @".";
                    break;
                case Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaErrorTodos:
                    // nombre appears twice, so with AcuerdoMarco the message ends "...propuesta de
                    // oferta y vuelva a intentar generar su correspondiente oferta."
                    auxValor = @"El sistema no ha podido realizar " + nombreConArticulo + " correctamente. Por favor, revise la información de la propuesta de " +
                        nombre + " y vuelva a intentar generar su correspondiente " + nombre + @".";
                    break;
                case Enumerador.ResultadoGeneracionOferta.resultadoGeneracionOfertaOK:
                    auxValor = textoGenerado + @" correctamente.";
                    break;
                default:
                    break;
            }

            return auxValor;
        }

        public static string formatearResultadoImportacion(Enumerador.RESULTADO_IMPORTACION resultado)
        {
            // There is no default case, so a value outside RESULTADO_IMPORTACION returns this
            // empty string.
            string textoResultado = @"";

            switch (resultado)
            {
                case RESULTADO_IMPORTACION.SIN_DETERMINAR:
                    textoResultado = @"No se ha podido determinar el resultado de esta importación."
                        + @" Ha habido operaciones indeterminadas que han dejado el sistema inestable.";
                    break;
                case RESULTADO_IMPORTACION.OK:
                    textoResultado = @"Importación realizada con éxito.";
                    break;
                case RESULTADO_IMPORTACION.OK_PARCIAL:
                    textoResultado = @"Se ha realizado la importación de forma parcial. Revise la información importada.";
                    break;
                // OK_CERRARCONTEXTO still reports the import as done; only the temporary files
                // left open are flagged.
                case RESULTADO_IMPORTACION.OK_CERRARCONTEXTO:
                    textoResultado = @"Se ha realizado la importación, pero hay archivos temporales que no han sido cerrados al finalizar el proceso.";
                    break;
                case RESULTADO_IMPORTACION.ERROR:
                    textoResultado = @"Se ha producido un error grave que ha dejado el proceso incompleto."
                        + @" No se ha realizado la importación.";
                    break;
                case RESULTADO_IMPORTACION.ERROR_CREARCONTEXTO:
                    textoResultado = @"No se ha podido crear el contexto para poder realizar la importación. ";
                    break;
                case RESULTADO_IMPORTACION.AM_INCOMPATIBLE_CONCURSO:
                    textoResultado = @"El archivo de exportación forma parte de un acuerdo marco/SDA," +
                      " que no es el mismo que existe en el destino donde se desea realizar la importación.";
                    break;
                case RESULTADO_IMPORTACION.AM_INCOMPATIBLE_EMPRESA:
                    textoResultado = @"El archivo de exportación pertenece a una empresa," +
                      " que no es la misma que existe en el destino donde se desea realizar la importación.";
                    break;
            }
            return textoResultado;
        }

        /// <summary>
        /// Función que formatea en un texto amigable el resultado del copiado y pegado
        /// </summary>
        public static string formatearResultadoCopiarPegar(Enumerador.ResultadoCopiarPegar resultado)
        {
            // Fallback for any value with no case; all five defined members are handled below.
            string auxValor = @"Imposible determinar el mapeo del valor";

            switch (resultado)
            {
                case Enumerador.ResultadoCopiarPegar.copiadoPegadoParcialOK:
                    // Partial success: the copy finished but some characteristics could not be
                    // carried over, so the message asks the user to check the copied data.
                    auxValor = @"El proceso de copiado y pegado se ha realizado correctamente." + Environment.NewLine + Environment.NewLine
                        + @"Algunas de las características del origen y destino, no han podido ser copiadas." +
                        " Por favor, revise la información para verificar los datos copiados. ";
                    break;
                case Enumerador.ResultadoCopiarPegar.superadoNumeroMaximoArticulos:
                    auxValor = @"No se ha podido realizar esta operación de copia y pegado." + Environment.NewLine + Environment.NewLine
                        + @"Se ha superado el número máximo de artículos que puede contener el lote.";
                    break;
                case Enumerador.ResultadoCopiarPegar.copiadoPegadoError:
                    auxValor = @"El proceso de copiado y pegado ha generado un error." + Environment.NewLine + Environment.NewLine
                        + @"Revise los artículos contenidos en el lote que desea copiar y el lote destino. Vuelva a ejecutar el proceso de validación sobre dicho lote.";
                    break;
                case Enumerador.ResultadoCopiarPegar.copiadoPegadoTodoOK:
                    auxValor = @"El proceso de copiado y pegado se ha realizado correctamente.";
                    break;
                case Enumerador.ResultadoCopiarPegar.copiadoPegadoNoPosible:
                    auxValor = @"El proceso de copiado y pegado no puede realizarse." + Environment.NewLine + Environment.NewLine
                    + @"Revise los artículos contenidos en el lote que desea copiar y el lote destino. Vuelva a ejecutar el proceso de validación sobre dicho lote.";
                    break;
                default:
                    break;
            }

            return auxValor;
        }

        /// <summary>
        /// Maps an article's validation state to a short status word shown to the user; only these
        /// three members are handled.
        /// </summary>
        public static string formatearResultadoValidacionArticulo(enumResultado_validacion resultado)
        {
            // Returned for any other member of enumResultado_validacion or an undefined value.
            string auxValor = @"Imposible determinar el mapeo del valor";

            switch (resultado)
            {
                case enumResultado_validacion.articuloNOValidado:
                    auxValor = @"No revisado.";
                    break;

                case enumResultado_validacion.articuloValidadoResultadoCorrecto:
                    auxValor = @"CORRECTO.";
                    break;
                case enumResultado_validacion.articuloValidadoResultadoIncompleto:
                    auxValor = @"REVISAR.";
                    break;

                default:
                    break;
            }

            return auxValor;
        }
    }
}
