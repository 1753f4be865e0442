/*
 * Byte-backed structure type passed as tipoEstructuraConecta to all four repository calls.
 */
namespace nuevoProteo.Framework.Infraestructura.Servicios.GestorArchivosConectaService.Enums
{
    public enum EnumTipoEstructuraConecta : byte
    {
        TratamientoLicitaciones = 0,
        ActualizacionesCatalogo = 1,
        PROTEO = 2
    }
}
