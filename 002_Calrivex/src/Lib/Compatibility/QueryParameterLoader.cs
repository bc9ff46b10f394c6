/*
 * Builds a QueryParameters collection from the QueryParameter elements of a report XML node. Each
 * element's Properties/Property entries are read by name: text values are copied, enum values are
 * parsed after a fixed prefix is removed, and the Description text is split into extra settings.
 * Depending on the parsed substitution mode, a parameter also gets either a display/key list or an
 * MDX query with its connection data. A malformed enum or boolean value throws, which aborts the
 * whole load.
 */
using System;

using System.Xml;

using Calrivex.Lib.Core;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Olap.Mdx.Parameters;

namespace Calrivex.Lib.Compatibility
{
	public class QueryParameterLoader
	{
		public QueryParameters Load(XmlNode reportRoot)
		{
			// The XPath is relative to reportRoot, and with no matching elements the returned
			// collection is empty.
			XmlNodeList parameterNodes = reportRoot.SelectNodes("QueryParameters/QueryParameter");
			QueryParameters queryParameters = new QueryParameters();

			foreach (XmlNode pNode in parameterNodes)
			{
				QueryParameter parameter = LoadParameter(pNode);
				queryParameters.Add(parameter);
			}

			return queryParameters;
		}

		#region Private Methods

		private QueryParameter LoadParameter(XmlNode parameterNode)
		{
			string value = "";
			QueryParameter queryParameter = new QueryParameter();

			value = CompatibilityHelper.StringFromNode(parameterNode, "Properties/Property[@name='Name']/@value");
			queryParameter.Name = value;

			value = CompatibilityHelper.StringFromNode(parameterNode, "Properties/Property[@name='Description']/@value");
			ParseDescriptionString(queryParameter, value);

			value = CompatibilityHelper.StringFromNode(parameterNode, "Properties/Property[@name='DefaultValue']/@value");
			// Surrounding whitespace is removed, so " 10 " becomes "10"; the CurrentValue fallback
			// below copies this trimmed text.
			queryParameter.DefaultValue = value.Trim();

			value = CompatibilityHelper.StringFromNode(parameterNode, "Properties/Property[@name='StartingPosition']/@value");
			// A missing or malformed StartingPosition keeps the default 0 (no starting position);
			// bool.Parse below throws on a missing or malformed value, so that property stops the
			// whole load.
			int startingPosition;
			if (int.TryParse(value, out startingPosition))
				queryParameter.StartingPosition = startingPosition;
			
			value = CompatibilityHelper.StringFromNode(parameterNode, "Properties/Property[@name='Type']/@value");
			// Type, ItemType and SubstitutionMode all go through a case-sensitive Enum.Parse,
			// which throws ArgumentException for a name the enum lacks.
			queryParameter.Type = ParseParameterType(value);

			value = CompatibilityHelper.StringFromNode(parameterNode, "Properties/Property[@name='ItemType']/@value");
			queryParameter.ItemType = ParseParameterItemType(value);

			value = CompatibilityHelper.StringFromNode(parameterNode, "Properties/Property[@name='AllowExtendedLevelMember']/@value");
			queryParameter.ExtendedLevelMember = bool.Parse(value);

			value = CompatibilityHelper.StringFromNode(parameterNode, "Properties/Property[@name='ItemSubstitutionMode']/@value");
			// SubstitutionMode must be set before the two branches below, and only one of them can
			// run because the mode holds a single value.
			queryParameter.SubstitutionMode = ParseSubstitutionMode(value);

			// CurrentValue is never read from the XML here, so when it is null or empty it takes
			// the DefaultValue.
			if (String.IsNullOrEmpty(queryParameter.CurrentValue))
			{
				queryParameter.CurrentValue = queryParameter.DefaultValue;
			}

			//Process Substitution Lists
			if (queryParameter.SubstitutionMode == SubstitutionMode.FromList)
			{
				XmlNodeList substitutionList = parameterNode.SelectNodes("QueryParameterSubstitutionLists/QueryParameterSubstitutionList");
				foreach (XmlNode item in substitutionList)
				{
					// Each entry adds its Display and Key attributes, in that argument order,
					// following document order.
					string display = CompatibilityHelper.StringFromNode(item, "@Display");
					string key = CompatibilityHelper.StringFromNode(item, "@Key");
					queryParameter.SubstitutionList.Add(display, key);
				}
			}

			//Prcoess Substitution MDX
			if (queryParameter.SubstitutionMode == SubstitutionMode.FromMDX)
			{
				string server, database, cube;
				string query;
				XmlNode substitutionMdxCommand = parameterNode.SelectSingleNode("QueryParameterSubstitutionMdxCommand");

				// Server, database and cube come from the QueryParameterSubstitutionMdxCommand
				// child and are bundled into OlapConnectionData together with that child's
				// MdxCommand CDATA text.
				server = CompatibilityHelper.StringFromNode(substitutionMdxCommand, "Properties/Property[@name='Server']/@value");
				database = CompatibilityHelper.StringFromNode(substitutionMdxCommand, "Properties/Property[@name='Database']/@value");
				cube = CompatibilityHelper.StringFromNode(substitutionMdxCommand, "Properties/Property[@name='Cube']/@value");

				query = CompatibilityHelper.StringFromCData(substitutionMdxCommand, "MdxCommand");

				IConnectionData connectionData = new OlapConnectionData(server, database, cube);

				MDXSubstitution mdxSubstitution = new MDXSubstitution(connectionData, query);
				queryParameter.MdxSubstitution = mdxSubstitution;
			}

			return queryParameter;
		}

