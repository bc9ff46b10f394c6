/*
 * Reads an MDX query string from a CDATA child of a report XML node, whose name depends on the
 * node's element name, and decodes four XML entities in it. It then wraps the text as a
 * ParameterizedMdx when query parameters are given, or as a SimpleMdx otherwise.
 */
using System;
using System.Xml;

using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;

namespace Calrivex.Lib.Compatibility
{
	public class MDXLoader
	{
		public MDXLoader()
		{
		}

		public IMDX Load(XmlNode node, QueryParameters parameters)
		{
			string mdx = LoadMdxString(node);
			ParameterizedMdx retValue = new ParameterizedMdx(mdx, parameters);

			return retValue;
		}

		public IMDX Load(XmlNode node)
		{
			string mdx = LoadMdxString(node);
			SimpleMdx retValue = new SimpleMdx(mdx);

			return retValue;
		}

		public string LoadMdxString(XmlNode node)
		{
			string queryName = "";
			// For example, a QueryStaticReportPanel node reads its MdxCommand child, while any
			// other element name reads QueryCommand.
			if (node.Name == "QueryDashBoardPanel" || node.Name == "QueryStaticReportPanel")
				queryName = "MdxCommand";
			else
				queryName = "QueryCommand";

			string retValue = CompatibilityHelper.StringFromCData(node, queryName);
			// Returning early keeps the Replace calls below from running on null.
			if (retValue == null)
				return null;

			// Entities are decoded with "&amp;" last, so "&amp;lt;" becomes "&lt;" and is not
			// turned into "<" a second time.
			retValue = retValue.Replace("&quot;", "\"");
			retValue = retValue.Replace("&lt;", "<");
			retValue = retValue.Replace("&gt;", ">");
			retValue = retValue.Replace("&amp;", "&");

			return retValue;
		}
	}
}
