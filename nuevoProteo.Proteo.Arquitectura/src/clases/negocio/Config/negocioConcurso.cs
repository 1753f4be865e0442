/*
 * Business logic for competitions. Static helpers build a competition code by joining CONC_NUMERO
 * and CONC_FECHA, then split it again: "052021" gives number "05" and year 2021. Any exception,
 * from a short, null or non-numeric code, yields an empty string or null instead of being thrown.
 */
using System;
using System.Linq;
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using System.Windows.Forms;
using nuevoProteo.Framework.Infraestructura;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Config
{
    public class negocioConcurso : constructorNegocio<PROT_CONCURSO>
    {
        public negocioConcurso(PROT_CONCURSO concurso)
            : base(concurso) { }


        public static string obtenerCodigoConcurso(PROT_CONCURSO concurso) {
            return string.Concat(concurso.CONC_NUMERO, concurso.CONC_FECHA);
        }

        public static string obtenerNumero(string codigoConcurso) {
            try { return codigoConcurso.Substring(0, 2); }
            catch (Exception ex) { return string.Empty; }
        }

        public static int? obtenerAño(string codigoConcurso) {
            try { return Convert.ToInt32(codigoConcurso.Substring(2, 4)); }
            catch (Exception ex) { return null; }
        }

        /// <summary>
        /// Returns the first record ObtenerDatos yields, or null when there is none or the query
        /// throws.
        /// </summary>
        public PROT_CONCURSO obtenerConcurso(PROT_CONCURSO concurso) {
            try { return ObtenerDatos<PROT_CONCURSO>().FirstOrDefault(); }
            catch (Exception ex) { return null; }
        }
    }
}
