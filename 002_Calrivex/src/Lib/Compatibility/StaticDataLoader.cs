/*
 * Turns a saved report's XML into an OlapTable grid sized to the data row and column counts plus
 * the fixed header rows and columns. Load first reads measure format strings. It then places axis
 * members through ExtractMember, fills the data cells, blanks the top-left header corner, and
 * finally writes hierarchy and member-property captions into the last header row. ExtractMember
 * and Load share a dictionary of member-property header columns, so hierarchy captions can be
 * shifted past those columns. Order matters: formats must exist before ExtractMember reads them,
 * and the header-row search works only once members are in place.
 */
using Calrivex.Lib.Olap.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Calrivex.Lib.Compatibility
{
    public class StaticDataLoader
    {
        /// <summary>
        /// Every count attribute must parse as an integer, or int.Parse throws before any cell
        /// exists; for example RowCount 10 with FixedRowCount 2 yields 12 rows.
        /// </summary>
        public OlapTable Load(XmlNode reportRoot)
        {
            OlapTable table = new OlapTable();
            table.MeasureFormats = new Dictionary<string, string>();

            string rowCountString = CompatibilityHelper.StringFromNode(reportRoot, "RowCount/@value");
            string colCountString = CompatibilityHelper.StringFromNode(reportRoot, "ColumnCount/@value");
            int rowCount = int.Parse(rowCountString);
            int colCount = int.Parse(colCountString);

            string fixedRowCountString = CompatibilityHelper.StringFromNode(reportRoot, "FixedRowCount/@value");
            string fixedColCountString = CompatibilityHelper.StringFromNode(reportRoot, "FixedColumnCount/@value");
            int fixedRowCount = int.Parse(fixedRowCountString);  // exclude col headers (members: product, color, size)
            int fixedColCount = int.Parse(fixedColCountString);  // exclude row headers (measures: count, cost, avg)

            // add the table columns
            for (int i = 0; i < colCount+fixedColCount; i++)
                table.Columns.Add("", typeof(DataItem));

            // Rows start blank and are filled later by position; every @Row and @Column index used
            // below addresses this full grid, header rows and columns included.
            for (int i = 0; i < rowCount+fixedRowCount; i++)
                table.Rows.Add();

            // load known measure names and format settings
            string measureData = CompatibilityHelper.StringFromNode(reportRoot, "Measure/@value");
            // Runs of four pipes become '@' so they separate measure entries, while two-pipe runs
            // inside an entry survive for the field split. Split with a char array breaks at every
            // single '@', and RemoveEmptyEntries drops the empty pieces between adjacent ones, so
            // each run acts as one separator.
            measureData = measureData.Replace("||||", "@@@@");
            string[] measures = measureData.Split("@@@@".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Index 0 is skipped. For example "h||||UNAME=a||FMU=b" gives the pieces "h" and
            // "UNAME=a||FMU=b", and only the second becomes the entry a with format b.
            for (int i = 1; i < measures.Length; i++)
            {
                // Splitting at each '|' with empty pieces removed yields the key=value fields of
                // one entry.
                string[] measureInfo = measures[i].Split("||".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string measureUniqueName = "";
                string measureFormat = "";
                foreach (string s in measureInfo)
                {
                    try
                    {
                        string[] vals = s.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // A field such as "FMU=" (one piece) or one whose value itself contains
                        // '=' (three or more pieces) is ignored.
                        if (vals.Length != 2)
                            continue;
                        string key = vals[0];
                        string val = vals[1];
                        switch (key)
                        {
                            case "UNAME":
                                measureUniqueName = val;
                                break;
                            case "FMU":
                                measureFormat = val;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Utility.Log(this.GetType().Name, ex);
                    }
                }

                // An entry is stored only when it has both a unique name and a format; a repeated
                // unique name overwrites the earlier format.
                if (!(string.IsNullOrEmpty(measureUniqueName) || string.IsNullOrEmpty(measureFormat)))
                {
                    try
                    {
                        if (table.MeasureFormats.ContainsKey(measureUniqueName))
                            table.MeasureFormats[measureUniqueName] = measureFormat;
                        else
                            table.MeasureFormats.Add(measureUniqueName, measureFormat);

                    }
                    catch
                    { }
                    
                }
            }

            // Maps a grid column index to a member property unique name. Only row-axis members add
            // to it, and Load later uses it both to shift hierarchy captions and to write property
            // headers.
            Dictionary<int, string> memberPropertyHeaders = new Dictionary<int, string>();
            XmlNodeList queryRowMembers = reportRoot.SelectNodes("QueryRowAxis/QueryAxisMembers/QueryAxisMember");
            foreach (XmlNode node in queryRowMembers)
            {
                // Row-axis members are passed axis 1, which makes ExtractMember put their member
                // properties in the cells to their right; a false result means a measure sits on
                // this axis.
                if (!ExtractMember(node, table, memberPropertyHeaders, 1))
                    table.MeasureLocation = MeasureLocation.Rows;
            }

            XmlNodeList queryColMembers = reportRoot.SelectNodes("QueryColumnAxis/QueryAxisMembers/QueryAxisMember");
            foreach (XmlNode node in queryColMembers)
            {
                // Column-axis members are passed axis 0, so their properties go into the rows
                // below them and never add header columns.
                ExtractMember(node, table, memberPropertyHeaders, 0);
            }

            // load the measure values (each measure is in a table by itself, one measure per cell)
            XmlNodeList measureNodes = reportRoot.SelectNodes("QueryDataAxis/QueryAxisMembers/QueryAxisMember");
            foreach (XmlNode node in measureNodes)
            {
                // The coordinates are parsed outside the try, so a missing or non-numeric @Row or
                // @Column escapes Load instead of producing an empty cell.
                string strRow = CompatibilityHelper.StringFromNode(node, "@Row");
                string strCol = CompatibilityHelper.StringFromNode(node, "@Column");
                int row = int.Parse(strRow);
                int col = int.Parse(strCol);
                try
                {
                    string strValue = CompatibilityHelper.StringFromCData(node, "CellValue");
                    double? value = null;
                    // An empty CellValue yields a null value but still a ValueItem carrying the
                    // formatted text. Non-empty text is parsed with the invariant culture, so '.'
                    // is the decimal separator.
                    if (string.IsNullOrEmpty(strValue))
                        value = null;
                    else
                        value = Convert.ToDouble(strValue, System.Globalization.CultureInfo.InvariantCulture);
                    string formattedValue = CompatibilityHelper.StringFromCData(node, "CellFormattedValue");
                    ValueItem valueResult = new ValueItem(value, formattedValue);
                    table.Rows[row][col] = valueResult;
                }
                catch { table.Rows[row][col] = new EmptyHeaderItem(); } // if no data, this throws an exception due to unexpected/empty xml written by Taldevo system.
            }

            // blank out cells that contain nothing
            for (int r = 0; r < fixedRowCount; r++)
                for (int c = 0; c < fixedColCount; c++)
                    table.Rows[r][c] = new EmptyHeaderItem();

            // add the hierarchies
            XmlNodeList columnHierarchies = reportRoot.SelectNodes("QueryColumnAxis/QueryAxisHeirarchies/QueryAxisHeirarchy");
            // Column hierarchies go only into ColumnHierarchies; unlike row hierarchies they are
            // not written into any grid cell.
            foreach (XmlNode node in columnHierarchies)
            {
                string hierarchyCaption = CompatibilityHelper.StringFromCData(node, "HeirarchyName");
                string hierarchyUniqueName = CompatibilityHelper.StringFromCData(node, "HeirarchyUniqueName");
                HierarchyItem hierarchyItem = new HierarchyItem(hierarchyCaption, hierarchyUniqueName, 1);
                table.ColumnHierarchies.Add(hierarchyItem);
            }

            // Row hierarchies are also kept here, in document order, to be written as captions
            // into the header row.
            List<HierarchyItem> hierarchies = new List<HierarchyItem>();
            XmlNodeList rowHierarchies = reportRoot.SelectNodes("QueryRowAxis/QueryAxisHeirarchies/QueryAxisHeirarchy");
            foreach (XmlNode node in rowHierarchies)
            {
                string hierarchyCaption = CompatibilityHelper.StringFromCData(node, "HeirarchyName");
                string hierarchyUniqueName = CompatibilityHelper.StringFromCData(node, "HeirarchyUniqueName");
                HierarchyItem hierarchyItem = new HierarchyItem(hierarchyCaption, hierarchyUniqueName, 1);
                hierarchies.Add(hierarchyItem);
                table.RowHierarchies.Add(hierarchyItem);
            }

            HierarchyItem[] hs = hierarchies.ToArray();
            // Ends as the index of the last row before the first row whose column 0 holds a
            // MemberItem; for example, members starting at row 2 give 1. It stays -1 when row 0
            // already holds a member, which skips both caption loops, and becomes the last row
            // when no member is found.
            int hierarchyRow = -1;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (table.Rows[i][0] is MemberItem)
                    break;
                hierarchyRow = i;
            }

            //If we don't show the hierarchy, there will be empty values at x,y.
            for (int i = 0; hierarchyRow >= 0 && i < hs.Length; i++)
            {
                // Counts the property header columns at or left of i, so the caption is shifted
                // past them. With one header at column 1, hierarchy 0 lands in column 0 and
                // hierarchy 1 in column 2 (1 + 1).
                int memberRowCells = memberPropertyHeaders.Keys.Where(k => k <= i).Count();

                HierarchyItem hierarchy = hs[i];
                table.Rows[hierarchyRow][i + memberRowCells] = hierarchy;
            }

            // Each header cell gets a new MemberPropertyItem whose caption is the property unique
            // name recorded by ExtractMember.
            if (hierarchyRow >= 0)
            foreach (var kvp in memberPropertyHeaders)
            {
                MemberPropertyItem mpi = new MemberPropertyItem();
                mpi.Caption = kvp.Value;
                table.Rows[hierarchyRow][kvp.Key] = mpi;
                mpi.IsHeader = true;
            }
            table.SetMeasureFormats();
            return table;
        }

        /// <summary>
        /// Extracts the member, level, and hierarchy and dimension names from a X[RML]ML node and adds it to a member item.
        /// </summary>
        /// <param name="node">The Xml/Xrml node containing the data on the member.</param>
        /// <param name="table">The table that the member item will be added to.</param>
        /// <param name="memberPropertyHeaders">A collection of member property headers.  This is crucial for making 
        /// the load static data algorithm work.  It is generatedd and a passed parameter because there is an offset
        /// that needs to be taken into account when creating the headers so that they don't overwrite an actual member item.</param>
        /// <param name="axis">The axis the member is on.  (1 = columns, 0 = rows)</param>
        /// <returns>If it is a regular member.  Returns true.  If it is the measures hierarchy, returns false.</returns>
        protected bool ExtractMember(XmlNode node, OlapTable table, Dictionary<int, string> memberPropertyHeaders, int axis)
        {
            // Every field is read by element name; LevelDepth, @Row and @Column must parse as
            // integers or the method throws.
            string dimensionCaption = CompatibilityHelper.StringFromCData(node, "DimensionName");
            string dimensionUniqueName = CompatibilityHelper.StringFromCData(node, "DimensionUniqueName");
            string hierarchyCaption = CompatibilityHelper.StringFromCData(node, "HeirarchyName");
            string hierarchyUniqueName = CompatibilityHelper.StringFromCData(node, "HeirarchyUniqueName");
            string levelCaption = CompatibilityHelper.StringFromCData(node, "LevelCaption");
            string levelUniqueName = CompatibilityHelper.StringFromCData(node, "LevelUniqueName");
            string memberCaption = CompatibilityHelper.StringFromCData(node, "MemberCaption");
            string memberUniqueName = CompatibilityHelper.StringFromCData(node, "MemberUniqueName");
            string memberDepth = CompatibilityHelper.StringFromCData(node, "LevelDepth");
            int memberLevelIndex = int.Parse(memberDepth);
            string strRow = CompatibilityHelper.StringFromNode(node, "@Row");
            string strCol = CompatibilityHelper.StringFromNode(node, "@Column");
            int row = int.Parse(strRow);
            int col = int.Parse(strCol);
            string memberPropCount = CompatibilityHelper.StringFromCData(node, "MPNUM");
            string memberPropUnames = CompatibilityHelper.StringFromCData(node, "MPUN");
            List<MemberPropertyItem> memberProperties = new List<MemberPropertyItem>();

            if (!string.IsNullOrEmpty(memberPropCount))
            {
                int mpCount = int.Parse(memberPropCount);
                // Eight-pipe runs separate properties, and four-pipe runs separate a property's
                // unique name from its caption. Both splits break at each single character and
                // drop empty pieces, so "A||||a||||||||B||||b" gives property A with caption a and
                // property B with caption b. A piece with fewer than two parts makes prop[1]
                // throw.
                memberPropUnames = memberPropUnames.Replace("||||||||", "\\\\\\\\");
                string[] memberPropUniqueNames = memberPropUnames.Split("\\\\\\\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in memberPropUniqueNames)
                {
                    string[] prop = s.Split("||||".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    MemberPropertyItem mpi = new MemberPropertyItem();
                    mpi.UniqueName = prop[0];
                    mpi.Caption = prop[1];
                    mpi.IsHeader = false;
                    memberProperties.Add(mpi);
                }
            }

            // Both the bare and the bracketed forms of the measures dimension name are treated as
            // measures.
            if (dimensionUniqueName == "Measures" || dimensionUniqueName == "[Measures]")
            {
                MeasureItem measure = new MeasureItem(memberCaption, memberUniqueName, axis);
                measure.LevelUniqueName = levelUniqueName;
                measure.LevelCaption = levelCaption;
                measure.LevelDepth = memberLevelIndex;
                measure.HierarchyCaption = hierarchyCaption;
                measure.HierarchyUniqueName = hierarchyUniqueName;
                measure.Column = col;
                measure.Row = row;
                table.Rows[row][col] = measure;

                // A format loaded from the Measure attribute takes precedence. Otherwise the
                // measure's own FormatString is recorded under its unique name, so later lookups
                // find it.
                if (table.MeasureFormats.Keys.Contains(memberUniqueName))
                {
                    measure.FormatString = table.MeasureFormats[memberUniqueName];
                }
                else
                {
                    table.MeasureFormats.Add(memberUniqueName, measure.FormatString);
                }

                return false;
            }
                 
            else
            {
                MemberItem member = new MemberItem(memberCaption, memberUniqueName, axis);
                member.LevelUniqueName = levelUniqueName;
                member.LevelCaption = levelCaption;
                member.LevelDepth = memberLevelIndex;
                member.HierarchyCaption = hierarchyCaption;
                member.HierarchyUniqueName = hierarchyUniqueName;
                member.Column = col;
                member.Row = row;
                table.Rows[row][col] = member;

                int offset = 1;
                foreach (var memberProperty in memberProperties)
                {
                    MemberPropertyItem mpi = memberProperty;
                    if (axis == 1)  //Columns
                    {
                        // For a member at row 3, column 0 with two properties, cells (3,1) and
                        // (3,2) get the properties and columns 1 and 2 are recorded as headers. A
                        // header is recorded only when row exceeds col, and the first member to
                        // claim a column keeps it.
                        if ((row > col) && !memberPropertyHeaders.ContainsKey(col + offset))
                            memberPropertyHeaders.Add(col + offset, mpi.UniqueName);
                        table.Rows[row][col + offset] = mpi;
                        mpi.Axis = 1;
                    }
                    else    //Rows
                    {
                        // Here the properties go into the rows under the member, in the same
                        // column, and no header is recorded.
                        table.Rows[row + offset][col] = mpi;
                        mpi.Axis = 0;
                    }
                    offset++;
                }
                return true;
            }
        }
    }
}
