/*
 * Compares articulo objects by codigo_articulo alone, so hash sets and Distinct treat two
 * articulos with the same code as one item.
 */
using System;
using System.Collections.Generic;
using nuevoProteo.Proteo.Arquitectura.clases.objetos;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio
{
    public class articuloEqualityComparer : IEqualityComparer<articulo>
    {
        public bool Equals(articulo x, articulo y)
        {
            if (Object.ReferenceEquals(x, y)) return true;

            // Both-null already returned true above, so reaching here with one null means unequal.
            if (Object.ReferenceEquals(x, null) || Object.ReferenceEquals(y, null))
                return false;

            return x.codigo_articulo.Equals(y.codigo_articulo);
        }

        public int GetHashCode(articulo obj)
        {
            // The hash uses the same single field as Equals, so equal articulos hash alike.
            return obj.codigo_articulo.GetHashCode();
        }
    }
}
