// Stand-in for ADOMD.NET: the result of an MDX query (CellSet, axes, tuples, members, cells) read
// from the XMLA MDDataSet reply, and the cube metadata (dimensions, hierarchies, levels) the
// members point to, read on first use from the MDSCHEMA rowsets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Microsoft.AnalysisServices.AdomdClient
{
    /// <summary>A read-only list; base of the collections below.</summary>
    public class AdomdList<T> : IEnumerable<T>
    {
        internal readonly List<T> Items = new List<T>();
        internal void Add(T item) { Items.Add(item); }
        public int Count { get { return Items.Count; } }
        public T this[int index] { get { return Items[index]; } }
        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class AxisCollection : AdomdList<Axis> { }
    public class PositionCollection : AdomdList<Position> { }
    public class TupleCollection : AdomdList<Tuple> { }
    public class MemberCollection : AdomdList<Member> { }
    public class LevelCollection : AdomdList<Level> { }
    public class DimensionCollection : AdomdList<Dimension> { }
    public class MemberPropertyCollection : AdomdList<MemberProperty> { }

    public class HierarchyCollection : AdomdList<Hierarchy>
    {
        public Hierarchy this[string uniqueName] { get { return Items.FirstOrDefault(h => h.UniqueName == uniqueName || h.Name == uniqueName); } }
    }

    public class CubeCollection : AdomdList<CubeDef>
    {
        public CubeDef this[string name] { get { return Items.FirstOrDefault(c => c.Name == name); } }
    }

    public class CellPropertyCollection : AdomdList<CellProperty>
    {
        /// <summary>The property of that name, or null when the reply did not carry it.</summary>
        public CellProperty this[string name] { get { return Items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); } }
    }

    public class CellProperty
    {
        internal CellProperty(string name, object value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class MemberProperty
    {
        internal MemberProperty(string name, object value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class CellSet
    {
        private readonly Dictionary<int, Cell> cells = new Dictionary<int, Cell>();
        private readonly List<string[]> cellInfo = new List<string[]>();

        internal CellSet(AdomdConnection connection, XmlElement root)
        {
            XmlNamespaceManager ns = AdomdConnection.Namespaces(root.OwnerDocument);
            XmlNode cube = root.SelectSingleNode("md:OlapInfo/md:CubeInfo/md:Cube/md:CubeName", ns);
            CubeName = cube == null ? null : cube.InnerText;
            Axes = new AxisCollection();
            foreach (XmlElement a in root.SelectNodes("md:Axes/md:Axis", ns))
            {
                string name = a.GetAttribute("name");
                Axis axis = new Axis(connection, CubeName, name, root.SelectNodes("md:OlapInfo/md:AxesInfo/md:AxisInfo[@name='" + name + "']/md:HierarchyInfo/@name", ns), a, ns);
                if (name == "SlicerAxis") FilterAxis = axis;
                else Axes.Add(axis);
            }
            foreach (XmlElement p in root.SelectNodes("md:OlapInfo/md:CellInfo/*", ns))
                cellInfo.Add(new[] { p.LocalName, p.GetAttribute("name") });
            foreach (XmlElement c in root.SelectNodes("md:CellData/md:Cell", ns))
            {
                int ordinal = int.Parse(c.GetAttribute("CellOrdinal"), CultureInfo.InvariantCulture);
                cells[ordinal] = NewCell(ordinal, c);
            }
            int count = 1;
            foreach (Axis a in Axes) count *= a.Positions.Count;
            Cells = new CellCollection(this, count);
        }

        internal string CubeName { get; private set; }

        public AxisCollection Axes { get; private set; }

        public Axis FilterAxis { get; private set; }

        public CellCollection Cells { get; private set; }

        internal Cell GetCell(int ordinal)
        {
            Cell c;
            return cells.TryGetValue(ordinal, out c) ? c : NewCell(ordinal, null);
        }

        private Cell NewCell(int ordinal, XmlElement e)
        {
            CellPropertyCollection props = new CellPropertyCollection();
            foreach (string[] info in cellInfo)
            {
                object value = null;
                if (info[0] == "CellOrdinal") value = ordinal;
                else if (e != null)
                {
                    XmlElement v = e.ChildNodes.OfType<XmlElement>().FirstOrDefault(x => x.LocalName == info[0]);
                    if (v != null) value = info[0] == "Value" ? Typed(v) : v.InnerText;
                }
                props.Add(new CellProperty(info[1], value));
            }
            return new Cell(ordinal, props);
        }

        private static object Typed(XmlElement v)
        {
            string type = v.GetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance");
            string s = v.InnerText;
            switch (type.Substring(type.IndexOf(':') + 1))
            {
                case "double": return XmlConvert.ToDouble(s);
                case "float": return XmlConvert.ToSingle(s);
                case "decimal": return XmlConvert.ToDecimal(s);
                case "int": return XmlConvert.ToInt32(s);
                case "unsignedInt": return XmlConvert.ToUInt32(s);
                case "long": return XmlConvert.ToInt64(s);
                case "short": return XmlConvert.ToInt16(s);
                case "boolean": return XmlConvert.ToBoolean(s);
                case "dateTime": return XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.RoundtripKind);
                default: return s;
            }
        }
    }

    public class CellCollection : IEnumerable<Cell>
    {
        private readonly CellSet cellSet;
        private readonly int count;

        internal CellCollection(CellSet cellSet, int count)
        {
            this.cellSet = cellSet;
            this.count = count;
        }

        public int Count { get { return count; } }

        /// <summary>The cell at an ordinal; an empty cell when the reply left it out.</summary>
        public Cell this[int index]
        {
            get
            {
                if (index < 0 || index >= count) throw new ArgumentOutOfRangeException("index");
                return cellSet.GetCell(index);
            }
        }

        /// <summary>The cell at a column (axis 0) and row (axis 1) position.</summary>
        public Cell this[int column, int row]
        {
            get { return this[row * cellSet.Axes[0].Positions.Count + column]; }
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            for (int i = 0; i < count; i++) yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Cell
    {
        internal Cell(int ordinal, CellPropertyCollection properties)
        {
            Ordinal = ordinal;
            CellProperties = properties;
        }

        public int Ordinal { get; private set; }

        public CellPropertyCollection CellProperties { get; private set; }

        public object Value { get { CellProperty p = CellProperties["VALUE"]; return p == null ? null : p.Value; } }

        public string FormattedValue
        {
            get
            {
                CellProperty p = CellProperties["FORMATTED_VALUE"];
                if (p != null && p.Value != null) return (string)p.Value;
                return Value == null ? string.Empty : Convert.ToString(Value, CultureInfo.CurrentCulture);
            }
        }
    }

    public class Axis
    {
        internal Axis(AdomdConnection connection, string cube, string name, XmlNodeList hierarchies, XmlElement e, XmlNamespaceManager ns)
        {
            Name = name;
            Set = new Set();
            Positions = new PositionCollection();
            foreach (XmlNode h in hierarchies)
                Set.Hierarchies.Add(connection.Metadata(cube).Hierarchy(h.Value));
            foreach (XmlElement t in e.SelectNodes("md:Tuples/md:Tuple", ns))
            {
                Tuple tuple = new Tuple(Set.Tuples.Count);
                foreach (XmlElement m in t.SelectNodes("md:Member", ns))
                    tuple.Members.Add(new Member(connection, cube, m));
                Set.Tuples.Add(tuple);
                Positions.Add(new Position(tuple.TupleOrdinal, tuple.Members));
            }
        }

        public string Name { get; private set; }

        public Set Set { get; private set; }

        public PositionCollection Positions { get; private set; }
    }

    public class Set
    {
        internal Set()
        {
            Tuples = new TupleCollection();
            Hierarchies = new HierarchyCollection();
        }

        public TupleCollection Tuples { get; private set; }

        public HierarchyCollection Hierarchies { get; private set; }
    }

    public class Tuple
    {
        internal Tuple(int ordinal)
        {
            TupleOrdinal = ordinal;
            Members = new MemberCollection();
        }

        public int TupleOrdinal { get; private set; }

        public MemberCollection Members { get; private set; }
    }

    public class Position
    {
        internal Position(int ordinal, MemberCollection members)
        {
            Ordinal = ordinal;
            Members = members;
        }

        public int Ordinal { get; private set; }

        public MemberCollection Members { get; private set; }
    }

    public class Member
    {
        private readonly AdomdConnection connection;
        private readonly string cube;
        private MemberPropertyCollection properties = new MemberPropertyCollection();

        /// <summary>A member of a cellset tuple (UName, Caption, LName, LNum, DisplayInfo and any requested properties).</summary>
        internal Member(AdomdConnection connection, string cube, XmlElement e)
        {
            this.connection = connection;
            this.cube = cube;
            foreach (XmlElement p in e.ChildNodes.OfType<XmlElement>())
            {
                switch (p.LocalName)
                {
                    case "UName": UniqueName = p.InnerText; break;
                    case "Caption": Caption = Name = p.InnerText; break;
                    case "LName": LevelName = p.InnerText; break;
                    case "LNum": LevelDepth = int.Parse(p.InnerText, CultureInfo.InvariantCulture); break;
                    case "DisplayInfo":
                        ChildCount = long.Parse(p.InnerText, CultureInfo.InvariantCulture) & 0xFFFF;
                        break;
                    default: properties.Add(new MemberProperty(p.LocalName, p.InnerText)); break;
                }
            }
        }

        /// <summary>A member from an MDSCHEMA_MEMBERS row.</summary>
        internal Member(AdomdConnection connection, string cube, DataRow r)
        {
            this.connection = connection;
            this.cube = cube;
            Fill(r);
        }

        private void Fill(DataRow r)
        {
            UniqueName = Convert.ToString(r["MEMBER_UNIQUE_NAME"]);
            Name = Convert.ToString(r["MEMBER_NAME"]);
            Caption = Convert.ToString(r["MEMBER_CAPTION"]);
            LevelName = Convert.ToString(r["LEVEL_UNIQUE_NAME"]);
            LevelDepth = Convert.ToInt32(r["LEVEL_NUMBER"]);
            ChildCount = r["CHILDREN_CARDINALITY"] == DBNull.Value ? 0 : Convert.ToInt64(r["CHILDREN_CARDINALITY"]);
            properties = new MemberPropertyCollection();
            foreach (DataColumn c in r.Table.Columns)
                if (r[c] != DBNull.Value) properties.Add(new MemberProperty(c.ColumnName, r[c]));
        }

        public string UniqueName { get; private set; }
        public string Name { get; private set; }
        public string Caption { get; private set; }
        public string LevelName { get; private set; }
        public int LevelDepth { get; private set; }
        public long ChildCount { get; private set; }
        public MemberPropertyCollection MemberProperties { get { return properties; } }

        public Level ParentLevel { get { return connection.Metadata(cube).Level(LevelName); } }

        private DataTable Members(int treeOp)
        {
            return connection.GetSchemaDataSet(AdomdSchemaGuid.Members, new object[] { connection.Database, null, cube, null, null, null, null, null, UniqueName, null, null, treeOp }).Tables[0];
        }

        /// <summary>Reads the member's row from the server: its name, child count and all its properties.</summary>
        public void FetchAllProperties()
        {
            DataTable t = Members(8);
            if (t.Rows.Count > 0) Fill(t.Rows[0]);
        }

        public MemberCollection GetChildren()
        {
            MemberCollection children = new MemberCollection();
            foreach (DataRow r in Members(1).Rows)
                children.Add(new Member(connection, cube, r));
            return children;
        }
    }

    public class CubeDef
    {
        private readonly AdomdConnection connection;

        internal CubeDef(AdomdConnection connection, string name, string caption)
        {
            this.connection = connection;
            Name = name;
            Caption = caption;
        }

        public string Name { get; private set; }
        public string Caption { get; private set; }

        public DimensionCollection Dimensions { get { return connection.Metadata(Name).Dimensions; } }
    }

    public class Dimension
    {
        internal Dimension() { Hierarchies = new HierarchyCollection(); }
        public string UniqueName { get; internal set; }
        public string Name { get; internal set; }
        public string Caption { get; internal set; }
        public DimensionTypeEnum DimensionType { get; internal set; }
        public CubeDef ParentCube { get; internal set; }
        public HierarchyCollection Hierarchies { get; private set; }
    }

    public class Hierarchy
    {
        internal Hierarchy() { Levels = new LevelCollection(); }
        public string UniqueName { get; internal set; }
        public string Name { get; internal set; }
        public string Caption { get; internal set; }
        public string DefaultMember { get; internal set; }
        public Dimension ParentDimension { get; internal set; }
        public LevelCollection Levels { get; private set; }
    }

    public class Level
    {
        public string UniqueName { get; internal set; }
        public string Name { get; internal set; }
        public string Caption { get; internal set; }
        public int LevelNumber { get; internal set; }
        public long MemberCount { get; internal set; }
        public Hierarchy ParentHierarchy { get; internal set; }
    }

    /// <summary>The dimensions, hierarchies and levels of one cube, read once from the MDSCHEMA rowsets.</summary>
    internal class CubeMetadata
    {
        private readonly AdomdConnection connection;
        private readonly string cube;
        private DimensionCollection dimensions;
        private readonly Dictionary<string, Hierarchy> hierarchies = new Dictionary<string, Hierarchy>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Level> levels = new Dictionary<string, Level>(StringComparer.OrdinalIgnoreCase);

        internal CubeMetadata(AdomdConnection connection, string cube)
        {
            this.connection = connection;
            this.cube = cube;
        }

        internal DimensionCollection Dimensions { get { Load(); return dimensions; } }

        internal Hierarchy Hierarchy(string uniqueName)
        {
            Load();
            Hierarchy h;
            return hierarchies.TryGetValue(uniqueName, out h) ? h : new Hierarchy { UniqueName = uniqueName, Name = uniqueName, Caption = uniqueName };
        }

        internal Level Level(string uniqueName)
        {
            Load();
            Level l;
            return uniqueName != null && levels.TryGetValue(uniqueName, out l) ? l : null;
        }

        private DataTable Rowset(Guid schema)
        {
            return connection.GetSchemaDataSet(schema, new object[] { connection.Database, null, cube }).Tables[0];
        }

        private void Load()
        {
            lock (this)
            {
                if (dimensions != null) return;
                CubeDef cubeDef = new CubeDef(connection, cube, cube);
                DimensionCollection dims = new DimensionCollection();
                Dictionary<string, Dimension> byName = new Dictionary<string, Dimension>(StringComparer.OrdinalIgnoreCase);
                foreach (DataRow r in Rowset(AdomdSchemaGuid.Dimensions).Rows)
                {
                    Dimension d = new Dimension { UniqueName = (string)r["DIMENSION_UNIQUE_NAME"], Name = (string)r["DIMENSION_NAME"], Caption = (string)r["DIMENSION_CAPTION"], DimensionType = (DimensionTypeEnum)Convert.ToInt32(r["DIMENSION_TYPE"]), ParentCube = cubeDef };
                    dims.Add(d);
                    byName[d.UniqueName] = d;
                }
                foreach (DataRow r in Rowset(AdomdSchemaGuid.Hierarchies).Rows)
                {
                    Dimension d;
                    byName.TryGetValue((string)r["DIMENSION_UNIQUE_NAME"], out d);
                    Hierarchy h = new Hierarchy { UniqueName = (string)r["HIERARCHY_UNIQUE_NAME"], Name = (string)r["HIERARCHY_NAME"], Caption = (string)r["HIERARCHY_CAPTION"], DefaultMember = r["DEFAULT_MEMBER"] as string, ParentDimension = d };
                    hierarchies[h.UniqueName] = h;
                    if (d != null) d.Hierarchies.Add(h);
                }
                foreach (DataRow r in Rowset(AdomdSchemaGuid.Levels).Select("", "LEVEL_NUMBER"))
                {
                    Hierarchy h;
                    hierarchies.TryGetValue((string)r["HIERARCHY_UNIQUE_NAME"], out h);
                    Level l = new Level { UniqueName = (string)r["LEVEL_UNIQUE_NAME"], Name = (string)r["LEVEL_NAME"], Caption = (string)r["LEVEL_CAPTION"], LevelNumber = Convert.ToInt32(r["LEVEL_NUMBER"]), MemberCount = Convert.ToInt64(r["LEVEL_CARDINALITY"]), ParentHierarchy = h };
                    levels[l.UniqueName] = l;
                    if (h != null) h.Levels.Add(l);
                }
                dimensions = dims;
            }
        }
    }
}
