/*
 * Builds the QueryStructure that describes a query result, in one of two ways. From an XMLA
 * response, the cube comes from the connection, and the axes, slicer, cell properties and counts
 * are read from the response XML. From an OlapTable, a cube holding only the Measures dimension is
 * put together by hand from the table's measures. On the XMLA path the cube is built first,
 * because FillQueryStructureFromXmla looks up every hierarchy in qs.Cube, and the finished
 * structure is then attached to the data source. Both builders time themselves with HPC and log
 * the duration.
 */
using System;
using System.Xml;

using Calrivex.Lib.Core;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;

using Linq = System.Linq;

namespace Calrivex.Lib.Factory
{
    public class QueryStructureFactory
    {
        /// <summary>
        /// The cube is created from the connection before anything else. For a data source that is
        /// not an XmlaDataSource, including null, only the cube is set and no axes or measures are
        /// filled.
        /// </summary>
        public QueryStructure CreateQueryStructure(IConnection connection, IMDX mdx, IDataSource ds)
        {
            Utility.Log("QSF: Creating QueryStructure for {0}#{1}", mdx.GetType(), mdx.GetHashCode());
            HPC hpc = new HPC(); hpc.Start();

            QueryStructure qs = new QueryStructure();
            qs.Cube = new CubeFactory().CreateCube(connection);

            if (ds is XmlaDataSource) FillQueryStructureFromXmla(qs, connection, mdx, (XmlaDataSource) ds);

            // Links the data source back to the structure that describes it. When ds is null this
            // is skipped and the structure is only returned.
            if (ds != null) ds.DataStructure = qs;
            hpc.Stop();
            Utility.Log("QSF: QueryStructure constructed in {0}", hpc.Duration);
            return qs;
        }

        /// <summary>
        /// A flat OlapTable has no server metadata. A cube with a single [Measures] dimension,
        /// hierarchy and level is built by hand, and one Measure is created for each of the table's
        /// measures.
        /// </summary>
        public QueryStructure CreateQueryStructure(OlapTable dt)
        {
            HPC hpc = new HPC(); hpc.Start();

            QueryStructure qs = new QueryStructure();
            qs.Cube = new Cube();
            qs.Cube.Dimensions.Add("[Measures]");
            qs.Cube["[Measures]"].Hierarchies.Add("[Measures]");
            qs.Cube["[Measures]"]["[Measures]"].Levels.Add("[Measures].[MeasuresLevel]");
            qs.Measures = new MeasureCollection();
            // The location is inverted. A table with measures on Columns yields
            // MeasureLocationEnum.Rows, and any other table location yields Columns.
            qs.MeasuresLocation = (dt.MeasureLocation == MeasureLocation.Columns)?MeasureLocationEnum.Rows:MeasureLocationEnum.Columns;
            foreach (MeasureItem m in dt.AllMeasures)
            {
                Measure ms = new Measure();
                ms.Database = null;
                ms.Cube = null;
                ms.Name = m.UniqueName;
                ms.UniqueName = m.UniqueName;
                ms.Caption = m.Caption;
                ms.Aggregator = -1;
                ms.OlapDataType = OlapDataTypeEnum.IUnknown;
                ms.IsVisible = true;
                ms.UnqualifiedCaption = m.Caption;
                ms.GroupName = null;
                ms.DisplayFolder = null;
                ms.DefaultFormat = m.FormatString;
                // Format names are matched in any letter case and shortened to .NET standard
                // numeric format strings: "Currency" becomes "c" and "PERCENT" becomes "p". Any
                // other non-empty string is kept unchanged, and null or empty becomes "".
                if(ms != null && !string.IsNullOrEmpty(ms.DefaultFormat)) {
                    switch(ms.DefaultFormat.ToLower()) {
                        case "currency":
                            ms.DefaultFormat = "c";
                            break;
                        case "percent":
                            ms.DefaultFormat = "p";
                            break;
                    }
                }
                else
                {
                    ms.DefaultFormat = "";
                }
                // The same Measure instance goes into both the structure's list and the cube's
                // list.
                qs.Measures.Add(ms);
                qs.Cube.Measures.Add(ms);
            }
            Utility.Log("QSF: QueryStructure created from OlapTable in {0}", hpc.Duration);
            return qs;
        }

