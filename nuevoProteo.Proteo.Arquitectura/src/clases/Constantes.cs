/*
 * Groups string constants in nested static classes: the label texts, the user-facing messages with
 * composite-format placeholders for length, digit-count, range, minimum, maximum and
 * required-field rules, and the texts for an article's review state.
 */
namespace nuevoProteo.Proteo.Arquitectura.clases
{
    public static class Constantes
    {
        public static class Etiquetas
        {
            public const string longitudValida = "";
            public const string posicionesDecimalesValidas = "";
            public const string posicionesEnterasValidas = "";
            public const string rangoValido = "";
        }

        /// <summary>
        /// These are templates for string.Format. Most take one argument as {0}, and
        /// campoObligatorio takes none. rangoValido needs two, the lower bound as {0} and the upper
        /// as {1}: 1 and 10 give "El número debe estar en un intervalo entre 1 y 10".
        /// </summary>
        public static class Indicaciones
        {
            public const string longitudValida = "La longitud debe ser igual o inferior a {0}";
            public const string posicionesDecimalesValidas = "El número de posiciones decimales es {0}";
            public const string posicionesEnterasValidas = "El número máximo de posiciones enteras es {0}";
            public const string rangoValido = "El número debe estar en un intervalo entre {0} y {1}";
            public const string minimoValido = "El valor introducido debe ser igual o superior a {0}";
            public const string maximoValido = "El valor introducido debe ser igual o inferior a {0}";
            public const string campoObligatorio = "Este campo es obligatorio y no puede estar vacío.";
        }

        public static class Validaciones {
            public const string articuloNOValidado = "No revisado";
            public const string articuloValidadoResultadoCorrecto = "Revisado correcto";
            public const string articuloValidadoResultadoIncompleto = "Revisado incorrecto";
        }
    }
}
