/*
 * Wraps an ADOMD.NET CellSet as a data source: the constructor immediately hands the cell set, the
 * parsed MDX and the connection to OlapTableFactory and keeps the result in the inherited
 * dataTable field. Measure format strings are resolved per measure unique name and cached in
 * measureFormats, which both the cube lookup and the local WITH-member lookup read and fill.
 * GetMeasureFormat picks between the two: members declared in the query's WITH clause take their
 * FORMAT_STRING from the parsed MDX, all others cost one extra MDX query against the cube.
 * ExtractOlapData is a separate static pass that rebuilds hierarchies, levels and distinct members
 * from the cell set's axes.
 */
using System;
using System.Data;
using Calrivex.Lib.Core;
using Microsoft.AnalysisServices.AdomdClient;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Factory;
using System.Collections;
using System.Collections.Generic;
using Calrivex.Lib.Expressions;
namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// Cell Data
    /// </summary>
    public class CellSetDataSource : BaseDataSource, ICellSetDataSource
    {
        #region Member
        protected CellSet cellSet;

        /// <summary>
        /// Backing store for DataStructure; in this class only that property's setter assigns it.
        /// </summary>
        object dataStructure;
        /// <summary>
        /// Used for the extra format-string query in GetMeasureFormatByCellset and passed on to the
        /// table factory.
        /// </summary>
        IMDXConnection connection = null;
        /// <summary>
        /// The parsed query handed to the table factory; the format helpers take their MDX as a
        /// parameter instead of reading this field.
        /// </summary>
        IMDX mdx = null;
        /// <summary>
        /// Format cache keyed by the member unique name exactly as given, so '[Measures].[Sales]'
        /// and '[measures].[sales]' are separate keys with the default comparer.
        /// </summary>
        Dictionary<string, string> measureFormats = new Dictionary<string, string>();
        #endregion

        #region Constructor
        /// <summary>
        /// Runs the conversion immediately; a failed conversion is thrown to the caller, as the
        /// XMLA source's error is, instead of leaving the source without its table.
        /// </summary>
        public CellSetDataSource(CellSet cellSet, IMDXConnection connection, IMDX mdx)
        {
            // The fields are assigned before the conversion because CSToDataTable reads the cell
            // set, mdx and connection through them.
            this.mdx = mdx;
            this.connection = connection;
            this.cellSet = cellSet;
            HPC hpc = new HPC();
            hpc.Start();
            try
            {
                dataTable = CSToDataTable();
            }
            catch (Exception)
            {
                throw;
            }
            hpc.Stop();
        }
        #endregion

        #region Properties
        public CellSet CellSet
        {
            get
            {
                return cellSet;
            }
        }
        #endregion
        /// <summary>
        /// get Format String By Cellset.
        /// </summary>
        /// <param name="uniqueName">unique name of measure</param>
        /// <param name="cubename">name of cube</param>
        /// <returns></returns>
        public string GetMeasureFormatByCellset(string uniqueName, string cubename)
        {
            // A cached format is returned without contacting the server; this method stores only
            // formats it actually found, so a measure without FORMAT_STRING is queried again on
            // each call.
            if (measureFormats.ContainsKey(uniqueName))
            {
                string y = (string)measureFormats[uniqueName];
                return y;
            }
            // Wraps a bare cube name, e.g. Sales becomes [Sales], so the FROM clause parses; a
            // name already starting with '[' is used as is.
            if (!cubename.StartsWith("["))
            {
                cubename = "[" + cubename + "]";
            }
            // Puts only the measure on axis 0 and asks for FORMAT_STRING among the cell
            // properties, so the single result cell carries the measure's format, e.g. SELECT
            // {[Measures].[Sales]} ON AXIS(0) FROM [Sales] CELL PROPERTIES ...
            string x = "SELECT {" + uniqueName + "} ON AXIS(0) FROM " + cubename + " CELL PROPERTIES VALUE, FORMATTED_VALUE, FORMAT_STRING";

            CellSet cs = connection.ExecuteCellSet(new SimpleMdx(x));
            // A null cell set yields an empty format and nothing is cached.
            if (cs == null)
                return "";

            string formatString = "";
            // Each step of the property chain is checked, so a missing FORMAT_STRING leaves the
            // empty string instead of throwing.
            if (cs.Cells[0].CellProperties != null && cs.Cells[0].CellProperties["FORMAT_STRING"] != null
                        && cs.Cells[0].CellProperties["FORMAT_STRING"].Value != null)
            {
                formatString = cs.Cells[0].CellProperties["FORMAT_STRING"].Value.ToString();
                // Add cannot collide here because the key was absent when this call began.
                measureFormats.Add(uniqueName, formatString);
            }
            return formatString;
        }
        public string GetMeasureFormatByADOMD(string uniqueName, string cubename)
        {
            throw new Exception("not implemented yet");
        }

        /// <summary>
        /// Compares each WITH member name with the member's unique name after removing every
        /// bracket, trimming and upper-casing, so '[Measures].[Margin]' and 'measures.margin' both
        /// become MEASURES.MARGIN; an empty WITH clause gives false.
        /// </summary>
        private bool IsLocalMeasure(Microsoft.AnalysisServices.AdomdClient.Member m, IMDX mdx)
        {
            bool flag = false;
            foreach (WithMemberExpression wme in mdx.MDXExpression.WithExpression.Members)
            {
                string localName = wme.NameExpression.Value;
                localName = localName.Replace("[", "");
                localName = localName.Replace("]", "");
                string memberName = m.UniqueName;
                memberName = memberName.Replace("[", "");
                memberName = memberName.Replace("]", "");
                if (localName.Trim().ToUpper() == memberName.Trim().ToUpper())
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        /// <summary>
        /// Uses the same bracket-free, case-insensitive name match as IsLocalMeasure, then takes
        /// the second operand of the FORMAT_STRING property, quotes included; the inner break
        /// leaves only the property loop, so a later matching WITH member with its own
        /// FORMAT_STRING replaces an earlier one.
        /// </summary>
        private string GetLocalFormat(Microsoft.AnalysisServices.AdomdClient.Member m, IMDX mdx)
        {
            string formatString = "";
            foreach (WithMemberExpression wme in mdx.MDXExpression.WithExpression.Members)
            {
                string localName = wme.NameExpression.Value;
                localName = localName.Replace("[", "");
                localName = localName.Replace("]", "");
                string memberName = m.UniqueName;
                memberName = memberName.Replace("[", "");
                memberName = memberName.Replace("]", "");
                if (localName.Trim().ToUpper() == memberName.Trim().ToUpper())
                {
                    foreach (VirtualFunctionExpression vfe in wme.MemberPropertiesExpression.Properties)
                    {
                        if (vfe.Operand1.Value.ToUpper() == "FORMAT_STRING")
                        {
                            formatString = vfe.Operand2.Value;
                            break;
                        }
                    }
                }
            }
            // The named formats Percent and P, and Currency and C, in double or single quotes and
            // any case, become explicit patterns; any other text, e.g. '#,0.0', passes through
            // with its quotes still on.
            if (formatString.ToUpper() == "\"PERCENT\"" || formatString.ToUpper() == "\"P\"" || formatString.ToUpper() == "'PERCENT'" || formatString.ToUpper() == "'P'")
            {
                formatString = "#,#0.00%";
            }
            if (formatString.ToUpper() == "\"CURRENCY\"" || formatString.ToUpper() == "\"C\"" || formatString.ToUpper() == "'CURRENCY'" || formatString.ToUpper() == "'C'")
            {
                formatString = "#,#0.00$";
            }
            // An existing cache entry wins over the value just computed; otherwise the result,
            // even an empty one, is stored and returned by later calls.
            if (measureFormats.ContainsKey(m.UniqueName))
            {
                string y = (string)measureFormats[m.UniqueName];
                return y;
            }
            measureFormats.Add(m.UniqueName, formatString);
            return formatString;
        }

        /// <summary>
        /// Chooses the lookup: query-defined measures read their format from the WITH clause, all
        /// others from the cube reached through the member's level, hierarchy and dimension.
        /// </summary>
        private string GetMeasureFormat(Microsoft.AnalysisServices.AdomdClient.Member m, IMDX mdx)
        {
            string formatString = "";
            if (IsLocalMeasure(m, mdx))
            {
                formatString = GetLocalFormat(m, mdx);
                // Only single quotes are stripped, e.g. '#,0.00' becomes #,0.00; a double-quoted
                // format keeps its quotes.
                if (formatString.StartsWith("'") && formatString.EndsWith("'"))
                {
                    formatString = formatString.Substring(1, formatString.Length - 2);
                    formatString = formatString.Trim();
                }
                if (string.IsNullOrEmpty(formatString))
                {
                    formatString = "";
                }
            }
            else
            {
                formatString = GetMeasureFormatByCellset(m.UniqueName, m.ParentLevel.ParentHierarchy.ParentDimension.ParentCube.Name);
            }
            return formatString;
        }


        #region Methods

        /// <summary>
        /// For every axis, first registers each hierarchy and its levels, then each member of the
        /// axis tuples under its parent level, raising the owning hierarchy's MemberCount by one
        /// per newly added member.
        /// </summary>
        internal static OlapData ExtractOlapData(CellSet CellSet)
        {
            OlapData od = new OlapData();
            int axisIndex = 0;
            for (axisIndex = 0; axisIndex < CellSet.Axes.Count; axisIndex++)
            {
                //hier
                foreach (Microsoft.AnalysisServices.AdomdClient.Hierarchy csh in CellSet.Axes[axisIndex].Set.Hierarchies)
                {
                    ExtendedHierarchy xh = new ExtendedHierarchy(csh.UniqueName, csh.Name, csh.Caption);
                    od.Add(xh);
                    //levels
                    foreach (Microsoft.AnalysisServices.AdomdClient.Level csl in csh.Levels)
                    {
                        Calrivex.Lib.Olap.Structure.Level l = new Calrivex.Lib.Olap.Structure.Level(csl.UniqueName, csl.Name, csl.Caption, csl.LevelNumber);
                        l.Parent = xh;
                        od.Add(l);
                    }
                }

                //members
                foreach (Microsoft.AnalysisServices.AdomdClient.Tuple tuple in CellSet.Axes[axisIndex].Set.Tuples)
                {
                    foreach (Microsoft.AnalysisServices.AdomdClient.Member csm in tuple.Members)
                    {
                        Calrivex.Lib.Olap.Structure.Member m = new Calrivex.Lib.Olap.Structure.Member(csm.UniqueName, csm.UniqueName, csm.Caption);
                        // The parent level is found by unique name; the hierarchy loop above has
                        // already added the levels of this axis, so the lookup covers them.
                        int parentIndex = od.ElementIDForUniqueName(csm.ParentLevel.UniqueName);
                        Calrivex.Lib.Olap.Structure.Level l = (Calrivex.Lib.Olap.Structure.Level)od[parentIndex];
                        m.Parent = l;
                        // Members that od already contains are skipped, so a member appearing in
                        // several tuples is neither added nor counted again.
                        if (!od.Contains(m))
                        {
                            od.Add(m);
                            string hierarchyUN = csm.ParentLevel.ParentHierarchy.UniqueName;
                            ((ExtendedHierarchy)od.Hierarchies[hierarchyUN]).MemberCount += 1;
                        }
                    }
                }
                od.ClearMembers();
            }
            return od;
        }

        /// <summary>
        /// convert cell data to an instance of OlapTable class
        /// </summary>
        /// <returns></returns>
        private OlapTable CSToDataTable()
        {
            OlapTableFactory factory = new OlapTableFactory();
            // Delegates the whole conversion; the constructor stores the returned OlapTable as the
            // inherited dataTable.
            return factory.CSToDataTable(CellSet,mdx,connection);
        }

        /// <summary>
        /// Builds a flat DataTable: one text column per non-measure hierarchy, one double column
        /// per measure caption, and one row per axis-0 tuple or, with a second axis, per pair of
        /// axis-0 and axis-1 tuples.
        /// </summary>
        private DataTable CSToDataTableOld()
        {
            if (CellSet == null) return new DataTable();
            // A result of exactly one cell yields an empty table, as does a null cell set.
            if (CellSet.Cells.Count == 1) return new DataTable();

            DataTable dt = new DataTable();

            //create attribute columns
            for (int ax = 0; ax < CellSet.Axes.Count; ax++)
            {
                for (int h = 0; h < CellSet.Axes[ax].Set.Hierarchies.Count; h++)
                {
                    Microsoft.AnalysisServices.AdomdClient.Hierarchy csh = CellSet.Axes[ax].Set.Hierarchies[h];
                    // Here measures are told apart by a hierarchy name containing 'Measure', while
                    // the tuple loop below uses the dimension type instead.
                    if (!csh.Name.Contains("Measure"))
                    {
                        dt.Columns.Add(csh.Name);
                    }
                }
            }

            //create measure columns and row items
            ArrayList nrd = new ArrayList();

            for (int tuple = 0; tuple < CellSet.Axes[0].Set.Tuples.Count; tuple++)
            {
                Microsoft.AnalysisServices.AdomdClient.Tuple t = CellSet.Axes[0].Set.Tuples[tuple];
                CellItem ri = new CellItem();

                foreach (Microsoft.AnalysisServices.AdomdClient.Member m in t.Members)
                {
                    if (m.ParentLevel.ParentHierarchy.ParentDimension.DimensionType == Microsoft.AnalysisServices.AdomdClient.DimensionTypeEnum.Measure)
                    {
                        // Measure columns are keyed by caption, so two measures with the same
                        // caption share one column.
                        if (dt.Columns.IndexOf(m.Caption) == -1)
                        {
                            dt.Columns.Add(new DataColumn(m.Caption, typeof(double)));
                        }
                        ri.AddMeasure(m);
                    }
                    else
                    {
                        ri.AddAttribute(m);
                    }
                }

                if (CellSet.Axes.Count > 1)
                {
                    for (int tuple1 = 0; tuple1 < CellSet.Axes[1].Set.Tuples.Count; tuple1++)
                    {
                        // Each axis-1 tuple starts from its own clone of the axis-0 item before
                        // its members are appended.
                        CellItem ci = ri.Clone(true);
                        Microsoft.AnalysisServices.AdomdClient.Tuple t1 = CellSet.Axes[1].Set.Tuples[tuple1];
                        foreach (Microsoft.AnalysisServices.AdomdClient.Member m in t1.Members)
                        {
                            if (m.ParentLevel.ParentHierarchy.ParentDimension.DimensionType == Microsoft.AnalysisServices.AdomdClient.DimensionTypeEnum.Measure)
                            {
                                ci.AddMeasure(m);
                            }
                            else
                            {
                                ci.AddAttribute(m);
                            }
                        }
                        // Cells are laid out with axis 0 varying fastest: with 3 axis-0 tuples,
                        // axis-0 tuple 2 and axis-1 tuple 1 map to cell 1 * 3 + 2 = 5.
                        ci.ValueCell = CellSet.Cells[tuple1 * CellSet.Axes[0].Set.Tuples.Count + tuple];
                        nrd.Add(ci);
                    }
                }
                else
                {
                    ri.ValueCell = CellSet.Cells[tuple];
                    nrd.Add(ri);
                }
            }

            //fill table
            for (int i = 0; i < nrd.Count; i++)
            {
                DataRow dr = dt.NewRow();

                ArrayList attributes = ((CellItem)nrd[i]).Attributes;
                ArrayList measures = ((CellItem)nrd[i]).Measures;
                // Attributes fill columns by position, so the attribute columns must be in the
                // same order as the non-measure members of each tuple.
                for (int j = 0; j < attributes.Count; j++)
                {
                    Microsoft.AnalysisServices.AdomdClient.Member cm = (Microsoft.AnalysisServices.AdomdClient.Member)attributes[j];
                    dr[j] = cm.Caption;
                }
                if (measures != null)
                {
                    // Every measure of the item receives the value of the item's single ValueCell.
                    for (int j = 0; j < measures.Count; j++)
                    {
                        Microsoft.AnalysisServices.AdomdClient.Member measure = (Microsoft.AnalysisServices.AdomdClient.Member)measures[j];
                        Microsoft.AnalysisServices.AdomdClient.Cell cell = ((CellItem)nrd[i]).ValueCell;
                        // Null values and values whose text is empty become DBNull, which the
                        // double column accepts.
                        if (cell.Value != null && !String.IsNullOrEmpty(cell.Value.ToString()))
                        {
                            dr[measure.Caption] = cell.Value;
                        }
                        else
                        {
                            dr[measure.Caption] = DBNull.Value;
                        }
                    }
                }

                dt.Rows.Add(dr);

            }

            return dt;
        }

        #endregion
        #region IDataSource Member

        public override void Dispose()
        {
        }

        #endregion
        #region IDataStructureProvider Member
        /// <summary>
        /// Geparsete CS
        /// </summary>
        public override object DataStructure
        {
            get
            {
                return dataStructure;
            }
            set
            {
                dataStructure = value;
            }
        }

        #endregion
    }
}
