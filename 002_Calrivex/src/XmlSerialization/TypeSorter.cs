/*
 * Static predicates that sort a value or type into the kinds a serializer handles: simple values,
 * collections, dictionaries, enums, arrays, tables, colors, fonts, alignments, configurations,
 * layout elements and connections. Most object overloads pass o.GetType() to the type overload, so
 * a null object throws. IsSimple treats null as simple instead, and IsDataSource returns false for
 * it. The checks overlap, since a string is both simple and complex, so the order in which they
 * are tried decides the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Data;
using Calrivex.Meta.Presentation;

namespace Calrivex.XmlSerialization
{
	public static class TypeSorter
	{
		#region Public Methods

		public static bool IsSimple(object o)
		{
			// Null counts as simple, so a missing value takes the simple path instead of failing
			// on GetType.
			if (o == null)
				return true;
			return IsSimple(o.GetType());
		}

		public static bool IsSimple(Type type)
		{
			// byte, sbyte, char and DateTime are not in this list, so they are not simple here.
			return type == null
				|| type == typeof(DBNull)
				|| type == typeof(int)
				|| type == typeof(uint)
				|| type == typeof(ushort)
				|| type == typeof(ulong)
				|| type == typeof(short)
				|| type == typeof(long)
				|| type == typeof(bool)
				|| type == typeof(decimal)
				|| type == typeof(double)
				|| type == typeof(float)
				|| type == typeof(string);
		}

		public static bool IsCollection(object o)
		{
			return IsCollection(o.GetType());
		}

		public static bool IsCollection(Type type)
		{
			// The item type is the type's own first generic argument, or its base type's.
			// PropertiesToIgnore has none of its own, but its base List<PropertyData> gives item
			// type PropertyData.
			Type[] arguments = type.GetGenericArguments();
			Type itemType = null;
			if (arguments.Length > 0) {
				itemType = arguments[0];
			} else {
				Type baseType = type.BaseType;
				if (baseType != null) {
					arguments = baseType.GetGenericArguments();
					if (arguments.Length > 0)
						itemType = arguments[0];
				}
			}
			// Only the direct base type is checked, and a non-generic collection such as ArrayList
			// returns false.
			if (itemType == null)
				return false;

			Type listType = typeof(IList<>).MakeGenericType(itemType);
			Type collectionType = typeof(ICollection<>).MakeGenericType(itemType);
			Type enumerableType = typeof(IEnumerable<>).MakeGenericType(itemType);
			// For Dictionary<string, int> the item type is string, and the dictionary implements
			// none of these interfaces over string, so it returns false.
			return listType.IsAssignableFrom(type) || collectionType.IsAssignableFrom(type) || enumerableType.IsAssignableFrom(type);
		}

		public static bool IsDictionary(object o)
		{
			return IsDictionary(o.GetType());
		}

		public static bool IsDictionary(Type type)
		{
			Type[] arguments = type.GetGenericArguments();
			// Arguments come from the type, or from its direct base type when it has none, and
			// exactly two are required. KeyValuePair<K, V> has two but is not an IDictionary, so
			// it returns false.
			if (arguments.Length < 1) {
				if (type.BaseType != null)
					arguments = type.BaseType.GetGenericArguments();
			}
			if (arguments.Length != 2)
				return false;
			Type dictionaryType = typeof(IDictionary<,>).MakeGenericType(arguments);
			return dictionaryType.IsAssignableFrom(type);
		}

		public static bool IsComplex(object o)
		{
			return IsComplex(o.GetType());
		}

		public static bool IsComplex(Type type)
		{
			// Any public property makes a type complex, so strings (Length, Chars) and lists count
			// too.
			return type.GetProperties().Length > 0;
		}

		public static bool IsEnum(object o)
		{
			return IsEnum(o.GetType());
		}

		public static bool IsEnum(Type type)
		{
			// True for every enum type and for System.Enum itself.
			return typeof(Enum).IsAssignableFrom(type);
		}

		public static bool IsArray(object o)
		{
			return IsArray(o.GetType());
		}

		public static bool IsArray(Type type)
		{
			return type.IsArray;
		}

		public static bool IsDataTable(object o)
		{
			return IsDataTable(o.GetType());
		}

		public static bool IsDataTable(Type type)
		{
			// Derived types match here, unlike the exact-type checks for colors and fonts.
			return typeof(DataTable).IsAssignableFrom(type);
		}

		public static bool IsOlapTable(Type type)
		{
			return typeof(OlapTable).IsAssignableFrom(type);
		}

		public static bool IsSystemColor(object o)
		{
			return IsSystemColor(o.GetType());
		}

		public static bool IsColor(object o)
		{
			return IsColor(o.GetType());
		}

		public static bool IsColor(Type type)
		{
			// Exact match on SimpleColor; System.Drawing.Color is tested separately by
			// IsSystemColor.
			return type == typeof(SimpleColor);
		}

		public static bool IsSystemColor(Type type)
		{
			return type == typeof(Color);
		}

		public static bool IsFont(object o)
		{
			return IsFont(o.GetType());
		}

		public static bool IsFont(Type type)
		{
			// Exact-type comparison, so a subclass of SimpleFont would not match.
			return type == typeof(SimpleFont);
		}

		public static bool IsSystemFont(Type type)
		{
			return type == typeof(Font);
		}

		public static bool IsAlignment(object o)
		{
			return IsAlignment(o.GetType());
		}

		public static bool IsAlignment(Type type)
		{
			// Both the extended alignment type and the System.Drawing one count.
			return type == typeof(ContentAlignmentEx) || type == typeof(ContentAlignment);
		}

		public static bool IsGenericConfiguration(object o)
		{
			return IsGenericConfiguration(o.GetType());
		}

		public static bool IsGenericConfiguration(Type type)
		{
			// Matches the GenericConfiguration class and its subclasses, not every
			// IGenericConfiguration implementer.
			return typeof(GenericConfiguration).IsAssignableFrom(type);
		}

		public static bool IsGeneratorElement(object o)
		{
			return IsGeneratorElement(o.GetType());
		}

		public static bool IsGeneratorElement(Type type)
		{
			return typeof(IGeneratorElement).IsAssignableFrom(type);
		}

		public static bool IsLayoutElement(Type type)
		{
			return typeof(LayoutElement).IsAssignableFrom(type);
		}

		#endregion
		#region Internal Methods

		internal static bool IsSimpleLayout(Type type)
		{
			return typeof(SimpleLayout).IsAssignableFrom(type);
		}

		internal static bool IsLayoutElementOrientationEnum(Type type)
		{
			// An enum is a sealed value type, so this matches only LayoutOrientationEnum itself.
			return typeof(LayoutOrientationEnum).IsAssignableFrom(type);
		}

		internal static bool IsConnection(Type type)
		{
			return typeof(OlapConnection).IsAssignableFrom(type);
		}

		internal static bool IsDataSource(object o)
		{
			// Works on the instance directly, so a null returns false rather than throwing.
			return o is IDataSource;
		}

		internal static bool IsQueryException(Type type)
		{
			// Builds a new QueryException on each call to get its type, so QueryException needs a
			// public parameterless constructor. Only that exact type matches, not subclasses.
			return type == new QueryException().GetType();
		}

		#endregion
	}
}
