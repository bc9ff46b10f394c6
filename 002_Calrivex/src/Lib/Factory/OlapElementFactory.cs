/*
 * Loads OLAP metadata through schema rowset queries, turning each returned row into a library
 * object, and derives the measures of an executed query from its XMLA response. OlapElementFactory
 * is set up with a connection, a cube, a query kind and an optional unique name. On the first read
 * of Elements or Count, it builds positional restrictions for that kind, calls GetSchemaTable, and
 * maps every row to a set, KPI, level property or member attached to its parent in the cube. The
 * static Create_Set and Create_KeyPerformanceIndicator also accept rows fetched elsewhere.
 * MeasureFactory matches the measures in an XMLA result against the cube, applies WITH MEMBER
 * definitions from the MDX, and reads data types from cell values.
 */
using System;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Structure;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Calrivex.Lib.Storage;
using Calrivex.Meta.Document;
using Microsoft.AnalysisServices.AdomdClient;
using Hierarchy = Calrivex.Lib.Olap.Structure.Hierarchy;
using Level = Calrivex.Lib.Olap.Structure.Level;
using Measure = Calrivex.Lib.Olap.Structure.Measure;
using MeasureCollection = Calrivex.Lib.Olap.Structure.MeasureCollection;
using Member = Calrivex.Lib.Olap.Structure.Member;
using Set = Calrivex.Lib.Olap.Structure.Set;

namespace Calrivex.Lib.Factory
{
    /// <summary>
    /// OlapElementFactory dinamicki sklapa skup elemenata koji su kreirani koriscenjem IDataProvider-a
    /// </summary>
    public class OlapElementFactory
    {
        private IDataProvider dataProvider;
        private OlapElementFactoryQueryTypeEnum queryType;
        private string uniqueName;
        /// <summary>
        /// Null until GetElements fills it; after that the same list is returned on every read.
        /// </summary>
        private List<IOlapElement> elements;
        /// <summary>
        /// The catalog comes from the connection data in the constructor, and the schema is always
        /// null.
        /// </summary>
        private string catalog, schema;
        private Cube cube;

        /// <summary>
        /// Only OLAP and SOAP connection data are accepted, taking the catalog from Database or
        /// Catalog respectively. Any other connection data type throws NotSupportedException here,
        /// before any query runs.
        /// </summary>
        public OlapElementFactory(IDataProvider dp, Cube cube, OlapElementFactoryQueryTypeEnum queryType, string uniqueName)
        {
            dataProvider = dp;
            this.queryType = queryType;
            this.uniqueName = uniqueName;
            this.cube = cube;
            IConnectionData cd = dp.Connection.ConnectionData;
            if (cd is OlapConnectionData)
            {
                OlapConnectionData ocd = (OlapConnectionData)cd;
                catalog = ocd.Database;
                schema = null;
            }
            else if (cd is SoapConnectionData)
            {
                SoapConnectionData scd = (SoapConnectionData)cd;
                catalog = scd.Catalog;
                schema = null;
            }
            else
            {
                throw new NotSupportedException("OlapElementFactory can't extract catalog, schema and cube names from " + dp.Connection.GetType().Name + ".");
            }
        }

        /// <summary>
        /// Vraca kolekciju elemenata koji su kreirani na osnovu QueryTipa
        /// </summary>
        public List<IOlapElement> Elements
        {
            get
            {
                // Loading is lazy: the first access runs the schema query, and the resulting list
                // is kept for later calls, even when it is empty.
                if (elements == null) GetElements();
                return elements;
            }
        }

        /// <summary>
        /// Vraca broj elemenata u upitu
        /// </summary>
        public int Count
        {
            get
            {
                if (elements == null) GetElements();
                return elements.Count;
            }
        }

