/*
 * Fills a DocumentSettings from the XML node of an older document format. FillDocumentSettings
 * creates a new MetaQuery and a new MetaCube and fills both from the same node, then builds the
 * query axes for Designer reports only. Every value is read through CompatibilityHelper, so a
 * missing element or attribute usually becomes null, and CubePlayerParsingHelper turns the text
 * into bools, enums and directions. Most lists are created only when at least one matching node
 * exists, so consumers see null rather than an empty list. Query parameters are read in two
 * passes: each parameter is filled first, and child-to-parent links are resolved once all of them
 * are in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Calrivex;
using Calrivex.Meta;
using Calrivex.Meta.Document;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core.Parameters;


namespace Calrivex.Lib.Compatibility.CubePlayer
{
    public static class CubePlayerDocumentSettingsLoader
    {

        /// <summary>
        /// xNode must not be null: the helper reads return null for it, but the direct SelectNodes
        /// and SelectSingleNode calls in the fill methods would throw. DocumentQuery and
        /// DocumentCube are always replaced. AxesMembers is touched only for Designer reports; for
        /// other report types it keeps whatever value it had.
        /// </summary>
        public static void FillDocumentSettings(this DocumentSettings ds, XmlNode xNode, ReportTypeEnum reportType)
        {
            ds.DocumentQuery = new MetaQuery();
            ds.DocumentQuery.FillMetaQuery(xNode);

            ds.DocumentCube = new MetaCube();
            ds.DocumentCube.FillMetaCube(xNode);
            
            if (reportType == ReportTypeEnum.Designer)
                ds.FillAxesMembers(xNode);
        }

        private static void FillMetaCube(this MetaCube cube, XmlNode xNode)
        {
            // Server, database and cube names are attributes read through their child text. The
            // Connection values go through StringFromNode, which takes the attribute's or text
            // node's own Value.
            cube.ServerName = CompatibilityHelper.StringFromCData(xNode, "Server/@name");
            cube.DataBaseName = CompatibilityHelper.StringFromCData(xNode, "Database/@name");
            cube.CubeName = CompatibilityHelper.StringFromCData(xNode, "Cube/@name");
            cube.ConnectionName = CompatibilityHelper.StringFromNode(xNode, "Connection/@name");
            cube.Uri = CompatibilityHelper.StringFromNode(xNode, "Connection/Uri/text()");
            cube.Proxy = CompatibilityHelper.StringFromNode(xNode, "Connection/Proxy/text()");
            cube.DataSourceInfo = CompatibilityHelper.StringFromNode(xNode, "Connection/DataSourceInfo/text()");

            cube.ViewKey = CompatibilityHelper.StringFromCData(xNode, "Cube/@viewkey");
            // The viewguid text is passed to PID as read, which is null when the attribute is
            // missing.
            cube.CubeViewID = new PID(CompatibilityHelper.StringFromCData(xNode, "Cube/@viewguid"));
            cube.UseDimensionMeasureCompatibility = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "Cube/@usedimensionmeasurecompatibility"));

            // Both type strings are read before parsing so that the server type text can also be
            // compared with an enum name. For that one server type, the user name and password are
            // set here instead of being read from the node.
            string connectionTypeString = CompatibilityHelper.StringFromNode(xNode, "Connection/@type");
            string serverTypeString = CompatibilityHelper.StringFromNode(xNode, "Connection/ServerType/text()");
            if (serverTypeString == ServerTypeEnum.Hyperion.ToString())
            {
                cube.Username = "admin";
                cube.Password = "<hyperion-password>";
            }
            // Enum.Parse throws on a null or unrecognised name, and this overload is
            // case-sensitive. So a missing type attribute, or a name in a different letter case,
            // falls back to Unknown. A numeric string parses even when it matches no defined
            // member.
            try
            {
                cube.ConnectionType = (ConnectionTypeEnum)Enum.Parse(typeof(ConnectionTypeEnum), connectionTypeString);
            }
            catch
            {
                cube.ConnectionType = ConnectionTypeEnum.Unknown;
            }
            
            // Same fallback rule as the connection type: any parse failure, including a missing
            // ServerType element, selects MicrosoftAnalysisServicesAutodetect.
            try
            {
                cube.ServerType = (ServerTypeEnum)Enum.Parse(typeof(ServerTypeEnum), serverTypeString);
            }
            catch
            {
                cube.ServerType = ServerTypeEnum.MicrosoftAnalysisServicesAutodetect;
            }

            // Without a CachedCubeView node the method stops here, leaving CubeViewName,
            // DimensionsNames and MeasuresUniqueNames as they were.
            XmlNode cachedCubeViewNode = xNode.SelectSingleNode("CachedCubeView");
            if (cachedCubeViewNode == null)
                return;

            cube.CubeViewName = CompatibilityHelper.StringFromCData(cachedCubeViewNode, "@name");
            XmlNodeList dimensionNodes = cachedCubeViewNode.SelectNodes("Dimensions/Dimension");
            // The names list is created only when there is at least one Dimension, so no
            // dimensions means null, not an empty list. A Dimension without a name attribute adds
            // a null entry.
            if (dimensionNodes.Count > 0)
            {
                cube.DimensionsNames = new List<string>();
                foreach (XmlNode dimensionNode in dimensionNodes)
                    cube.DimensionsNames.Add(CompatibilityHelper.StringFromCData(dimensionNode, "@name"));
            }

            XmlNodeList measureNodes = cachedCubeViewNode.SelectNodes("Measures/Measure");
            if (measureNodes.Count > 0)
            {
                cube.MeasuresUniqueNames = new List<string>();
                foreach (XmlNode measureNode in measureNodes)
                    cube.MeasuresUniqueNames.Add(CompatibilityHelper.StringFromCData(measureNode, "@Uniquename"));
            }
        }

        /// <summary>
        /// AxesMembers is created only when at least one of the six axis or hierarchy nodes exists.
        /// Each present node then fills its own part independently, and an absent node leaves its
        /// properties at the QueryAxes defaults. Row and column axes also read
        /// ParserMemberProperties, which the filter and data axes do not.
        /// </summary>
        private static void FillAxesMembers(this DocumentSettings ds, XmlNode xNode)
        {
            XmlNode rowAxisNode = xNode.SelectSingleNode("QueryRowAxis");
            XmlNode columnAxisNode = xNode.SelectSingleNode("QueryColumnAxis");
            XmlNode filterAxisNode = xNode.SelectSingleNode("QueryFilterAxis");
            XmlNode dataAxisNode = xNode.SelectSingleNode("QueryDataAxis");
            XmlNode rowCPHeirarchiesNode = xNode.SelectSingleNode("RowCPHeirarchies");
            XmlNode columnCPHeirarchies = xNode.SelectSingleNode("ColumnCPHeirarchies");

            if (rowAxisNode == null && columnAxisNode == null && filterAxisNode == null &&
                dataAxisNode == null && rowCPHeirarchiesNode == null && columnCPHeirarchies == null)
                return;

            ds.AxesMembers = new QueryAxes();

            XmlNode axisMembersNode;
            if (rowAxisNode != null)
            {
                ds.AxesMembers.RowAxisFunctions = FillFunctions(rowAxisNode, "QueryAxisFunctions/QueryAxisFunction");
                ds.AxesMembers.RowParserMemberProperties = CompatibilityHelper.StringFromCData(rowAxisNode, "ParserMemberProperties");
                // axisMembersNode is reassigned for every axis before it is checked, so a members
                // node from one axis never carries into another. An axis without QueryAxisMembers
                // leaves its members property unset.
                axisMembersNode = rowAxisNode.SelectSingleNode("QueryAxisMembers");
                if (axisMembersNode != null)
                    ds.AxesMembers.RowAxisMembers = FillQueryAxisMembers(axisMembersNode);
            }

            if (columnAxisNode != null)
            {
                ds.AxesMembers.ColumnAxisFunctions = FillFunctions(columnAxisNode, "QueryAxisFunctions/QueryAxisFunction");
                ds.AxesMembers.ColumnParserMemberProperties = CompatibilityHelper.StringFromCData(columnAxisNode, "ParserMemberProperties");
                axisMembersNode = columnAxisNode.SelectSingleNode("QueryAxisMembers");
                if (axisMembersNode != null)
                    ds.AxesMembers.ColumnAxisMembers = FillQueryAxisMembers(axisMembersNode);
            }

            if (filterAxisNode != null)
            {
                ds.AxesMembers.FilterAxisFunctions = FillFunctions(filterAxisNode, "QueryAxisFunctions/QueryAxisFunction");
                axisMembersNode = filterAxisNode.SelectSingleNode("QueryAxisMembers");
                if (axisMembersNode != null)
                    ds.AxesMembers.FilterAxisMembers = FillQueryAxisMembers(axisMembersNode);
            }

            if (dataAxisNode != null)
            {
                ds.AxesMembers.DataAxisFunctions = FillFunctions(dataAxisNode, "QueryAxisFunctions/QueryAxisFunction");
                axisMembersNode = dataAxisNode.SelectSingleNode("QueryAxisMembers");
                if (axisMembersNode != null)
                    ds.AxesMembers.DataAxisMembers = FillQueryAxisMembers(axisMembersNode);
            }

            if (rowCPHeirarchiesNode != null)
            {
                // UseGenerate is read from an attribute of the hierarchy container itself. A
                // hierarchy list is created only when CPHeirarchy children exist. Each entry pairs
                // the hierarchy's unique name with its InnerFunction list, which is null when it
                // has none.
                ds.AxesMembers.UseGenerateRows = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(rowCPHeirarchiesNode, "@UseGenerate"));
                XmlNodeList cpHeirarchies = rowCPHeirarchiesNode.SelectNodes("CPHeirarchy");
                if (cpHeirarchies.Count > 0)
                {
                    ds.AxesMembers.RowHierarchyFunctions = new List<HierarchyFunctions>();
                    foreach (XmlNode cpHeirarchy in cpHeirarchies)
                    {
                        HierarchyFunctions hf = new HierarchyFunctions();
                        hf.UniqueName = CompatibilityHelper.StringFromCData(cpHeirarchy, "@HeirarchyUniqueName");
                        hf.Functions = FillFunctions(cpHeirarchy, "InnerFunctions/InnerFunction");
                        ds.AxesMembers.RowHierarchyFunctions.Add(hf);
                    }
                }
            }

            if (columnCPHeirarchies != null)
            {
                // Column hierarchies follow the same rules as the row hierarchies above, writing
                // to the column properties.
                ds.AxesMembers.UseGenerateColumns = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(columnCPHeirarchies, "@UseGenerate"));
                XmlNodeList cpHeirarchies = columnCPHeirarchies.SelectNodes("CPHeirarchy");
                if (cpHeirarchies.Count > 0)
                {
                    ds.AxesMembers.ColumnHierarchyFunctions = new List<HierarchyFunctions>();
                    foreach (XmlNode cpHeirarchy in cpHeirarchies)
                    {
                        HierarchyFunctions hf = new HierarchyFunctions();
                        hf.UniqueName = CompatibilityHelper.StringFromCData(cpHeirarchy, "@HeirarchyUniqueName");
                        hf.Functions = FillFunctions(cpHeirarchy, "InnerFunctions/InnerFunction");
                        ds.AxesMembers.ColumnHierarchyFunctions.Add(hf);
                    }
                }
            }

        }

        /// <summary>
        /// Returns null, not an empty list, when the path matches nothing, so every Functions
        /// property filled from here is null for "no functions". Otherwise the functions keep
        /// document order.
        /// </summary>
        private static IList<Function> FillFunctions(XmlNode xNode, string functionPath)
        {
            XmlNodeList functionNodes = xNode.SelectNodes(functionPath);
            if (functionNodes.Count <= 0)
                return null;

            IList<Function> axisFunctions = new List<Function>();
            foreach (XmlNode functionNode in functionNodes)
                axisFunctions.Add(FillFunction(functionNode));

            return axisFunctions;
        }

        /// <summary>
        /// Each field is the first-child text of a child element, usually a CDATA section, and is
        /// null when that element is missing.
        /// </summary>
        private static Function FillFunction(XmlNode functionNode)
        {
            Function f = new Function();
            f.IsLocal = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(functionNode, "FunctionIsLocal"));
            f.FunctionItemName = CompatibilityHelper.StringFromCData(functionNode, "FunctionItemName");
            f.FunctionName = CompatibilityHelper.StringFromCData(functionNode, "FunctionName");
            f.StandardOrder = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(functionNode, "FunctionStandardOrder"));
            f.Expression = CompatibilityHelper.StringFromCData(functionNode, "FunctionExpression");
            f.WithExpression = CompatibilityHelper.StringFromCData(functionNode, "FunctionWithExpression");
            f.HelperExpression = CompatibilityHelper.StringFromCData(functionNode, "FunctionHelperExpression");

            XmlNodeList parameterNodes = functionNode.SelectNodes("QueryAxisFunctionParameters/QueryAxisFunctionParameter");
            if (parameterNodes.Count > 0)
            {
                f.Parameters = new List<FunctionParameter>();
                FunctionParameter tempParameter;
                int tempValue;
                foreach (XmlNode parameterNode in parameterNodes)
                {
                    tempParameter = new FunctionParameter();
                    // The three integer fields are set only when TryParse succeeds. A missing or
                    // non-numeric value such as "abc" leaves the FunctionParameter default in
                    // place, while "2" sets 2. tempValue is shared across the three reads and is
                    // used only right after a successful parse.
                    if (int.TryParse(CompatibilityHelper.StringFromCData(parameterNode, "ParameterExpressionConnector"), out tempValue))
                        tempParameter.ExpressionConnector = tempValue;
                    tempParameter.Expression = CompatibilityHelper.StringFromCData(parameterNode, "ParameterExpression");
                    tempParameter.IsNumeric = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(parameterNode, "ParameterIsNumeric"));
                    if (int.TryParse(CompatibilityHelper.StringFromCData(parameterNode, "ParameterOperator"), out tempValue))
                        tempParameter.Operator = tempValue;
                    if (int.TryParse(CompatibilityHelper.StringFromCData(parameterNode, "ParameterValueNumeric"), out tempValue))
                        tempParameter.ValueNumeric = tempValue;
                    tempParameter.ValueExpression = CompatibilityHelper.StringFromCData(parameterNode, "ParameterValueExpression");
                    tempParameter.MembersExpression = CompatibilityHelper.StringFromCData(parameterNode, "ParameterMembersExpression");
                    f.Parameters.Add(tempParameter);
                }
            }
            return f;
        }


        /// <summary>
        /// Always returns a list, empty when there are no QueryAxisMember children, unlike
        /// FillFunctions, which returns null. Callers reach here only when a QueryAxisMembers node
        /// exists.
        /// </summary>
        private static IList<QueryAxisMember> FillQueryAxisMembers(XmlNode xNode)
        {
            IList<QueryAxisMember> axisMembers = new List<QueryAxisMember>();

            XmlNodeList queryAxisMemberNodes = xNode.SelectNodes("QueryAxisMember");
            foreach (XmlNode queryAxisMemberNode in queryAxisMemberNodes)
            {
                QueryAxisMember qam = new QueryAxisMember();
                qam.FillQueryAxisMember(queryAxisMemberNode);
                axisMembers.Add(qam);
            }

            return axisMembers;
        }

        private static void FillMetaQuery(this MetaQuery q, XmlNode xNode)
        {
            q.AllMembers = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "AllMembers/@value"));
            q.NonEmptyCrossjoin = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "NonEmptyCrossjoin/@value"));
            q.DiscardEmptyRows = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "DiscardEmptyRows/@value"));
            q.DiscardEmptyColumns = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "DiscardEmptyColumns/@value"));
            q.MeasurePosition = CompatibilityHelper.StringFromCData(xNode, "MeasurePosition/@value");

            q.QueryInternalQueries = CompatibilityHelper.StringFromCData(xNode, "QueryInternalQueries");
            q.QueryLayouts = CompatibilityHelper.StringFromCData(xNode, "QueryLayouts");
            q.QueryProperties = CompatibilityHelper.StringFromCData(xNode, "QueryProperties");
            q.Rules = CompatibilityHelper.StringFromCData(xNode, "Rules");

            // UseInnerQueries comes from an attribute of the InnerQueries element, independent of
            // whether any InnerQuery children exist.
            q.UseInnerQueries = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "InnerQueries/@UseInnerQuery"));

            // QueryCommand is preferred and MdxCommand is the fallback. If QueryCommand is absent
            // or has no child, the MdxCommand text is used; if both are missing, Command is null
            // and the unescape below is skipped.
            if (CompatibilityHelper.StringFromCData(xNode, "QueryCommand") == null)
                q.Command = CompatibilityHelper.StringFromCData(xNode, "MdxCommand");
            else
                q.Command = CompatibilityHelper.StringFromCData(xNode, "QueryCommand");

            // The entity text is unescaped by hand. "&amp;" must come last: "&amp;lt;" becomes
            // "&lt;" and stays that way. If "&amp;" were replaced first, the result would turn
            // into "<".
            if (q.Command != null)
            {
                q.Command = q.Command.Replace("&quot;", "\"");
                q.Command = q.Command.Replace("&lt;", "<");
                q.Command = q.Command.Replace("&gt;", ">");
                q.Command = q.Command.Replace("&amp;", "&");
            }


            // Only the main command is unescaped; each inner query's MdxCommand is stored exactly
            // as read. InnerQueries stays unset when there are no InnerQuery nodes.
            XmlNodeList innerQueryNodes = xNode.SelectNodes("InnerQueries/InnerQuery");
            if (innerQueryNodes.Count > 0)
            {
                q.InnerQueries = new List<InnerQuery>();
                foreach (XmlNode innerQueryNode in innerQueryNodes)
                {
                    InnerQuery iq = new InnerQuery();
                    iq.InnerQueryGroup = CompatibilityHelper.StringFromCData(innerQueryNode, "InnerQueryGroup");
                    iq.Name = CompatibilityHelper.StringFromCData(innerQueryNode, "DisplayName");
                    iq.Command = CompatibilityHelper.StringFromCData(innerQueryNode, "MdxCommand");

                    q.InnerQueries.Add(iq);
                }
            }

            // QueryParameters is always replaced with a new list, so it is empty rather than null
            // when the document has no QueryParameters node.
            q.QueryParameters = new List<MetaQueryParameter>();
            XmlNode qpNode = xNode.SelectSingleNode("QueryParameters");
            if (qpNode != null)
                q.QueryParameters.FillQueryParameters(qpNode);
        }

        /// <summary>
        /// Links are resolved in a second pass because a parameter may name a parent that appears
        /// later in the document. The dictionary is keyed by child name, so two linked parameters
        /// with the same name make Add throw ArgumentException.
        /// </summary>
        private static void FillQueryParameters(this IList<MetaQueryParameter> parameters, XmlNode xNode)
        {
            Dictionary<string, string> childParentParameters = new Dictionary<string, string>();

            XmlNodeList xmlParameters = xNode.SelectNodes("QueryParameter");
            MetaQueryParameter mqp;
            foreach (XmlNode xmlParameter in xmlParameters)
            {
                mqp = new MetaQueryParameter();
                KeyValuePair<string, string> childParent = mqp.FillQueryParameter(xmlParameter);
                if (!string.IsNullOrEmpty(childParent.Key) && !string.IsNullOrEmpty(childParent.Value))
                    childParentParameters.Add(childParent.Key, childParent.Value);
                parameters.Add(mqp);
            }

            MetaQueryParameter tempParent;
            MetaQueryParameter tempChild;
            foreach (KeyValuePair<string, string> childParentPair in childParentParameters)
            {
                // Matching is by exact, case-sensitive Name. If several parameters share a name,
                // the first one wins. A linked_to name that matches no parameter is skipped.
                tempChild = parameters.Where(p => p.Name == childParentPair.Key).FirstOrDefault();
                tempParent = parameters.Where(p => p.Name == childParentPair.Value).FirstOrDefault();
                if (tempParent == null)
                    continue;
                // The child stores the parent's Identification and is marked with
                // IsParentParameterHidden. Parameters without a resolved link keep the false value
                // set while they were filled.
                tempChild.ParentParameterID = tempParent.Identification;
                tempChild.IsParentParameterHidden = true;
            }
        }

        /// <summary>
        /// Returns the pair (Name, ParentParameterName) for FillQueryParameters to link later. When
        /// there is no QueryParameterSubstitutionMdxCommand element, the node passed below is null,
        /// and every substitution field, including both parts of Substitution, becomes null.
        /// </summary>
        private static KeyValuePair<string, string> FillQueryParameter(this MetaQueryParameter parameter, XmlNode xNode)
        {
            XmlNode queryParameterSubstitutionMdxCommand = xNode.SelectSingleNode("QueryParameterSubstitutionMdxCommand");

            parameter.IsParentParameterHidden = false;
            parameter.SubstitutionConnectionString = CompatibilityHelper.StringFromCData(queryParameterSubstitutionMdxCommand, "ConnectionString");
            parameter.SubstitutionMdxCommand = CompatibilityHelper.StringFromCData(queryParameterSubstitutionMdxCommand, "MdxCommand");
            parameter.SubstitutionServer = CompatibilityHelper.StringFromCData(queryParameterSubstitutionMdxCommand, "Properties/Property[@name='Server']/@value");
            parameter.SubstitutionDatabase = CompatibilityHelper.StringFromCData(queryParameterSubstitutionMdxCommand, "Properties/Property[@name='Database']/@value");
            parameter.SubstitutionCube = CompatibilityHelper.StringFromCData(queryParameterSubstitutionMdxCommand, "Properties/Property[@name='Cube']/@value");
            string display = CompatibilityHelper.StringFromCData(queryParameterSubstitutionMdxCommand, "Properties/Property[@name='Display']/@value");
            string key = CompatibilityHelper.StringFromCData(queryParameterSubstitutionMdxCommand, "Properties/Property[@name='Key']/@value");
            parameter.Substitution = new KeyValuePair<string, string>(display, key);

            XmlNodeList queryParameterSubstitutionLists = xNode.SelectNodes("QueryParameterSubstitutionLists/QueryParameterSubstitutionList");
            if (queryParameterSubstitutionLists.Count > 0)
            {
                parameter.SubstitutionList = new Dictionary<string, string>();
                // Display is the dictionary key, so a repeated Display value throws
                // ArgumentException and a missing Display attribute throws ArgumentNullException.
                // The list is created only when at least one entry exists.
                foreach (XmlNode queryParameterSubstitutionListNode in queryParameterSubstitutionLists)
                {
                    string tempDisplay = CompatibilityHelper.StringFromNode(queryParameterSubstitutionListNode, "@Display");
                    string tempKey = CompatibilityHelper.StringFromNode(queryParameterSubstitutionListNode, "@Key");
                    parameter.SubstitutionList.Add(tempDisplay, tempKey);
                }
            }

            parameter.Name = CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='Name']/@value");
            parameter.DefaultValue = CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='DefaultValue']/@value");
            int startingPosition;
            // StartingPosition is set only when it parses as an integer, so otherwise it keeps
            // its default 0 (no starting position).
            if (int.TryParse(CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='StartingPosition']/@value"), out startingPosition))
                parameter.StartingPosition = startingPosition;
            // Type, ItemType and ItemSubstitutionMode must be present, because Replace is called
            // directly on the read value and a null would throw. Each call removes every
            // occurrence of the given text before SetEnum, so a value "MdxParameterX" is passed on
            // as "X".
            parameter.Type = CubePlayerParsingHelper.SetEnum<QueryParameterType>(CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='Type']/@value").Replace("MdxParameter", ""));
            parameter.ItemType = CubePlayerParsingHelper.SetEnum<QueryParameterItemType>(CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='ItemType']/@value").Replace("MdxParameterItem", ""));
            parameter.SubstitutionMode = CubePlayerParsingHelper.SetEnum<SubstitutionMode>(CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='ItemSubstitutionMode']/@value").Replace("MdxParameterSubstitute", ""));
            parameter.AllowExtendedLevelMember = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='AllowExtendedLevelMember']/@value"));
            parameter.MemberPropertyLevelName = CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='MemberPropertyLevelName']/@value");
            parameter.MemberPropertyUniqueName = CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='MemberPropertyUniqueName']/@value");
            string description = CompatibilityHelper.StringFromCData(xNode, "Properties/Property[@name='Description']/@value");
            // The description field packs two parts: the visible description before the first '|',
            // and "key=value" settings after it. For example, "Sales|display_name=Year|limit=10"
            // gives Description "Sales", and the settings text becomes
            // "display_name=Year|limit=10". Without a '|' (or without a description) the whole
            // text is the description and there are no settings.
            int separatorIndex = description == null ? -1 : description.IndexOf('|');
            parameter.Description = separatorIndex < 0 ? description : description.Substring(0, separatorIndex);
            // The Substring length is Length minus separatorIndex minus one, which is the rest of
            // the text after '|'. For "Sales|a=1" (length 9, separator at 5) it takes 3
            // characters, "a=1", which is then trimmed.
            string extendedData = separatorIndex < 0 ? string.Empty : description.Substring(separatorIndex + 1, (description.Length - separatorIndex) - 1).Trim();

            // Keys are looked up by exact name. Any other keys are ignored, and a missing key
            // leaves its property untouched.
            Dictionary<string, string> parameterSettings = CubePlayerParsingHelper.GetData(extendedData, "|", "=");
            if (parameterSettings.ContainsKey("display_name"))
                parameter.DefaultDisplayName = parameterSettings["display_name"];
            if (parameterSettings.ContainsKey("allowed_selection"))
                parameter.AllowedSelection = parameterSettings["allowed_selection"];
            // linked_to becomes ParentParameterName. That is the parent half of the pair returned
            // below, and it is resolved to a parameter ID only in FillQueryParameters.
            if (parameterSettings.ContainsKey("linked_to"))
                parameter.ParentParameterName = parameterSettings["linked_to"];
            if (parameterSettings.ContainsKey("search_function"))
                parameter.SearchFunction = parameterSettings["search_function"];
            if (parameterSettings.ContainsKey("criteria"))
                parameter.Criteria = parameterSettings["criteria"];
            if (parameterSettings.ContainsKey("limit"))
                parameter.Limit = parameterSettings["limit"];
            if (parameterSettings.ContainsKey("auto_search"))
                parameter.AutoSearch = CubePlayerParsingHelper.ParseBool(parameterSettings["auto_search"]);
            if (parameterSettings.ContainsKey("auto_select"))
                parameter.AutoSelect = CubePlayerParsingHelper.ParseBool(parameterSettings["auto_select"]);
            if (parameterSettings.ContainsKey("auto_run"))
                parameter.AutoRun = CubePlayerParsingHelper.ParseBool(parameterSettings["auto_run"]);

            // FillQueryParameters records this pair only when both the name and the parent name
            // are non-empty.
            KeyValuePair<string, string> childParent = new KeyValuePair<string, string>(parameter.Name, parameter.ParentParameterName);

            return childParent;
        }

        private static void FillQueryAxisMember(this QueryAxisMember qam, XmlNode xNode)
        {
            qam.Type = CubePlayerParsingHelper.SetEnum<AxisMemberType>(CompatibilityHelper.StringFromCData(xNode, "@type"));
            qam.DimensionUniqueName = CompatibilityHelper.StringFromCData(xNode, "@DimensionUniqueName");
            qam.HierarchyUniqueName = CompatibilityHelper.StringFromCData(xNode, "@HeirarchyUniqueName");
            qam.LevelUniqueName = CompatibilityHelper.StringFromCData(xNode, "@LevelUniqueName");
            int levelDepth;
            // LevelDepth is set only when the attribute parses as an integer; otherwise it keeps
            // the QueryAxisMember default.
            if (int.TryParse(CompatibilityHelper.StringFromCData(xNode, "@LevelDepth"), out levelDepth))
                qam.LevelDepth = levelDepth;
            qam.UniqueName = CompatibilityHelper.StringFromCData(xNode, "@UniqueName");
            qam.Direction = CubePlayerParsingHelper.ParseDirectionOption(CompatibilityHelper.StringFromCData(xNode, "@Direction"));
            qam.DateShift = CompatibilityHelper.StringFromCData(xNode, "@MojPomak");
            qam.DateFormat = CompatibilityHelper.StringFromCData(xNode, "@MojFormat");
            qam.TupleCaption = CompatibilityHelper.StringFromCData(xNode, "@TUPLE_CAPTION");
            qam.TupleUniqueName = CompatibilityHelper.StringFromCData(xNode, "@TUPLE_UN");
            qam.TupleHierarchies = CompatibilityHelper.StringFromCData(xNode, "@TUPLE_HIERARCHIES");
            qam.TupleDimensions = CompatibilityHelper.StringFromCData(xNode, "@TUPLE_DIMENSIONS");
            qam.TupleWithExpression = CompatibilityHelper.StringFromCData(xNode, "@TUPLE_WITHEXPRESSION");
            qam.TupleWithExpressionStrings = CompatibilityHelper.StringFromCData(xNode, "@TUPLE_WITHEXPRESSION_STRINGS");
            qam.IsCalcualted = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "@IsCalculated"));
            qam.DisplayName = CompatibilityHelper.StringFromCData(xNode, "@DisplayName");
            qam.MeasureGroup = CompatibilityHelper.StringFromCData(xNode, "@MeasureGroup");
            qam.IsMemberProperty = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "@IsMemberProperty"));
            qam.IsCalculatedMember = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "@IsCalculatedMember"));
            qam.Name = CompatibilityHelper.StringFromCData(xNode, "@name");
            qam.MemberExpression = CompatibilityHelper.StringFromCData(xNode, "MemberExpression");
            qam.MDXWithAll = CompatibilityHelper.StringFromCData(xNode, "MDXwithALL");
            qam.WithMemberExpression = CompatibilityHelper.StringFromCData(xNode, "WithMemberExpression");
            qam.FormatString = CompatibilityHelper.StringFromCData(xNode, "FormatString");
            qam.SolveOrder = CompatibilityHelper.StringFromCData(xNode, "SolveOrder");
            qam.TupleMDX = CompatibilityHelper.StringFromCData(xNode, "TupleMDX");
            qam.MeasureTupleHierarchies = CompatibilityHelper.StringFromCData(xNode, "TupleHierarchies");
            qam.TupleWithMDX = CompatibilityHelper.StringFromCData(xNode, "TupleWithMDX");

            // MemberFunctions is null when the member has no InnerFunction nodes.
            qam.MemberFunctions = FillFunctions(xNode, "InnerFunctions/InnerFunction");

            XmlNode parentMembersNode = xNode.SelectSingleNode("CPParentMembers");
            XmlNodeList parentMemberNodes;
            // ParentMembers is created whenever a CPParentMembers node exists, even an empty one,
            // so an empty list here means the container was present. parentMemberNodes is reused
            // below for the descendant level's own parent members.
            if (parentMembersNode != null)
            {
                parentMemberNodes = parentMembersNode.SelectNodes("CPParentMember");
                qam.ParentMembers = new List<ParentMember>();
                foreach (XmlNode parentMemberNode in parentMemberNodes)
                {
                    qam.ParentMembers.Add(FillParentMember(parentMemberNode));
                }
            }

            XmlNode descendantLevelNode = xNode.SelectSingleNode("DescendantLevel");
            // A DescendantLevel node gives a DescendantLevel with its name. When that node has its
            // own CPParentMembers, it also gets a separate parent member list, filled the same
            // way.
            if (descendantLevelNode != null)
            {
                qam.DescendantLevel = new DescendantLevel();
                qam.DescendantLevel.Name = CompatibilityHelper.StringFromCData(descendantLevelNode, "@name");
                XmlNode parentMembersNode2 = descendantLevelNode.SelectSingleNode("CPParentMembers");
                if (parentMembersNode2 != null)
                {
                    parentMemberNodes = parentMembersNode2.SelectNodes("CPParentMember");
                    qam.DescendantLevel.ParentMembers = new List<ParentMember>();
                    foreach (XmlNode parentMemberNode in parentMemberNodes)
                    {
                        qam.DescendantLevel.ParentMembers.Add(FillParentMember(parentMemberNode));
                    }
                }
            }
        }

        /// <summary>
        /// Direction is an attribute of the node itself. Every other field comes from an attribute
        /// of a child element and is null when that element or attribute is missing.
        /// </summary>
        private static ParentMember FillParentMember(XmlNode xNode)
        {
            ParentMember pm = new ParentMember();
            pm.Direction = CubePlayerParsingHelper.ParseDirectionOption(CompatibilityHelper.StringFromCData(xNode, "@Direction"));
            pm.MemberUniqueName = CompatibilityHelper.StringFromCData(xNode, "MUN/@name");
            pm.MemberCaption = CompatibilityHelper.StringFromCData(xNode, "MC/@name");
            pm.DateShift = CompatibilityHelper.StringFromCData(xNode, "MojPomak/@MojPomak");
            pm.DateFormat = CompatibilityHelper.StringFromCData(xNode, "MojFormat/@MojFormat");
            pm.LevelUniqueName = CompatibilityHelper.StringFromCData(xNode, "LevelUN/@LevelUN");
            pm.MemberUniqueName = CompatibilityHelper.StringFromCData(xNode, "MemberUN/@MemberUN");
            pm.ParentMemberCaption = CompatibilityHelper.StringFromCData(xNode, "Caption/@Caption");


            return pm;
        }

    }

}
