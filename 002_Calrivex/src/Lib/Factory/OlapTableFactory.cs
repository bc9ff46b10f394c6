/*
 * Converts OLAP query results into an OlapTable, a DataTable whose cells are DataItem objects.
 * GetOlapTable reads an XMLA response together with its query structure, and CSToDataTable reads
 * an ADOMD.NET CellSet. Both put axis-0 tuples in header rows at the top, axis-1 tuples in header
 * columns at the left, and the data cells in the grid that remains; they also record measure
 * formats and filter items. The CellSet path looks up measure formats through the query's WITH
 * MEMBER definitions or a one-cell query on the connection, and caches them per instance. Static
 * methods insert user-defined rows, columns and cells, placing them by matching header member
 * unique names.
 */
namespace Calrivex.Lib.Factory
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;


    using Microsoft.AnalysisServices.AdomdClient;

    using Calrivex.Lib.Compatibility;
    using Calrivex.Lib.Expressions;
    using Calrivex.Lib.Olap;
    using Calrivex.Lib.Olap.Data;
    using Calrivex.Lib.Olap.Mdx;
    using Calrivex.Lib.Olap.Structure;
    using Calrivex.Meta.Document;

    using Axis = Microsoft.AnalysisServices.AdomdClient.Axis;
    using Cell = Microsoft.AnalysisServices.AdomdClient.Cell;
    using CellProperty = Microsoft.AnalysisServices.AdomdClient.CellProperty;
    using Hierarchy = Microsoft.AnalysisServices.AdomdClient.Hierarchy;
    using Level = Calrivex.Lib.Olap.Structure.Level;
    using Member = Microsoft.AnalysisServices.AdomdClient.Member;
    using MemberProperty = Microsoft.AnalysisServices.AdomdClient.MemberProperty;
    using Tuple = Microsoft.AnalysisServices.AdomdClient.Tuple;

    #endregion

    /// <summary>
    /// Holds the state that one conversion needs. The XMLA fields come from the parameterized
    /// constructor. The CellSet fields are set at the start of CSToDataTable, and the private
    /// format helpers depend on them.
    /// </summary>
    public class OlapTableFactory
    {
        /// <summary>
        /// Set by CSToDataTable. GetMeasureFormatByCellset runs its format query through this
        /// connection, so that method can only query after CSToDataTable has assigned it.
        /// </summary>
        private IMDXConnection connection = null;

        /// <summary>
        /// The query whose WITH MEMBER definitions IsLocalMeasure and GetLocalFormat search. It is
        /// assigned in CSToDataTable before any header is built.
        /// </summary>
        private IMDX mdx = null;

        /// <summary>
        /// Cache from measure unique name to format string, filled by GetLocalFormat and
        /// GetMeasureFormatByCellset. The first value stored for a name is returned on every later
        /// lookup through this instance. CSToDataTable assigns this dictionary to the result
        /// table's MeasureFormats.
        /// </summary>
        private Dictionary<string, string> measureFormats = new Dictionary<string, string>();

        /// <summary>
        /// Query structure of the XMLA document. GetOlapTable takes from it the hierarchy,
        /// member-property and tuple counts for each axis, which size the table.
        /// </summary>
        private Calrivex.Lib.Olap.Structure.QueryStructure qs;

        /// <summary>
        /// Null after the parameterless constructor, in which case GetOlapTable logs and returns
        /// null without building anything.
        /// </summary>
        private XmlaDocument xmla;

        /// <summary>
        /// Source of the measures' IsNumeric and DefaultFormat values. It is taken from the XMLA
        /// structure here, and CSToDataTable replaces it with a cube built from its connection.
        /// </summary>
        private Calrivex.Lib.Olap.Structure.Cube cube;

        /// <summary>
        /// Number of blank rows CSToDataTable reserves above the headers. Only the XMLA constructor
        /// sets it, so after the parameterless constructor it is 0.
        /// </summary>
        private int extraRows;

        /// <summary>
        /// Number of blank columns CSToDataTable reserves left of the headers. Like extraRows, it
        /// is 0 unless the XMLA constructor set it.
        /// </summary>
        private int extraColumns;

        private CellSet CellSet;

        /// <summary>
        /// In CSToDataTable, the first column to the right of the row-header block. It advances one
        /// column per axis-0 tuple while the column headers are written, and is computed again
        /// before the data cells are filled.
        /// </summary>
        protected int columnOffset = 0;

        /// <summary>
        /// Number of axis-0 hierarchies. columnsHeadersList is indexed by table row minus this
        /// value.
        /// </summary>
        protected int fixedRows;

        /// <summary>
        /// Number of axis-1 hierarchies. It sets part of the width of each columnsHeadersList
        /// entry.
        /// </summary>
        protected int fixedColumns;

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OlapTableFactory"/> class. 
        /// Represents factory for creating <see cref="OlapTable"/> out of XMLA or CellSet response.
        /// </summary>
        /// <param name="xmla">XMLA response.</param>
        /// <param name="extraRows">Extra rows.</param>
        /// <param name="extraColumns">Extra columns.</param>
        public OlapTableFactory(
            XmlaDocument xmla, int extraRows, int extraColumns)
        {
            // Internal xmla (generated query)
            this.xmla = xmla;

            // MDX structure of generated query
            this.qs = xmla.Structure;

            // Cube of generated query
            this.cube = xmla.Structure.Cube;
            // GetOlapTable ignores extraRows and extraColumns; only the CellSet layout reads them.
            this.extraRows = extraRows;
            this.extraColumns = extraColumns;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OlapTableFactory"/> class. 
        /// Represents factory for creating <see cref="OlapTable"/> out of XMLA or CellSet response.
        /// </summary>
        public OlapTableFactory()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Extracts OLAP data from XMLA response.
        /// </summary>
        /// <returns>OLAP data.</returns>
        private OlapData ExtractOlapData()
        {
            // Collects the metadata for every hierarchy on the two query axes. For each one, an
            // ExtendedHierarchy parented to its cube dimension is added, followed by copies of
            // that hierarchy's levels parented to it.
            var data = new OlapData();

            // Add hierarchy elements on axis 0 as rows
            foreach (Coord hierarchy in this.qs.Axis0Hierarchies)
            {
                Coord h = hierarchy;
                // The hierarchy's unique name is passed as both of the first two constructor
                // arguments.
                var ih = new ExtendedHierarchy(
                    h.UniqueName, h.UniqueName, h.Caption, h.SubElements);
                ih.Parent = qs.Cube[h.Dimension];
                data.Add(ih);
                // With a cube that has no dimensions, the method returns right after the first
                // axis-0 hierarchy, so no levels and no axis-1 hierarchies are added.
                if (qs.Cube.Dimensions.Count == 0)
                {
                    return data;
                }

                foreach (Level level in
                    qs.Cube[h.Dimension][h.Hierarchy].Levels.Values)
                {
                    // Each level is added as a clone parented to ih, not as the cube's own level
                    // object.
                    Level l = Poly.Clone<Level>(level);
                    l.Parent = ih;
                    data.Add(l);
                }
            }

            // Add hierarchy elements on axis 1 as columns
            foreach (Coord hierarchy in this.qs.Axis1Hierarchies)
            {
                Coord h = hierarchy;
                var ih = new ExtendedHierarchy(
                    h.UniqueName, h.UniqueName, h.Caption, h.SubElements);
                ih.Parent = qs.Cube[h.Dimension];
                data.Add(ih);
                foreach (Level level in
                    qs.Cube[h.Dimension][h.Hierarchy].Levels.Values)
                {
                    Level l = Poly.Clone<Level>(level);
                    l.Parent = ih;
                    data.Add(l);
                }
            }

            return data;
        }

        /// <summary>
        /// Log the specified message.
        /// </summary>
        /// <param name="s">Message content.</param>
        /// <param name="args">Optional: argument parameters.</param>
        private void log(string s, params object[] args)
        {
            // s is a composite format string, so a message with literal braces needs them doubled,
            // or string.Format throws FormatException.
            Utility.Log(string.Format(s, args));
        }

        /// <summary>
        /// Gets the <see cref="OlapTable"/> instance created from specified
        /// <see cref="XmlaDocument"/> passed into constructor.
        /// </summary>
        /// <returns>
        /// <see cref="OlapTable"/> instance created from specified
        /// <see cref="XmlaDocument"/>.
        /// </returns>
        public OlapTable GetOlapTable()
        {
            // Builds the table in passes. It computes the grid size from the query structure,
            // fills every cell with an empty ValueItem, and writes the hierarchy captions. It then
            // writes axis-0 tuple headers down the top rows and axis-1 tuple headers across the
            // left columns, places each cell by its CellOrdinal, and finally adds filter items.
            // Any exception makes the result null.
            var dataTable = new OlapTable();
            // Without an XMLA document nothing can be laid out, so the caller gets null and a log
            // line, not an empty table.
            if (xmla == null)
            {
                log(
                    "OTF: Converting XMLA into OlapTable canceled - xmla document is null.");
                return null;
            }

            // hpcot times the conversion; its Duration appears in both log lines at the end.
            var hpcot = new HPC();
            hpcot.Start();
            try
            {
                // Total column count: axis-1 hierarchies plus their member properties form the
                // row-header columns, and each axis-0 tuple adds one data column. For example, 2
                // axis-1 hierarchies without properties and 4 axis-0 tuples give 6 columns.
                int measuresCount = qs.Axis1Hierarchies.Count +
                                    qs.Axis1MemberPropertyCount +
                                    qs.Axis0TupleCount;
                // Total row count: axis-0 hierarchies plus their member properties form the header
                // rows, and each axis-1 tuple adds one data row. For example, 1 axis-0 hierarchy
                // and 10 axis-1 tuples give 11 rows.
                int otcount = qs.Axis0Hierarchies.Count +
                              qs.Axis0MemberPropertyCount + qs.Axis1TupleCount;

                // Height of the column-header block; data rows start at this row index.
                int axis0hcount = qs.Axis0Hierarchies.Count +
                                  qs.Axis0MemberPropertyCount;
                // Width of the row-header block; data columns start at this column index.
                int axis1hcount = qs.Axis1Hierarchies.Count +
                                  qs.Axis1MemberPropertyCount;

                dataTable.HeaderRowCount = axis0hcount;
                dataTable.HeaderColumnCount = axis1hcount;


                // Equals Axis0TupleCount, the number of data cells in each row. It is the divisor
                // used below to turn a CellOrdinal into a row and a column.
                int measuresRow = measuresCount - axis1hcount;

                // Extend rows when result is measure
                if (qs.DataCells == 1 &&
                    qs.Axis0Hierarchies.Count == 1 &&
                    qs.Axis1Hierarchies.Count == 0)
                    otcount = 1;

                // A single value with no hierarchies on either axis becomes a 1×1 grid.
                // measuresRow is 1, so ordinal 0 maps to row 0, column 0.
                if (qs.DataCells == 1 &&
                    qs.Axis0Hierarchies.Count == 0 &&
                    qs.Axis1Hierarchies.Count == 0)
                {
                    otcount = 1;
                    measuresRow = 1;
                    measuresCount = 1;
                    axis1hcount = 0;
                    axis0hcount = 0;
                }

                // A table with columns always gets at least one row.
                if (measuresCount > 0 && otcount == 0) otcount = 1;

                 dataTable.OlapData = ExtractOlapData();
               

                // Every row below is added from this same array, so until the later passes
                // overwrite them, the cells of one column all hold the same ValueItem instance.
                object[] trow = new object[measuresCount];
                // Add headers for hierarchies

                if (qs.Axis1TupleCount == 0 && qs.Axis0TupleCount > 0)
                {
                    // When only axis 0 has tuples, the headers take every row, so one more row is
                    // added to hold the data cells under them.
                    otcount++;
                }

                // Empty values
                for (int i = 0; i < measuresCount; i++)
                {
                    // Columns are named Column_0, Column_1 and so on; every cell is typed as
                    // DataItem.
                    dataTable.Columns.Add(
                        "Column_" + i.ToString(),
                        typeof(DataItem));
                    trow[i] = new ValueItem(new OlapValue(null));
                }

                for (int i = 0; i < otcount; i++) dataTable.Rows.Add(trow);

                // Axis-0 hierarchies are registered with axis ordinal 0 as the table's column
                // hierarchies.
                foreach (Coord hc in qs.Axis0Hierarchies)
                {
                    Coord h = hc;
                    var ai = new HierarchyItem(
                        h.Caption, h.UniqueName, 0);
                    dataTable.ColumnHierarchies.Add(ai);
                }

                // Row in which the axis-1 hierarchy captions go: the last header row when axis 0
                // has hierarchies. For example, one axis-0 hierarchy with one member property
                // gives axis0hcount 2, so j is 1.
                int j = axis0hcount - (qs.Axis0Hierarchies.Count > 0 ? 1 : 0);

                int k = 0;
                foreach (Coord hc in qs.Axis1Hierarchies)
                {
                    Coord h = hc;
                    var ai = new HierarchyItem(
                        h.Caption, h.UniqueName, 1);
                    dataTable.RowHierarchies.Add(ai);
                    // The captions fill that row from column 0, one column per axis-1 hierarchy.
                    dataTable.Rows[j][k] = ai;
                    k++;
                }

                // A location outside these three cases leaves the table's MeasureLocation
                // unchanged.
                switch (qs.MeasuresLocation)
                {
                    case MeasureLocationEnum.Columns:
                        dataTable.MeasureLocation = MeasureLocation.Columns;
                        break;

                    case MeasureLocationEnum.Rows:
                        dataTable.MeasureLocation = MeasureLocation.Rows;
                        break;

                    case MeasureLocationEnum.Slicer:
                        dataTable.MeasureLocation = MeasureLocation.Filter;
                        break;
                }

                // Fills the top-left corner above the caption row with EmptyHeaderItem. For
                // example, axis1hcount 2 and axis0hcount 3 fill rows 0–1 in columns 0–1, leaving
                // row 2 for the hierarchy captions.
                if (axis1hcount > 0 && axis0hcount > 1)
                {
                    for (int i = 0; i < axis1hcount; i++)
                    {
                        for (int a = 0; a < axis0hcount - 1; a++)
                        {
                            var emptyItem = new EmptyHeaderItem();
                            dataTable.Rows[a][i] = emptyItem;
                        }
                    }
                }

                // Each axis-0 Tuple node becomes one data column; k starts at the first column
                // past the row-header block.
                XmlNodeList nl = xmla.Select(
                    "//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple");
                // Add column headers for tuples
                k = axis1hcount;
                foreach (XmlNode node in nl)
                {
                    // j restarts at row 0 for each tuple, so the tuple's members stack downward in
                    // header order.
                    j = 0;
                    foreach (XmlNode anode in node.ChildNodes)
                    {
                        // A member node without a Hierarchy attribute throws
                        // NullReferenceException here, and the outer catch turns that into a null
                        // table.
                        string hierarchy = anode.Attributes["Hierarchy"].InnerText;
                        string nUName = null;
                        string caption = null;
                        string lname = null;
                        int lnum = 0;
                        string display = null;
                        foreach (XmlNode chnode in anode)
                        {
                            switch (chnode.Name)
                            {
                                case "UName":
                                    nUName = chnode.InnerText;
                                    break;

                                case "Caption":
                                    caption = chnode.InnerText;
                                    break;

                                case "LName":
                                    lname = chnode.InnerText;
                                    break;

                                case "LNum":
                                    // A missing or unparsable LNum leaves the level depth at 0.
                                    int.TryParse(chnode.InnerText, out lnum);
                                    break;

                                case "DisplayInfo":
                                    display = chnode.InnerText;
                                    break;
                            }
                        }

                        // A member counts as a measure when its unique name starts with
                        // [Measures]., compared after ToUpper so case does not matter.
                        if (nUName != null &&
                            nUName.ToUpper().StartsWith("[MEASURES]."))
                        {
                            // The third argument is the axis ordinal: 0 for column headers, 1 for
                            // row headers and -1 for filter measures elsewhere in this class.
                            var measureItem = new MeasureItem(
                                caption, nUName, 0);
                            try
                            {
                                // A measure the cube does not know (a calculated one) keeps the
                                // item's default.
                                measureItem.IsNumeric =
                                    this.cube.Measures.Where(
                                        m1 =>
                                            m1.UniqueName == nUName)
                                        .SingleOrDefault()
                                        ?.IsNumeric ?? measureItem.IsNumeric;
                            }
                            catch (Exception e)
                            {
                                // SingleOrDefault throws when the cube holds more than one measure
                                // with this name; the error is reported and the item keeps its
                                // current IsNumeric.
                                RENDARA.DispatchException(e, true);
                            }

                            measureItem.HierarchyUniqueName = hierarchy;
                            measureItem.LevelUniqueName = lname;
                            // The cube's default format is preferred. Otherwise the query
                            // structure's format is used, which covers measures defined only in
                            // the query; if neither knows the name, FormatString is left unset.
                            if (this.cube.Measures.ContainsKey(nUName))
                            {
                                measureItem.FormatString =
                                    this.cube.Measures[nUName].DefaultFormat;
                            }
                            else if (this.qs.Measures.ContainsKey(nUName))
                            {
                                measureItem.FormatString =
                                    this.qs.Measures[nUName].DefaultFormat;
                            }

                            dataTable.Rows[j][k] = measureItem;

                                // The first format recorded for a unique name is kept, so a
                                // measure that appears in several tuples does not throw on Add.
                                if(!dataTable.MeasureFormats.ContainsKey(measureItem.UniqueName)) dataTable.MeasureFormats.Add(measureItem.UniqueName, measureItem.FormatString);
                          
                        }
                        else
                        {
                            // Any other member becomes a MemberItem, which carries its level name
                            // and depth so the header can be indented or grouped by level.
                            var memberItem = new MemberItem(
                                caption, nUName, 0);
                            memberItem.LevelUniqueName = lname;
                            memberItem.LevelDepth = lnum;
                            memberItem.HierarchyUniqueName = hierarchy;
                            dataTable.Rows[j][k] = memberItem;
                        }

                        // The next member of the tuple goes one header row lower.
                        j++;
                    }

                    // The next tuple fills the next data column.
                    k++;
                }
                // Add row headers for tuples
                nl = xmla.Select(
                    "//xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple");
                // Row headers start on the first row below the column-header block; each axis-1
                // tuple fills one row, with its members placed left to right from column 0.
                j = axis0hcount;
                foreach (XmlNode node in nl)
                {
                    k = 0;
                    foreach (XmlNode anode in node.ChildNodes)
                    {
                        string hierarchy = anode.Attributes["Hierarchy"].InnerText;
                        string nUName = null;
                        string caption = null;
                        string lname = null;
                        int lnum = 0;
                        string display = null;
                        foreach (XmlNode chnode in anode)
                        {
                            switch (chnode.Name)
                            {
                                case "UName":
                                    nUName = chnode.InnerText;
                                    break;

                                case "Caption":
                                    caption = chnode.InnerText;
                                    break;

                                case "LName":
                                    lname = chnode.InnerText;
                                    break;

                                case "LNum":
                                    int.TryParse(chnode.InnerText, out lnum);
                                    break;

                                case "DisplayInfo":
                                    display = chnode.InnerText;
                                    break;
                            }
                        }

                        if (nUName != null &&
                            nUName.ToUpper().StartsWith("[MEASURES]."))
                        {
                            // Same handling as the column headers, with axis ordinal 1, so an
                            // axis-1 measure becomes a row header.
                            var measureItem = new MeasureItem(
                                caption, nUName, 1);
                            try
                            {
                                measureItem.IsNumeric =
                                    this.cube.Measures.Where(
                                        m1 =>
                                            m1.UniqueName == nUName)
                                        .SingleOrDefault()
                                        ?.IsNumeric ?? measureItem.IsNumeric;
                            }
                            catch (Exception e)
                            {
                                RENDARA.DispatchException(e, true);
                            }

                            measureItem.HierarchyUniqueName = hierarchy;
                            measureItem.LevelUniqueName = lname;

                            if (this.cube.Measures.ContainsKey(nUName))
                            {
                                measureItem.FormatString =
                                    this.cube.Measures[nUName].DefaultFormat;
                            }
                            else if (this.qs.Measures.ContainsKey(nUName))
                            {
                                measureItem.FormatString =
                                    this.qs.Measures[nUName].DefaultFormat;
                            }

                            // Row-axis measures go into the same MeasureFormats map, so a measure
                            // already seen on the column axis keeps the format recorded there.
                            dataTable.Rows[j][k] = measureItem;

                            if (!dataTable.MeasureFormats.ContainsKey(measureItem.UniqueName)) dataTable.MeasureFormats.Add(measureItem.UniqueName, measureItem.FormatString);
                       }

                        else
                        {
                            // Row-axis members keep their level name and depth just as the column
                            // headers do.
                            var memberItem = new MemberItem(
                                caption, nUName, 1);
                            memberItem.LevelUniqueName = lname;
                            memberItem.LevelDepth = lnum;
                            memberItem.HierarchyUniqueName = hierarchy;
                            dataTable.Rows[j][k] = memberItem;
                        }

                        k++;
                    }

                    j++;
                }
                // Add data cells from xmla document
                nl = xmla.Select("//xa:CellData/xa:Cell");
                int cellOffsetRow;
                int cellOffsetCol;
                foreach (XmlNode oCell in nl)
                {
                    int ocOrd;
                    if (
                        !int.TryParse(
                            oCell.Attributes["CellOrdinal"].InnerText, out ocOrd))
                        throw new Exception(
                            "Cell node is missing attribute CellOrdinal (XMLA response).");
                    // Cells are numbered row by row across the data columns. With axis1hcount 1,
                    // axis0hcount 1 and measuresRow 3, ordinal 7 gives row 7 / 3 = 2, then 2 + 1 =
                    // 3, and column 1 + (7 − 6) = 2. If measuresRow is 0, this division throws,
                    // and the outer catch returns null.
                    cellOffsetRow = ocOrd / measuresRow;
                    cellOffsetCol = axis1hcount + (ocOrd - cellOffsetRow * measuresRow);
                    cellOffsetRow += axis0hcount;


                    // Every one of these child nodes is optional; a missing node leaves its
                    // property unset on the cell.
                    XmlNode valueNode = oCell.SelectSingleNode(
                        "xa:Value", xmla.Namespace);
                    XmlNode fmtValueNode = oCell.SelectSingleNode(
                        "xa:FmtValue", xmla.Namespace);
                    XmlNode fmtNode = oCell.SelectSingleNode(
                        "xa:FormatString", xmla.Namespace);
                    XmlNode backClrNode = oCell.SelectSingleNode(
                        "xa:BackColor", xmla.Namespace);
                    XmlNode foreClrNode = oCell.SelectSingleNode(
                        "xa:ForeColor", xmla.Namespace);

                    object value = null;
                    string formatted = null;
                    // A cell without a Value node keeps a null value but may still carry its
                    // formatted text and colors.
                    if (valueNode != null)
                    {
                        string type;
                        string valStr;
                        // Evaluate for error
                        if (valueNode["Error"] != null)
                        {
                            // An error cell gets the type Error and text such as "ErrorCode X:
                            // description", built from whichever parts are present.
                            type = "Error";
                            valStr = string.Empty;
                            if (valueNode["Error"]["ErrorCode"] != null)
                            {
                                valStr += "ErrorCode "
                                          + valueNode["Error"]["ErrorCode"]
                                              .InnerText + ": ";
                            }

                            if (valueNode["Error"]["Description"] != null)
                            {
                                valStr += valueNode["Error"]["Description"]
                                    .InnerText;
                            }

                            // When the error carries neither a code nor a description, the whole
                            // text of the Error node is used.
                            if (string.IsNullOrEmpty(valStr))
                            {
                                valStr =
                                    valueNode["Error"].InnerText;
                            }
                        }
                        else
                        {
                            // The xsi:type attribute is looked up by its prefixed name. Without
                            // it, type is null and the value stays as text.
                            type = valueNode.Attributes.GetNamedItem("xsi:type") != null
                                ? valueNode.Attributes.GetNamedItem("xsi:type").Value
                                : null;
                            valStr = valueNode.InnerText;
                        }

                        DateTime dt;
                        decimal dec;
                        double dbl;
                        int integer;

                        // Values are parsed with the invariant culture, so "1.5" reads as one and
                        // a half whatever the user's culture is. A failed parse stores an
                        // explanatory string as the value instead of throwing.
                        switch (type)
                        {
                            case "xsd:dateTime":
                                // AssumeUniversal reads a timestamp without an offset as UTC, and
                                // TryParse then returns it in local time.
                                if (DateTime.TryParse(valStr, CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.AssumeUniversal, out dt)) value = dt;
                                else value = "Error converting '" + valStr + "' into datetime.";
                                break;
                            case "xsd:decimal":
                                if (decimal.TryParse(valStr, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out dec)) value = dec;
                                else value = "Error converting '" + valStr + "' into decimal.";
                                break;
                            case "xsd:double":
                                if (double.TryParse(valStr, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out dbl)) value = dbl;
                                else value = "Error converting '" + valStr + "' into double.";
                                break;
                            case "xsd:float":
                                float flt;
                                if (float.TryParse(valStr, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out flt)) value = flt;
                                else value = "Error converting '" + valStr + "' into float.";
                                break;
                            case "xsd:int":
                                if (int.TryParse(valStr, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out integer)) value = integer;
                                else value = "Error converting '" + valStr + "' into integer.";
                                break;
                            // Other XSD types, such as strings or longs, are kept as their raw
                            // text.
                            default:
                                value = valStr;
                                break;
                        }
                    }

                    if (fmtValueNode != null)
                        formatted = fmtValueNode.InnerText;
                    var dataItem = new ValueItem(
                        new OlapValue(value, formatted));
                    // The cell's FORMAT_STRING is stored as both its cell-property format and its
                    // format string.
                    if (fmtNode != null)
                        dataItem.CellPropertyFormatString =
                            dataItem.FormatString = fmtNode.InnerText;
                    // BackColor and ForeColor hold OLE color integers; FromOle converts them. Text
                    // that is not an integer leaves the color unset.
                    int oleColor;
                    if (backClrNode != null &&
                        int.TryParse(backClrNode.InnerText, out oleColor))
                        dataItem.BackColor = System.Drawing.ColorTranslator.FromOle(oleColor);
                    if (foreClrNode != null &&
                        int.TryParse(foreClrNode.InnerText, out oleColor))
                        dataItem.ForeColor = System.Drawing.ColorTranslator.FromOle(oleColor);

                    // An ordinal past the grid makes this indexer throw, and the outer catch
                    // returns null.
                    dataTable.Rows[cellOffsetRow][cellOffsetCol] = dataItem;
                }


                // Only Measure and Member coordinates become filter items; other element types are
                // skipped.
                foreach (Coord fe in qs.FilterElements)
                {
                    Coord h = fe;
                    switch (h.ElementType)
                    {
                        case CoordType.Measure:
                            var measureItem = new MeasureItem(h);
                            dataTable.FilterItems.Add(
                                measureItem);
                            // Unlike the header passes, this Add has no ContainsKey check, so a
                            // filter measure already recorded from an axis throws
                            // ArgumentException, and the outer catch turns that into a null table.
                            dataTable.MeasureFormats.Add(measureItem.UniqueName, measureItem.FormatString);
                            try
                            {
                                // A measure missing from the cube makes SingleOrDefault return
                                // null and the IsNumeric read throw; the catch reports it and the
                                // item keeps its default.
                                measureItem.IsNumeric =
                                    this.cube.Measures.Where(
                                        m1 =>
                                            m1.UniqueName ==
                                            measureItem.UniqueName)
                                        .SingleOrDefault()
                                        .IsNumeric;
                            }
                            catch (Exception e)
                            {
                                RENDARA.DispatchException(e, true);
                            }

                            break;

                        case CoordType.Member:
                            dataTable.FilterItems.Add(
                                new MemberItem(h));
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure discards the partial table. The caller gets null, and the exception
                // is dispatched wrapped in one with a summary message.
                dataTable = null;

                RENDARA.DispatchException(
                    new Exception(
                        "XMLA transform into OlapTable has failed.\r\nExamine internal exception(s) for more information.",
                        e),
                    true);
            }

            // The timer is stopped on both paths so the elapsed time is always logged.
            hpcot.Stop();
            if (dataTable == null)
            {
                log(
                    "OTF: XMLA transform into OlapTable has failed (elapsed: {0}).",
                    hpcot.Duration);
            }
            else
            {
                // The logged cell count is rows × columns, including header cells.
                log(
                    "OTF: XMLA converted into OlapTable ({0} rows, {1} columns, {2} cells) in {3}.",
                    dataTable.Rows.Count,
                    dataTable.Columns.Count,
                    dataTable.Rows.Count * dataTable.Columns.Count,
                    hpcot.Duration);
            }

            return dataTable;
        }

        #region Local Cellset parsing

        /// <summary>
        /// Finds the FORMAT_STRING given to a calculated member in the query's WITH clause and
        /// expands the named Percent and Currency formats. The result is cached per unique name,
        /// and a name already in the cache returns the cached value instead of the one just found.
        /// </summary>
        private string GetLocalFormat(Member m, IMDX mdx)
        {
            string format = "";

            foreach (WithMemberExpression w in mdx.MDXExpression.WithExpression.Members)
            {
                // Brackets are removed from both names before comparing, so [Measures].[Margin]
                // and Measures.Margin match; the comparison also ignores case and outer
                // whitespace.
                var caption = w.NameExpression.Value;
                caption = caption.Replace("[", "");
                caption = caption.Replace("]", "");

                string mCaption = m.UniqueName;
                mCaption = mCaption.Replace("[", "");
                mCaption = mCaption.Replace("]", "");

                if (caption.Trim().ToUpper() == mCaption.Trim().ToUpper())
                {
                    // Only the first FORMAT_STRING property of a matching member is taken. The
                    // break leaves just this inner loop, so a later WITH member with the same name
                    // overrides the format.
                    foreach (VirtualFunctionExpression p in w.MemberPropertiesExpression.Properties)
                    {
                        if (p.Operand1.Value.ToUpper() == "FORMAT_STRING")
                        {
                            format = p.Operand2.Value;
                            break;
                        }
                    }
                }
            }

            // do not forget about the common percent / currency formats
            if (format.ToUpper() == "\"PERCENT\"" || format.ToUpper() == "\"P\"" ||
                format.ToUpper() == "'PERCENT'" || format.ToUpper() == "'P'")
            {
                // Percent or P in single or double quotes, in any case, becomes a fixed
                // two-decimal percent pattern; for example, 'Percent' becomes #,#0.00%.
                format = "#,#0.00%";
            }

            if (format.ToUpper() == "\"CURRENCY\"" || format.ToUpper() == "\"C\"" ||
                format.ToUpper() == "'CURRENCY'" || format.ToUpper() == "'C'")
            {
                // Currency or C, quoted the same ways, becomes a two-decimal pattern ending in $.
                format = "#,#0.00$";
            }

            // An empty format is cached as well, so a measure without a FORMAT_STRING keeps "" for
            // the rest of this instance's lifetime.
            if (measureFormats.ContainsKey(m.UniqueName))
            {
                var storedFormat = measureFormats[m.UniqueName];
                return storedFormat;
            }
            else
            {
                measureFormats.Add(m.UniqueName, format);
                return format;
            }
        }

        /// <summary>
        /// Tells whether the member is defined in the query's WITH clause, using the same
        /// bracket-free, case-insensitive name comparison as GetLocalFormat.
        /// </summary>
        private bool IsLocalMeasure(Member m, IMDX mdx)
        {
            var ret = false;

            foreach (WithMemberExpression w in mdx.MDXExpression.WithExpression.Members)
            {
                var caption = w.NameExpression.Value;
                caption = caption.Replace("[", "");
                caption = caption.Replace("]", "");

                var mCaption = m.UniqueName;
                mCaption = mCaption.Replace("[", "");
                mCaption = mCaption.Replace("]", "");

                if (caption.Trim().ToUpper() == mCaption.Trim().ToUpper())
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Picks the format source. A query-defined measure takes its format from the WITH clause;
        /// any other measure is queried on the server. GetLocalFormat's cache keeps the quoted
        /// form, so the quote stripping below runs on every call.
        /// </summary>
        private string GetMeasureFormat(Member m, IMDX mdx)
        {
            var format = "";
            if (this.IsLocalMeasure(m, mdx))
            {
                format = this.GetLocalFormat(m, mdx);
                // A format wrapped in single quotes has them removed and is trimmed, so '#,##0.0'
                // becomes #,##0.0; double quotes are left in place.
                if (format.StartsWith("'") && format.EndsWith("'"))
                {
                    format = format.Substring(1, format.Length - 2);
                    format = format.Trim();
                }
                if (string.IsNullOrEmpty(format))
                {
                    format = "";
                }
            }
            else
            {
                // The cube name is taken from the member's own level, hierarchy and dimension
                // chain rather than from the factory's cube field.
                format = this.GetMeasureFormatByCellset(m.UniqueName, m.ParentLevel.ParentHierarchy.ParentDimension.ParentCube.Name);
            }
            return format;
        }

        /// <summary>
        /// Asks the server for a measure's FORMAT_STRING by querying a one-cell cellset through the
        /// connection set in CSToDataTable. Results are cached per unique name.
        /// </summary>
        public string GetMeasureFormatByCellset(string uniqueName, string cubename)
        {
            if (measureFormats.ContainsKey(uniqueName))
            {
                var storedFormat = measureFormats[uniqueName];
                return storedFormat;
            }
            else
            {
                // A bare cube name is bracketed, with each ] doubled as MDX identifiers require,
                // so Sales]2 becomes [Sales]]2]. A name that already starts with [ is used as it
                // is.
                if (!cubename.StartsWith("["))
                {
                    cubename = "[" + cubename.Replace("]", "]]") + "]";
                }

                // For a measure [Measures].[Qty] on cube [Sales], this builds: SELECT
                // {[Measures].[Qty]} ON AXIS(0) FROM [Sales] CELL PROPERTIES VALUE,
                // FORMATTED_VALUE, FORMAT_STRING.
                var mdxString = "SELECT {" + uniqueName +
                                "} ON AXIS(0) FROM " + cubename +
                                " CELL PROPERTIES VALUE, FORMATTED_VALUE, FORMAT_STRING";
                var cs = this.connection.ExecuteCellSet(new SimpleMdx(mdxString));
                // A failed query returns "" without caching it, so the next call for this measure
                // queries again.
                if (cs == null)
                    return "";
                var format = "";
                // Only a non-null FORMAT_STRING of the single cell is cached; when it is missing,
                // "" is returned uncached.
                if (cs.Cells[0].CellProperties != null &&
                    cs.Cells[0].CellProperties["FORMAT_STRING"] != null &&
                    cs.Cells[0].CellProperties["FORMAT_STRING"].Value != null)
                {
                    format =
                        cs.Cells[0].CellProperties["FORMAT_STRING"].Value
                            .ToString();
                    measureFormats.Add(uniqueName, format);
                }
                return format;
            }
        }

        /// <summary>
        /// Builds the table from a CellSet in stages. It sizes the grid from axis hierarchies,
        /// member properties and tuple counts, then writes column headers into rowsHeadersList and
        /// row headers into columnsHeadersList. The data rows then combine the row headers with
        /// cells read in order. Failures return an OlapTable carrying an ErrorMessage rather than
        /// null. mdx and conn must be the query and connection that produced the cellset, because
        /// measure formats are looked up through them.
        /// </summary>
        internal OlapTable CSToDataTable(CellSet cellSet, IMDX Mdx, IMDXConnection conn)
        {
            this.mdx = Mdx;
            this.connection = conn;
            this.CellSet = cellSet;
            // A null cellset still yields a table, with ErrorMessage set, so callers can show the
            // message.
            if (this.CellSet == null)
            {
                var resultTable = new OlapTable();
                resultTable.ErrorMessage = "Cellset is empty.\n";
                return resultTable;
            }
            // Set when any query axis holds at least one tuple. With no cells and no such tuples,
            // an empty OlapTable is returned.
            bool filterContainsTuple = false;
            foreach (Axis a in CellSet.Axes)
            {
                if (a.Set != null)
                    if (a.Set.Tuples != null && a.Set.Tuples.Count > 0) { filterContainsTuple = true; break; }
            }
            if (CellSet.Cells.Count < 1 && !filterContainsTuple) return new OlapTable();
            // The cube whose measures the headers are looked up in, as the connection's schema
            // gives it.
            this.cube = new CubeFactory().CreateCube(conn);
            try
            {
                // rowsHeadersList holds the full rows of the column-header block.
                // columnsHeadersList holds, for each row from fixedRows down, the row-header cells
                // at its left.
                List<object[]> rowsHeadersList = new List<object[]>(),
                               columnsHeadersList = new List<object[]>();
                OlapTable resultTable = new OlapTable();
                // inverted stays false in this method, so every branch that tests it below takes
                // the non-inverted layout.
                bool inverted = false;
                // Axis 0 supplies the column headers and data columns; axis 1 supplies the row
                // headers and data rows.
                int valueAxisOrdinal = 0;
                int dimensionAxisOrdinal = 1;
                OlapData olapData = CellSetDataSource.ExtractOlapData(CellSet);

                resultTable.OlapData = olapData;

                fixedRows = 0;
                // One header row per axis-0 hierarchy, or none when the cellset has no axis 0.
                if (CellSet.Axes.Count > valueAxisOrdinal &&
                CellSet.Axes[valueAxisOrdinal] != null)
                    fixedRows = CellSet.Axes[valueAxisOrdinal].Set.Hierarchies.Count;

                fixedColumns = 0;

                if (CellSet.Axes.Count > dimensionAxisOrdinal &&
                CellSet.Axes[dimensionAxisOrdinal] != null)
                    fixedColumns = CellSet.Axes[dimensionAxisOrdinal].Set.Hierarchies.Count;

                int index = 0;
                for (int i = 0; i < extraRows; i++)
                {

                    resultTable.Rows.Add(new object[0]);
                }

                // Column names come from a running index shared by every column added below, which
                // keeps them unique: "0", "1" and so on.
                for (int i = 0; i < extraColumns; i++)
                {
                    resultTable.Columns.Add(index.ToString(), typeof(DataItem));
                    index++;
                }

                int measuresRow = 0,
                measuresColumn = 0,
                columnTuplesCount = 0;
                HPC hpccols = new HPC();

                HPC hpcrows = new HPC();

                if (CellSet.Axes.Count > valueAxisOrdinal &&
                    CellSet.Axes[valueAxisOrdinal] != null)
                {
                    //Add columnNames to result table

                    foreach (Hierarchy h in CellSet.Axes[valueAxisOrdinal].Set.Hierarchies)
                    {
                        // Each axis-0 hierarchy adds a header row and is registered as a column
                        // hierarchy with axis ordinal 0.
                        resultTable.Rows.Add(new object[0]);
                        resultTable.ColumnHierarchies.Add(new HierarchyItem(h.Caption, h.UniqueName, 0));
                    }


                    //Add empty cells for member properties
                    if (CellSet.Axes.Count > valueAxisOrdinal &&
                    CellSet.Axes[valueAxisOrdinal] != null &&
                    CellSet.Axes[valueAxisOrdinal].Set.Tuples.Count > 0)
                    {
                        // Only the first tuple's members set how many member-property rows are
                        // added; measuresRow counts them.
                        foreach (Member m in CellSet.Axes[valueAxisOrdinal].Set.Tuples[0].Members)
                        {
                            if (m != null)
                            {
                                if (m.MemberProperties != null)
                                {
                                    for (int i = 0; i < m.MemberProperties.Count; i++)
                                    {
                                        resultTable.Rows.Add(new object[0]);
                                        measuresRow++;
                                    }
                                }
                            }
                        }
                        // One data column per axis-0 tuple.
                        var measuresCount = CellSet.Axes[valueAxisOrdinal].Set.Tuples.Count;
                        for (int i = 0; i < measuresCount; i++)
                        {
                            resultTable.Columns.Add(index.ToString(), typeof(DataItem));
                            index++;
                        }
                    }
                }

                if (CellSet.Axes.Count > dimensionAxisOrdinal &&
                    CellSet.Axes[dimensionAxisOrdinal] != null)
                {
                    //Add columnNames to result table



                    foreach (Hierarchy h in CellSet.Axes[dimensionAxisOrdinal].Set.Hierarchies)
                    {
                        // Each axis-1 hierarchy adds a row-header column and is registered as a
                        // row hierarchy with axis ordinal 1.
                        resultTable.Columns.Add(index.ToString(), typeof(DataItem));
                        index++;

                        columnTuplesCount++;

                        resultTable.RowHierarchies.Add(new HierarchyItem(h.Caption, h.UniqueName, 1));
                    }


                    //Add empty cells for member properties
                    if (CellSet.Axes[dimensionAxisOrdinal] != null &&
                        CellSet.Axes[dimensionAxisOrdinal].Set.Tuples.Count > 0)
                    {
                        // As on axis 0, the first tuple's member properties each add a column;
                        // measuresColumn counts them.
                        foreach (Member m in CellSet.Axes[dimensionAxisOrdinal].Set.Tuples[0].Members)
                        {
                            if (m != null)
                            {
                                if (m.MemberProperties != null)
                                {
                                    for (int i = 0; i < m.MemberProperties.Count; i++)
                                    {
                                        resultTable.Columns.Add(index.ToString(), typeof(DataItem));

                                        index++;
                                        measuresColumn++;
                                    }
                                }
                            }
                        }
                    }
                }

                if (CellSet.Axes.Count > dimensionAxisOrdinal &&
                    CellSet.Axes[dimensionAxisOrdinal] != null &&
                    CellSet.Axes[dimensionAxisOrdinal].Set.Tuples.Count > 0)
                {
                    // One data row per axis-1 tuple. Without axis 1, a single row holds the axis-0
                    // values.
                    var measuresCount = CellSet.Axes[dimensionAxisOrdinal].Set.Tuples.Count;
                    for (int i = 0; i < measuresCount; i++)
                    {
                        resultTable.Rows.Add(new object[0]);
                    }
                }
                else
                {
                    resultTable.Rows.Add(new object[0]);
                }

                // For example, with no extras, one axis-0 hierarchy with 3 tuples and one axis-1
                // hierarchy with 4 tuples and no properties, this gives 5 rows and 4 columns.
                int rowTotal = resultTable.Rows.Count,
                    columnTotal = resultTable.Columns.Count;

                // One buffer row per header row, each as wide as the table.
                for (int i = 0; i < fixedRows + measuresRow; i++)
                    rowsHeadersList.Add(new object[columnTotal]);

                // One buffer per row below the axis-0 header rows, as wide as the left header
                // block including property columns.
                for (int i = fixedRows; i < rowTotal; i++)
                    columnsHeadersList.Add(new object[extraColumns + fixedColumns + measuresColumn]);

                // Column headers start right of the extra columns and the axis-1 hierarchy
                // columns; the loop below moves this further right past each property column.
                this.columnOffset = this.extraColumns;
                if (CellSet.Axes.Count > dimensionAxisOrdinal &&
                    CellSet.Axes[dimensionAxisOrdinal] != null)
                {
                    columnOffset += CellSet.Axes[dimensionAxisOrdinal].Set.Hierarchies.Count;
                }
                var rowOffset = this.extraRows;


                // Column counter for the property captions: it advances once per member and once
                // per property, so each caption sits right of its member. With members A
                // (properties p1, p2) and B, p1 lands in column 1 and p2 in column 2.
                int numberOfMemberProperties = 0;
                if (CellSet.Axes.Count > dimensionAxisOrdinal &&
                    CellSet.Axes[dimensionAxisOrdinal].Set.Tuples.Count > 0)
                {
                    foreach (Member m in CellSet.Axes[dimensionAxisOrdinal].Set.Tuples[0].Members)
                    {
                        numberOfMemberProperties++;
                        if (m != null)
                        {
                            if (m.MemberProperties != null)
                            {
                                for (int i = 0; i < m.MemberProperties.Count; i++)
                                {
                                    var memberPropertyCaption = m.MemberProperties[i].Name;
                                    var memberPropertyItem = new MemberPropertyItem();
                                    memberPropertyItem.IsHeader = true;
                                    memberPropertyItem.Caption = memberPropertyCaption;
                                    resultTable.Rows[rowOffset][numberOfMemberProperties] =
                                    memberPropertyItem;

                                    this.columnOffset++;
                                    numberOfMemberProperties++;
                                }
                            }
                        }
                    }
                }

                int r1 = 0;
                int c1 = 0;
                if (CellSet.Axes.Count > valueAxisOrdinal &&
                    CellSet.Axes[valueAxisOrdinal] != null &&
                    CellSet.Axes[valueAxisOrdinal].Set != null &&
                    CellSet.Axes[valueAxisOrdinal].Set.Tuples != null)
                {
                    hpccols.Start();
                    // Each axis-0 tuple fills one header column, with its members written
                    // downward.
                    foreach (Tuple tuple in CellSet.Axes[valueAxisOrdinal].Set.Tuples)
                    {
                        // Each tuple starts again at the first header row, with no property rows
                        // skipped yet.
                        rowOffset = this.extraRows;
                                c1 = 0;
                                foreach (Member m in tuple.Members)
                                {
                            try
                            {
                                if (m.UniqueName.ToUpper().StartsWith("[MEASURES]"))
                                {
                                    var measureItem = new MeasureItem(m.Caption, m.UniqueName, 0);

                                    try
                                    {
                                        // A measure the cube does not know makes the IsNumeric
                                        // read throw; the error is reported and the header is
                                        // still written.
                                        measureItem.IsNumeric =
                                            this.cube.Measures.Where(
                                                m1 => m1.UniqueName == m.UniqueName)
                                                .SingleOrDefault()
                                                .IsNumeric;
                                    }
                                    catch (Exception exxa)
                                    {
                                        RENDARA.DispatchException(exxa, true);
                                    }

                                    measureItem.LevelUniqueName = m.ParentLevel.UniqueName;
                                    rowsHeadersList[rowOffset + c1][columnOffset] = measureItem;

                                    string measureFormat = null;
                                    // A format that cannot be resolved leaves FormatString null
                                    // instead of stopping the header pass.
                                    try
                                    {
                                        measureFormat =
                                            this.GetMeasureFormat(m, this.mdx);
                                    }
                                    catch
                                    {
                                    }
                                    measureItem.FormatString = measureFormat;

                                    resultTable.MeasureLocation = MeasureLocation.Columns;
                                }
                                else
                                {
                                    var memberItem = new MemberItem(m.Caption, m.UniqueName, 0);
                                    memberItem.LevelUniqueName = m.ParentLevel.UniqueName;
                                    memberItem.LevelDepth = m.LevelDepth;
                                    rowsHeadersList[rowOffset + c1][columnOffset] = memberItem;

                                    int memberPropertyCount = 0;
                                    // Each member property value goes into the rows directly below
                                    // its member.
                                    foreach (MemberProperty memberProperty in m.MemberProperties)
                                    {
                                        memberPropertyCount++;

                                        var memberPropertyItem = new MemberPropertyItem();
                                        memberPropertyItem.Caption = memberProperty.Value.ToString();
                                        rowsHeadersList[
                                            rowOffset + c1 + memberPropertyCount][
                                                columnOffset] =
                                            memberPropertyItem;
                                    }
                                }

                                rowOffset++;
                                // The next member skips the rows its properties used. A member at
                                // row 0 with 2 properties fills rows 1–2, so the next member goes
                                // to row 1 + 2 = 3.
                                c1 += m.MemberProperties.Count;
                            }
                            catch (Exception e)
                            {
                                // After a failure the next member still moves down one row, but no
                                // property rows are skipped for the failed one.
                                rowOffset++;
                                continue;
                            }

                                }
                                columnOffset++;
                    }
                    hpccols.Stop();
                    // Row headers are written starting at the first row below the axis-0 hierarchy
                    // rows, and from the first column past the extra columns.
                    r1 = CellSet.Axes[valueAxisOrdinal].Set.Hierarchies.Count + extraRows;
                    c1 = extraColumns;
                }


                // The buffered header rows replace the whole contents of the first table rows.
                for (int i = 0; i < fixedRows + measuresRow; i++)
                    resultTable.Rows[i].ItemArray = rowsHeadersList[i];

                // Add axis to headers
                int c2 = 0;
                if (CellSet.Axes.Count > dimensionAxisOrdinal &&
                    CellSet.Axes[dimensionAxisOrdinal] != null &&
                    CellSet.Axes[dimensionAxisOrdinal].Set != null &&
                    CellSet.Axes[dimensionAxisOrdinal].Set.Tuples != null)
                {
                    c2 = 0;
                    hpcrows.Start();
                    foreach (Tuple tuple in CellSet.Axes[dimensionAxisOrdinal].Set.Tuples)
                    {
                        // Each axis-1 tuple fills one buffer row, with its members written left to
                        // right.
                        c1 = extraColumns;
                        c2 = 0;
                        foreach (Member m in tuple.Members)
                        {
                            if (m.UniqueName.ToUpper().StartsWith("[MEASURES]"))
                            {
                                var measureItem = new MeasureItem(m.Caption, m.UniqueName, 1);

                                try
                                {
                                    measureItem.IsNumeric =
                                        this.cube.Measures.Where(m1 => m1.UniqueName == m.UniqueName).SingleOrDefault().
                                            IsNumeric;
                                }
                                catch (Exception e)
                                {
                                    RENDARA.DispatchException(e, true);
                                }

                                measureItem.LevelUniqueName = m.ParentLevel.UniqueName;
                                // Row-axis measures go at buffer row r1 − fixedRows, and their
                                // presence makes the table's MeasureLocation Rows.
                                columnsHeadersList[r1 - this.fixedRows][c1] = measureItem;
                                resultTable.MeasureLocation = MeasureLocation.Rows;

                                var fmt = this.GetMeasureFormat(m, this.mdx);
                                measureItem.FormatString = fmt;
                            }
                            else
                            {
                                var memberItem = new MemberItem(m.Caption, m.UniqueName, 1);
                                memberItem.LevelUniqueName = m.ParentLevel.UniqueName;
                                memberItem.LevelDepth = m.LevelDepth;
                                // Members are placed measuresRow rows further down than measures,
                                // and their column is shifted right by the property columns of the
                                // members before them.
                                columnsHeadersList[r1 + measuresRow - this.fixedRows][c1 + c2] = memberItem;

                                int memberPropertyCount = 0;

                                foreach (MemberProperty memberProperty in m.MemberProperties)
                                {
                                    memberPropertyCount++;

                                    var memberPropertyItem = new MemberPropertyItem();
                                    memberPropertyItem.Caption = m.MemberProperties[memberPropertyCount - 1].Value.ToString();
                                    columnsHeadersList[r1 - this.fixedRows][c1 + c2 + memberPropertyCount] = memberPropertyItem;
                                }
                            }
                            // c2 collects the property columns used so far, so the next member's
                            // column skips past them.
                            c2 += m.MemberProperties.Count;
                            c1++;
                        }
                        r1++;
                    }
                    hpcrows.Stop();
                }

                // Add slicer elements to filter
                if (CellSet.FilterAxis == null)
                {
                    // IsFilterNull records only whether the cellset has a slicer axis; the filter
                    // items below are added separately.
                    resultTable.IsFilterNull = true;
                }
                else
                {
                    resultTable.IsFilterNull = false;
                }

                if (CellSet.FilterAxis != null &&
                CellSet.FilterAxis.Set != null &&
                CellSet.FilterAxis.Set.Tuples != null)

                    foreach (Tuple tuple in CellSet.FilterAxis.Set.Tuples)
                    {
                        foreach (Member m in tuple.Members)
                        {
                            // A measure in the slicer moves MeasureLocation to Filter and is added
                            // as a filter item with axis ordinal -1.
                            if (m.UniqueName.ToUpper().StartsWith("[MEASURES]"))
                            {
                                resultTable.MeasureLocation = MeasureLocation.Filter;

                                var measureItem =
                                    new MeasureItem(m.Caption, m.UniqueName, -1);
                                try
                                {
                                    measureItem.IsNumeric =
                                        this.cube.Measures.Where(
                                            m1 => m1.UniqueName == m.UniqueName)
                                            .SingleOrDefault()
                                            .IsNumeric;
                                }
                                catch (Exception e)
                                {
                                    RENDARA.DispatchException(e, true);
                                }

                                if (!resultTable.FilterItems.Contains(measureItem))
                                {
                                    resultTable.FilterItems.Add(
                                        measureItem);
                                }
                            }

                            // DefaultMember is the hierarchy's default member unique name. Only
                            // members other than it add a caption, and each caption is added once.
                            if (m.ParentLevel.ParentHierarchy.DefaultMember != m.UniqueName)
                            {
                                if (!resultTable.filterCaptions.Contains(m.Caption))
                                {
                                    resultTable.filterCaptions.Add(m.Caption);
                                }
                            }
                        }
                    }





                // Add cell data

                this.columnOffset = this.extraColumns;
                if (CellSet.Axes.Count > dimensionAxisOrdinal &&
                    CellSet.Axes[dimensionAxisOrdinal] != null)
                {
                    columnOffset += CellSet.Axes[dimensionAxisOrdinal].Set.Hierarchies.Count;
                }
                // Data columns start after the extra columns, the axis-1 hierarchy columns and the
                // member-property columns.
                columnOffset += measuresColumn;
                rowOffset = this.extraRows;
                if (CellSet.Axes.Count > valueAxisOrdinal &&
                    CellSet.Axes[valueAxisOrdinal] != null)
                {
                    rowOffset = CellSet.Axes[valueAxisOrdinal].Set.Hierarchies.Count + extraRows;
                }
                // Data rows start below the extra rows, the axis-0 hierarchy rows and the
                // member-property rows.
                rowOffset += measuresRow;

                int offset = 0;
                bool cellHasProperties = true;
                if (this.CellSet.Cells.Count > 0)
                {
                    bool backColor = false;
                    bool foreColor = false;
                    bool formatString = false;
                    // The first cell decides for all cells: unless it lists BACK_COLOR, FORE_COLOR
                    // and FORMAT_STRING, no cell's properties are read. With no cells the flag
                    // stays true.
                    foreach (CellProperty cellProperty in this.CellSet.Cells[0].CellProperties)
                    {
                        switch (cellProperty.Name)
                        {
                            case "BACK_COLOR":
                                backColor = true;
                                break;
                            case "FORE_COLOR":
                                foreColor = true;
                                break;
                            case "FORMAT_STRING":
                                formatString = true;
                                break;
                        }
                    }
                    if (!(backColor && foreColor && formatString))
                    {
                        cellHasProperties = false;
                    }
                }

                int cellRowCount = resultTable.Rows.Count;
                int cellMaxColumn;
                cellMaxColumn = resultTable.Columns.Count;
                if (inverted)
                {
                    cellMaxColumn = resultTable.Rows.Count;
                    cellRowCount = resultTable.Columns.Count;
                }
                HPC hpccol = new HPC();
                hpccol.Start();
                // offset runs across rows, so cells are consumed in ordinal order, axis 0 fastest.
                // With 3 data columns, the third data row starts at Cells[6].
                for (int r = rowOffset; r < cellRowCount; r++)
                {

                    var resultData = new DataItem[cellMaxColumn];

                    for (int i = 0; i < columnOffset; i++)
                    {
                        try
                        {
                            // Header cells come from the buffer; a missing entry or a cast failure
                            // leaves the cell null.
                            resultData[i] = (DataItem)columnsHeadersList[r - fixedRows][i];
                        }
                        catch (Exception)
                        {
                        }
                    }
                    int usedAt = r;
                    for (int c = columnOffset; c < cellMaxColumn; c++)
                    {
                        int usedInC = c;
                        if (inverted)
                        {
                            usedAt = c;
                            usedInC = r;
                        }

                        // This read is outside the inner try, so an exception from it reaches the
                        // outer catch and returns the error table.
                        Cell cell = this.CellSet.Cells[offset];
                        try
                        {
                            // Null and DBNull values become empty ValueItems, so every data slot
                            // holds a DataItem.
                            if (cell.Value != null && !(cell.Value is DBNull))
                            {
                                var dataItem = new ValueItem(cell.Value,
                                                             cell.FormattedValue);
                                resultData[usedInC] = dataItem;

                                if (cellHasProperties)
                                {
                                    foreach (CellProperty cellProperty in this.CellSet.Cells[offset].CellProperties)
                                    {
                                        if (cellProperty.Name.ToUpper() == "BACK_COLOR")
                                            if (cellProperty.Value != null) { 
                                            // Colors come as OLE integers; Convert.ToInt32 accepts
                                            // the boxed numeric types the provider may return.
                                            int cellPropertyAsInt = Convert.ToInt32(cellProperty.Value);
                                            var backColor = System.Drawing.ColorTranslator.FromOle(cellPropertyAsInt);
                                            dataItem.BackColor = backColor;
                                        }

                                        if (cellProperty.Name.ToUpper() == "FORE_COLOR")
                                            if (cellProperty.Value != null)
                                            {
                                                int cellPropertyAsInt = Convert.ToInt32(cellProperty.Value);
                                                var foreColor = System.Drawing.ColorTranslator.FromOle(cellPropertyAsInt);
                                                dataItem.ForeColor = foreColor;
                                            }

                                        if (cellProperty.Name.ToUpper() == "FORMAT_STRING")
                                            if (cellProperty.Value != null)
                                            {
                                                dataItem.CellPropertyFormatString = cellProperty.Value.ToString();
                                            }
                                    }
                                }
                            }
                            else
                            {
                                var dataItem = new ValueItem(new OlapValue(null));
                                resultData[usedInC] = dataItem;
                            }
                        }
                        catch (Exception e)
                        {
                            // A cell that fails to convert becomes an empty value instead of
                            // ending the row.
                            var dataItem = new ValueItem(new OlapValue(null));
                            resultData[usedInC] = dataItem;
                        }

                        offset++;
                    }

                    // The built array replaces the whole row, header cells included.
                    resultTable.Rows[usedAt].ItemArray = resultData;
                }

                hpccol.Stop();

                int columnCount = resultTable.HeaderColumnCount;
                int rowCount = resultTable.HeaderRowCount;
                // Header cells never written still hold DBNull; they become EmptyHeaderItem so the
                // header block holds DataItems only.
                for (int i = 0; i < rowCount; i++)
                {
                    for (int j = 0; j < columnCount; j++)
                    {
                        if (resultTable.Rows[i][j].GetType() == typeof(DBNull))
                        {
                            resultTable.Rows[i][j] = new EmptyHeaderItem();
                        }
                    }
                }

                if (CellSet.Axes.Count > dimensionAxisOrdinal &&
                    CellSet.Axes[dimensionAxisOrdinal] != null)
                {
                    try
                    {
                        if (resultTable.Columns.Count > 0)
                        {
                            // The row just above the first MemberItem after the extra columns is the caption
                            // row for the axis-1 hierarchy headers. dd skips the property columns
                            // between hierarchies.
                            int correction = -1;
                            for (int i = 0; i < resultTable.Rows.Count; i++)
                            {
                                if (resultTable.Rows[i][extraColumns] is MemberItem) break;
                                correction = i;
                            }
                            // dd adds the property columns of the first tuple's members. With
                            // hierarchies A (2 properties) and B and no extras, A's caption goes
                            // to column 0 and B's to column 1 + 2 = 3.
                            int dd = 0;
                            if (CellSet.Axes[dimensionAxisOrdinal].Set != null &&
                                CellSet.Axes[dimensionAxisOrdinal].Set.Hierarchies != null)
                                for (int i = 0; i < CellSet.Axes[dimensionAxisOrdinal].Set.Hierarchies.Count; i++)
                                {
                                    var hierarchy = CellSet.Axes[dimensionAxisOrdinal].Set.Hierarchies[i];
                                    var hitem = new HierarchyItem(hierarchy.Caption, hierarchy.UniqueName, 1);
                                    resultTable.Rows[correction][extraColumns + i + dd] = hitem;
                                    // When axis 1 has no tuples or no caption row is found, the
                                    // indexing throws; the empty catch leaves the captions
                                    // unwritten.
                                    dd += CellSet.Axes[dimensionAxisOrdinal].Set.Tuples[0].Members[i].MemberProperties.Count;
                                }
                        }
                    }
                    catch
                    {

                    }
                }
                // With inverted false, the table is reported as not inverted; SetFormats then runs
                // with the collected measure formats.
                resultTable.IsInverted = inverted;
                resultTable.MeasureFormats = this.measureFormats;
                resultTable.SetFormats();
                return resultTable;
            }
            catch (Exception e)
            {
                // Any failure in the layout yields a table carrying the message, never null.
                return new OlapTable() { ErrorMessage = "OLAP table creation failed.\n" + e.Message };
            }
            finally
            {

            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Inserts an editable row at targetRow of the analysis' current table. Row headers are
        /// derived from the row above, and the new header and cell items are registered in the
        /// analysis' user item settings so they can be reapplied later. targetRow must be at least
        /// 1, and the row above must hold a MemberItem in its last header column.
        /// </summary>
        public static void InsertUserRow(AnalysisDocument analysis, int targetRow)
        {
            OlapTable dataTable = analysis.Query.DataSource.Data as OlapTable;

            DataRow row = dataTable.NewRow();
            // The new row is appended and each row from the end back to targetRow takes its
            // predecessor's values. With 5 rows and targetRow 2, rows 4, 3 and 2 move down one,
            // and row 2 is then overwritten.
            dataTable.Rows.Add(row);
            // with columns at correct offset
            int v = dataTable.Rows.Count - 1;
            for (; v > targetRow; v--)
                dataTable.Rows[v].ItemArray = dataTable.Rows[v - 1].ItemArray;

            object[] data = new object[dataTable.Columns.Count];

            List<string> coords = new List<string>();
            for (int i = 0; i < dataTable.HeaderColumnCount; i++)
            {
                // Header members are taken from the row just above the insertion point.
                MemberItem m = dataTable.Rows[targetRow - 1].ItemArray[i] as MemberItem;
                UserHeaderItem item;
                if (dataTable.HeaderColumnCount == 1)
                {
                    item = new UserHeaderItem(m);
                    // The name has the form Custom_<member>_<guid>; FindUserRowInsertionIndex
                    // later strips the 7-character prefix and the 37-character _guid suffix to
                    // recover the member.
                    item.UniqueName = "Custom_" + m.UniqueName + "_" + Guid.NewGuid().ToString();
                    item.Caption = "User row";
                    data[i] = item;
                    coords.Add(item.UniqueName);
                    item.Coordinates = coords;

                    analysis.Meta.UserItemSettings.RowItems.Add(item);
                }
                else
                {
                    // With several header columns, only the innermost one gets the new custom
                    // item; the outer ones copy the member above. Their unique names go into
                    // coords first, so coords lists the path ending with the custom name.
                    if (i == dataTable.HeaderColumnCount - 1)
                    {
                        item = new UserHeaderItem(m);
                        item.UniqueName = "Custom_" + m.UniqueName + "_" + Guid.NewGuid().ToString();
                        item.Caption = "User row";
                        data[i] = item;
                        coords.Add(item.UniqueName);
                        item.Coordinates = coords;

                        analysis.Meta.UserItemSettings.RowItems.Add(item);
                    }
                    else
                    {
                        item = new UserHeaderItem(m);
                        data[i] = item;

                        coords.Add(item.UniqueName);
                    }
                }
            }

            for (int i = dataTable.HeaderColumnCount; i < dataTable.Columns.Count; i++)
            {
                // Each data column gets a UserItem keyed by the row path and that column's header
                // names. All these items share the one coords list.
                UserItem item = new UserItem(coords, GetColumnHeaders(dataTable, i));
                analysis.Meta.UserItemSettings.UserItems.Add(item);
                data[i] = item;
            }
            dataTable.Rows[targetRow].ItemArray = data;
        }

        /// <summary>
        /// Inserts an editable column at targetColumn, deriving its headers from the column to its
        /// left. The custom header and one UserItem per data row are registered in the analysis'
        /// user item settings. targetColumn must be at least 1, and the table needs at least one
        /// header row, or customHeader stays null.
        /// </summary>
        public static void InsertUserColumn(AnalysisDocument analysis, int targetColumn)
        {
            OlapTable dataTable = analysis.Query.DataSource.Data as OlapTable;

            DataColumn column = dataTable.Columns.Add(Guid.NewGuid().ToString(), typeof(DataItem));
            // SetOrdinal moves the new column into place, so the columns from targetColumn onward
            // shift right by one.
            column.SetOrdinal(targetColumn);


            List<object[]> data = new List<object[]>();

            UserHeaderItem customHeader = null;
            List<string> coords = new List<string>();
            for (int i = 0; i < dataTable.HeaderRowCount; i++)
            {
                data.Add(new object[dataTable.Columns.Count]);
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    if (j == targetColumn)
                    {
                        // The new header copies the member in the same header row of the left-hand
                        // column.
                        MemberItem m = dataTable.Rows[i][targetColumn - 1] as MemberItem;
                        UserHeaderItem item;
                        if (dataTable.HeaderRowCount == 1)
                        {
                            item = new UserHeaderItem(m);
                            item.UniqueName = "Custom_" + m.UniqueName + "_" + Guid.NewGuid().ToString();
                            item.Caption = "User column";
                            data[i][j] = item;
                            customHeader = item;
                        }
                        else
                        {
                            // Only the innermost header row gets the custom Custom_<member>_<guid>
                            // item; outer rows copy the member and add its unique name to the
                            // column path.
                            if (i == dataTable.HeaderRowCount - 1)
                            {
                                item = new UserHeaderItem(m);
                                item.UniqueName = "Custom_" + m.UniqueName + "_" + Guid.NewGuid().ToString();
                                item.Caption = "User column";
                                data[i][j] = item;
                                customHeader = item;
                            }
                            else
                            {
                                item = new UserHeaderItem(m);
                                data[i][j] = item;
                                coords.Add(item.UniqueName);
                            }
                        }
                    }
                    else data[i][j] = dataTable.Rows[i].ItemArray[j];
                }
            }

            // The custom name ends the path, so coords runs from the outermost header to the new
            // column.
            coords.Add(customHeader.UniqueName);
            customHeader.Coordinates = coords;

            analysis.Meta.UserItemSettings.ColumnItems.Add(customHeader);

            for (int i = dataTable.HeaderRowCount; i < dataTable.Rows.Count; i++)
            {

                data.Add(new object[dataTable.Columns.Count]);
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {

                    if (j == targetColumn)
                    {

                        // Each data row gets a UserItem keyed by that row's header names and the
                        // new column's path.
                        List<string> cc = GetRowHeaders(dataTable, i);

                        UserItem ui = new UserItem(cc, coords);
                        analysis.Meta.UserItemSettings.UserItems.Add(ui);
                        data[i][j] = ui;
                    }
                    else data[i][j] = dataTable.Rows[i].ItemArray[j];
                }
            }

            // Every row is rewritten from the rebuilt arrays; data indices match row indices
            // because header rows were added first.
            int g = -1;
            foreach (object[] row in data)
            {
                g++;
                dataTable.Rows[g].ItemArray = row;
            }
        }

        /// <summary>
        /// Replays a saved user row: it inserts an empty row at insertionIndex, puts the saved item
        /// in the innermost header column and copies the row above's members into the outer ones.
        /// Data cells are left for AddUserItemsToTable to fill.
        /// </summary>
        private static void InsertUserRow(OlapTable targetTable, UserHeaderItem ri, int insertionIndex)
        {
            DataRow row = targetTable.NewRow();
            targetTable.Rows.InsertAt(row, insertionIndex);
            for (int i = 0; i < targetTable.HeaderColumnCount; i++)
            {
                MemberItem m = targetTable.Rows[insertionIndex - 1].ItemArray[i] as MemberItem;
                if (i == targetTable.HeaderColumnCount - 1)
                {
                    targetTable[insertionIndex, i] = ri;
                }
                else
                {
                    UserHeaderItem item = new UserHeaderItem(m);
                    targetTable[insertionIndex, i] = item;
                }
            }
        }
        /// <summary>
        /// Replays a saved user column at insertionIndex. The saved item goes in the last header
        /// row; outer header rows copy the left neighbour's member only when ci.Position is 0, and
        /// otherwise stay empty.
        /// </summary>
        private static void InsertUserColumn(OlapTable targetTable, UserHeaderItem ci, int insertionIndex)
        {
            DataColumn column = targetTable.Columns.Add(Guid.NewGuid().ToString(), typeof(DataItem));
            column.SetOrdinal(insertionIndex);
            for (int i = 0; i < targetTable.HeaderRowCount; i++)
            {
                object[] data = new object[targetTable.Columns.Count];
                for (int j = 0; j < targetTable.Columns.Count; j++)
                {
                    if (j == insertionIndex)
                    {
                        if (i == targetTable.HeaderRowCount - 1)
                        {
                            data[j] = ci;
                        }
                        else
                        {
                            if (ci.Position == 0)
                            {

                                MemberItem m = targetTable[i, insertionIndex - 1] as MemberItem;

                                UserHeaderItem item = new UserHeaderItem(m);
                                data[j] = item;
                            }
                        }
                    }
                    else
                    {
                        data[j] = targetTable[i, j];
                    }
                }
                targetTable.Rows[i].ItemArray = data;
            }

            // Outer header copies are renamed from the saved custom captions.
            // CustomHeadersUniqueNames and CustomHeaderCaptions are read as parallel lists.
            if (ci.CustomHeadersUniqueNames.Count > 0)
            {
                for (int i = 0; i < targetTable.HeaderRowCount - 1; i++)
                {
                    var cohifcoining = targetTable[i, insertionIndex] as UserHeaderItem;
                    if (cohifcoining == null) continue;
                    int customIndex = -1;
                    foreach (string uname in ci.CustomHeadersUniqueNames)
                    {
                        customIndex++;
                        // Matching is by substring: the first stored unique name that contains the
                        // copy's unique name wins, and both the copy's caption and unique name
                        // become that entry's caption.
                        if (uname.Contains(cohifcoining.UniqueName))
                        {
                            cohifcoining.Caption = ci.CustomHeaderCaptions[customIndex];
                            cohifcoining.UniqueName = ci.CustomHeaderCaptions[customIndex];
                            break;
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Lists, top to bottom, the unique names of the MemberItems in the header rows of one
        /// column; other header cells are skipped.
        /// </summary>
        public static List<String> GetColumnHeaders(OlapTable table, int columnIndex)
        {
            List<String> coords = new List<string>();

            for (int i = 0; i < table.HeaderRowCount; i++)
            {
                MemberItem h = table.Rows[i].ItemArray[columnIndex] as MemberItem;
                if (h != null) coords.Add(h.UniqueName);
            }
            return coords;
        }


        /// <summary>
        /// Lists, left to right, the unique names of the MemberItems in the header columns of one
        /// row; other header cells are skipped.
        /// </summary>
        public static List<String> GetRowHeaders(OlapTable table, int rowIndex)
        {
            List<String> coords = new List<string>();

            for (int i = 0; i < table.HeaderColumnCount; i++)
            {
                MemberItem h = table[rowIndex, i] as MemberItem;
                if (h != null) coords.Add(h.UniqueName);
            }
            return coords;
        }

        /// <summary>
        /// Reapplies saved user items to a freshly built table. Columns are inserted first, then
        /// rows, then the saved cells, which are placed by the header names of the finished layout.
        /// Items whose position can no longer be found are skipped.
        /// </summary>
        public static OlapTable AddUserItemsToTable(OlapTable targetTable, UserItemTableSettings settings)
        {
            // Items are inserted in order of Coordinate, then Offset.
            List<UserHeaderItem> columnItems = settings.ColumnItems.OrderBy(o => o.Coordinate).ThenBy(o => o.Offset).ToList();
            List<UserHeaderItem> rowItems = settings.RowItems.OrderBy(o => o.Coordinate).ThenBy(o => o.Offset).ToList();

            foreach (UserHeaderItem item in columnItems)
            {

                int index = FindUserColumnInsertionIndex(targetTable, item);
                // An insertion index of 0 means no matching header was found.
                if (index == 0) continue;
                // -1 is the coordinate is invalidated - it means the item dropped onto different table than it was defined on.
                InsertUserColumn(targetTable, item, index);
            }
            foreach (UserHeaderItem item in rowItems)
            {
                int index = FindUserRowInsertionIndex(targetTable, item);
                if (index == 0) continue;
                // -1 is the coordinate is invalidated - it means the item dropped onto different table than it was defined on.
                InsertUserRow(targetTable, item, index);
            }

            // The table is no longer changed while cells are placed, so each distinct coordinate
            // string is searched once and its index reused.
            Dictionary<string, int> rowcache = new Dictionary<string, int>();
            Dictionary<string, int> columncache = new Dictionary<string, int>();

            foreach (UserItem item in settings.UserItems)
            {
                string rowKey = item.RowCoordsString;
                string columnKey = item.ColumnCoordsString;
                
                int r=-1;
                int c=-1;
                
                if (rowcache.ContainsKey(rowKey)) r = rowcache[rowKey];
                else
                {
                    r = FindRowCoordinate(targetTable, item.RowCoords);
                    rowcache.Add(rowKey, r);
                }
                if (columncache.ContainsKey(columnKey)) c = columncache[columnKey];
                else
                {
                    c = FindColumnCoordinate(targetTable, item.ColumnCoords);
                    columncache.Add(columnKey, c);
                }

                // A cell is placed only when both its row and its column were found.
                if (r == -1 || c == -1) continue;

                targetTable[r, c] = item;
            }

            return targetTable;
        }

        /// <summary>
        /// Returns the first data column whose header members match the given unique names from the
        /// top header row down, or -1. Comparison stops at the end of the list or at a header cell
        /// that is not a MemberItem. A column that matched on the rows compared before such a cell
        /// still counts, while an empty list matches nothing.
        /// </summary>
        private static int FindColumnCoordinate(OlapTable table, List<string> headers)
        {
            int result = -1;
            for (int i = table.HeaderColumnCount; i < table.Columns.Count; i++)
            {
                for (int j = 0; j < table.HeaderRowCount; j++)
                {
                    if (j > headers.Count - 1) break;
                    MemberItem h = table[j, i] as MemberItem;
                    if (h == null) break;
                    // Every compared header row must match; a mismatch resets the result to -1
                    // and ends the comparison.
                    if (headers[j] == h.UniqueName) result = i;
                    else { result = -1; break; }
                }
                if (result != -1) break;
            }
            return result;
        }

        /// <summary>
        /// Row counterpart of FindColumnCoordinate: returns the first data row whose header members
        /// match from the leftmost header column, or -1.
        /// </summary>
        private static int FindRowCoordinate(OlapTable table, List<string> headers)
        {
            int result = -1;
            for (int i = table.HeaderRowCount; i < table.Rows.Count; i++)
            {
                for (int j = 0; j < table.HeaderColumnCount; j++)
                {
                    if (j > headers.Count - 1) break;
                    MemberItem h = table[i, j] as MemberItem;
                    if (h == null) break;
                    // As with columns, every compared header column must match; a null header
                    // cell stops the comparison early.
                    if (headers[j] == h.UniqueName) result = i;
                    else { result = -1; break; }
                }
                if (result != -1) break;
            }
            return result;
        }

        /// <summary>
        /// Finds the column a saved user column came after and returns the index just past it. It
        /// returns 0 when none matches, because -1 + 1 is 0.
        /// </summary>
        private static int FindUserColumnInsertionIndex(OlapTable targetTable, UserHeaderItem item)
        {
            // Strips the Custom_ prefix and the _guid suffix (1 + 36 characters) to recover the
            // member the item was derived from; a shorter name makes Substring throw.
            string memberName = item.UniqueName.Substring(0, item.UniqueName.Length - 37).Substring(7);
            int result = -1;
            for (int i = targetTable.HeaderColumnCount; i < targetTable.Columns.Count; i++)
            {
                for (int j = 0; j < targetTable.HeaderRowCount; j++)
                {
                    if (j > item.Coordinates.Count - 1) break;
                    // The last coordinate is the custom item's own name, so it is compared against
                    // the recovered member name instead; a non-member cell there ends the search
                    // for that column.
                    if (j == item.Coordinates.Count - 1)
                    {
                        MemberItem last = targetTable.Rows[j].ItemArray[i] as MemberItem;
                        if (last == null)
                        {
                            result = -1;
                            break;
                        }
                        result = last.UniqueName == memberName ? i : -1;
                        break;
                    }
                    MemberItem m = targetTable.Rows[j].ItemArray[i] as MemberItem;
                    // The outer header rows must equal the stored path entries exactly.
                    if (m.UniqueName == item.Coordinates[j]) result = i;
                    else { result = -1; break; }
                }
                if (result != -1) break;
            }
            // For example, a match in column 5 returns 6, so the user column goes right after it.
            return result + 1;
        }

        /// <summary>
        /// Row counterpart of FindUserColumnInsertionIndex: it matches a saved user row's path
        /// across the header columns and returns the row index after the match, or 0.
        /// </summary>
        private static int FindUserRowInsertionIndex(OlapTable targetTable, UserHeaderItem item)
        {
            string memberName = item.UniqueName.Substring(0, item.UniqueName.Length - 37).Substring(7);
            int result = -1;
            for (int i = targetTable.HeaderRowCount; i < targetTable.Rows.Count; i++)
            {
                for (int j = 0; j < targetTable.HeaderColumnCount; j++)
                {
                    if (j > item.Coordinates.Count - 1) break;
                    if (j == item.Coordinates.Count - 1)
                    {
                        MemberItem last = targetTable.Rows[i].ItemArray[j] as MemberItem;
                        if (last == null)
                        {
                            result = -1;
                            break;
                        }
                        result = last.UniqueName == memberName ? i : -1;
                        break;
                    }
                    MemberItem m = targetTable.Rows[i].ItemArray[j] as MemberItem;
                    if (m.UniqueName == item.Coordinates[j]) result = i;
                    else { result = -1; break; }
                }
                if (result != -1) break;
            }
            return result + 1;
        }
    }

   

}