        /// <summary>
        /// Vyplní novou strukturu dat <see cref="QueryStructure"/> z Metadat a výsledku dotazu (v XML).
        /// </summary>
        /// <param name="qs"><see cref="QueryStructure"/> soubor strukturovaných dat.</param>
        /// <param name="connection">Zdroj informací o datech.</param>
        /// <param name="mdx">MDX dotaz, ze kterého lze vyčíst požadavky na data.</param>
        /// <param name="ds">Datový zdroj.</param>
        public void FillQueryStructureFromXmla(QueryStructure qs, IConnection connection, IMDX mdx, XmlaDataSource ds)
        {
            // Any failure while reading the response is rethrown as one exception that carries the
            // original error as its InnerException. This includes a node that lacks the attribute
            // read from it.
            try
            {
                XmlaDocument doc = ds.Xmla;
                Cube cube = qs.Cube;
                // Measures are built first from the connection, the query and the response. The
                // KPI pass at the end of the method reads this collection.
                qs.Measures = new MeasureFactory().CreateMeasureCollection(
                    connection, mdx, ds, qs.Cube);
                // HierarchyInfo entries under Axis0 and Axis1 give, in axis order, the hierarchies
                // placed on columns and on rows. Members of the SlicerAxis tuples become the
                // filter elements.
                XmlNodeList x0hl = doc.Select("//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name='Axis0']/xa:HierarchyInfo");
                XmlNodeList x1hl = doc.Select("//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name='Axis1']/xa:HierarchyInfo");
                XmlNodeList sl = doc.Select("//xa:Axes/xa:Axis[@name='SlicerAxis']/xa:Tuples/xa:Tuple/xa:Member");
                bool slicerIsEmpty = doc.Select("//xa:Axes/xa:Axis[@name='SlicerAxis']").Count > 0;
                XmlNodeList x0hs = doc.Select("//xa:OlapInfo/xa:NAPISIQUERY");
                XmlNodeList x1hs = doc.Select("//xa:OlapInfo/xa:NAPISIQUERY");
                Hierarchy h;
                Coord coord;
                int x0i = 0;
                int x1i = 0;
                string hierarchyUniqueName;

                // Against a Mondrian 3 server, hierarchies are looked up by name instead of by
                // unique name, for the slicer and for both axes.
                bool isMondrian = connection.ConnectionData.ServerType == Meta.Document.ServerTypeEnum.Mondrian3;


                // All four collections are replaced, so a structure that is filled twice keeps
                // only the latest response.
                qs.Axis0Hierarchies = new Coords();
                qs.Axis1Hierarchies = new Coords();
                qs.FilterElements = new Coords();
                qs.CellProperties = new System.Collections.Generic.List<string>();

                // přiřazení cell properties k datové struktuře
                XmlNode cpNode = doc.SelectFirst("//xa:OlapInfo/xa:CellInfo");
                // Each child of CellInfo adds its name attribute, in document order. Without a
                // CellInfo node the list stays empty.
                if(cpNode != null)
                {
                    foreach(XmlNode cpChildNode in cpNode.ChildNodes)
                    {
                        qs.CellProperties.Add(cpChildNode.Attributes["name"].Value);
                    }
                }

                // filtrační prvky
                string s_uname, s_caption, s_lname;
                int s_lnum;
                XmlNode nd_s;
                foreach (object o_s in sl)
                {
                    nd_s = (XmlNode)o_s;
                    hierarchyUniqueName = nd_s.Attributes["Hierarchy"].InnerText;
                    h = (isMondrian) ? // ## Experimental
                        cube.FindHierarchyByName(hierarchyUniqueName) :
                        cube.FindHierarchyByUniqueName(hierarchyUniqueName);
                    // A slicer member whose hierarchy is not in the cube is logged and left out of
                    // FilterElements, so it does not fail the whole structure.
                    if(h == null) {
                        Utility.Log("QSF: FillQueryStructureFromXmla() - filter_h - hierarchy {0} not found in cube.", hierarchyUniqueName);
                        continue;
                    }

                    // The values are reset for each member, so a value from an earlier member
                    // cannot carry over to one that lacks that child node. An unparsable LNum
                    // leaves the level number at 0.
                    s_uname = null; s_caption = null; s_lname = null; s_lnum = 0; string s_di = null;
                    foreach (XmlNode nd in nd_s)
                    {
                        switch (nd.Name)
                        {
                            case "UName":
                                s_uname = nd.InnerText;
                                break;
                            case "Caption":
                                s_caption = nd.InnerText;
                                break;
                            case "LName":
                                s_lname = nd.InnerText;
                                break;
                            case "LNum":
                                int.TryParse(nd.InnerText, out s_lnum);
                                break;
                            case "DisplayInfo":
                                s_di = nd.InnerText;
                                break;
                        }
                    }
                    coord = new Coord();
                    coord.Surface = CoordSurface.Filter;
                    coord.Hierarchy = h.UniqueName;
                    // Filter coordinates lie outside the grid, with axis index -3 and row and
                    // column -1.
                    coord.AxisIndex = -3;
                    coord.UniqueName = s_uname;
                    coord.Dimension = h.Dimension.UniqueName;
                    coord.Caption = s_caption;
                    coord.Level = s_lname;
                    coord.LevelNumber = s_lnum;
                    coord.Row = -1;
                    coord.Column = -1;
                    // The element is typed as a measure when its hierarchy is [Measures] in any
                    // letter case, and as a member otherwise.
                    coord.ElementType =
                        (coord.Hierarchy.ToUpper() == "[MEASURES]") ?
                        CoordType.Measure :
                        CoordType.Member;

                    qs.FilterElements.Add(coord);
                }

                // Each axis coordinate gets its running position on its own axis, paired with a
                // count taken from the other axis. Take two hierarchies on Axis0, three on Axis1,
                // and no nodes in x0hs or x1hs. The Axis0 coordinates get (0, 3) and (1, 3), and
                // the Axis1 coordinates get (2, 0), (2, 1) and (2, 2), so the two index arguments
                // swap roles between the axes.
                int appIndex = x1hl.Count + x1hs.Count;
                foreach (object o_x0 in x0hl)
                {
                    nd_s = (XmlNode)o_x0;
                    hierarchyUniqueName = nd_s.Attributes["name"].InnerText;
                    // The last argument counts the Member nodes of this hierarchy across all Axis0
                    // tuples, repeats included.
                    qs.Axis0Hierarchies.Add(new Coord(CoordSurface.Columns,
                        (isMondrian) ? cube.FindHierarchyByName(hierarchyUniqueName) : cube.FindHierarchyByUniqueName(hierarchyUniqueName),
                        x0i, appIndex,
                        doc.Select("//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple/xa:Member[@Hierarchy='" + hierarchyUniqueName + "']").Count));
                    x0i++;
                }
                appIndex = x0hl.Count + x0hs.Count;
                foreach (object o_x1 in x1hl)
                {
                    nd_s = (XmlNode)o_x1;
                    hierarchyUniqueName = nd_s.Attributes["name"].InnerText;
                    qs.Axis1Hierarchies.Add(new Coord(CoordSurface.Rows,
                        (isMondrian) ? cube.FindHierarchyByName(hierarchyUniqueName) : cube.FindHierarchyByUniqueName(hierarchyUniqueName),
                        appIndex, x1i,
                        doc.Select("//xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple/xa:Member[@Hierarchy='" + hierarchyUniqueName + "']").Count));
                    x1i++;
                }

                // The tuple count of each axis and the number of Cell nodes under CellData are
                // stored as plain totals.
                qs.Axis0TupleCount = doc.Select("//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple").Count;
                qs.Axis1TupleCount = doc.Select("//xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple").Count;
                qs.DataCells = doc.Select("//xa:CellData/xa:Cell").Count;

                // Measures that are KPIs are also collected into KeyPerformanceIndicators, and
                // they stay in Measures as well.
                foreach(IOlapElement elem in qs.Measures) {
                    if(elem is KeyPerformanceIndicator) qs.KeyPerformanceIndicators.Add((KeyPerformanceIndicator) elem);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("XmlaDocument initialization failed.", ex);
            }
        }

        /// <summary>
        /// Hands the structure to XmlSerialization.Serializer, whose CloneQueryStructure produces
        /// the result.
        /// </summary>
        internal static QueryStructure CloneQueryStructure(QueryStructure queryStructure)
        {
            XmlSerialization.Serializer serializer = new XmlSerialization.Serializer();
            return serializer.CloneQueryStructure(queryStructure);
        }
    }
}