        /// <summary>
        /// Each restriction array is positional and follows the column order of the queried schema
        /// rowset: catalog, schema, cube, then rowset-specific columns, with null meaning no
        /// restriction. A query type not listed here leaves the list empty.
        /// </summary>
        private void GetElements()
        {
            elements = new List<IOlapElement>();
            switch (this.queryType)
            {
                case OlapElementFactoryQueryTypeEnum.Sets:
                    {
                        object[] filter = new object[] { this.catalog, null, this.cube.Name, null, null, null};
                        GetSets(filter);
                        break;
                    }
                case OlapElementFactoryQueryTypeEnum.KeyPerformanceIndicators:
                    {
                        object[] filter = new object[] { this.catalog, null, this.cube.Name };
                        GetKeyPerformanceIndicators(filter);
                        break;
                    }
                case OlapElementFactoryQueryTypeEnum.LevelProperties:
                    {
                        // Index 5 is the level unique name, so only the properties of that level
                        // are returned.
                        object[] filter = new object[] { this.catalog, null, this.cube.Name, null, null, this.uniqueName };
                        GetProperties(filter);
                        break;
                    }
                case OlapElementFactoryQueryTypeEnum.MembersOfLevel:
                    {
                        // Index 5 again restricts the query to one level, listing that level's
                        // members.
                        object[] filter = new object[] { this.catalog, null, this.cube.Name, null, null, this.uniqueName };
                        GetMembers(filter);
                        break;
                    }
                case OlapElementFactoryQueryTypeEnum.ChildrenOfMember:
                    {
                        // Index 8 holds the member unique name, and the final 1 is the tree
                        // operation value that asks the members rowset for that member's children.
                        object[] filter = new object[] { this.catalog, null, this.cube.Name, null, null, null, null, null, this.uniqueName, null, null, 1 };
                        GetMembers(filter);
                        break;
                    }
            }
        }

        private void GetSets(object[] filter)
        {
            // The rowset GUID and its restriction array are passed to the connection together as
            // one pair.
            object[] restrictions = new object[] { AdomdSchemaGuid.Sets, filter };
            DataTable dt = dataProvider.Connection.GetSchemaTable(restrictions);
            Set s;
            foreach (DataRow dr in dt.Rows)
            {
                s = Create_Set(cube, dr);
                this.elements.Add(s);
            }
        }

        /// <summary>
        /// Maps one sets-rowset row to a Set. The optional columns are read only when the row's
        /// table has them, so rows from rowsets lacking those columns still map.
        /// </summary>
        public static Set Create_Set(Cube cube, DataRow dr)
        {
            Set s;
            DataTable dt = dr.Table;
            s = new Set();
            string uniqueName = SqlBaza.Cast<String>(dr["SET_NAME"]);
            // A name without a leading bracket is wrapped, so Top10 becomes [Top10], and the
            // unique name and name get the same value. An empty name makes the index throw.
            if (uniqueName[0] != '[') uniqueName = "[" + uniqueName + "]";
            s.UniqueName = s.Name = uniqueName;
            s.Scope = SqlBaza.Cast<int>(dr["SCOPE"]);
            if (dt.Columns.Contains("DESCRIPTION")) s.Description = SqlBaza.Cast<String>(dr["DESCRIPTION"]);
            if (dt.Columns.Contains("EXPRESSION")) s.Expression = SqlBaza.Cast<String>(dr["EXPRESSION"]);
            if (dt.Columns.Contains("SET_CAPTION")) s.Caption = SqlBaza.Cast<String>(dr["SET_CAPTION"]);
            if (dt.Columns.Contains("SET_DISPLAY_FOLDER")) s.DisplayFolder = SqlBaza.Cast<String>(dr["SET_DISPLAY_FOLDER"]);
            if (dt.Columns.Contains("DIMENSIONS"))
            {
                string dims = SqlBaza.Cast<String>(dr["DIMENSIONS"]);
                if (!string.IsNullOrEmpty(dims))
                {
                    // DIMENSIONS is comma-separated. Each entry is looked up by unique name first,
                    // then by plain name, and entries found neither way are dropped. For example,
                    // "[Date].[Year],[Product]" adds up to two hierarchies.
                    string[] arr = dims.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    Hierarchy h;
                    foreach (string name in arr)
                    {
                        h = cube.FindHierarchyByUniqueName(name);
                        if (h == null) h = cube.FindHierarchyByName(name);
                        if (h != null) s.Hierarchies.Add(h);
                    }
                }
            }
            return s;
        }

