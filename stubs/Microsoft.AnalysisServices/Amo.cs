// Stand-in for AMO (Microsoft.AnalysisServices): the object model Lib/Scenario/OlapFactory.cs uses.
// Server.Connect fills databases, cubes, measure groups, measures (with the column each reads) and
// dimensions from the schema rowsets; what those rowsets don't tell (data source views, partitions,
// dimension bindings) stays empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Microsoft.AnalysisServices.Xmla;

namespace Microsoft.AnalysisServices
{
    public class AmoException : Exception { public AmoException(string message) : base(message) { } }
    public class ConnectionException : AmoException { public ConnectionException(string message) : base(message) { } }
    public class OperationException : AmoException { public OperationException(string message) : base(message) { } }

    [Flags] public enum UpdateOptions { Default = 0, ExpandFull = 1, AlterDependents = 2 }
    public enum ProcessType { ProcessDefault, ProcessFull, ProcessUpdate, ProcessData, ProcessIndexes, ProcessClear }
    public enum StorageMode { Molap, Rolap, Holap }
    public enum ProcessingMode { Regular, LazyAggregations }
    public enum MeasureGroupType { Regular }
    public enum DimensionType { Regular, Time, Scenario }
    public enum UnknownMemberBehavior { None, Visible, Hidden }
    public enum DimensionStorageMode { Molap, Rolap }
    public enum AttributeUsage { Regular, Key, Parent }
    public enum AttributeType { Regular, Quarters }
    public enum OrderBy { Key, Name }
    public enum MeasureGroupAttributeType { Regular, Granularity }
    public enum AggregationFunction { None, Sum, Count, Min, Max, DistinctCount }

