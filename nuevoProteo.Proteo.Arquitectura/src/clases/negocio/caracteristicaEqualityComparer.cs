/*
 * Compares caracteristica objects only by codigo_caracteristica, so sets, dictionaries and
 * Distinct merge entries that share that code.
 */
using System;
using System.Collections.Generic;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio
{
    public class caracteristicaEqualityComparer : IEqualityComparer<caracteristica>
    {
        public bool Equals(caracteristica x, caracteristica y)
        {
            if (Object.ReferenceEquals(x, y)) return true;

            // Both-null was already handled as equal by the reference check, so one null here
            // means not equal.
            if (Object.ReferenceEquals(x, null) || Object.ReferenceEquals(y, null))
                return false;

            return x.codigo_caracteristica.Equals(y.codigo_caracteristica);
        }

        public int GetHashCode(caracteristica obj)
        {
            // The hash comes from the same field Equals compares, which keeps the two consistent.
            return obj.codigo_caracteristica.GetHashCode();
        }
    }
}