        private void GetKeyPerformanceIndicators(object[] filter)
        {
            object[] restrictions = new object[] { AdomdSchemaGuid.Kpis, filter };
            DataTable dt = dataProvider.Connection.GetSchemaTable(restrictions);
            // The measures level is looked up only when rows exist, so a cube without KPIs never
            // touches that path.
            if (dt.Rows.Count > 0)
            {
                KeyPerformanceIndicator kpi;
                // KPIs are placed under the Measures dimension, hierarchy and MeasuresLevel level,
                // reached through the cube's string indexers.
                Level measuresLevel = cube["[Measures]"]["[Measures]"]["[Measures].[MeasuresLevel]"];
                foreach (DataRow dr in dt.Rows)
                {
                    kpi = Create_KeyPerformanceIndicator(measuresLevel, dr);
                    this.elements.Add(kpi);
                }
            }
        }

        /// <summary>
        /// All KPI_ columns and ANNOTATIONS are read unconditionally; only SCOPE is optional.
        /// </summary>
        public static KeyPerformanceIndicator Create_KeyPerformanceIndicator(Level measuresLevel, DataRow dr)
        {
            KeyPerformanceIndicator kpi;
            string uniqueName = SqlBaza.Cast<String>(dr["KPI_NAME"]);
            kpi = new KeyPerformanceIndicator(uniqueName, uniqueName, SqlBaza.Cast<String>(dr["KPI_CAPTION"]));
            kpi.GroupName = SqlBaza.Cast<String>(dr["MEASUREGROUP_NAME"]);
            kpi.Description = SqlBaza.Cast<String>(dr["KPI_DESCRIPTION"]);
            kpi.DisplayFolder = SqlBaza.Cast<String>(dr["KPI_DISPLAY_FOLDER"]);
            kpi.Value = SqlBaza.Cast<String>(dr["KPI_VALUE"]);
            kpi.Goal = SqlBaza.Cast<String>(dr["KPI_GOAL"]);
            kpi.Status = SqlBaza.Cast<String>(dr["KPI_STATUS"]);
            kpi.Trend = SqlBaza.Cast<String>(dr["KPI_TREND"]);
            kpi.StatusGraphic = SqlBaza.Cast<String>(dr["KPI_STATUS_GRAPHIC"]);
            kpi.TrendGraphic = SqlBaza.Cast<String>(dr["KPI_TREND_GRAPHIC"]);
            kpi.Weight = SqlBaza.Cast<String>(dr["KPI_WEIGHT"]);
            kpi.CurrentTimeMember = SqlBaza.Cast<String>(dr["KPI_CURRENT_TIME_MEMBER"]);
            kpi.ParentKeyPerformanceIndicatorName = SqlBaza.Cast<String>(dr["KPI_PARENT_KPI_NAME"]);
            kpi.Annotations = SqlBaza.Cast<String>(dr["ANNOTATIONS"]);
            if (dr.Table.Columns.Contains("SCOPE")) kpi.Scope = SqlBaza.Cast<int>(dr["SCOPE"]);
            // The code lists the five KPI functions for the KPI's unique name, e.g.
            // KPIValue("Revenue"), KPIGoal("Revenue"), KPIStatus("Revenue"), KPITrend("Revenue"),
            // KPIWeight("Revenue"). Selecting the KPI therefore yields those five values.
            string code = string.Empty;
            code += "KPIValue(\"" + kpi.UniqueName + "\"), ";
            code += "KPIGoal(\"" + kpi.UniqueName + "\"), ";
            code += "KPIStatus(\"" + kpi.UniqueName + "\"), ";
            code += "KPITrend(\"" + kpi.UniqueName + "\"), ";
            code += "KPIWeight(\"" + kpi.UniqueName + "\")";
            kpi.Code = code;
            // The KPI is marked numeric and parented to the measures level, the same way a measure
            // is.
            kpi.Parent = measuresLevel;
            kpi.IsNumeric = true;
            return kpi;
        }

