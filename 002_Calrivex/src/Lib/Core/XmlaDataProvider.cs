/*
 * Turns element-finder requests into MDX queries against the current cube and maps the XMLA reply
 * back into Member or Level objects. Find and FindChildren unpack a positional argument array and
 * pass the target element, match function, pattern and limit to GetMembers or GetChildren. Those
 * build a Filter, Head/Tail and Order expression, run it through the stored connection and read
 * the returned members off the row axis. GetMembersByMdx runs caller-written MDX and reads the
 * column axis instead. All query methods need the connection set, and all but GetMembersByMdx need
 * the data source's structure to be a QueryStructure holding a cube.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Calrivex;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Olap.Mdx.Parameters;
using MDX = Calrivex.Lib.Olap.Mdx;
using OLAP = Calrivex.Lib.Olap;
using System.Windows;

namespace Calrivex.Lib.Core
{
    [Serializable]
    public class XmlaDataProvider : BaseDataProvider
    {
        /// <summary>
        /// Stores the connection that every query method later passes its MDX to through Execute.
        /// </summary>
        public XmlaDataProvider(IConnection connection)
        {
            this.connection = connection;
        }

        public XmlaDataProvider() { }

        //---------------------------------------------------------
        // Finds the members or levels matching the finder
        // arguments by running an MDX query against the cube.
        //---------------------------------------------------------
        public override List<ISubParticle> Find(object[] args)
        {
            IConnection connection = this.connection;
            // The argument array is positional: 0 view, 1 match function, 2 limit as a string, 3
            // pattern text, 4 parameter type, 5 target element; a wrong type at any slot fails the
            // cast here.
            ElementFinderView pView = (ElementFinderView)args[0];
            ElementFinderFunction pMatchingFunction = (ElementFinderFunction)args[1];
            int pLimit = -1;
            int outValue;
            string pPattern = (string)args[3];
            QueryParameterItemType pParameterType = (QueryParameterItemType)args[4];
            IOlapElement pParameterElement = (IOlapElement)args[5];
            // Resolving the cube up front means a data source without a QueryStructure fails
            // before any branch runs, even for branches that never use the cube.
            OLAP.Structure.Cube outCube = ((OLAP.Structure.QueryStructure)dataSource.DataStructure).Cube;
            List<ISubParticle> tmp = new List<ISubParticle>();

            // A limit that is not a whole number, such as "" or "ten", leaves pLimit at -1, which
            // GetMembers treats as no Head or Tail at all.
            if (Int32.TryParse((string)args[2], out outValue))
                pLimit = outValue;

            // Any parameter type not listed below falls through and returns the empty list created
            // above.
            switch (pParameterType)
            {
                case QueryParameterItemType.MemberUniqueName:
                    tmp = GetMembers(pParameterElement, pMatchingFunction, pPattern, pLimit);
                    break;
                case QueryParameterItemType.ChildMemberUniqueName:
                    tmp = GetMembers(pParameterElement, pMatchingFunction, pPattern, pLimit);
                    break;
                case QueryParameterItemType.MeasureUniqueName:
                    tmp = GetMembers(pParameterElement, pMatchingFunction, pPattern, pLimit);
                    break;
                case QueryParameterItemType.LevelUniqueName:
                    // In the Levels view no query is sent; the element is cast to Hierarchy and
                    // its levels are listed from the cached structure, so a non-hierarchy element
                    // here throws an InvalidCastException.
                    if (pView == ElementFinderView.Levels)
                    {
                        // If the element's dimension is not in the cube, the result stays empty
                        // instead of failing.
                        if (outCube.Dimensions.ContainsKey(pParameterElement.Dimension.UniqueName))
                        {
                            Hierarchy h = (Hierarchy)pParameterElement;
                            foreach (Level level in h.Levels.Values)
                                tmp.Add(level);
                        }
                    }
                    else
                    {
                        tmp = GetMembers(pParameterElement, pMatchingFunction, pPattern, pLimit);
                    }
                    break;
            }

            return tmp;
        }

        //---------------------------------------------------------
        // Finds the children matching the finder arguments by
        // running an MDX query against the cube.
        //---------------------------------------------------------
        public override List<ISubParticle> FindChildren(object[] args)
        {

            IConnection connection = this.connection;
            ElementFinderView pView = (ElementFinderView)args[0];
            ElementFinderFunction pMatchingFunction = (ElementFinderFunction)args[1];
            int pLimit = -1;
            int outValue;
            string pPattern = (string)args[3];
            QueryParameterItemType pParameterType = (QueryParameterItemType)args[4];
            IOlapElement pParameterElement = (IOlapElement)args[5];
            OLAP.Structure.Cube outCube = ((OLAP.Structure.QueryStructure)dataSource.DataStructure).Cube;
            List<ISubParticle> tmp = new List<ISubParticle>();

            // Same limit parsing as Find: anything not parseable becomes -1, meaning unlimited.
            if (Int32.TryParse((string)args[2], out outValue))
                pLimit = outValue;

            // Unlike Find, the parameter type and view are read but not used; every request goes
            // to GetChildren.
            tmp = GetChildren(pParameterElement, pMatchingFunction, pPattern, pLimit);        

            return tmp;
        }



        /// <summary>
        /// Builds and runs a query that lists all members of the level behind pattern, optionally
        /// filtered by name against criteria and cut to limit items, and returns them as Member
        /// objects whose Parent is a copy of that level.
        /// </summary>
        public List<ISubParticle> GetMembers(IOlapElement pattern, ElementFinderFunction function, string criteria, int limit)
        {
            OLAP.Structure.Level member = null;
            string parentMemberUniqueName = null;
            string parentHierarchyUniqueName = null;

            OLAP.Structure.Cube outCube = ((OLAP.Structure.QueryStructure)dataSource.DataStructure).Cube;
            bool isLeaf = false;


            // A Level is searched directly; for a Member the search runs over its parent, which
            // must be a Level or the cast throws.
            if (pattern is OLAP.Structure.Level)
            {
                member = (OLAP.Structure.Level)pattern;
                parentMemberUniqueName = member.UniqueName;
                parentHierarchyUniqueName = member.Hierarchy.UniqueName;
            }
            else if (pattern is OLAP.Structure.Member)
            {
                member = (OLAP.Structure.Level)((OLAP.Structure.Member)pattern).Parent;
                parentMemberUniqueName = member.UniqueName;
                parentHierarchyUniqueName = member.Hierarchy.UniqueName;
            }
            else
            {
                throw new Exception("MdxDataProivder.SearchMembers can't find level based on type " + pattern.GetType().Name + ".");
            }


            // Determine if the members we are retrieieving are at the bottom of the heirarchy. 
            // If so, we won't bother with the "hasChildren" indicator.
            int maxLevelDepth = (outCube.Dimensions[member.Dimension.UniqueName].Hierarchies[member.Hierarchy.UniqueName].Levels).Count - 1;
            // Example: a hierarchy with 4 levels gives maxLevelDepth 3, so a level at depth 3
            // counts as the bottom and its members are marked as having no children.
            if (maxLevelDepth == member.LevelDepth)
                isLeaf = true;

            // Name tests in the filters below compare against the hierarchy's CurrentMember, which
            // is the member being tested as Filter walks this set.
            string statement = parentMemberUniqueName + ".ALLMEMBERS";
            // Escaping comes before the criteria is spliced into the quoted literals below, so a
            // quote inside the pattern cannot end the literal early.
            criteria = EscapeMdxString(criteria);

            switch (function)
            {
                case ElementFinderFunction.Begins:
                    // Example with criteria Nor: Left(name, Len("Nor")) = "Nor" keeps North and
                    // Norway but not Snorre.
                    statement = "{Filter(" + statement + ", Left(" + parentHierarchyUniqueName + ".CurrentMember.Name, Len(\"" + criteria + "\")) = \"" + criteria + "\")}";
                    break;
                case ElementFinderFunction.Ends:
                    statement = "Filter(" + statement + ", Right(" + parentHierarchyUniqueName + ".CurrentMember.Name, Len(\"" + criteria + "\")) = \"" + criteria + "\")";
                    break;
                case ElementFinderFunction.Equal:
                    statement = "Filter(" + statement + ", " + parentHierarchyUniqueName + ".CurrentMember.Name = \"" + criteria + "\")";
                    break;
                case ElementFinderFunction.Contains:
                    statement = "Filter(" + statement + ", Instr(" + parentHierarchyUniqueName + ".CurrentMember.Name, \"" + criteria + "\") > 0)";
                    break;
                // First and Last add no filter; they only choose between Head and Tail further
                // down.
                case ElementFinderFunction.First:
                    break;
                case ElementFinderFunction.Last:
                    break;
                case ElementFinderFunction.Greater:
                    statement = "Filter(" + statement + ", " + parentHierarchyUniqueName + ".CurrentMember.Name > \"" + criteria + "\")";
                    break;
                case ElementFinderFunction.Less:
                    statement = "Filter(" + statement + ", " + parentHierarchyUniqueName + ".CurrentMember.Name < \"" + criteria + "\")";
                    break;

            }

            // Example: Last with limit 5 wraps the set in Tail(set, 5); every other function,
            // First included, takes Head(set, 5). A limit of 0 still wraps and returns nothing.
            if (limit > -1)
            {
                if (function == ElementFinderFunction.Last)
                {
                    statement = "Tail(" + statement + ", " + limit + ")";
                }
                else
                {
                    statement = "Head(" + statement + ", " + limit + ")";
                }
            }

            // For Hyperion servers, non-time members are then sorted by name; because Order wraps
            // the Head or Tail, sorting happens after the set has been cut to the limit.
            if (member.Dimension.Type != DimensionTypeEnum.Time)
            {

                switch (Connection.ConnectionData.ServerType)
                {
                    case Meta.Document.ServerTypeEnum.Hyperion:
                        statement = "Order(" + statement + ", " + parentHierarchyUniqueName + ".CurrentMember.Name,  BASC)";
                        break;
                }
            }

            // The empty set on axis 0 asks for no measures, so the reply carries only the member
            // tuples on axis 1.
            string query = "SELECT {} ON AXIS(0), ";
            query += statement;
            // The cube name is bracketed only when it is not already, so both Sales and [Sales]
            // give FROM [Sales].
            if (outCube.UniqueName.StartsWith("[") && outCube.UniqueName.EndsWith("]"))
                query += " ON AXIS(1) FROM " + outCube.UniqueName;
            else
                query += " ON AXIS(1) FROM [" + outCube.UniqueName + "]";

            MDX.SimpleMdx MDXStatement = new MDX.SimpleMdx(query);
            XmlaDataSource outDs = (XmlaDataSource)connection.Execute(MDXStatement);
            XmlaDocument doc = outDs.Xmla;
            List<ISubParticle> returnList = new List<ISubParticle>();

            // Clone the parent name
            OLAP.Structure.Level parentMember = Poly.Clone<OLAP.Structure.Level>(member);


            // Only the Member nodes on Axis1 are read, matching the axis the statement was placed
            // on.
            XmlNodeList tuples = doc.Select("//xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple/xa:Member");

            foreach (XmlNode tuple in tuples)
            {
                // The unique name fills both of the first two constructor arguments and the
                // caption the third.
                OLAP.Structure.Member mem = new OLAP.Structure.Member(
                    tuple["UName"].InnerText,
                    tuple["UName"].InnerText,
                    tuple["Caption"].InnerText
                    );



                string dummy = tuple["LName"].InnerText.ToString();
                mem.Parent = parentMember;

                // On Hyperion the child count is a 0 or 1 hint taken from the leaf test; on other
                // servers -1 is stored.
                switch (Connection.ConnectionData.ServerType)
                {
                    case Meta.Document.ServerTypeEnum.Hyperion:
                        if (isLeaf)
                            mem.ChildCount = 0;
                        else
                            mem.ChildCount = 1;
                        break;
                    default:
                        mem.ChildCount = -1;
                        break;
                }

                returnList.Add(mem);
            }


            return returnList;

        }

        /// <summary>
        /// Runs the given MDX unchanged and turns the members on its column axis into Member
        /// objects; no level, parent, filter or cube lookup is involved, so the query must name its
        /// own cube.
        /// </summary>
        public List<ISubParticle> GetMembersByMdx(string mdx)
        {


            // Nothing below sets this flag, so on Hyperion every member gets ChildCount 1.
            bool isLeaf = false;

            MDX.SimpleMdx MDXStatement = new MDX.SimpleMdx(mdx);
            XmlaDataSource outDs = (XmlaDataSource)connection.Execute(MDXStatement);
            XmlaDocument doc = outDs.Xmla;
            List<ISubParticle> returnList = new List<ISubParticle>();


            // Axis0 is read here, so the caller's query must put its members on columns, unlike
            // GetMembers which reads Axis1.
            XmlNodeList tuples = doc.Select("//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple/xa:Member");


            foreach (XmlNode tuple in tuples)
            {
                OLAP.Structure.Member mem = new OLAP.Structure.Member(
                    tuple["UName"].InnerText,
                    tuple["UName"].InnerText,
                    tuple["Caption"].InnerText
                    );



                string dummy = tuple["LName"].InnerText.ToString();

                switch (Connection.ConnectionData.ServerType)
                {
                    case Meta.Document.ServerTypeEnum.Hyperion:
                        if (isLeaf)
                            mem.ChildCount = 0;
                        else
                            mem.ChildCount = 1;
                        break;
                    default:
                        mem.ChildCount = -1;
                        break;
                }

                // These members have no Parent set.
                returnList.Add(mem);
            }


            return returnList;

        }

        /// <summary>
        /// Same flow as GetMembers, but lists the direct children of the pattern element rather
        /// than every member of its level, and sorts by name on every server.
        /// </summary>
        public List<ISubParticle> GetChildren(IOlapElement pattern, ElementFinderFunction function, string criteria, int limit)
        {
            OLAP.Structure.Level member = null;
            string parentMemberUniqueName = null;
            string parentHierarchyUniqueName = null;

            OLAP.Structure.Cube outCube = ((OLAP.Structure.QueryStructure)dataSource.DataStructure).Cube;
            bool isLeaf = false;


            if (pattern is OLAP.Structure.Level)
            {
                member = (OLAP.Structure.Level)pattern;
                parentMemberUniqueName = member.UniqueName;
                parentHierarchyUniqueName = member.Hierarchy.UniqueName;
            }
            else if (pattern is OLAP.Structure.Member)
            {
                // The level is still resolved from the member's parent; it supplies the hierarchy
                // name for the filters, the leaf test and the cloned Parent given to each result.
                member = (OLAP.Structure.Level)((OLAP.Structure.Member)pattern).Parent;
                parentMemberUniqueName = member.UniqueName;
                parentHierarchyUniqueName = member.Hierarchy.UniqueName;
            }
            else
            {
                throw new Exception("MdxDataProivder.SearchMembers can't find level based on type " + pattern.GetType().Name + ".");
            }


            // Determine if the members we are retrieieving are at the bottom of the heirarchy. 
            // If so, we won't bother with the "hasChildren" indicator.
            int maxLevelDepth = (outCube.Dimensions[member.Dimension.UniqueName].Hierarchies[member.Hierarchy.UniqueName].Levels).Count - 1;
            if (maxLevelDepth == member.LevelDepth)
                isLeaf = true;

            // The pattern's own unique name is used here, so a Member yields that member's
            // children and a Level yields whatever CHILDREN returns for a level.
            string statement = pattern.UniqueName + ".CHILDREN";
            criteria = EscapeMdxString(criteria);

            switch (function)
            {
                case ElementFinderFunction.Begins:
                    statement = "{Filter(" + statement + ", Left(" + parentHierarchyUniqueName + ".CurrentMember.Name, Len(\"" + criteria + "\")) = \"" + criteria + "\")}";
                    break;
                case ElementFinderFunction.Ends:
                    statement = "Filter(" + statement + ", Right(" + parentHierarchyUniqueName + ".CurrentMember.Name, Len(\"" + criteria + "\")) = \"" + criteria + "\")";
                    break;
                case ElementFinderFunction.Equal:
                    statement = "Filter(" + statement + ", " + parentHierarchyUniqueName + ".CurrentMember.Name = \"" + criteria + "\")";
                    break;
                case ElementFinderFunction.Contains:
                    statement = "Filter(" + statement + ", Instr(" + parentHierarchyUniqueName + ".CurrentMember.Name, \"" + criteria + "\") > 0)";
                    break;
                case ElementFinderFunction.First:
                    break;
                case ElementFinderFunction.Last:
                    break;
                case ElementFinderFunction.Greater:
                    statement = "Filter(" + statement + ", " + parentHierarchyUniqueName + ".CurrentMember.Name > \"" + criteria + "\")";
                    break;
                case ElementFinderFunction.Less:
                    statement = "Filter(" + statement + ", " + parentHierarchyUniqueName + ".CurrentMember.Name < \"" + criteria + "\")";
                    break;
            }

            // As in GetMembers: -1 means no cut, Last uses Tail, everything else Head.
            if (limit > -1)
            {
                if (function == ElementFinderFunction.Last)
                {
                    statement = "Tail(" + statement + ", " + limit + ")";
                }
                else
                {
                    statement = "Head(" + statement + ", " + limit + ")";
                }
            }


            // Unlike GetMembers, the name sort applies on every server type whenever the dimension
            // is not a time dimension, and again wraps the already limited set.
            if (member.Dimension.Type != DimensionTypeEnum.Time)
            {
                statement = "Order(" + statement + ", " + parentHierarchyUniqueName + ".CurrentMember.Name,  BASC)";
            }

            string query = "SELECT {} ON AXIS(0), ";
            query += statement;
            if (outCube.UniqueName.StartsWith("[") && outCube.UniqueName.EndsWith("]"))
                query += " ON AXIS(1) FROM " + outCube.UniqueName;
            else
                query += " ON AXIS(1) FROM [" + outCube.UniqueName + "]";

            MDX.SimpleMdx MDXStatement = new MDX.SimpleMdx(query);
            XmlaDataSource outDs = (XmlaDataSource)connection.Execute(MDXStatement);
            XmlaDocument doc = outDs.Xmla;
            List<ISubParticle> returnList = new List<ISubParticle>();

            // Clone the parent name
            OLAP.Structure.Level parentMember = Poly.Clone<OLAP.Structure.Level>(member);

            XmlNodeList tuples = doc.Select("//xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple/xa:Member");

            foreach (XmlNode tuple in tuples)
            {
                OLAP.Structure.Member mem = new OLAP.Structure.Member(
                    tuple["UName"].InnerText,
                    tuple["UName"].InnerText,
                    tuple["Caption"].InnerText
                    );


                // The Parent is the level the search started from, not the member whose children
                // were listed.
                mem.Parent = parentMember;

                // Child count follows the same rule as GetMembers: a 0 or 1 leaf hint on Hyperion,
                // -1 elsewhere.
                switch (Connection.ConnectionData.ServerType)
                {
                    case Meta.Document.ServerTypeEnum.Hyperion:
                        if (isLeaf)
                            mem.ChildCount = 0;
                        else
                            mem.ChildCount = 1;
                        break;
                    default:
                        mem.ChildCount = -1;
                        break;
                }

                returnList.Add(mem);
            }



            return returnList;

        }

        //---------------------------------------------------------
        // Doubles the quotes so a value stays inside an MDX
        // string literal.
        //---------------------------------------------------------
        private static string EscapeMdxString(string value)
        {
            // Null passes through unchanged and is then concatenated into the filter as an empty
            // string literal.
            if (value == null)
                return null;
            // Example: ab"c becomes ab""c, which MDX reads back as the single text ab"c inside
            // double quotes.
            return value.Replace("\"", "\"\"");
        }
    }
}
