/*
 * Holds the shape of one OLAP query result: the cube, hierarchies on axis 0 and axis 1, filter
 * elements, measures with their location and map, KPIs, cell property names, per-axis tuple and
 * member-property counts, and statistics. Most members are plain get/set state.
 * GetValidElements(CoordSurface) clones the cube, strips every hierarchy already named by an axis
 * or filter coord and drops dimensions left empty, leaving the hierarchies still free to use. The
 * other IOlapStructure queries throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Data;

namespace Calrivex.Lib.Olap.Structure
{
    [Serializable]
    public class QueryStructure : IOlapStructure, IDisposable
    {
        
        private OlapCollection<KeyPerformanceIndicator> keyPerformanceIndicators;
        private MeasureCollection measures;
        private MeasureMap measureMap;
        private Coords axis1Hierarchies = new Coords();
        private Coords axis0Hierarchies = new Coords();
        private Coords filterElements = new Coords();
        private List<string> cellProperties = new List<string>();

        /// <summary>
        /// Must be set before GetValidElements, which starts from cube.Clone().
        /// </summary>
        private Cube cube;

        private int dataCells;

        //axis0
        private int axis0TupleCount;
        private int axis0MemberPropertyCount;
        //axis1
        private int axis1TupleCount;
        private int axis1MemberPropertyCount;

        private ResultStatistics statistics;

        /// <summary>
        /// Measures, measure map and KPIs start empty and the coord and cell-property lists come
        /// from field initialisers, while cube and statistics stay null until assigned.
        /// </summary>
        public QueryStructure()
        {
            measures = new MeasureCollection();
            measureMap = new MeasureMap();
            keyPerformanceIndicators = new OlapCollection<KeyPerformanceIndicator>();
        }

        /// <summary>
        /// Clears the collections, disposes the cube, then sets the measure map, coords, cell
        /// properties, cube and statistics to null, so the matching properties return null
        /// afterwards and GetValidElements throws on the null cube.
        /// </summary>
        public void Dispose()
        {
            if (measures != null) measureMap.Clear();
            if (measureMap != null) measureMap.Clear();
            if (axis1Hierarchies != null) axis1Hierarchies.Clear();
            if (axis0Hierarchies != null) axis0Hierarchies.Clear();
            if (filterElements != null) filterElements.Clear();
            if (cellProperties != null) cellProperties.Clear();
            if (cube != null) cube.Dispose();
            if (statistics != null) statistics.Clear();
            measureMap = null;
            measureMap = null;
            axis1Hierarchies = null;
            axis0Hierarchies = null;
            filterElements = null;
            cellProperties = null;
            cube = null;
            statistics = null;
        }

        public OlapCollection<KeyPerformanceIndicator> KeyPerformanceIndicators
        {
            get { return keyPerformanceIndicators; }
            set { keyPerformanceIndicators = value; }
        }

        public MeasureCollection Measures
        {
            get { return measures; }
            set { measures = value; }
        }

        /// <summary>
        /// Forwards to the measure collection, so it throws if Measures has been set to null.
        /// </summary>
        public MeasureLocationEnum MeasuresLocation
        {
            get { return measures.MeasuresLocation; }
            set { measures.MeasuresLocation = value; }
        }

        public MeasureMap MeasureMap
        {
            get { return measureMap; }
            set { measureMap = value; }
        }

        public Cube Cube
        {
            get { return cube; }
            set { cube = value; }
        }

        public Coords Axis1Hierarchies
        {
            get { return axis1Hierarchies; }
            set { axis1Hierarchies = value; }
        }

        public Coords Axis0Hierarchies
        {
            get { return axis0Hierarchies; }
            set { axis0Hierarchies = value; }
        }

        public Coords FilterElements
        {
            get { return filterElements; }
            set { filterElements = value; }
        }

        public List<string> CellProperties
        {
            get { return cellProperties; }
            set { cellProperties = value; }
        }

        public int DataCells
        {
            get { return dataCells; }
            set { dataCells = value; }
        }

        public int Axis0TupleCount
        {
            get { return axis0TupleCount; }
            set { axis0TupleCount = value; }
        }

        public int Axis0MemberPropertyCount
        {
            get { return axis0MemberPropertyCount; }
            set { axis0MemberPropertyCount = value; }
        }

        public int Axis1TupleCount
        {
            get { return axis1TupleCount; }
            set { axis1TupleCount = value; }
        }

        public int Axis1MemberPropertyCount
        {
            get { return axis1MemberPropertyCount; }
            set { axis1MemberPropertyCount = value; }
        }

        /// <summary>
        /// Throws NotImplementedException on every call, as do CanAdd and the other
        /// GetValidElements overloads except the CoordSurface one.
        /// </summary>
        public IOlapElement GetOlapElement(Coord c)
        {
            throw new NotImplementedException("GetOlapElement");
        }

        /// <summary>
        /// The result comes from the axis 0, axis 1 and filter coords held here.
        /// </summary>
        public Cube GetValidElements(CoordSurface surface)
        {
            // Removals below act on this clone; the source cube's hierarchy lists stay untouched
            // only if Clone copies them too.
            var result = (Cube) cube.Clone();
            foreach (var dim in result.Dimensions.Values)
            {
                var d = dim;
                // Coords match by UniqueName against each dimension's hierarchy keys; an axis 0
                // coord "[Geo].[City]" removes that hierarchy from whichever dimension holds it,
                // and unmatched names are ignored.
                foreach (Coord coord in axis0Hierarchies)
                {
                    var c = coord;
                    if (d.Hierarchies.Keys.Contains(c.UniqueName)) d.Hierarchies.Remove(c.UniqueName);
                }
            }

            foreach (var dim in result.Dimensions.Values)
            {
                var d = dim;
                foreach (Coord coord in axis1Hierarchies)
                {
                    var c = coord;
                    if (d.Hierarchies.Keys.Contains(c.UniqueName)) d.Hierarchies.Remove(c.UniqueName);
                }
            }

            foreach (var dim in result.Dimensions.Values)
            {
                var d = dim;
                foreach (Coord coord in FilterElements)
                {
                    var c = coord;
                    if (d.Hierarchies.Keys.Contains(c.UniqueName)) d.Hierarchies.Remove(c.UniqueName);
                }
            }
            // Empty dimensions are gathered first and removed afterwards, because standard .NET
            // collections throw if modified while being enumerated.
            var remDims = new List<string>();
            foreach (var dim in result.Dimensions.Values)
            {
                var d = dim;
                // Removal uses d.Key, which has to be the key the dimension is stored under in
                // Dimensions.
                if (d.Hierarchies.Count < 1) remDims.Add(d.Key);
            }
            foreach (var remDim in remDims)
                result.Dimensions.Remove(remDim);

            return result;
        }

        public Cube GetValidElements(Coord c)
        {
            throw new NotImplementedException("GetValidElements");
        }

        public Cube GetValidElements(IOlapElement element, CoordSurface surface)
        {
            throw new NotImplementedException("GetValidElements");
        }

        public bool CanAdd(IOlapElement element, CoordSurface surface)
        {
            throw new NotImplementedException("CanAdd");
        }

        /// <summary>
        /// Null until assigned; Dispose clears it and drops the reference.
        /// </summary>
        public ResultStatistics Statistics
        {
            get { return statistics; }
            set { statistics = value; }
        }
    }
}
