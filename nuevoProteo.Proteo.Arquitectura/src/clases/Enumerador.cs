/*
 * Groups shared integer constants, user-facing message strings and the enums used to report
 * results across the application; FuncionesAuxiliares turns several of these result enums into
 * Spanish messages.
 */
namespace nuevoProteo.Proteo.Arquitectura.clases
{
    /// <summary>
    /// Enumerador General
    /// </summary>
    public class Enumerador
    {
        public const int ZERO = 0;
        public const int UNO = 1;
        public const int MENOSUNO = -1;
        public const int DOS = 2;
        public const int NOVENTAYNUEVE = 99;

        public const string APLICACION_OPERACION_OK = "Operación realizada correctamente.";
        public const string APLICACION_OPERACION_ERROR = "La operación no se ha podido completar.";
        public const string APLICACION_MSGBOX_CAPTION = "Aviso de aplicación.";

        /// <summary>
        /// Explicit values keep the numbers fixed when members are cast to int;
        /// formatearResultadoOferta returns an empty string for any value outside these three.
        /// </summary>
        public enum ResultadoGeneracionOferta
        {
            resultadoGeneracionOfertaOK = 0,
            resultadoGeneracionOfertaErrorTodos = 1,
            resultadoGeneracionOfertaErrorParcial = 2,
        }

        public enum TipoCumplimentacion
        {
            L,
            V
        }

        public enum TipoAccion
        {
            Ninguna = 0,
            AltaArticulo = 1,
            ModificacionArticulo = 2,
            VisualizaciónArticulo = 3,
            RevisionArticulo = 4
        }

        public enum NivelesAM
        {
            ERROR = 0,
            TIPO = 1,
            SUBTIPO = 2,
            CLASE = 3
        }

        public enum enumGenerarOferta
        {
            unFicheroTodosLosLotes = 0,
            unFicheroPorlote = 1
        }

        public enum TipoDatoCaracteristica
        {
            N,
            A
        }

        public enum eFiltroEstadoArticulo
        {
            ERRONEOS = 0,
            CORRECTOS = 1,
            TODOS = 2
        }

        /// <summary>
        /// formatearResultadoCopiarPegar has a message for all five members; numbering starts at
        /// partial success, not at full success.
        /// </summary>
        public enum ResultadoCopiarPegar
        {
            copiadoPegadoParcialOK = 0,
            copiadoPegadoTodoOK = 1,
            copiadoPegadoNoPosible = 2,
            superadoNumeroMaximoArticulos = 3,
            copiadoPegadoError = 4            
        }

        /// <summary>
        /// Resultado de la validación con el motor de reglas por lote
        /// </summary>
        public enum ResultadoValidacion
        {
            /// <summary>
            /// Only the first three members have a text in formatearResultadoValidacion;
            /// errorModificarPropuesta and sinImporteGBAC fall to its default message.
            /// </summary>
            loteValidado,
            loteNOValidado,
            error,
            errorModificarPropuesta,
            sinImporteGBAC
        }

        /// <summary>
        /// Every member has its own message in formatearResultadoImportacion; a value outside this
        /// set yields an empty string there.
        /// </summary>
        public enum RESULTADO_IMPORTACION
        {
            SIN_DETERMINAR = 0,
            OK = 1,
            OK_PARCIAL = 2,
            OK_CERRARCONTEXTO = 3,
            ERROR = 4,
            ERROR_CREARCONTEXTO = 5,
            AM_INCOMPATIBLE_CONCURSO = 6,
            AM_INCOMPATIBLE_EMPRESA = 7
        }

        public enum CONSIGNACION
        {
            O, R
        }

        public enum enumNoMostrar
        {
            MOSTRAR = 0,
            NO_MOSTRAR = 1
        }

        public enum ImporteGBAC
        {
            No = 0,
            Si = 1
        }
    }
}