        private void GetProperties(object[] filter)
        {
            object[] restrictions = new object[] { AdomdSchemaGuid.MemberProperties, filter };
            DataTable dt = dataProvider.Connection.GetSchemaTable(restrictions);
            OlapElementProperty pmp;
            string name, diu, hiu, liu;
            foreach (DataRow dr in dt.Rows)
            {
                diu = SqlBaza.Cast<String>(dr["DIMENSION_UNIQUE_NAME"]);
                hiu = SqlBaza.Cast<String>(dr["HIERARCHY_UNIQUE_NAME"]);
                liu = SqlBaza.Cast<String>(dr["LEVEL_UNIQUE_NAME"]);
                name = SqlBaza.Cast<String>(dr["PROPERTY_NAME"]);
                pmp = new OlapElementProperty(name, name, SqlBaza.Cast<String>(dr["PROPERTY_CAPTION"]));
                pmp.PropertyType = SqlBaza.Cast<int>(dr["PROPERTY_TYPE"]);
                // The property's parent is its level. If the indexer returns null, the hierarchy's
                // first level is used instead, and a hierarchy with no levels throws.
                pmp.Parent = cube[diu][hiu][liu];
                if (pmp.Parent == null)
                {
                    if (cube[diu][hiu].Levels.Count > 0)
                        pmp.Parent = cube[diu][hiu].Levels[0];
                    else throw new Exception("Parent element unavailable: levelUniqueName '" + liu + "' invalid!");
                }
                this.elements.Add(pmp);
            }
        }

        /// <summary>
        /// Builds one Member per row and parents it to the level named in that row.
        /// </summary>
        private void GetMembers(object[] filter)
        {
            object[] restrictions = new object[] { AdomdSchemaGuid.Members, filter };
            DataTable dt = dataProvider.Connection.GetSchemaTable(restrictions);
            Member member;
            string diu, hiu, liu, capt, muname;
            int cur, max;
            foreach (DataRow dr in dt.Rows)
            {
                diu = SqlBaza.Cast<String>(dr["DIMENSION_UNIQUE_NAME"]);
                hiu = SqlBaza.Cast<String>(dr["HIERARCHY_UNIQUE_NAME"]);
                liu = SqlBaza.Cast<String>(dr["LEVEL_UNIQUE_NAME"]);

                // For Hyperion servers the caption is MEMBER_ALIAS when that column is non-empty,
                // otherwise MEMBER_CAPTION. Other servers always use MEMBER_CAPTION.
                switch (dataProvider.Connection.ConnectionData.ServerType)
                {
                    case ServerTypeEnum.Hyperion:
                        if (!string.IsNullOrEmpty(SqlBaza.Cast<string>(dr["MEMBER_ALIAS"])))
                        {
                            capt = SqlBaza.Cast<String>(dr["MEMBER_ALIAS"]);
                        }
                        else
                        {
                            capt = SqlBaza.Cast<String>(dr["MEMBER_CAPTION"]);
                        }
                        muname = SqlBaza.Cast<String>(dr["MEMBER_UNIQUE_NAME"]);
                        member = new Member(muname, SqlBaza.Cast<String>(dr["MEMBER_NAME"]), capt);
                        break;
                    default:
                        member = new Member(SqlBaza.Cast<String>(dr["MEMBER_UNIQUE_NAME"]), SqlBaza.Cast<String>(dr["MEMBER_NAME"]), SqlBaza.Cast<String>(dr["MEMBER_CAPTION"]));
                        break;
                }
                
                member.MemberType = SqlBaza.Cast<int>(dr["MEMBER_TYPE"]);

                // For Hyperion, the child count comes from level depth instead of
                // CHILDREN_CARDINALITY: only members on the deepest level get 0. With three
                // levels, max is 2, so a depth-2 member gets 0 while shallower members keep the
                // Member's own default. Other servers take CHILDREN_CARDINALITY.
                switch (dataProvider.Connection.ConnectionData.ServerType)
                {
                    case ServerTypeEnum.Hyperion:
                        cur = cube[diu][hiu][liu].LevelDepth;
                        max = cube[diu][hiu].Levels.Count - 1;
                        if(cur == max) {
                            member.ChildCount = 0;
                        }
                        break;
                    default :
                        member.ChildCount = SqlBaza.Cast<int>(dr["CHILDREN_CARDINALITY"]);
                        break;
                }
                member.Ordinal = SqlBaza.Cast<int>(dr["MEMBER_ORDINAL"]);
                // The parent is looked up by the row's dimension, hierarchy and level unique
                // names.
                member.Parent = cube[diu][hiu][liu];
                this.elements.Add(member);
            }
        }
    }

