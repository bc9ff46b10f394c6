/*
 * Maps between types and the short type names used in serialized output. ConvertToTypeName writes
 * a type's simple name, with one or two generic argument names in brackets. ConvertToType reverses
 * this: it splits the name into parts, gives each part a namespace and passes the rebuilt string
 * to Type.GetType. Namespaces come from the executing assembly's types, then from fixed system
 * simple and collection name lists and a few special cases. A short list of external types is
 * matched directly by name before and after that resolution.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using Microsoft.AnalysisServices.AdomdClient;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Structure;
using Hierarchy = Calrivex.Lib.Olap.Structure.Hierarchy;
using Calrivex.Meta.Presentation;

namespace Calrivex.XmlSerialization
{
	public class TypeNameConverter : ITypeNameConverter
	{
		#region Fields

		/// <summary>
		/// Every type in the executing assembly, captured once and searched by simple name to find
		/// a namespace.
		/// </summary>
		private List<Type> allTypes;
		/// <summary>
		/// Types from other assemblies, matched by their exact simple name.
		/// </summary>
		private List<Type> moreTypes;
		/// <summary>
		/// Names that resolve to System.&lt;name&gt; when no assembly type has that name.
		/// </summary>
		private List<string> listOfSimpleTypeNames = new List<string> {
			"Int16", "Int32", "Int64", "UInt16", "UInt32", "UInt64", "Boolean", "Decimal", "Double", "Single", "String", "Object", "DBNull"
		};
		/// <summary>
		/// Matched with StartsWith, so "List" also covers "List`1" and any other name beginning
		/// with List.
		/// </summary>
		private List<string> listOfCollectionTypeNames = new List<string> {
			"List", "IList", "Collection", "ICollection", "Enumerable", "IEnumerable", "Dictionary", "IDictionary"
		};

		#endregion
		#region Constructors and Destructors

		public TypeNameConverter()
		{
			// Only the executing assembly is scanned, so any other type needs an entry in
			// moreTypes or a ResolveName rule to be found.
			allTypes = Assembly.GetExecutingAssembly().GetTypes().ToList();
			moreTypes = new List<Type> {
				typeof(DataTable),
				typeof(TextTrimming),
				typeof(ContentAlignment),
				typeof(DataRow),
				typeof(Hierarchy.HierarchyOrigin),
				typeof(MappingType),
				typeof(Color),
				typeof(Font),
				typeof(CultureInfo),
				typeof(NumberFormatInfo),
				typeof(DigitShapes),
				typeof(StringTrimming),
				typeof(LayoutElement),
				typeof(SimpleLayout),
				typeof(SerializationFormat),
				typeof(AdomdConnection),
				typeof(OlapConnection),
				typeof(DataColumn),
				typeof(QueryException),
				typeof(GeneralSettings),
				typeof(LinearGradientMode)
			};
		}

		#endregion
		#region Public Methods

		public Type ConvertToType(string typeName)
		{
			// The array path finds element types only through the executing assembly and
			// ResolveName, so these two external element types are answered here first.
			if (typeName == "DataColumn[]")
				return typeof(DataColumn).MakeArrayType();
			if (typeName == "Color[]")
				return typeof(Color).MakeArrayType();
			// The equality checks above are fine with null, but ParseTypeName is not, so null has
			// to return here.
			if (typeName == null)
				return null;

			List<string> parts = ParseTypeName(typeName);
			Type type = null;
			try {
				// SingleOrDefault throws if two listed types share a name; the catch below then
				// retries with FirstOrDefault and returns the first match.
				type = moreTypes.SingleOrDefault(t => t.Name == typeName);
				if (type != null)
					return type;

				// One part is a plain name: "Int32" becomes "System.Int32" through ResolveName
				// when the assembly has no Int32 type. The true argument makes Type.GetType throw
				// if nothing matches.
				if (parts.Count == 1) {
					type = Type.GetType(MakeName(allTypes, parts[0]), true);
				} else if (parts.Count == 2) {
					// An empty second part means an array written as "Name[]". Otherwise it is a
					// generic argument: "List`1[Int32]" becomes
					// "System.Collections.Generic.List`1[System.Int32]" when the assembly has no
					// types with those names.
					if (string.IsNullOrEmpty(parts[1]))
						type = Type.GetType(MakeName(allTypes, parts[0]), true).MakeArrayType();
					else
						type = Type.GetType(string.Format("{0}[{1}]", MakeName(allTypes, parts[0]), MakeName(allTypes, parts[1])), true);
				} else if (parts.Count == 3) {
					// Three parts mean two generic arguments, as written for a dictionary. Four or
					// more parts match no branch, and null is returned.
					type = Type.GetType(string.Format("{0}[{1}, {2}]", MakeName(allTypes, parts[0]), MakeName(allTypes, parts[1]), MakeName(allTypes, parts[2])), true);
				}
			} catch (Exception ex) {
				// Any failure, including a missing type in Type.GetType or ResolveName's
				// exception, gets one more lookup of the whole name in moreTypes before being
				// rethrown.
				type = moreTypes.FirstOrDefault(t => t.Name == typeName);
				if (type != null)
					return type;
				throw ex;
			}
			return type;
		}

		public string ConvertToTypeName(Type type)
		{
			// Argument names are written without namespaces or their own arguments:
			// Dictionary<string, int> becomes "Dictionary`2[String, Int32]". An int[] has no
			// generic arguments and becomes "Int32[]". A type with three or more arguments is
			// written as its bare name.
			Type[] arguments = type.GetGenericArguments();
			if (arguments.Length == 1)
				return string.Format("{0}[{1}]", type.Name, arguments[0].Name);
			if (arguments.Length == 2)
				return string.Format("{0}[{1}, {2}]", type.Name, arguments[0].Name, arguments[1].Name);
			return type.Name;
		}

		#endregion
		#region Methods

		private List<string> ParseTypeName(string typeName)
		{
			List<string> parts = new List<string>();
			if (!typeName.Contains("[")) {
				parts.Add(typeName);
			} else {
				int start = typeName.IndexOf("[");
				// The first '[' and the first ']' bound the argument text, so "Int32[]" gives
				// inner text "" and the parts "Int32" and "".
				int end = typeName.IndexOf("]");
				string inner = typeName.Substring(start + 1, end - start - 1);
				parts.Add(typeName.Substring(0, start));
				// A comma anywhere in the name chooses the split path; each argument is trimmed,
				// so "a, b" yields "a" and "b".
				if (!typeName.Contains(",")) {
					parts.Add(inner);
				} else {
					foreach (string argument in inner.Split(new char[] { ',' }))
						parts.Add(argument.Trim());
				}
			}
			return parts;
		}

		private string MakeName(List<Type> allTypes, string typeName)
		{
			// Exactly one type with that simple name yields "Namespace.Name". Zero or several
			// matches go to ResolveName.
			List<Type> possibleTypes = allTypes.Where(t => t.Name == typeName).ToList();
			if (possibleTypes.Count == 1)
				return string.Format("{0}.{1}", possibleTypes[0].Namespace, possibleTypes[0].Name);
			return ResolveName(typeName, possibleTypes);
		}

		private string ResolveName(string typeName, List<Type> possibleTypes)
		{
			// With no assembly match, system simple names take the System namespace. Collection
			// prefixes choose System.Collections.ObjectModel for Collection, System.Linq for
			// Enumerable, and System.Collections.Generic for the rest.
			if (possibleTypes.Count == 0) {
				if (listOfSimpleTypeNames.Any(st => st == typeName))
					return string.Format("{0}.{1}", "System", typeName);
				if (listOfCollectionTypeNames.Any(ct => typeName.StartsWith(ct)))
					return string.Format("{0}.{1}", typeName.StartsWith("Collection") ? "System.Collections.ObjectModel" : typeName.StartsWith("Enumerable") ? "System.Linq" : "System.Collections.Generic", typeName);
			}
			// Only ColumnSubstitute is settled when several types share a name; other shared names
			// fall through to the fixed cases below.
			if (possibleTypes.Count > 1) {
				if (typeName == "ColumnSubstitute")
					return "Calrivex.XmlSerialization.ColumnSubstitute";
			}

			// Reached when no list matched or several types shared the name; "uint" and "ushort"
			// are lowercase aliases mapped to their System types.
			if (typeName == "DateTime")
				return "System.DateTime";
			if (typeName == "DBNull")
				return "System.DBNull";
			if (typeName == "UInt32")
				return "System.UInt32";
			if (typeName == "uint")
				return "System.UInt32";
			if (typeName == "ushort")
				return "System.UInt16";
			if (typeName == "LinearGradientMode")
				return "System.Drawing.Drawing2D.LinearGradientMode";
			// Every unresolved name ends here, and ConvertToType then tries moreTypes before
			// rethrowing.
			throw new Exception(string.Format("TypeNameConverter: Type name: {0} could not be resolved. Type can not be found.", typeName));
		}

		#endregion
	}
}
