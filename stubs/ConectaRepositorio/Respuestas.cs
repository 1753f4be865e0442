// Stand-in replacing the reply classes of the ConectaRepositorio document-repository client
// (ConectaRepositorio.Clases.Logica): the status fields GestorArchivosService copies, plus the
// document bytes on the consult reply.
namespace ConectaRepositorio.Clases.Logica
{
    public class AgregarDocumentoRepositorioResponse
    {
        public bool AgregacionProcesada { get; set; }
        public string MensajeError { get; set; }
        public string MensajeResumenProcesamiento { get; set; }
        public bool TieneErrores { get; set; }
    }

    public class ConsultarDocumentoRepositorioResponse
    {
        public bool ConsultaProcesada { get; set; }
        public string MensajeError { get; set; }
        public string MensajeResumenProcesamiento { get; set; }
        public bool TieneErrores { get; set; }
        public byte[] ContenidoBinario { get; set; }
    }

    public class EliminarDocumentoRepositorioResponse
    {
        public bool EliminaciónProcesada { get; set; }
        public string MensajeError { get; set; }
        public string MensajeResumenProcesamiento { get; set; }
        public bool TieneErrores { get; set; }
    }
}