    /// <summary>
    /// Fabrika za dinamicko kreiranje metapodataka za Measure
    /// </summary>
    public class MeasureFactory
    {
        /// <summary>
        /// Kreiranje liste korisnih metrika na osnovu MDX i parsiranog XMLA odgovora
        /// </summary>
        public MeasureCollection CreateMeasureCollection(IConnection connection, IMDX mdx, Lib.Olap.XmlaDataSource ds, Cube c)
        {
            // Reads the measure list and axis from the response, then maps the axis to a location.
            // It applies WITH MEMBER definitions and swaps in cube measures. For query-defined
            // measures it reads the data type from a cell, and falls back to the default measure
            // when nothing was found but cells exist.
            MeasureCollection ret = new MeasureCollection();

            XmlaDocument xd = ds.Xmla;

            // axis is the XMLA axis name that holds the measures, and measures maps each unique
            // name to its caption.
            string axis = xd.GetMeasuresAxis();
            Dictionary<string, string> measures = xd.GetMeasures();
            
            // fake column=1 iz XmlaDocument-a
            if (xd.fakFlag && measures.Count == 0 && c.DefaultMeasure != null)
                measures.Add(c.DefaultMeasure.UniqueName, c.DefaultMeasure.Caption);

            // Measures known to the cube reuse the cube's Measure object. Others are added with
            // the unique name passed twice and the caption taken from the response.
            foreach (string str in measures.Keys)
            {
                if (c.Measures.Keys.Contains(str))
                    ret.Add(c.Measures[str]);
                else
                    ret.Add(str, str, measures[str]);
            }

            // Axis0 means measures on columns, Axis1 on rows, and SlicerAxis in the slicer. Any
            // other value gives Unknown, which later makes the multi-measure cell lookup take the
            // non-row path.
            switch (axis)
            {
                case "Axis0":
                    ret.MeasuresLocation = MeasureLocationEnum.Columns;
                    break;
                case "Axis1":
                    ret.MeasuresLocation = MeasureLocationEnum.Rows;
                    break;
                case "SlicerAxis":
                    ret.MeasuresLocation = MeasureLocationEnum.Slicer;
                    break;
                default: ret.MeasuresLocation = MeasureLocationEnum.Unknown;
                    break;
            }

            // Marks measures defined by WITH MEMBER in the query and copies their formula and
            // format; true means at least one matched.
            bool someMeasuresAreCreatedWithMDX = SolveWith(ret, mdx);

            // some fix .... kad neko unese drugaciju metriku
            foreach (string s in ret.Keys.ToArray<string>())
            {
                // Every entry whose key exists in the cube is replaced with the cube's own Measure
                // object.
                if (c.Measures.ContainsKey(s)) ret[s] = c.Measures[s];
            }

            // Only measures defined in the query get a data type read from the cell values.
            if (someMeasuresAreCreatedWithMDX)
            {
                // With a single measure, cell ordinal 0 holds one of its values. A Value without
                // attributes is taken as BSTR; otherwise xsi:type is mapped by xsd2type. Failures
                // go to Utility.E and leave the type unchanged.
                if (ret.Count == 1)
                {
                    XmlNodeList ccc;
                    try
                    {
                        ccc = xd.Select("//xa:CellData/xa:Cell[@CellOrdinal='0']/xa:Value");
                        if (ccc.Count > 0)
                        {
                            XmlNode xn = xd.Select("//xa:CellData/xa:Cell[@CellOrdinal='0']/xa:Value")[0];
                            if (xn.Attributes.Count == 0) ret[0].OlapDataType = OlapDataTypeEnum.BSTR;
                            else ret[0].OlapDataType = xsd2type(xn.Attributes["xsi:type"].Value);
                        }
                    }
                    catch (Exception ex)
                    {
                        Utility.E(ex, true);
                    }
                }
                else
                {
                    XmlNode cellData, firstTuple;
                    cellData = cellData = xd.SelectFirst("//xa:CellData");
                    foreach (Measure m in ret.Values)
                    {
                        if (m.IsQueryMeasure)
                        {
                            // i ends as the measure's position among the measures-axis tuples,
                            // counting up to the first UName equal to its unique name.
                            int i = 0;
                            try
                            {
                                XmlNodeList xl1 = xd.Select("//xa:Axes/xa:Axis[@name='" + axis + "']/xa:Tuples/xa:Tuple/xa:Member[@Hierarchy='[Measures]']/xa:UName");
                                foreach (XmlNode xno in xl1)
                                {
                                    if (xno.FirstChild.Value == m.UniqueName)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        ++i;
                                    }
                                }

                                XmlNode cell;
                                // With measures on rows, each row holds Axis0TupleCount cells, so
                                // row i starts at ordinal i * Axis0TupleCount. For example,
                                // measure 2 with 4 columns reads ordinal 8. Otherwise the i-th
                                // child of CellData is read.
                                if (ret.MeasuresLocation == MeasureLocationEnum.Rows)
                                {
                                    cell = cellData.SelectSingleNode(string.Format("//xa:CellData/xa:Cell[@CellOrdinal ='{0}']/xa:Value", (i * xd.Structure.Axis0TupleCount)), xd.Namespace);
                                }
                                else
                                {
                                    cell = cellData.ChildNodes[i]["Value"];
                                }

                                // A type-reading error is handled per measure, so the loop carries
                                // on with the remaining measures.
                                try
                                {
                                    if (cell.Attributes.Count == 0) m.OlapDataType = OlapDataTypeEnum.BSTR;
                                    else m.OlapDataType = xsd2type(cell.Attributes["xsi:type"].Value);
                                }
                                catch (Exception exx)
                                {
                                    Utility.E(exx, true);
                                }
                            }
                            catch (Exception ex)
                            {
                                Utility.E(ex, true);
                            }
                        }
                    }
                }
            }