    public static class OleDbTypeConverter
    {
        public static OleDbType GetRestrictedOleDbType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return OleDbType.Boolean;
                case TypeCode.Byte: return OleDbType.UnsignedTinyInt;
                case TypeCode.Int16: return OleDbType.SmallInt;
                case TypeCode.Int32: return OleDbType.Integer;
                case TypeCode.Int64: return OleDbType.BigInt;
                case TypeCode.Single: return OleDbType.Single;
                case TypeCode.Double: return OleDbType.Double;
                case TypeCode.Decimal: return OleDbType.Currency;
                case TypeCode.DateTime: return OleDbType.Date;
                default: return OleDbType.WChar;
            }
        }
    }

    public abstract class NamedComponent
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A collection of named components, indexed by ID.</summary>
    public class ModelCollection<T> : IEnumerable<T> where T : NamedComponent
    {
        protected readonly List<T> Items = new List<T>();
        public int Count { get { return Items.Count; } }
        public T this[string id] { get { return Items.FirstOrDefault(i => i.ID == id); } }
        public bool Contains(string id) { return this[id] != null; }
        public T FindByName(string name) { return Items.FirstOrDefault(i => i.Name == name); }
        public T GetByName(string name)
        {
            T item = FindByName(name);
            if (item == null) throw new AmoException("The '" + name + "' object was not found.");
            return item;
        }
        public T Add(T item) { Items.Add(item); return item; }
        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    /// <summary>An object that is altered on the server by Update (an XMLA Alter).</summary>
    public abstract class MajorObject : NamedComponent
    {
        internal Server Server;
        internal string Path;

        public void Update() { Update(UpdateOptions.Default); }

        public void Update(UpdateOptions options)
        {
            Server.Client.Execute(string.Format("<Alter ObjectExpansion=\"{0}\"><Object>{1}</Object></Alter>", (options & UpdateOptions.ExpandFull) != 0 ? "ExpandFull" : "ObjectProperties", Path));
        }
    }

    public class Server : NamedComponent
    {
        internal XmlaClient Client = new XmlaClient();

        public ModelCollection<Database> Databases { get; private set; }

        /// <summary>Connects and reads the databases (DBSCHEMA_CATALOGS).</summary>
        public void Connect(string connectionString)
        {
            Client.Connect(connectionString);
            Databases = new ModelCollection<Database>();
            foreach (DataRow r in Client.Discover("DBSCHEMA_CATALOGS", "").Rows)
                Databases.Add(new Database(this, (string)r["CATALOG_NAME"]));
        }
    }

    public class Database : MajorObject
    {
        internal Database(Server server, string name)
        {
            Server = server;
            ID = Name = name;
            Path = "<DatabaseID>" + System.Security.SecurityElement.Escape(name) + "</DatabaseID>";
            Dimensions = new DimensionCollection(this);
            DataSourceViews = new ModelCollection<DataSourceView>();
            Cubes = new ModelCollection<Cube>();
            foreach (DataRow r in server.Client.Discover("MDSCHEMA_CUBES", Restriction("CATALOG_NAME", name)).Rows)
                if ((string)r["CUBE_TYPE"] == "CUBE") Cubes.Add(new Cube(this, (string)r["CUBE_NAME"]));
        }

        internal static string Restriction(string name, string value)
        {
            return "<" + name + ">" + System.Security.SecurityElement.Escape(value) + "</" + name + ">";
        }

        public ModelCollection<Cube> Cubes { get; private set; }
        public DimensionCollection Dimensions { get; private set; }
        public ModelCollection<DataSourceView> DataSourceViews { get; private set; }

        public void Process(ProcessType type)
        {
            Server.Client.Execute("<Process><Type>" + type + "</Type><Object>" + Path + "</Object></Process>");
        }
    }

    public class Cube : MajorObject
    {
        internal Cube(Database db, string name)
        {
            Server = db.Server;
            ID = Name = name;
            Path = db.Path + "<CubeID>" + System.Security.SecurityElement.Escape(name) + "</CubeID>";
            MeasureGroups = new MeasureGroupCollection(this);
            Dimensions = new CubeDimensionCollection();
            string r0 = Database.Restriction("CATALOG_NAME", db.Name) + Database.Restriction("CUBE_NAME", name);
            foreach (DataRow r in Server.Client.Discover("MDSCHEMA_DIMENSIONS", r0).Rows)
                if (Convert.ToInt32(r["DIMENSION_TYPE"]) != 2)
                {
                    Dimensions.Add((string)r["DIMENSION_NAME"], (string)r["DIMENSION_NAME"], (string)r["DIMENSION_NAME"]);
                    if (db.Dimensions.FindByName((string)r["DIMENSION_NAME"]) == null) db.Dimensions.Add((string)r["DIMENSION_NAME"]);
                }
            foreach (DataRow r in Server.Client.Discover("MDSCHEMA_MEASURES", r0).Rows)
            {
                string group = r.Table.Columns.Contains("MEASUREGROUP_NAME") && r["MEASUREGROUP_NAME"] != DBNull.Value ? (string)r["MEASUREGROUP_NAME"] : name;
                MeasureGroup mg = MeasureGroups.FindByName(group) ?? MeasureGroups.Add(group, group);
                Measure m = mg.Measures.Add((string)r["MEASURE_NAME"], (string)r["MEASURE_NAME"]);
                m.FormatString = r["DEFAULT_FORMAT_STRING"] as string;
                m.DisplayFolder = r["MEASURE_DISPLAY_FOLDER"] as string;
                m.MeasureExpression = r["EXPRESSION"] as string;
                m.AggregateFunction = (AggregationFunction)Convert.ToInt32(r["MEASURE_AGGREGATOR"]);
                m.Source = new DataItem(group, r["MEASURE_NAME_SQL_COLUMN_NAME"] as string ?? m.Name, (OleDbType)Convert.ToInt32(r["DATA_TYPE"]));
            }
        }

        public MeasureGroupCollection MeasureGroups { get; private set; }
        public CubeDimensionCollection Dimensions { get; private set; }
        public IEnumerable<Measure> AllMeasures { get { return MeasureGroups.SelectMany(mg => mg.Measures); } }
    }

    public class MeasureGroupCollection : ModelCollection<MeasureGroup>
    {
        private readonly Cube cube;
        internal MeasureGroupCollection(Cube cube) { this.cube = cube; }
        public MeasureGroup Add(string name, string id)
        {
            return Add(new MeasureGroup { ID = id, Name = name, Server = cube.Server, Path = cube.Path + "<MeasureGroupID>" + System.Security.SecurityElement.Escape(id) + "</MeasureGroupID>" });
        }
    }

    public class MeasureGroup : MajorObject
    {
        public MeasureGroup()
        {
            Measures = new MeasureCollection(this);
            Partitions = new PartitionCollection(this);
            Dimensions = new MeasureGroupDimensionCollection();
        }

        public MeasureCollection Measures { get; private set; }
        public PartitionCollection Partitions { get; private set; }
        public MeasureGroupDimensionCollection Dimensions { get; private set; }
        public StorageMode StorageMode { get; set; }
        public ProcessingMode ProcessingMode { get; set; }
        public MeasureGroupType Type { get; set; }
        public bool IgnoreUnrelatedDimensions { get; set; }
    }

    public class MeasureCollection : ModelCollection<Measure>
    {
        private readonly MeasureGroup parent;
        internal MeasureCollection(MeasureGroup parent) { this.parent = parent; }
        public Measure Add(string name, string id) { return Add(new Measure { ID = id, Name = name, Parent = parent }); }
    }

    public class Measure : NamedComponent
    {
        public MeasureGroup Parent { get; internal set; }
        public string DisplayFolder { get; set; }
        public string MeasureExpression { get; set; }
        public string FormatString { get; set; }
        public AggregationFunction AggregateFunction { get; set; }
        /// <summary>The column the measure reads (MEASURE_NAME_SQL_COLUMN_NAME of its measure group).</summary>
        public DataItem Source { get; set; }
    }

    public class PartitionCollection : ModelCollection<Partition>
    {
        private readonly MeasureGroup parent;
        internal PartitionCollection(MeasureGroup parent) { this.parent = parent; }
        public Partition Add(string id)
        {
            return Add(new Partition { ID = id, Name = id, Server = parent.Server, Path = parent.Path + "<PartitionID>" + System.Security.SecurityElement.Escape(id) + "</PartitionID>" });
        }
    }

    public class Partition : MajorObject
    {
        public DataSource DataSource { get; set; }
        public DataSourceView DataSourceView { get; set; }
        public TabularBinding Source { get; set; }
        public StorageMode StorageMode { get; set; }
    }

    public class DataSource : NamedComponent
    {
        public string ConnectionString { get; set; }
    }

    public class DataSourceView : MajorObject
    {
        public DataSourceView() { Schema = new DataSet(); }
        public DataSet Schema { get; set; }
    }

    public abstract class Binding { }
    public abstract class TabularBinding : Binding { }

    public class ColumnBinding : Binding
    {
        public ColumnBinding(string tableId, string columnId) { TableID = tableId; ColumnID = columnId; }
        public string TableID { get; set; }
        public string ColumnID { get; set; }
    }

    public class DsvTableBinding : TabularBinding
    {
        public DsvTableBinding(string dataSourceViewId, string tableId) { DataSourceViewID = dataSourceViewId; TableID = tableId; }
        public string DataSourceViewID { get; set; }
        public string TableID { get; set; }
    }

    public class DataSourceViewBinding : Binding
    {
        public DataSourceViewBinding(string dataSourceViewId) { DataSourceViewID = dataSourceViewId; }
        public string DataSourceViewID { get; set; }
    }

    public class DataItem
    {
        public DataItem(string tableId, string columnId, OleDbType dataType)
        {
            Source = new ColumnBinding(tableId, columnId);
            DataType = dataType;
        }

        public Binding Source { get; set; }
        public OleDbType DataType { get; set; }
    }

    public class DataItemCollection : List<DataItem> { }

    public class DimensionCollection : ModelCollection<Dimension>
    {
        private readonly Database db;
        internal DimensionCollection(Database db) { this.db = db; }
        public Dimension Add(string name)
        {
            return Add(new Dimension { ID = name, Name = name, Server = db.Server, Path = db.Path + "<DimensionID>" + System.Security.SecurityElement.Escape(name) + "</DimensionID>" });
        }
    }

    public class Dimension : MajorObject
    {
        public Dimension() { Attributes = new DimensionAttributeCollection(); }
        public DimensionAttributeCollection Attributes { get; private set; }
        public DimensionType Type { get; set; }
        public UnknownMemberBehavior UnknownMember { get; set; }
        public Binding Source { get; set; }
        public DimensionStorageMode StorageMode { get; set; }
    }

    public class DimensionAttributeCollection : ModelCollection<DimensionAttribute>
    {
        public DimensionAttribute Add(string name) { return Add(new DimensionAttribute { ID = name, Name = name }); }
    }

    public class DimensionAttribute : NamedComponent
    {
        public DimensionAttribute() { KeyColumns = new DataItemCollection(); }
        public AttributeUsage Usage { get; set; }
        public AttributeType Type { get; set; }
        public OrderBy OrderBy { get; set; }
        public DataItemCollection KeyColumns { get; private set; }
        public DataItem NameColumn { get; set; }
    }

    public class CubeDimensionCollection : ModelCollection<CubeDimension>
    {
        public CubeDimension Add(string dimensionId, string name, string id) { return Add(new CubeDimension { ID = id, Name = name, DimensionID = dimensionId }); }
    }

    public class CubeDimension : NamedComponent
    {
        public string DimensionID { get; set; }
    }

    public class MeasureGroupDimensionCollection : IEnumerable<RegularMeasureGroupDimension>
    {
        private readonly List<RegularMeasureGroupDimension> items = new List<RegularMeasureGroupDimension>();
        public bool Contains(string cubeDimensionId) { return items.Any(d => d.CubeDimensionID == cubeDimensionId); }
        public RegularMeasureGroupDimension Add(string cubeDimensionId) { return Add(new RegularMeasureGroupDimension(cubeDimensionId)); }
        public RegularMeasureGroupDimension Add(RegularMeasureGroupDimension dimension) { items.Add(dimension); return dimension; }
        public IEnumerator<RegularMeasureGroupDimension> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class MeasureGroupDimension { }

    public class RegularMeasureGroupDimension : MeasureGroupDimension
    {
        public RegularMeasureGroupDimension(string cubeDimensionId)
        {
            CubeDimensionID = cubeDimensionId;
            Attributes = new MeasureGroupAttributeCollection();
        }

        public string CubeDimensionID { get; set; }
        public MeasureGroupAttributeCollection Attributes { get; private set; }

        /// <summary>Copies the attributes (and their key columns) into another dimension.</summary>
        public void CopyTo(RegularMeasureGroupDimension target)
        {
            foreach (MeasureGroupAttribute a in Attributes)
            {
                MeasureGroupAttribute c = target.Attributes.Add(a.AttributeID);
                c.Type = a.Type;
                foreach (DataItem di in a.KeyColumns)
                {
                    ColumnBinding cb = di.Source as ColumnBinding;
                    c.KeyColumns.Add(new DataItem(cb == null ? null : cb.TableID, cb == null ? null : cb.ColumnID, di.DataType));
                }
            }
        }
    }

    public class MeasureGroupAttributeCollection : IEnumerable<MeasureGroupAttribute>
    {
        private readonly List<MeasureGroupAttribute> items = new List<MeasureGroupAttribute>();
        public MeasureGroupAttribute Add(string attributeId) { MeasureGroupAttribute a = new MeasureGroupAttribute { AttributeID = attributeId }; items.Add(a); return a; }
        public IEnumerator<MeasureGroupAttribute> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class MeasureGroupAttribute
    {
        public MeasureGroupAttribute() { KeyColumns = new DataItemCollection(); }
        public string AttributeID { get; set; }
        public MeasureGroupAttributeType Type { get; set; }
        public DataItemCollection KeyColumns { get; private set; }
    }
}