		private QueryParameterType ParseParameterType(string data)
		{
			// Replace removes every occurrence of the prefix, not only a leading one, before the
			// remainder is parsed as a member name.
			data = data.Replace("MdxParameter", "");
			QueryParameterType queryParameterType = 
				(QueryParameterType)Enum.Parse(typeof(QueryParameterType), data);

			return queryParameterType;
		}

		private QueryParameterItemType ParseParameterItemType(string data)
		{
			data = data.Replace("MdxParameterItem", "");
			QueryParameterItemType queryParameterItemType =
				(QueryParameterItemType)Enum.Parse(typeof(QueryParameterItemType), data);

			return queryParameterItemType;
		}

		private SubstitutionMode ParseSubstitutionMode(string data)
		{
			data = data.Replace("MdxParameterSubstitute", "");
			SubstitutionMode substitutionMode =
				(SubstitutionMode)Enum.Parse(typeof(SubstitutionMode), data);

			return substitutionMode;
		}

		private void ParseDescriptionString(QueryParameter qp, string data)
		{
			// The first '|' piece is the plain Description and the rest are key=value settings.
			// For example, "Sales|display_name=Region|auto_run=true" gives Description "Sales",
			// DefaultDisplayName "Region" and AutoRun true. An empty string yields one empty
			// piece, so Description becomes empty.
			string[] params_array = data.Split('|');

			for (int i = 0; i < params_array.Length; i++)
			{
				if (i == 0) { qp.Description = params_array[i]; }
				else 
				{
					string[] param_array_value = params_array[i].Split(new char[] { '=' }, 2);
					// Pieces without '=' are skipped. Only the first '=' separates key from value,
					// so the value may itself contain '='.
					if (param_array_value.Length > 1)
					{
						// Keys must match exactly, including case. Unknown keys are ignored, and a
						// repeated key overwrites the earlier value.
						switch (param_array_value[0])
						{
							case "display_name":
								qp.DefaultDisplayName = param_array_value[1];
								break;
							case "allowed_selection":
								qp.AllowedSelection = param_array_value[1];
								break;
							case "linked_to":
								qp.LinkedTo = param_array_value[1];
								break;
							case "search_function":
								qp.SearchFunction = param_array_value[1];
								break;
							case "criteria":
								qp.Criteria = param_array_value[1];
								break;
							case "limit":
								qp.Limit = param_array_value[1];
								break;
							case "auto_search":
								// bool.Parse accepts only true or false, in any case and with
								// surrounding whitespace, and otherwise throws FormatException,
								// which ends the load.
								qp.AutoSearch = bool.Parse(param_array_value[1]);
								break;
							case "auto_select":
								qp.AutoSelect = bool.Parse(param_array_value[1]);
								break;
							case "auto_run":
								qp.AutoRun = bool.Parse(param_array_value[1]);
								break;
							default:
								break;
						}
					}
				}
			}
		}

		#endregion
	}
}
