using System;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Olap.Core
{
    /// <summary>
    /// Parent klasa za CatalogElement/ DimensionElement/ LevelElement/ MemberElement ili MeasureElement - objekt koji asocira na " bilo što u Cube-u"
    /// </summary>
    public interface IOlapElement : ISubParticle, IGeneratorElement, IHierarchyProvider, IComparable
    {
        /// <summary>
        /// Geter i seter koji vračaju objekt viši na višoj hijerarhijskoj razini tipa IOlapElement - Parent
        /// </summary>
        IOlapElement Parent { get; set; }

        /// <summary>
        /// Geter i seter koji obavljaju zapis Name-a OlapElementa
        /// </summary>        
        String Name { get; set; }

        /// <summary>
        /// Geter i seter koji obavljaju zapis UniqueName-a OlapElementa
        /// </summary>        
        String UniqueName { get; set; }

        /// <summary>
        /// Geter koji dohvača naziv dimenzije kojoj pripada OlapElement (ako je isti input npr ime cube-a vraća null) 
        /// </summary>
        Dimension Dimension { get; }

        /// <summary>
        /// Geter i seter OrdinalPosition
        /// </summary>   
        int Ordinal { get; set; }

        /// <summary>
        /// Maps the element to a cell coordinate on the given surface of the result.
        /// </summary>
        Coord ToCoord(CoordSurface surface, int axisIndex, int row, int col);
    }
}
