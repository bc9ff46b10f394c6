using System;
using System.Collections.Generic;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Core;


namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// Defines the common members for all olap structures
    /// </summary>
    public interface IOlapStructure : IDisposable
    {
        /// <summary>
        /// Gets/sets the cube of the current structure
        /// </summary>
        Cube Cube { get; set; }

        /// <summary>
        /// Property 'hierarchies'
        /// </summary>
        Coords Axis1Hierarchies { get; set; }

        /// <summary>
        /// Property 'hierarchies'
        /// </summary>
        Coords Axis0Hierarchies { get; set; }

        /// <summary>
        /// Property 'elements'
        /// </summary>
        Coords FilterElements { get; set; }

        /// <summary>
        /// These counts describe the current query result. The axis tuple counts times each other
        /// bound the number of data cells.
        /// </summary>
        int Axis0TupleCount { get; set; }
        int Axis0MemberPropertyCount { get; set; }

        int Axis1TupleCount { get; set; }
        int Axis1MemberPropertyCount { get; set; }

        int DataCells { get; set; }

        /// <summary>
        /// This is the list of cell property names requested with the result.
        /// </summary>
        List<string> CellProperties { get; set; }

        OlapCollection<KeyPerformanceIndicator> KeyPerformanceIndicators { get; set; }

        MeasureCollection Measures { get; set; }

        MeasureLocationEnum MeasuresLocation { get; set; }

        /// <summary>
        /// The measure map goes with Measures and MeasuresLocation for the same structure.
        /// </summary>
        MeasureMap MeasureMap { get; set; }

        /// <summary>
        /// Returns the item based on passed coordinate
        /// </summary>
        /// <param name="c">Coord to find element of</param>
        /// <returns>Item corresponding to the passed coordinate</returns>
        IOlapElement GetOlapElement(Coord c);

        /// <summary>
        /// Each overload returns a Cube that holds the elements allowed for the given coordinate,
        /// surface or element-and-surface pair.
        /// </summary>
        Cube GetValidElements(Coord element);
        Cube GetValidElements(CoordSurface surface);
        Cube GetValidElements(IOlapElement element, CoordSurface surface);



        /// <summary>
        /// Reports whether the element may be placed on the surface, without adding it.
        /// </summary>
        bool CanAdd(IOlapElement element, CoordSurface surface);

        /// <summary>
        /// result statistics - stores information about the result of the Mdx query
        /// </summary>
        ResultStatistics Statistics { get; set; }
    }
}