            // case: mdx is measures only
            if (ret.Count == 0 && ds.Xmla.Structure.DataCells > 0) ret.Add(c.DefaultMeasure);
            return ret;
        }

        /// <summary>
        /// Maps an XML Schema type name to an OLAP data type. Unlisted names such as xsd:string
        /// give Empty, while an empty string gives BSTR.
        /// </summary>
        private OlapDataTypeEnum xsd2type(string xsdType)
        {
            OlapDataTypeEnum ret = OlapDataTypeEnum.Empty;
            switch (xsdType)
            {
                case "xsd:dateTime":
                    ret = OlapDataTypeEnum.DBTimeStamp;
                    break;
                case "xsd:decimal":
                    ret = OlapDataTypeEnum.Decimal;
                    break;
                case "xsd:double":
                    ret = OlapDataTypeEnum.Double;
                    break;
                case "xsd:float":
                    ret = OlapDataTypeEnum.Single;
                    break;
                case "xsd:int":
                    ret = OlapDataTypeEnum.Integer;
                    break;
                case "":
                    ret = OlapDataTypeEnum.BSTR;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Removes the outer brackets and joins bracketed parts with dots: [Measures].[Sales] loses
        /// its last and first characters to become Measures].[Sales, then Measures.Sales. Escaped
        /// ]] pairs are swapped for a GUID beforehand and restored afterwards, so they survive.
        /// Input shorter than two characters makes Substring throw.
        /// </summary>
        private string VratiBezZagrada(string g)
        {
            string spejs = Guid.NewGuid().ToString();
            string sss = g;
            sss = sss.Replace("]]", spejs);
            sss = sss.Substring(0, sss.Length - 1);
            sss = sss.Substring(1, sss.Length - 1);
            sss = sss.Replace("].[", ".");
            sss = sss.Replace(spejs, "]]");
            return sss;
        }

        private bool SolveWith(MeasureCollection measuresInQuery, IMDX mdx)
        {
            string lol = string.Empty;
            string define = System.Guid.NewGuid().ToString();
            string spejs = System.Guid.NewGuid().ToString();
            string format;
            Measure mSet = null;
            if (mdx.MDXExpression.WithExpression == null) return false;
            foreach (Lib.Expressions.WithMemberExpression wme in mdx.MDXExpression.WithExpression.Members)
            {
                // Each WITH member name is tried first as written (trimmed), then in its
                // unbracketed dotted form. Names matching neither are logged and skipped.
                var conactUname = wme.NameExpression.Value.Trim();
                lol = conactUname;
                lol = VratiBezZagrada(lol);
              
                if (measuresInQuery.ContainsKey(conactUname))
                    mSet = measuresInQuery[conactUname];
                else if(measuresInQuery.ContainsKey(lol))
                    mSet = measuresInQuery[lol];
                else
                {
                    Utility.Log(string.Format("MES: {0}/{1} is not local measure.", conactUname, lol));
                    continue;
                }
                // The matched measure is flagged as query-defined and takes its formula text from
                // the WITH clause.
                mSet.IsQueryMeasure = true;
                mSet.Expression = wme.FormulaExpression.Value;
                foreach (Lib.Expressions.VirtualFunctionExpression vfe in wme.MemberPropertiesExpression.Properties)
                {
                    // Only FORMAT_STRING, compared case-insensitively, is taken from the member
                    // properties; all other properties are ignored.
                    switch (vfe.Operand1.Value.ToUpper())
                    {
                        case "FORMAT_STRING":
                            // Named formats become patterns: Percent or P give #,#0.00% and
                            // Currency or C give #,#0.00$ in either quote style. Double-quoted
                            // Standard gives an empty string and Short Date gives d. For example,
                            // 'P' becomes #,#0.00% and is stored unchanged because it no longer
                            // starts with a quote.
                            format = vfe.Operand2.Value;
                            // with format_string percent(P)
                            if (format.ToUpper() == "\"PERCENT\"" || format.ToUpper() == "\"P\"" || format.ToUpper() == "'PERCENT'" || format.ToUpper() == "'P'")
                                format = "#,#0.00%";
                            // with format_string Currency(C)
                            if (format.ToUpper() == "\"CURRENCY\"" || format.ToUpper() == "\"C\"" || format.ToUpper() == "'CURRENCY'" || format.ToUpper() == "'C'")
                                format = "#,#0.00$";
                            // "Standard" se predstavlja praznim stringom 
                            if (format.ToUpper() == "\"STANDARD\"")
                                format = string.Empty;
                            // "Short Date" se predstavlja sa "d"  
                            if (format.ToUpper() == "\"SHORT DATE\"")
                                format = "d";
                            // Single quotes are stripped only when the string is longer than three
                            // characters. Double quotes around a format are stripped as well.
                            if ((format.Length > 3 && format[0] == '\'' && format[format.Length - 1] == '\'')
                                || (format.Length > 1 && format[0] == '"' && format[format.Length - 1] == '"'))
                                mSet.DefaultFormat = format.Substring(1, format.Length - 2);
                            else
                                mSet.DefaultFormat = format;
                            break;
                    }
                }
            }
            // True when any WITH member matched, because mSet keeps the last match even after
            // later members are skipped.
            return mSet != null;
        }

        private bool IsLocalMeasure(string measureUniqueName, IMDX mdx)
        {
            bool retVal = false;
            string lol, barUni;
            string define = System.Guid.NewGuid().ToString();
            foreach (Lib.Expressions.WithMemberExpression wme in mdx.MDXExpression.WithExpression.Members)
            {
                lol = wme.NameExpression.Value;
                lol = VratiBezZagrada(lol);
                barUni = measureUniqueName;
                barUni = VratiBezZagrada(barUni);
                if (lol.Trim().ToUpper() == barUni.Trim().ToUpper())
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
    }
}
