// Stand-in for Microsoft SQL Server Analysis Services: the XMLA Discover schema rowsets of the sample
// cube, each written with its inline XSD schema as Analysis Services does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace OlapServer
{
    public static class Rowsets
    {
        public const string RowsetNs = "urn:schemas-microsoft-com:xml-analysis:rowset";
        private const string XsdNs = "http://www.w3.org/2001/XMLSchema";

        /// <summary>Columns per request type, "NAME:type" with an XSD type (uuid = string).</summary>
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>
        {
            { "DISCOVER_DATASOURCES", "DataSourceName DataSourceDescription URL DataSourceInfo ProviderName ProviderType AuthenticationMode" },
            { "DISCOVER_PROPERTIES", "PropertyName PropertyDescription PropertyType PropertyAccessType IsRequired:boolean Value" },
            { "DBSCHEMA_CATALOGS", "CATALOG_NAME DESCRIPTION ROLES DATE_MODIFIED:dateTime" },
            { "MDSCHEMA_CUBES", "CATALOG_NAME SCHEMA_NAME CUBE_NAME CUBE_TYPE CUBE_GUID:uuid CREATED_ON:dateTime LAST_SCHEMA_UPDATE:dateTime SCHEMA_UPDATED_BY LAST_DATA_UPDATE:dateTime DATA_UPDATED_BY DESCRIPTION IS_DRILLTHROUGH_ENABLED:boolean IS_LINKABLE:boolean IS_WRITE_ENABLED:boolean IS_SQL_ENABLED:boolean CUBE_CAPTION BASE_CUBE_NAME CUBE_SOURCE:unsignedShort" },
            { "MDSCHEMA_DIMENSIONS", "CATALOG_NAME SCHEMA_NAME CUBE_NAME DIMENSION_NAME DIMENSION_UNIQUE_NAME DIMENSION_GUID:uuid DIMENSION_CAPTION DIMENSION_ORDINAL:unsignedInt DIMENSION_TYPE:short DIMENSION_CARDINALITY:unsignedInt DEFAULT_HIERARCHY DESCRIPTION IS_VIRTUAL:boolean IS_READWRITE:boolean DIMENSION_UNIQUE_SETTINGS:int DIMENSION_MASTER_UNIQUE_NAME DIMENSION_IS_VISIBLE:boolean" },
            { "MDSCHEMA_HIERARCHIES", "CATALOG_NAME SCHEMA_NAME CUBE_NAME DIMENSION_UNIQUE_NAME HIERARCHY_NAME HIERARCHY_UNIQUE_NAME HIERARCHY_GUID:uuid HIERARCHY_CAPTION DIMENSION_TYPE:short HIERARCHY_CARDINALITY:unsignedInt DEFAULT_MEMBER ALL_MEMBER DESCRIPTION STRUCTURE:short IS_VIRTUAL:boolean IS_READWRITE:boolean DIMENSION_UNIQUE_SETTINGS:int DIMENSION_IS_VISIBLE:boolean HIERARCHY_ORDINAL:unsignedInt DIMENSION_IS_SHARED:boolean HIERARCHY_IS_VISIBLE:boolean HIERARCHY_ORIGIN:unsignedShort HIERARCHY_DISPLAY_FOLDER" },
            { "MDSCHEMA_LEVELS", "CATALOG_NAME SCHEMA_NAME CUBE_NAME DIMENSION_UNIQUE_NAME HIERARCHY_UNIQUE_NAME LEVEL_NAME LEVEL_UNIQUE_NAME LEVEL_GUID:uuid LEVEL_CAPTION LEVEL_NUMBER:unsignedInt LEVEL_CARDINALITY:unsignedInt LEVEL_TYPE:int DESCRIPTION CUSTOM_ROLLUP_SETTINGS:int LEVEL_UNIQUE_SETTINGS:int LEVEL_IS_VISIBLE:boolean LEVEL_DBTYPE:int" },
            { "MDSCHEMA_MEASURES", "CATALOG_NAME SCHEMA_NAME CUBE_NAME MEASURE_NAME MEASURE_UNIQUE_NAME MEASURE_CAPTION MEASURE_GUID:uuid MEASURE_AGGREGATOR:int DATA_TYPE:unsignedShort NUMERIC_PRECISION:unsignedShort NUMERIC_SCALE:short MEASURE_UNITS DESCRIPTION EXPRESSION MEASURE_IS_VISIBLE:boolean LEVELS_LIST MEASURE_NAME_SQL_COLUMN_NAME MEASURE_UNQUALIFIED_CAPTION MEASUREGROUP_NAME MEASURE_DISPLAY_FOLDER DEFAULT_FORMAT_STRING" },
            { "MDSCHEMA_MEMBERS", "CATALOG_NAME SCHEMA_NAME CUBE_NAME DIMENSION_UNIQUE_NAME HIERARCHY_UNIQUE_NAME LEVEL_UNIQUE_NAME LEVEL_NUMBER:unsignedInt MEMBER_ORDINAL:unsignedInt MEMBER_NAME MEMBER_UNIQUE_NAME MEMBER_TYPE:int MEMBER_GUID:uuid MEMBER_CAPTION CHILDREN_CARDINALITY:unsignedInt PARENT_LEVEL:unsignedInt PARENT_UNIQUE_NAME PARENT_COUNT:unsignedInt DESCRIPTION EXPRESSION MEMBER_KEY IS_PLACEHOLDERMEMBER:boolean IS_DATAMEMBER:boolean" },
            { "MDSCHEMA_PROPERTIES", "CATALOG_NAME SCHEMA_NAME CUBE_NAME DIMENSION_UNIQUE_NAME HIERARCHY_UNIQUE_NAME LEVEL_UNIQUE_NAME MEMBER_UNIQUE_NAME PROPERTY_TYPE:short PROPERTY_NAME PROPERTY_CAPTION DATA_TYPE:unsignedShort CHARACTER_MAXIMUM_LENGTH:unsignedInt CHARACTER_OCTET_LENGTH:unsignedInt NUMERIC_PRECISION:unsignedShort NUMERIC_SCALE:short DESCRIPTION PROPERTY_CONTENT_TYPE:short SQL_COLUMN_NAME LANGUAGE:unsignedShort PROPERTY_ORIGIN:unsignedShort PROPERTY_ATTRIBUTE_HIERARCHY_NAME PROPERTY_CARDINALITY PROPERTY_IS_VISIBLE:boolean" },
            { "MDSCHEMA_SETS", "CATALOG_NAME SCHEMA_NAME CUBE_NAME SET_NAME SCOPE:int DESCRIPTION EXPRESSION DIMENSIONS SET_CAPTION SET_DISPLAY_FOLDER SET_EVALUATION_CONTEXT:int" },
            { "MDSCHEMA_KPIS", "CATALOG_NAME SCHEMA_NAME CUBE_NAME MEASUREGROUP_NAME KPI_NAME KPI_CAPTION KPI_DESCRIPTION KPI_DISPLAY_FOLDER KPI_VALUE KPI_GOAL KPI_STATUS KPI_TREND KPI_STATUS_GRAPHIC KPI_TREND_GRAPHIC KPI_WEIGHT KPI_CURRENT_TIME_MEMBER KPI_PARENT_KPI_NAME ANNOTATIONS SCOPE:int" },
        };

        public static bool IsKnown(string requestType)
        {
            return Columns.ContainsKey(requestType);
        }

        /// <summary>
        /// Writes the rowset root for a Discover request: the inline schema, then one row per item
        /// that passes the restrictions (compared without regard to case).
        /// </summary>
        public static void Write(XmlWriter w, Cube cube, string requestType, Dictionary<string, string> restrictions, string url)
        {
            string[][] cols = Columns[requestType].Split(' ').Select(c => c.Contains(':') ? c.Split(':') : new[] { c, "string" }).ToArray();
            List<Dictionary<string, object>> rows = Rows(cube, requestType, restrictions, url);
            foreach (KeyValuePair<string, string> r in restrictions)
            {
                if (!cols.Any(c => c[0] == r.Key) || (requestType == "MDSCHEMA_MEMBERS" && r.Key == "MEMBER_UNIQUE_NAME")) continue;
                rows = rows.Where(row => row.ContainsKey(r.Key) && string.Equals(Text(row[r.Key]), r.Value, StringComparison.OrdinalIgnoreCase)).ToList();
            }

            w.WriteStartElement("root", RowsetNs);
            w.WriteAttributeString("xmlns", "xsd", null, XsdNs);
            w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            w.WriteStartElement("xsd", "schema", XsdNs);
            w.WriteAttributeString("targetNamespace", RowsetNs);
            w.WriteAttributeString("xmlns", "sql", null, "urn:schemas-microsoft-com:xml-sql");
            w.WriteAttributeString("elementFormDefault", "qualified");
            w.WriteStartElement("element", XsdNs);
            w.WriteAttributeString("name", "root");
            w.WriteStartElement("complexType", XsdNs);
            w.WriteStartElement("sequence", XsdNs);
            w.WriteAttributeString("minOccurs", "0");
            w.WriteAttributeString("maxOccurs", "unbounded");
            w.WriteStartElement("element", XsdNs);
            w.WriteAttributeString("name", "row");
            w.WriteAttributeString("type", "row");
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteStartElement("simpleType", XsdNs);
            w.WriteAttributeString("name", "uuid");
            w.WriteStartElement("restriction", XsdNs);
            w.WriteAttributeString("base", "xsd:string");
            w.WriteStartElement("pattern", XsdNs);
            w.WriteAttributeString("value", "[0-9a-zA-Z]{8}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{12}");
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteStartElement("complexType", XsdNs);
            w.WriteAttributeString("name", "row");
            w.WriteStartElement("sequence", XsdNs);
            foreach (string[] c in cols)
            {
                w.WriteStartElement("element", XsdNs);
                w.WriteAttributeString("sql", "field", "urn:schemas-microsoft-com:xml-sql", c[0]);
                w.WriteAttributeString("name", c[0]);
                w.WriteAttributeString("type", c[1] == "uuid" ? "uuid" : "xsd:" + c[1]);
                w.WriteAttributeString("minOccurs", "0");
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();

            foreach (Dictionary<string, object> row in rows)
            {
                w.WriteStartElement("row");
                foreach (string[] c in cols)
                {
                    object v;
                    if (row.TryGetValue(c[0], out v) && v != null) w.WriteElementString(c[0], Text(v));
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private static string Text(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? "true" : "false";
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        private static Dictionary<string, object> Row(Cube cube, params object[] pairs)
        {
            Dictionary<string, object> r = new Dictionary<string, object> { { "CATALOG_NAME", cube.Catalog }, { "CUBE_NAME", cube.Name } };
            for (int i = 0; i < pairs.Length; i += 2) r[(string)pairs[i]] = pairs[i + 1];
            return r;
        }

        private static List<Dictionary<string, object>> Rows(Cube cube, string requestType, Dictionary<string, string> restrictions, string url)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            IEnumerable<Hierarchy> dims = cube.Hierarchies;
            switch (requestType)
            {
                case "DISCOVER_DATASOURCES":
                    rows.Add(new Dictionary<string, object> { { "DataSourceName", "Local Analysis Server" }, { "DataSourceDescription", "OLAP stand-in serving the sample cube" }, { "URL", url }, { "DataSourceInfo", "Local Analysis Server" }, { "ProviderName", "MSOLAP" }, { "ProviderType", "MDP" }, { "AuthenticationMode", "Unauthenticated" } });
                    break;
                case "DISCOVER_PROPERTIES":
                    rows.Add(new Dictionary<string, object> { { "PropertyName", "DBMSVersion" }, { "PropertyDescription", "DBMSVersion" }, { "PropertyType", "string" }, { "PropertyAccessType", "Read" }, { "IsRequired", false }, { "Value", Program.ServerVersion } });
                    rows.Add(new Dictionary<string, object> { { "PropertyName", "ProviderName" }, { "PropertyDescription", "ProviderName" }, { "PropertyType", "string" }, { "PropertyAccessType", "Read" }, { "IsRequired", false }, { "Value", "MSOLAP" } });
                    break;
                case "DBSCHEMA_CATALOGS":
                    rows.Add(new Dictionary<string, object> { { "CATALOG_NAME", cube.Catalog }, { "DESCRIPTION", cube.CatalogDescription }, { "ROLES", "" }, { "DATE_MODIFIED", cube.Updated } });
                    break;
                case "MDSCHEMA_CUBES":
                    rows.Add(Row(cube, "CUBE_TYPE", "CUBE", "CREATED_ON", cube.Updated, "LAST_SCHEMA_UPDATE", cube.Updated, "LAST_DATA_UPDATE", cube.Updated, "DESCRIPTION", cube.Description,
                        "IS_DRILLTHROUGH_ENABLED", false, "IS_LINKABLE", false, "IS_WRITE_ENABLED", false, "IS_SQL_ENABLED", false, "CUBE_CAPTION", cube.Name, "CUBE_SOURCE", 1));
                    break;
                case "MDSCHEMA_DIMENSIONS":
                    foreach (Hierarchy h in dims)
                        rows.Add(Row(cube, "DIMENSION_NAME", h.DimensionName, "DIMENSION_UNIQUE_NAME", h.DimensionUniqueName, "DIMENSION_CAPTION", h.DimensionName, "DIMENSION_ORDINAL", h.Ordinal,
                            "DIMENSION_TYPE", h.DimensionType, "DIMENSION_CARDINALITY", h.Members.Count, "DEFAULT_HIERARCHY", h.UniqueName, "DESCRIPTION", "", "IS_VIRTUAL", false, "IS_READWRITE", false,
                            "DIMENSION_UNIQUE_SETTINGS", 1, "DIMENSION_IS_VISIBLE", true));
                    break;
                case "MDSCHEMA_HIERARCHIES":
                    foreach (Hierarchy h in dims)
                        rows.Add(Row(cube, "DIMENSION_UNIQUE_NAME", h.DimensionUniqueName, "HIERARCHY_NAME", h.Name, "HIERARCHY_UNIQUE_NAME", h.UniqueName, "HIERARCHY_CAPTION", h.Name,
                            "DIMENSION_TYPE", h.DimensionType, "HIERARCHY_CARDINALITY", h.Members.Count, "DEFAULT_MEMBER", h.Default.UniqueName, "ALL_MEMBER", h.All == null ? null : h.All.UniqueName,
                            "DESCRIPTION", "", "STRUCTURE", 0, "IS_VIRTUAL", false, "IS_READWRITE", false, "DIMENSION_UNIQUE_SETTINGS", 1, "DIMENSION_IS_VISIBLE", true, "HIERARCHY_ORDINAL", h.IsMeasures ? 0 : 1,
                            "DIMENSION_IS_SHARED", true, "HIERARCHY_IS_VISIBLE", true, "HIERARCHY_ORIGIN", 1, "HIERARCHY_DISPLAY_FOLDER", ""));
                    break;
                case "MDSCHEMA_LEVELS":
                    foreach (Level l in dims.SelectMany(h => h.Levels))
                        rows.Add(Row(cube, "DIMENSION_UNIQUE_NAME", l.Hierarchy.DimensionUniqueName, "HIERARCHY_UNIQUE_NAME", l.Hierarchy.UniqueName, "LEVEL_NAME", l.Name, "LEVEL_UNIQUE_NAME", l.UniqueName,
                            "LEVEL_CAPTION", l.Name, "LEVEL_NUMBER", l.Number, "LEVEL_CARDINALITY", l.Members.Count, "LEVEL_TYPE", l.Type, "DESCRIPTION", "", "CUSTOM_ROLLUP_SETTINGS", 0,
                            "LEVEL_UNIQUE_SETTINGS", 0, "LEVEL_IS_VISIBLE", true, "LEVEL_DBTYPE", 130));
                    break;
                case "MDSCHEMA_MEASURES":
                    foreach (Member m in cube.MeasuresHierarchy.Members)
                    {
                        MeasureDef md = cube.Measures[m.Measure];
                        rows.Add(Row(cube, "MEASURE_NAME", md.Name, "MEASURE_UNIQUE_NAME", m.UniqueName, "MEASURE_CAPTION", md.Name, "MEASURE_AGGREGATOR", 1, "DATA_TYPE", md.IsInteger ? 3 : 5,
                            "NUMERIC_PRECISION", md.IsInteger ? 10 : 16, "NUMERIC_SCALE", md.IsInteger ? 0 : -1, "DESCRIPTION", "", "MEASURE_IS_VISIBLE", true, "MEASURE_NAME_SQL_COLUMN_NAME", md.Name,
                            "MEASURE_UNQUALIFIED_CAPTION", md.Name, "MEASUREGROUP_NAME", cube.Name, "MEASURE_DISPLAY_FOLDER", "", "DEFAULT_FORMAT_STRING", md.Format));
                    }
                    break;
                case "MDSCHEMA_MEMBERS":
                    {
                        IEnumerable<Member> members = dims.SelectMany(h => h.Members);
                        string un;
                        if (restrictions.TryGetValue("MEMBER_UNIQUE_NAME", out un))
                        {
                            Member self = members.FirstOrDefault(m => string.Equals(m.UniqueName, un, StringComparison.OrdinalIgnoreCase));
                            string op;
                            int treeOp = restrictions.TryGetValue("TREE_OP", out op) ? int.Parse(op, CultureInfo.InvariantCulture) : 8;
                            members = self == null ? Enumerable.Empty<Member>() : members.Where(m =>
                                ((treeOp & 1) != 0 && m.Parent == self) || ((treeOp & 2) != 0 && m != self && m.Parent == self.Parent && m.Level == self.Level)
                                || ((treeOp & 4) != 0 && self.Parent == m) || ((treeOp & 8) != 0 && m == self)
                                || ((treeOp & 16) != 0 && m != self && self.IsSelfOrAncestorOf(m)) || ((treeOp & 32) != 0 && m != self && m.IsSelfOrAncestorOf(self)));
                        }
                        foreach (Member m in members)
                            rows.Add(Row(cube, "DIMENSION_UNIQUE_NAME", m.Hierarchy.DimensionUniqueName, "HIERARCHY_UNIQUE_NAME", m.Hierarchy.UniqueName, "LEVEL_UNIQUE_NAME", m.Level.UniqueName,
                                "LEVEL_NUMBER", m.Level.Number, "MEMBER_ORDINAL", m.Ordinal, "MEMBER_NAME", m.Name, "MEMBER_UNIQUE_NAME", m.UniqueName, "MEMBER_TYPE", m.MemberType, "MEMBER_CAPTION", m.Name,
                                "CHILDREN_CARDINALITY", m.Children.Count, "PARENT_LEVEL", m.Parent == null ? 0 : m.Parent.Level.Number, "PARENT_UNIQUE_NAME", m.Parent == null ? null : m.Parent.UniqueName,
                                "PARENT_COUNT", m.Parent == null ? 0 : 1, "MEMBER_KEY", m.Key, "IS_PLACEHOLDERMEMBER", false, "IS_DATAMEMBER", false));
                        break;
                    }
                case "MDSCHEMA_PROPERTIES":
                    // The sample cube has no member properties of its own.
                    break;
                case "MDSCHEMA_SETS":
                    foreach (NamedSet s in cube.Sets)
                    {
                        SetValue v = (SetValue)new Engine(cube, new MdxParser(s.Expression)).Eval(new SetNode { Items = { s.Parsed } }, cube.Hierarchies.Select(h => h.Default).ToArray());
                        rows.Add(Row(cube, "SET_NAME", s.Name, "SCOPE", 1, "DESCRIPTION", "", "EXPRESSION", s.Expression, "DIMENSIONS", string.Join(",", v.Hierarchies.Select(h => h.UniqueName)),
                            "SET_CAPTION", s.Name, "SET_DISPLAY_FOLDER", "", "SET_EVALUATION_CONTEXT", 1));
                    }
                    break;
                case "MDSCHEMA_KPIS":
                    // The sample cube has no KPIs.
                    break;
            }
            return rows;
        }
    }
}
