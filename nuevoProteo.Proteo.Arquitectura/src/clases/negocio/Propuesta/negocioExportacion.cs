/*
 * Packs a proposal directory into a zip in the export directory, copies it to a file with the same
 * base name and a .proteo extension, then deletes the zip. exportarPropuesta drives these steps
 * and raises realizandoOperacion five times along the way, the last after the zip is gone. Each
 * notification takes the message at the current step index, computes a percentage from it and
 * advances the index. The index is reset at the start of each export, so one instance must not run
 * two exports at once.
 */
using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;


namespace nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta
{
    public class negocioExportacion
    {
        /// <summary>
        /// Progress messages indexed by _pasoRealizado; an export raises exactly one notification
        /// per message, in this order.
        /// </summary>
        private List<String> _operaciones;
        private int _pasoRealizado;
        private PROT_CONCURSO _concurso;

        public negocioExportacion(PROT_CONCURSO concurso)
        {
            _operaciones = new List<string>{"Iniciando proceso...", "Empaquetando informaciones...",
             "Generando estructuras de recuperación...", "Eliminando archivos intermedios...", "Proceso terminado."};
            _pasoRealizado = 0;
            _concurso = concurso;
        }

        public event realizandoOperacionDelegate realizandoOperacion;
        public delegate void realizandoOperacionDelegate(String informacion, int pasoRealizado);

        protected virtual void negocioExportacion_OnRealizandoOperacion(String informacion, int pasoRealizado)
        {
            realizandoOperacionDelegate handler = realizandoOperacion;
            if (handler != null) handler(informacion, pasoRealizado);
        }

        private void generandoEventoDeNotificacionDeAvance()
        {
            // Integer percentage after the current step, e.g. index 1 of 5 messages gives
            // (2*100)/5 = 40, and the last index gives 100.
            int progreso = ((_pasoRealizado + 1) * 100) / _operaciones.Count;
            negocioExportacion_OnRealizandoOperacion(_operaciones[_pasoRealizado], progreso);
            _pasoRealizado++;
        }

        public bool exportarPropuesta(String directorioExportacion, String nombreFichero, String directorioPropuesta)
        {
            Boolean resultado = false;

            try
            {
                _pasoRealizado = 0;
                generandoEventoDeNotificacionDeAvance(); //empieza la operación
    
                String archivoTemporalComprimido = Path.Combine(directorioExportacion, String.Format("{0}.zip", nombreFichero));

                generandoEventoDeNotificacionDeAvance(); //pasa a la siguiente
                // The second argument is the code of AppManager.acuerdoMarco, not of the _concurso
                // passed to the constructor.
                new IonicZipFileManager().comprimirDirectorio(directorioPropuesta, 
                    negocioConcurso.obtenerCodigoConcurso(AppManager.acuerdoMarco),
                    archivoTemporalComprimido);

                generandoEventoDeNotificacionDeAvance(); //pasa a la siguiente
                Thread.Sleep(500);
                String archivoExportacionPropuesta = Path.Combine(directorioExportacion, String.Format("{0}.proteo", nombreFichero));
                // Overwrite is on, so an earlier export with the same name is replaced.
                File.Copy(archivoTemporalComprimido, archivoExportacionPropuesta, true);

                generandoEventoDeNotificacionDeAvance(); //pasa a la siguiente
                Thread.Sleep(500);
                Cursor.Current = Cursors.WaitCursor;
                File.Delete(archivoTemporalComprimido);
                Thread.Sleep(500);

                generandoEventoDeNotificacionDeAvance(); //operación finalizada
                resultado = true;
            }
            catch (Exception)
            {
               resultado = false;
                // Rethrown after setting false, so the method never returns false; callers get the
                // exception, and progress stops at the last step announced.
                throw;
            }
            return resultado;

        }
    }
}
