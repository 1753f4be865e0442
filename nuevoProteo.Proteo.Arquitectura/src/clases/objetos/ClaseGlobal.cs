/*
 * Static, process-wide store of the loaded framework agreement and draft, shared by every form.
 * The lists stay null until they are loaded.
 */
using System.Collections.Generic;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;

namespace nuevoProteo.Proteo.Arquitectura.clases.objetos
{
    /// <summary>
    /// Datos del acuerdo marco y del borrador cargados en memoria; null mientras no se cargan,
    /// y entonces se leen de sus ficheros
    /// </summary>
    public static class ClaseGlobal
    {
        public enum enumTipoTramitacion
        {
            AcuerdoMarco = 1,
            SDA = 2
        }

        public class Global_lotesPropuesta
        {
            public string lote { get; set; }
            public List<articulo> articulos { get; set; }
        }

        /// <summary>
        /// Stored as an int set to AcuerdoMarco (1). Compare it with a cast enumTipoTramitacion
        /// value.
        /// </summary>
        public static int _nTipoTramitacion_AM_SDA_Cargada = (int)enumTipoTramitacion.AcuerdoMarco;
        public static bool vieneDeRevision;
        public static List<Global_lotesPropuesta> Global_propuesta;
        /// <summary>
        /// This is the only collection created at startup, so it can be used before any data is
        /// loaded. Every other collection needs a null check.
        /// </summary>
        public static Dictionary<string, int> Global_dicLoteNumeroArticulos = new Dictionary<string, int>();
        public static List<PROT_CARACTERISTICA> Global_PROT_CARACTERISTICAS;
        public static List<PROT_CARACTERISTICA_GRUPO> Global_PROT_CARACTERISTICAS_GRUPOS;
        public static List<PROT_CONCURSO_CLASES> Global_PROT_CONCURSO_CLASES;
        public static List<PROT_CUESTIONARIO> Global_PROT_CUESTIONARIOS;
        public static List<PROT_DEF_CUESTIONARIO> Global_PROT_DEF_CUESTIONARIOS;
        public static List<PROT_VALOR> Global_PROT_VALORES;
        public static List<PROT_VALOR_LISTA> Global_PROT_VALORES_LISTAS;
    }
}
