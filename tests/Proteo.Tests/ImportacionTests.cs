using System.IO;
using nuevoProteo.Proteo.Arquitectura.clases;
using nuevoProteo.Proteo.Arquitectura.clases.negocio.Propuesta;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;
using Xunit;

namespace Proteo.Tests
{
    public class ImportacionTests : Entorno
    {
        private static string Exportar()
        {
            string directorio = DirectorioTemporal();
            Assert.True(new negocioExportacion(AppManager.acuerdoMarco).exportarPropuesta(directorio, "copia", Borrador));
            return Path.Combine(directorio, "copia.proteo");
        }

        private static Enumerador.RESULTADO_IMPORTACION Importar(negocioImportacion.TIPO_IMPORTACION tipo, string fichero) =>
            new negocioImportacion(AppManager.acuerdoMarco, tipo).importarPropuesta(fichero);

        private static int ArticulosDelLote(string lote) => new negocioPropuesta(AppManager.acuerdoMarco, lote).ObtenerPropuesta().Count;

        [Theory]
        [InlineData(negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR, 1)]
        [InlineData(negocioImportacion.TIPO_IMPORTACION.MEZCLAR_AÑADIRARTICULOS, 2)]
        [InlineData(negocioImportacion.TIPO_IMPORTACION.MEZCLAR_NOAÑADIR, 1)]
        [InlineData(negocioImportacion.TIPO_IMPORTACION.MEZCLAR_REEMPLAZAR, 1)]
        public void Importar_lo_exportado_reemplaza_o_mezcla_los_articulos(negocioImportacion.TIPO_IMPORTACION tipo, int veces)
        {
            string fichero = Exportar();

            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.OK, Importar(tipo, fichero));

            Assert.Equal(2 * veces, ArticulosDelLote("010100"));
            Assert.Equal(veces, ArticulosDelLote("010200"));
            Assert.True(File.Exists(Path.Combine(Borrador, "empresa.xml")));
            Assert.True(File.Exists(fichero));
            Assert.False(Directory.Exists(Borrador + ".tmp"));
        }

        [Fact]
        public void Mezclar_guarda_el_lote_importado_aunque_no_haya_articulos_en_memoria()
        {
            string fichero = Exportar();
            File.Delete(Path.Combine(Borrador, "010100.xml"));
            ClaseGlobal.Global_propuesta = null;

            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.OK, Importar(negocioImportacion.TIPO_IMPORTACION.MEZCLAR_AÑADIRARTICULOS, fichero));

            Assert.Equal(2, ArticulosDelLote("010100"));
        }

        [Fact]
        public void Primera_importacion_sin_borrador_no_borra_el_fichero_ni_da_exito()
        {
            string fichero = Exportar();
            Directory.Delete(Borrador, true);
            negocioImportacion importacion = new negocioImportacion(AppManager.acuerdoMarco, negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR);

            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.ERROR_CREARCONTEXTO, importacion.importarPropuesta(fichero));

            Assert.True(File.Exists(fichero));
            Assert.False(importacion.rollbackContexto());
        }

        [Fact]
        public void Deshacer_tras_importar_recupera_el_borrador_anterior()
        {
            string fichero = Exportar();
            File.Delete(Path.Combine(Borrador, "010200.xml"));
            negocioImportacion importacion = new negocioImportacion(AppManager.acuerdoMarco, negocioImportacion.TIPO_IMPORTACION.REEMPLAZAR);
            Assert.Equal(Enumerador.RESULTADO_IMPORTACION.OK, importacion.importarPropuesta(fichero));
            Assert.Equal(1, ArticulosDelLote("010200"));

            Assert.True(importacion.rollbackContexto());

            Assert.False(File.Exists(Path.Combine(Borrador, "010200.xml")));
            Assert.Equal(2, ArticulosDelLote("010100"));
        }
    }
}
