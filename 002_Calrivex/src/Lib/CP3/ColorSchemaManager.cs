/*
 * Supplies named color palettes for graphs: ten built-in 50-color palettes are built on demand
 * from constants, and more schemas can be parsed from XML and kept in a dictionary keyed by name.
 * GetSchema checks that dictionary first; otherwise it maps the name through GetPointColors to an
 * Init method, with Red Sky as the fallback. AvailableSchemes merges the built-in names with the
 * dictionary keys. LoadGraphSchemaFromXml replaces any cached entry of the same name, while
 * LoadGraphSchema leaves the dictionary alone. Both loaders pass exceptions to Utility.E and
 * return null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// Because the class is marked serializable, serializers that honor this attribute also write
	/// the loadedSchemas dictionary. Every cached GraphColorSchema then goes with it and must
	/// itself be serializable for that to succeed.
	/// </summary>
	[Serializable()]
	public class ColorSchemaManager
	{

		/// <summary>
		/// Resolves a schema name to a GraphColorSchema in three steps: a null name becomes the
		/// default name, a schema cached by LoadGraphSchemaFromXml wins if present, and otherwise a
		/// built-in palette is constructed. Built-in results are not cached, so each call builds a
		/// fresh 50-color array and a new schema object, and changes a caller makes to one result
		/// do not reach later calls.
		/// </summary>
		public GraphColorSchema GetSchema(string schemaName)
		{
			// Only null is replaced here. The fallback name must match the "Blue pallete" case
			// label in GetPointColors exactly, spelling included, or a null name would end up with
			// the Red Sky colors instead.
			if (schemaName == null)
				schemaName = "Blue pallete";

			// The cache is checked before the built-in table, so a schema loaded from XML under a
			// built-in name such as "Office" hides that built-in palette for as long as it stays
			// in loadedSchemas. The lookup uses the dictionary's default comparer, which is
			// ordinal and case-sensitive.
			if (this.loadedSchemas.ContainsKey(schemaName))
				return this.loadedSchemas[schemaName];

			// GetPointColors has a default branch, so an unknown name still yields colors:
			// GetSchema("Foo") receives the Red Sky array at this step.
			Color[] colorArray = GetPointColors(schemaName);

			if (colorArray == null)
				return null;

			// The schema keeps the requested name even when the colors came from the fallback, so
			// the "Foo" example produces a schema named "Foo" with Red Sky colors. This
			// two-argument constructor gets no background or plot-area color, unlike the one used
			// for XML schemas, and the result is returned without being added to loadedSchemas.
			GraphColorSchema tmp = new GraphColorSchema(schemaName, colorArray);

			return tmp;
		}


		
		/// <summary>
		/// Builds a new list on every read, so callers may sort, filter or add to it without
		/// changing later results. It holds the ten built-in names plus every cached key, sorted
		/// together, so callers see alphabetical order rather than the insertion order below.
		/// </summary>
		public List<string> AvailableSchemes
		{
			get
			{
				List<string> tmp_Array = new List<string>();

				// These literals must match the case labels in GetPointColors character for
				// character. A name listed here but missing from the switch would still resolve,
				// but to the Red Sky colors.
				tmp_Array.Add("Red Sky");
				tmp_Array.Add("Office");
				tmp_Array.Add("Origin");
				tmp_Array.Add("Metro");
				tmp_Array.Add("Black");
				tmp_Array.Add("Green Leafs");
				tmp_Array.Add("Pastel");
				tmp_Array.Add("Blue pallete");
				tmp_Array.Add("Dark ambient");
				tmp_Array.Add("Neon lights");

				// Keys are added without checking them against the built-in names, so a cached
				// schema named "Office" makes "Office" appear twice in the result.
				foreach (string s in this.loadedSchemas.Keys)
					tmp_Array.Add(s);

				// List.Sort with no comparer uses the default string comparer, which is
				// culture-sensitive, so the order of names with mixed case or accented letters can
				// depend on the current culture.
				tmp_Array.Sort();

				return tmp_Array;
			}
		}



		/// <summary>
		/// Hands the path to GraphColorSchema.LoadFromAssembly and returns its result. Unlike
		/// LoadGraphSchemaFromXml, it does not store the schema in loadedSchemas, so GetSchema and
		/// AvailableSchemes will not see it; the caller has to keep the returned object.
		/// </summary>
		public GraphColorSchema LoadGraphSchema(string path)
		{
			// Stays null unless LoadFromAssembly returns normally, which makes null the result on
			// every failure path.
			GraphColorSchema returnSchema = null;
			try
			{
				// The path is passed on unchanged; this method adds no checks of its own before
				// the call.
				returnSchema = GraphColorSchema.LoadFromAssembly(path);
			}
			catch (Exception ex)
			{
				// Any exception from the load, of whatever type, is passed to Utility.E together
				// with true and is not rethrown here. The caller sees only the null that
				// returnSchema still holds.
				Calrivex.Lib.Utility.E(ex, true);
			}

			return returnSchema;
		}

		/// <summary>
		/// Parses a schema from XML text, caches it under its ItemName and returns it. The text
		/// must contain a GraphSchema element holding ItemName, BackgroundColor, PlotAreaColor and
		/// DataPoint1Color through DataPoint49Color, each color as a decimal integer in OLE form. A
		/// missing element or a bad number aborts the whole load, returns null and leaves the cache
		/// as it was.
		/// </summary>
		public GraphColorSchema LoadGraphSchemaFromXml(string xml)
		{
			// Assigned only once every element has parsed, so the catch path below returns null
			// for any failure that happens during parsing.
			GraphColorSchema returnSchema = null;

			try
			{
				// The starting values of schemaName, backColor and plotAreaColor are all
				// overwritten before the constructor call below. Any failure in between makes the
				// method return null, so none of these defaults can reach a returned schema.
				string schemaName = "Schema";
				// Sized to 50 to match the built-in palettes. The loop below fills indices 0 to
				// 48, so index 49 keeps the default Color value.
				Color[] colors = new Color[50];
				Color backColor = Color.White;
				Color plotAreaColor = Color.White;

				XmlDocument doc = new XmlDocument();
				// With no resolver, LoadXml does not fetch external resources such as DTDs or
				// entities referenced by the text, so parsing depends only on the string passed
				// in.
				doc.XmlResolver = null;
				// Malformed XML throws an XmlException here, which the catch below turns into a
				// null return.
				doc.LoadXml(xml);

				// The "//" prefix matches a GraphSchema element at any depth, and SelectSingleNode
				// takes the first match in document order. If the element is absent,
				// SelectSingleNode returns null and reading InnerText throws a
				// NullReferenceException, which ends the load through the catch.
				schemaName = doc.SelectSingleNode("//GraphSchema/ItemName").InnerText;
				// Convert.ToInt32 reads the text as a decimal integer and throws on anything else,
				// including hex. FromOle takes the low byte as red, the next byte as green and the
				// third as blue, so 0x010203 (66051) becomes red 3, green 2, blue 1. Values whose
				// high byte is 0x80 are treated as system color references instead.
				backColor = ColorTranslator.FromOle(Convert.ToInt32(doc.SelectSingleNode("//GraphSchema/BackgroundColor").InnerText));
				plotAreaColor = ColorTranslator.FromOle(Convert.ToInt32(doc.SelectSingleNode("//GraphSchema/PlotAreaColor").InnerText));
				// The loop runs i from 1 to 49 and stores each element at i - 1, so
				// DataPoint1Color goes to index 0 and DataPoint49Color to index 48. No
				// DataPoint50Color element is read, and the first missing element stops the load
				// even if later ones exist.
				for (int i = 1; i < 50; i++)
					colors[i - 1] = ColorTranslator.FromOle(Convert.ToInt32(doc.SelectSingleNode("//GraphSchema/DataPoint" + i.ToString() + "Color").InnerText));

				// This constructor also takes the background and plot-area colors, which the
				// built-in path in GetSchema does not pass.
				returnSchema = new GraphColorSchema(schemaName, colors, backColor, plotAreaColor);

				// Removing before Add lets a second load with the same ItemName replace the first.
				// Without the Remove, Add would throw ArgumentException on the duplicate key;
				// since returnSchema is already set by then, the catch would report it and return
				// the new schema without caching it.
				if (loadedSchemas.ContainsKey(schemaName))
					loadedSchemas.Remove(schemaName);

				// The schema reaches the cache only after every element has parsed, so a failed
				// load never replaces an existing entry. No locking is done around these
				// dictionary calls, so callers that share one instance across threads must
				// coordinate loads themselves.
				loadedSchemas.Add(schemaName, returnSchema);
			}
			catch (Exception ex)
			{
				// Exceptions that can arrive here include XmlException, NullReferenceException for
				// missing elements, and FormatException or OverflowException from Convert.ToInt32.
				// Each is passed to Utility.E and not rethrown here, so the caller only sees the
				// return value.
				Calrivex.Lib.Utility.E(ex, true);
			}

			return returnSchema;
		}


		/// <summary>
		/// Maps a schema name to a newly built 50-color array by calling the matching Init method.
		/// Each branch, the default included, assigns the array returned by one of those methods.
		/// </summary>
		private Color[] GetPointColors(string schemaName)
		{
			Color[] tmp_Array = null;

			// A C# switch on a string compares ordinally and case-sensitively, so "office" or
			// "Office " does not match "Office" and falls through to the default.
			switch (schemaName)
			{
				case "Red Sky":
					tmp_Array = InitRedSky();
					break;
				case "Office":
					tmp_Array = InitOffice();
					break;
				case "Origin":
					tmp_Array = InitOrigin();
					break;
				case "Metro":
					tmp_Array = InitMetro();
					break;
				case "Black":
					tmp_Array = InitBlack();
					break;
				case "Green Leafs":
					tmp_Array = InitGreenLeafs();
					break;
				case "Pastel":
					tmp_Array = InitPastel();
					break;
				case "Blue pallete":
					tmp_Array = InitBluePallete();
					break;
				case "Dark ambient":
					tmp_Array = InitDarkAmbient();
					break;
				case "Neon lights":
					tmp_Array = InitNeonLights();
					break;
				// Any name not listed above gets the Red Sky colors. Adding a palette means adding
				// both a case here and its name in AvailableSchemes; otherwise it either never
				// resolves or never appears in the list.
				default:
					tmp_Array = InitRedSky();
					break;
			}

			return tmp_Array;
		}

		/// <summary>
		/// Builds the Neon lights palette from decimal OLE color constants into a new array, so
		/// each call returns an independent copy. Every index from 0 to 49 is set, and several
		/// values repeat, such as at indices 12 and 24, so those slots show the same color.
		/// </summary>
		private Color[] InitNeonLights()
		{
			Color[] colorArray = new Color[50];
			// Index 0 is the only entry where this palette differs from InitBlack; indices 1 to 49
			// hold identical values in both methods, and editing one method does not change the
			// other.
			colorArray[0] = ColorTranslator.FromOle(255);
			colorArray[1] = ColorTranslator.FromOle(8454016);
			colorArray[2] = ColorTranslator.FromOle(16777088);
			colorArray[3] = ColorTranslator.FromOle(16711935);
			colorArray[4] = ColorTranslator.FromOle(8454143);
			colorArray[5] = ColorTranslator.FromOle(4259584);
			colorArray[6] = ColorTranslator.FromOle(16711680);
			colorArray[7] = ColorTranslator.FromOle(5171697);
			colorArray[8] = ColorTranslator.FromOle(9812223);
			colorArray[9] = ColorTranslator.FromOle(8421504);
			colorArray[10] = ColorTranslator.FromOle(16776960);
			colorArray[11] = ColorTranslator.FromOle(16711808);
			colorArray[12] = ColorTranslator.FromOle(65535);
			colorArray[13] = ColorTranslator.FromOle(4259584);
			colorArray[14] = ColorTranslator.FromOle(12615680);
			colorArray[15] = ColorTranslator.FromOle(16711935);
			colorArray[16] = ColorTranslator.FromOle(4210816);
			colorArray[17] = ColorTranslator.FromOle(65280);
			colorArray[18] = ColorTranslator.FromOle(13986304);
			colorArray[19] = ColorTranslator.FromOle(10304767);
			colorArray[20] = ColorTranslator.FromOle(8432127);
			colorArray[21] = ColorTranslator.FromOle(8421376);
			colorArray[22] = ColorTranslator.FromOle(16744576);
			colorArray[23] = ColorTranslator.FromOle(8388863);
			colorArray[24] = ColorTranslator.FromOle(65535);
			colorArray[25] = ColorTranslator.FromOle(155);
			colorArray[26] = ColorTranslator.FromOle(6401967);
			colorArray[27] = ColorTranslator.FromOle(16711680);
			colorArray[28] = ColorTranslator.FromOle(7405793);
			colorArray[29] = ColorTranslator.FromOle(3198820);
			colorArray[30] = ColorTranslator.FromOle(7237230);
			colorArray[31] = ColorTranslator.FromOle(8454143);
			colorArray[32] = ColorTranslator.FromOle(16733097);
			colorArray[33] = ColorTranslator.FromOle(64);
			colorArray[34] = ColorTranslator.FromOle(60416);
			colorArray[35] = ColorTranslator.FromOle(1401599);
			colorArray[36] = ColorTranslator.FromOle(4194368);
			colorArray[37] = ColorTranslator.FromOle(7321599);
			colorArray[38] = ColorTranslator.FromOle(9539840);
			colorArray[39] = ColorTranslator.FromOle(6908265);
			colorArray[40] = ColorTranslator.FromOle(16777088);
			colorArray[41] = ColorTranslator.FromOle(8388863);
			colorArray[42] = ColorTranslator.FromOle(11047863);
			colorArray[43] = ColorTranslator.FromOle(8437695);
			colorArray[44] = ColorTranslator.FromOle(8421440);
			colorArray[45] = ColorTranslator.FromOle(510200);
			colorArray[46] = ColorTranslator.FromOle(255);
			colorArray[47] = ColorTranslator.FromOle(52224);
			colorArray[48] = ColorTranslator.FromOle(12632256);
			colorArray[49] = ColorTranslator.FromOle(5350050);
			return colorArray;
		}


		/// <summary>
		/// Builds the Dark ambient palette from hexadecimal strings, which Convert.ToInt32 parses
		/// with base 16 at run time before FromOle reads them as OLE colors. A malformed string
		/// would throw a FormatException from this method on every call, not at compile time.
		/// </summary>
		private Color[] InitDarkAmbient()
		{
			Color[] colorArray = new Color[50];
			// Base-16 parsing needs no prefix and no fixed width, so "1A" would give 26, and
			// shorter strings simply yield smaller numbers. FromOle then splits the result into
			// red, green and blue bytes as in the XML loader.
			colorArray[0] = ColorTranslator.FromOle(Convert.ToInt32("8080FF", 16));
			colorArray[1] = ColorTranslator.FromOle(Convert.ToInt32("FFFF", 16));
			colorArray[2] = ColorTranslator.FromOle(Convert.ToInt32("FF00", 16));
			colorArray[3] = ColorTranslator.FromOle(Convert.ToInt32("408000", 16));
			colorArray[4] = ColorTranslator.FromOle(Convert.ToInt32("800000", 16));
			colorArray[5] = ColorTranslator.FromOle(Convert.ToInt32("C0C0C0", 16));
			colorArray[6] = ColorTranslator.FromOle(Convert.ToInt32("80FFFF", 16));
			colorArray[7] = ColorTranslator.FromOle(Convert.ToInt32("FF80", 16));
			colorArray[8] = ColorTranslator.FromOle(Convert.ToInt32("808000", 16));
			colorArray[9] = ColorTranslator.FromOle(Convert.ToInt32("FF0000", 16));
			colorArray[10] = ColorTranslator.FromOle(Convert.ToInt32("950000", 16));
			colorArray[11] = ColorTranslator.FromOle(Convert.ToInt32("620062", 16));
			colorArray[12] = ColorTranslator.FromOle(Convert.ToInt32("80FF80", 16));
			colorArray[13] = ColorTranslator.FromOle(Convert.ToInt32("3AE800", 16));
			colorArray[14] = ColorTranslator.FromOle(Convert.ToInt32("804000", 16));
			colorArray[15] = ColorTranslator.FromOle(Convert.ToInt32("A00000", 16));
			colorArray[16] = ColorTranslator.FromOle(Convert.ToInt32("400040", 16));
			colorArray[17] = ColorTranslator.FromOle(Convert.ToInt32("FFFFFF", 16));
			colorArray[18] = ColorTranslator.FromOle(Convert.ToInt32("80FF00", 16));
			colorArray[19] = ColorTranslator.FromOle(Convert.ToInt32("FFFF00", 16));
			colorArray[20] = ColorTranslator.FromOle(Convert.ToInt32("FF8080", 16));
			colorArray[21] = ColorTranslator.FromOle(Convert.ToInt32("800080", 16));
			colorArray[22] = ColorTranslator.FromOle(Convert.ToInt32("800040", 16));
			colorArray[23] = ColorTranslator.FromOle(Convert.ToInt32("FFFF80", 16));
			colorArray[24] = ColorTranslator.FromOle(Convert.ToInt32("C08000", 16));
			colorArray[25] = ColorTranslator.FromOle(Convert.ToInt32("5400A8", 16));
			colorArray[26] = ColorTranslator.FromOle(Convert.ToInt32("FF0080", 16));
			colorArray[27] = ColorTranslator.FromOle(Convert.ToInt32("FFB062", 16));
			colorArray[28] = ColorTranslator.FromOle(Convert.ToInt32("C08080", 16));
			colorArray[29] = ColorTranslator.FromOle(Convert.ToInt32("8000FF", 16));
			colorArray[30] = ColorTranslator.FromOle(Convert.ToInt32("C080FF", 16));
			colorArray[31] = ColorTranslator.FromOle(Convert.ToInt32("FF00FF", 16));
			colorArray[32] = ColorTranslator.FromOle(Convert.ToInt32("FF80FF", 16));
			colorArray[33] = ColorTranslator.FromOle(Convert.ToInt32("FF", 16));
			colorArray[34] = ColorTranslator.FromOle(Convert.ToInt32("4080FF", 16));
			colorArray[35] = ColorTranslator.FromOle(Convert.ToInt32("8000", 16));
			colorArray[36] = ColorTranslator.FromOle(Convert.ToInt32("404000", 16));
			colorArray[37] = ColorTranslator.FromOle(Convert.ToInt32("808040", 16));
			colorArray[38] = ColorTranslator.FromOle(Convert.ToInt32("404080", 16));
			colorArray[39] = ColorTranslator.FromOle(Convert.ToInt32("80FF", 16));
			colorArray[40] = ColorTranslator.FromOle(Convert.ToInt32("4000", 16));
			colorArray[41] = ColorTranslator.FromOle(Convert.ToInt32("808080", 16));
			colorArray[42] = ColorTranslator.FromOle(Convert.ToInt32("80", 16));
			colorArray[43] = ColorTranslator.FromOle(Convert.ToInt32("4080", 16));
			colorArray[44] = ColorTranslator.FromOle(Convert.ToInt32("408080", 16));
			colorArray[45] = ColorTranslator.FromOle(Convert.ToInt32("40", 16));
			colorArray[46] = ColorTranslator.FromOle(Convert.ToInt32("8080", 16));
			colorArray[47] = ColorTranslator.FromOle(Convert.ToInt32("1", 16));
			colorArray[48] = ColorTranslator.FromOle(Convert.ToInt32("99994D", 16));
			colorArray[49] = ColorTranslator.FromOle(Convert.ToInt32("6D6836", 16));
			return colorArray;
		}

		/// <summary>
		/// Builds the Blue pallete palette, which GetSchema uses for a null name, from hexadecimal
		/// strings in the same way as InitDarkAmbient. All 50 indices are set, and the array is new
		/// on each call.
		/// </summary>
		private Color[] InitBluePallete()
		{
			Color[] colorArray = new Color[50];
			colorArray[0] = ColorTranslator.FromOle(Convert.ToInt32("FF8000", 16));
			colorArray[1] = ColorTranslator.FromOle(Convert.ToInt32("FDAB00", 16));
			colorArray[2] = ColorTranslator.FromOle(Convert.ToInt32("FF8080", 16));
			colorArray[3] = ColorTranslator.FromOle(Convert.ToInt32("A00000", 16));
			colorArray[4] = ColorTranslator.FromOle(Convert.ToInt32("640000", 16));
			colorArray[5] = ColorTranslator.FromOle(Convert.ToInt32("80FF80", 16));
			colorArray[6] = ColorTranslator.FromOle(Convert.ToInt32("DD6F", 16));
			colorArray[7] = ColorTranslator.FromOle(Convert.ToInt32("FF00", 16));
			colorArray[8] = ColorTranslator.FromOle(Convert.ToInt32("8000", 16));
			colorArray[9] = ColorTranslator.FromOle(Convert.ToInt32("6200", 16));
			colorArray[10] = ColorTranslator.FromOle(Convert.ToInt32("8080FF", 16));
			colorArray[11] = ColorTranslator.FromOle(Convert.ToInt32("FF", 16));
			colorArray[12] = ColorTranslator.FromOle(Convert.ToInt32("4A4A95", 16));
			colorArray[13] = ColorTranslator.FromOle(Convert.ToInt32("91", 16));
			colorArray[14] = ColorTranslator.FromOle(Convert.ToInt32("77", 16));
			colorArray[15] = ColorTranslator.FromOle(Convert.ToInt32("FF80FF", 16));
			colorArray[16] = ColorTranslator.FromOle(Convert.ToInt32("FF00FF", 16));
			colorArray[17] = ColorTranslator.FromOle(Convert.ToInt32("8000FF", 16));
			colorArray[18] = ColorTranslator.FromOle(Convert.ToInt32("FF0080", 16));
			colorArray[19] = ColorTranslator.FromOle(Convert.ToInt32("770091", 16));
			colorArray[20] = ColorTranslator.FromOle(Convert.ToInt32("80FFFF", 16));
			colorArray[21] = ColorTranslator.FromOle(Convert.ToInt32("FFFF", 16));
			colorArray[22] = ColorTranslator.FromOle(Convert.ToInt32("5E92FF", 16));
			colorArray[23] = ColorTranslator.FromOle(Convert.ToInt32("79F2", 16));
			colorArray[24] = ColorTranslator.FromOle(Convert.ToInt32("4E9B", 16));
			colorArray[25] = ColorTranslator.FromOle(Convert.ToInt32("FFFF9F", 16));
			colorArray[26] = ColorTranslator.FromOle(Convert.ToInt32("FFFF00", 16));
			colorArray[27] = ColorTranslator.FromOle(Convert.ToInt32("D56A00", 16));
			colorArray[28] = ColorTranslator.FromOle(Convert.ToInt32("CC0000", 16));
			colorArray[29] = ColorTranslator.FromOle(Convert.ToInt32("800000", 16));
			colorArray[30] = ColorTranslator.FromOle(Convert.ToInt32("C080FF", 16));
			colorArray[31] = ColorTranslator.FromOle(Convert.ToInt32("C47DBB", 16));
			colorArray[32] = ColorTranslator.FromOle(Convert.ToInt32("7300E6", 16));
			colorArray[33] = ColorTranslator.FromOle(Convert.ToInt32("D500D5", 16));
			colorArray[34] = ColorTranslator.FromOle(Convert.ToInt32("970097", 16));
			colorArray[35] = ColorTranslator.FromOle(Convert.ToInt32("C0C0C0", 16));
			colorArray[36] = ColorTranslator.FromOle(Convert.ToInt32("ACACAC", 16));
			colorArray[37] = ColorTranslator.FromOle(Convert.ToInt32("838383", 16));
			colorArray[38] = ColorTranslator.FromOle(Convert.ToInt32("5C5C5C", 16));
			colorArray[39] = ColorTranslator.FromOle(Convert.ToInt32("595261", 16));
			colorArray[40] = ColorTranslator.FromOle(Convert.ToInt32("92F5FE", 16));
			colorArray[41] = ColorTranslator.FromOle(Convert.ToInt32("3CFFFF", 16));
			// Five-digit strings like this one and the next are parsed the same way; the missing
			// leading digit only means the top hex digit is zero.
			colorArray[42] = ColorTranslator.FromOle(Convert.ToInt32("7F8C8", 16));
			colorArray[43] = ColorTranslator.FromOle(Convert.ToInt32("6DFA9", 16));
			colorArray[44] = ColorTranslator.FromOle(Convert.ToInt32("B9B9", 16));
			colorArray[45] = ColorTranslator.FromOle(Convert.ToInt32("DCDCBA", 16));
			colorArray[46] = ColorTranslator.FromOle(Convert.ToInt32("C2C285", 16));
			colorArray[47] = ColorTranslator.FromOle(Convert.ToInt32("808040", 16));
			colorArray[48] = ColorTranslator.FromOle(Convert.ToInt32("748B43", 16));
			colorArray[49] = ColorTranslator.FromOle(Convert.ToInt32("6D6836", 16));
			return colorArray;
		}

		/// <summary>
		/// Builds the Pastel palette from hexadecimal strings, like InitDarkAmbient. Some values
		/// occur twice, for example at indices 36 and 45 and at indices 43 and 49, so those slots
		/// render identically.
		/// </summary>
		private Color[] InitPastel()
		{
			Color[] colorArray = new Color[50];
			colorArray[0] = ColorTranslator.FromOle(Convert.ToInt32("8080FF", 16));
			colorArray[1] = ColorTranslator.FromOle(Convert.ToInt32("80FF80", 16));
			colorArray[2] = ColorTranslator.FromOle(Convert.ToInt32("FFFF80", 16));
			colorArray[3] = ColorTranslator.FromOle(Convert.ToInt32("C080FF", 16));
			colorArray[4] = ColorTranslator.FromOle(Convert.ToInt32("80FFFF", 16));
			colorArray[5] = ColorTranslator.FromOle(Convert.ToInt32("80FF00", 16));
			colorArray[6] = ColorTranslator.FromOle(Convert.ToInt32("FF8000", 16));
			colorArray[7] = ColorTranslator.FromOle(Convert.ToInt32("FF40FF", 16));
			colorArray[8] = ColorTranslator.FromOle(Convert.ToInt32("FF", 16));
			colorArray[9] = ColorTranslator.FromOle(Convert.ToInt32("FF80", 16));
			colorArray[10] = ColorTranslator.FromOle(Convert.ToInt32("FFFF00", 16));
			colorArray[11] = ColorTranslator.FromOle(Convert.ToInt32("C08080", 16));
			colorArray[12] = ColorTranslator.FromOle(Convert.ToInt32("FFFF", 16));
			colorArray[13] = ColorTranslator.FromOle(Convert.ToInt32("40FF00", 16));
			colorArray[14] = ColorTranslator.FromOle(Convert.ToInt32("C08000", 16));
			colorArray[15] = ColorTranslator.FromOle(Convert.ToInt32("FF00FF", 16));
			colorArray[16] = ColorTranslator.FromOle(Convert.ToInt32("404080", 16));
			colorArray[17] = ColorTranslator.FromOle(Convert.ToInt32("FF00", 16));
			colorArray[18] = ColorTranslator.FromOle(Convert.ToInt32("804000", 16));
			colorArray[19] = ColorTranslator.FromOle(Convert.ToInt32("400080", 16));
			colorArray[20] = ColorTranslator.FromOle(Convert.ToInt32("4080FF", 16));
			colorArray[21] = ColorTranslator.FromOle(Convert.ToInt32("808000", 16));
			colorArray[22] = ColorTranslator.FromOle(Convert.ToInt32("FF8080", 16));
			colorArray[23] = ColorTranslator.FromOle(Convert.ToInt32("8000FF", 16));
			colorArray[24] = ColorTranslator.FromOle(Convert.ToInt32("80", 16));
			colorArray[25] = ColorTranslator.FromOle(Convert.ToInt32("9B", 16));
			colorArray[26] = ColorTranslator.FromOle(Convert.ToInt32("8000", 16));
			colorArray[27] = ColorTranslator.FromOle(Convert.ToInt32("FF0000", 16));
			colorArray[28] = ColorTranslator.FromOle(Convert.ToInt32("800080", 16));
			colorArray[29] = ColorTranslator.FromOle(Convert.ToInt32("80FF", 16));
			colorArray[30] = ColorTranslator.FromOle(Convert.ToInt32("408000", 16));
			colorArray[31] = ColorTranslator.FromOle(Convert.ToInt32("A00000", 16));
			colorArray[32] = ColorTranslator.FromOle(Convert.ToInt32("FF0080", 16));
			colorArray[33] = ColorTranslator.FromOle(Convert.ToInt32("40", 16));
			colorArray[34] = ColorTranslator.FromOle(Convert.ToInt32("4000", 16));
			colorArray[35] = ColorTranslator.FromOle(Convert.ToInt32("800000", 16));
			colorArray[36] = ColorTranslator.FromOle(Convert.ToInt32("400040", 16));
			colorArray[37] = ColorTranslator.FromOle(Convert.ToInt32("4080", 16));
			colorArray[38] = ColorTranslator.FromOle(Convert.ToInt32("404000", 16));
			colorArray[39] = ColorTranslator.FromOle(Convert.ToInt32("696969", 16));
			colorArray[40] = ColorTranslator.FromOle(Convert.ToInt32("400000", 16));
			colorArray[41] = ColorTranslator.FromOle(Convert.ToInt32("800040", 16));
			colorArray[42] = ColorTranslator.FromOle(Convert.ToInt32("1", 16));
			colorArray[43] = ColorTranslator.FromOle(Convert.ToInt32("408080", 16));
			colorArray[44] = ColorTranslator.FromOle(Convert.ToInt32("808040", 16));
			colorArray[45] = ColorTranslator.FromOle(Convert.ToInt32("400040", 16));
			colorArray[46] = ColorTranslator.FromOle(Convert.ToInt32("8080", 16));
			colorArray[47] = ColorTranslator.FromOle(Convert.ToInt32("CC00", 16));
			colorArray[48] = ColorTranslator.FromOle(Convert.ToInt32("C0C0C0", 16));
			colorArray[49] = ColorTranslator.FromOle(Convert.ToInt32("408080", 16));
			return colorArray;
		}

		/// <summary>
		/// Builds the Green Leafs palette from decimal OLE constants into a new 50-element array.
		/// Indices 13 and 31 share a value, as do indices 28 and 36.
		/// </summary>
		private Color[] InitGreenLeafs()
		{
			Color[] colorArray = new Color[50];
			colorArray[0] = ColorTranslator.FromOle(9680787);
			colorArray[1] = ColorTranslator.FromOle(8963327);
			colorArray[2] = ColorTranslator.FromOle(14077869);
			colorArray[3] = ColorTranslator.FromOle(9760753);
			colorArray[4] = ColorTranslator.FromOle(9750478);
			colorArray[5] = ColorTranslator.FromOle(11908847);
			colorArray[6] = ColorTranslator.FromOle(7303167);
			colorArray[7] = ColorTranslator.FromOle(10485663);
			colorArray[8] = ColorTranslator.FromOle(12639224);
			colorArray[9] = ColorTranslator.FromOle(16750591);
			colorArray[10] = ColorTranslator.FromOle(14211288);
			colorArray[11] = ColorTranslator.FromOle(16745604);
			colorArray[12] = ColorTranslator.FromOle(10354687);
			colorArray[13] = ColorTranslator.FromOle(56797);
			colorArray[14] = ColorTranslator.FromOle(12500604);
			colorArray[15] = ColorTranslator.FromOle(13012223);
			colorArray[16] = ColorTranslator.FromOle(16034664);
			colorArray[17] = ColorTranslator.FromOle(13992);
			colorArray[18] = ColorTranslator.FromOle(11454975);
			colorArray[19] = ColorTranslator.FromOle(12123869);
			colorArray[20] = ColorTranslator.FromOle(8437759);
			colorArray[21] = ColorTranslator.FromOle(3289701);
			colorArray[22] = ColorTranslator.FromOle(10855889);
			colorArray[23] = ColorTranslator.FromOle(5636095);
			colorArray[24] = ColorTranslator.FromOle(10461183);
			colorArray[25] = ColorTranslator.FromOle(16755370);
			colorArray[26] = ColorTranslator.FromOle(444610);
			colorArray[27] = ColorTranslator.FromOle(206);
			colorArray[28] = ColorTranslator.FromOle(12632256);
			colorArray[29] = ColorTranslator.FromOle(12629761);
			colorArray[30] = ColorTranslator.FromOle(9830399);
			colorArray[31] = ColorTranslator.FromOle(56797);
			colorArray[32] = ColorTranslator.FromOle(15767494);
			colorArray[33] = ColorTranslator.FromOle(6711039);
			colorArray[34] = ColorTranslator.FromOle(12451469);
			colorArray[35] = ColorTranslator.FromOle(13435326);
			colorArray[36] = ColorTranslator.FromOle(12632256);
			colorArray[37] = ColorTranslator.FromOle(8454143);
			colorArray[38] = ColorTranslator.FromOle(9661912);
			colorArray[39] = ColorTranslator.FromOle(6908265);
			colorArray[40] = ColorTranslator.FromOle(13619102);
			colorArray[41] = ColorTranslator.FromOle(914145);
			colorArray[42] = ColorTranslator.FromOle(12684456);
			colorArray[43] = ColorTranslator.FromOle(8421440);
			colorArray[44] = ColorTranslator.FromOle(10079436);
			colorArray[45] = ColorTranslator.FromOle(9948159);
			colorArray[46] = ColorTranslator.FromOle(14276864);
			colorArray[47] = ColorTranslator.FromOle(16766463);
			colorArray[48] = ColorTranslator.FromOle(13025001);
			colorArray[49] = ColorTranslator.FromOle(9176060);
			return colorArray;
		}

		/// <summary>
		/// Builds the Black palette. Apart from index 0, its values match InitNeonLights index by
		/// index, so the two palettes differ in one slot only.
		/// </summary>
		private Color[] InitBlack()
		{
			Color[] colorArray = new Color[50];
			colorArray[0] = ColorTranslator.FromOle(0);
			colorArray[1] = ColorTranslator.FromOle(8454016);
			colorArray[2] = ColorTranslator.FromOle(16777088);
			colorArray[3] = ColorTranslator.FromOle(16711935);
			colorArray[4] = ColorTranslator.FromOle(8454143);
			colorArray[5] = ColorTranslator.FromOle(4259584);
			colorArray[6] = ColorTranslator.FromOle(16711680);
			colorArray[7] = ColorTranslator.FromOle(5171697);
			colorArray[8] = ColorTranslator.FromOle(9812223);
			colorArray[9] = ColorTranslator.FromOle(8421504);
			colorArray[10] = ColorTranslator.FromOle(16776960);
			colorArray[11] = ColorTranslator.FromOle(16711808);
			colorArray[12] = ColorTranslator.FromOle(65535);
			colorArray[13] = ColorTranslator.FromOle(4259584);
			colorArray[14] = ColorTranslator.FromOle(12615680);
			colorArray[15] = ColorTranslator.FromOle(16711935);
			colorArray[16] = ColorTranslator.FromOle(4210816);
			colorArray[17] = ColorTranslator.FromOle(65280);
			colorArray[18] = ColorTranslator.FromOle(13986304);
			colorArray[19] = ColorTranslator.FromOle(10304767);
			colorArray[20] = ColorTranslator.FromOle(8432127);
			colorArray[21] = ColorTranslator.FromOle(8421376);
			colorArray[22] = ColorTranslator.FromOle(16744576);
			colorArray[23] = ColorTranslator.FromOle(8388863);
			colorArray[24] = ColorTranslator.FromOle(65535);
			colorArray[25] = ColorTranslator.FromOle(155);
			colorArray[26] = ColorTranslator.FromOle(6401967);
			colorArray[27] = ColorTranslator.FromOle(16711680);
			colorArray[28] = ColorTranslator.FromOle(7405793);
			colorArray[29] = ColorTranslator.FromOle(3198820);
			colorArray[30] = ColorTranslator.FromOle(7237230);
			colorArray[31] = ColorTranslator.FromOle(8454143);
			colorArray[32] = ColorTranslator.FromOle(16733097);
			colorArray[33] = ColorTranslator.FromOle(64);
			colorArray[34] = ColorTranslator.FromOle(60416);
			colorArray[35] = ColorTranslator.FromOle(1401599);
			colorArray[36] = ColorTranslator.FromOle(4194368);
			colorArray[37] = ColorTranslator.FromOle(7321599);
			colorArray[38] = ColorTranslator.FromOle(9539840);
			colorArray[39] = ColorTranslator.FromOle(6908265);
			colorArray[40] = ColorTranslator.FromOle(16777088);
			colorArray[41] = ColorTranslator.FromOle(8388863);
			colorArray[42] = ColorTranslator.FromOle(11047863);
			colorArray[43] = ColorTranslator.FromOle(8437695);
			colorArray[44] = ColorTranslator.FromOle(8421440);
			colorArray[45] = ColorTranslator.FromOle(510200);
			colorArray[46] = ColorTranslator.FromOle(255);
			colorArray[47] = ColorTranslator.FromOle(52224);
			colorArray[48] = ColorTranslator.FromOle(12632256);
			colorArray[49] = ColorTranslator.FromOle(5350050);
			return colorArray;
		}

		/// <summary>
		/// Builds the Metro palette, whose second part repeats the first. Indices 35 to 46 hold the
		/// values of indices 0 to 11, and indices 48 and 49 hold those of 12 and 13, so code
		/// reading the array past index 34 sees the earlier colors again.
		/// </summary>
		private Color[] InitMetro()
		{
			Color[] colorArray = new Color[50];
			colorArray[0] = ColorTranslator.FromOle(3724155);
			colorArray[1] = ColorTranslator.FromOle(8066543);
			colorArray[2] = ColorTranslator.FromOle(47871);
			colorArray[3] = ColorTranslator.FromOle(14593536);
			colorArray[4] = ColorTranslator.FromOle(13535859);
			colorArray[5] = ColorTranslator.FromOle(10269205);
			colorArray[6] = ColorTranslator.FromOle(5626254);
			colorArray[7] = ColorTranslator.FromOle(9320177);
			colorArray[8] = ColorTranslator.FromOle(2409727);
			colorArray[9] = ColorTranslator.FromOle(16762883);
			colorArray[10] = ColorTranslator.FromOle(14131341);
			colorArray[11] = ColorTranslator.FromOle(12112409);
			colorArray[12] = ColorTranslator.FromOle(10573811);
			colorArray[13] = ColorTranslator.FromOle(4771583);
			colorArray[14] = ColorTranslator.FromOle(16764967);
			colorArray[15] = ColorTranslator.FromOle(14726823);
			colorArray[16] = ColorTranslator.FromOle(13362729);
			colorArray[17] = ColorTranslator.FromOle(9430709);
			colorArray[18] = ColorTranslator.FromOle(11827445);
			colorArray[19] = ColorTranslator.FromOle(7133439);
			colorArray[20] = ColorTranslator.FromOle(16767051);
			colorArray[21] = ColorTranslator.FromOle(15322306);
			colorArray[22] = ColorTranslator.FromOle(13888073);
			colorArray[23] = ColorTranslator.FromOle(11333064);
			colorArray[24] = ColorTranslator.FromOle(13015543);
			colorArray[25] = ColorTranslator.FromOle(9495039);
			colorArray[26] = ColorTranslator.FromOle(16769135);
			colorArray[27] = ColorTranslator.FromOle(15917787);
			colorArray[28] = ColorTranslator.FromOle(14413417);
			colorArray[29] = ColorTranslator.FromOle(13235163);
			colorArray[30] = ColorTranslator.FromOle(14138106);
			colorArray[31] = ColorTranslator.FromOle(12184575);
			colorArray[32] = ColorTranslator.FromOle(16771241);
			colorArray[33] = ColorTranslator.FromOle(16776181);
			colorArray[34] = ColorTranslator.FromOle(14938761);
			// First entry of the repeated run; it matches index 0, and each following entry
			// matches the index 35 places earlier up to index 46.
			colorArray[35] = ColorTranslator.FromOle(3724155);
			colorArray[36] = ColorTranslator.FromOle(8066543);
			colorArray[37] = ColorTranslator.FromOle(47871);
			colorArray[38] = ColorTranslator.FromOle(14593536);
			colorArray[39] = ColorTranslator.FromOle(13535859);
			colorArray[40] = ColorTranslator.FromOle(10269205);
			colorArray[41] = ColorTranslator.FromOle(5626254);
			colorArray[42] = ColorTranslator.FromOle(9320177);
			colorArray[43] = ColorTranslator.FromOle(2409727);
			colorArray[44] = ColorTranslator.FromOle(16762883);
			colorArray[45] = ColorTranslator.FromOle(14131341);
			colorArray[46] = ColorTranslator.FromOle(12112409);
			// The one value in the repeated tail that copies no earlier index; after it, indices
			// 48 and 49 resume the repetition with the values of 12 and 13.
			colorArray[47] = ColorTranslator.FromOle(14082209);
			colorArray[48] = ColorTranslator.FromOle(10573811);
			colorArray[49] = ColorTranslator.FromOle(4771583);
			return colorArray;
		}

		/// <summary>
		/// Builds the Origin palette. From index 37 onward, the values follow those at indices 1
		/// onward, except at indices 39, 40 and 45, which differ from indices 3, 4 and 9.
		/// </summary>
		private Color[] InitOrigin()
		{
			Color[] colorArray = new Color[50];
			colorArray[0] = ColorTranslator.FromOle(10845555);
			colorArray[1] = ColorTranslator.FromOle(13548188);
			colorArray[2] = ColorTranslator.FromOle(8117206);
			colorArray[3] = ColorTranslator.FromOle(8117247);
			colorArray[4] = ColorTranslator.FromOle(7571133);
			colorArray[5] = ColorTranslator.FromOle(7041676);
			colorArray[6] = ColorTranslator.FromOle(11768201);
			colorArray[7] = ColorTranslator.FromOle(14338996);
			colorArray[8] = ColorTranslator.FromOle(9954271);
			colorArray[9] = ColorTranslator.FromOle(10479103);
			colorArray[10] = ColorTranslator.FromOle(9149384);
			colorArray[11] = ColorTranslator.FromOle(8291741);
			colorArray[12] = ColorTranslator.FromOle(12690847);
			colorArray[13] = ColorTranslator.FromOle(15129804);
			colorArray[14] = ColorTranslator.FromOle(11791336);
			colorArray[15] = ColorTranslator.FromOle(10219519);
			colorArray[16] = ColorTranslator.FromOle(10727635);
			colorArray[17] = ColorTranslator.FromOle(9607340);
			colorArray[18] = ColorTranslator.FromOle(13613493);
			colorArray[19] = ColorTranslator.FromOle(15920356);
			colorArray[20] = ColorTranslator.FromOle(13628145);
			colorArray[21] = ColorTranslator.FromOle(15202815);
			colorArray[22] = ColorTranslator.FromOle(12305887);
			colorArray[23] = ColorTranslator.FromOle(10922939);
			colorArray[24] = ColorTranslator.FromOle(14536139);
			colorArray[25] = ColorTranslator.FromOle(16711164);
			colorArray[26] = ColorTranslator.FromOle(15465209);
			colorArray[27] = ColorTranslator.FromOle(26763);
			colorArray[28] = ColorTranslator.FromOle(13884138);
			colorArray[29] = ColorTranslator.FromOle(12238538);
			colorArray[30] = ColorTranslator.FromOle(15459041);
			colorArray[31] = ColorTranslator.FromOle(7819304);
			colorArray[32] = ColorTranslator.FromOle(8417129);
			colorArray[33] = ColorTranslator.FromOle(33711);
			colorArray[34] = ColorTranslator.FromOle(15462134);
			colorArray[35] = ColorTranslator.FromOle(13565914);
			colorArray[36] = ColorTranslator.FromOle(10911091);
			colorArray[37] = ColorTranslator.FromOle(13548188);
			colorArray[38] = ColorTranslator.FromOle(8117206);
			// Differs from index 3, which this position would otherwise mirror; index 40 likewise
			// differs from index 4.
			colorArray[39] = ColorTranslator.FromOle(8115711);
			colorArray[40] = ColorTranslator.FromOle(7571389);
			colorArray[41] = ColorTranslator.FromOle(7041676);
			colorArray[42] = ColorTranslator.FromOle(11768201);
			colorArray[43] = ColorTranslator.FromOle(14338996);
			colorArray[44] = ColorTranslator.FromOle(9954271);
			colorArray[45] = ColorTranslator.FromOle(10478079);
			colorArray[46] = ColorTranslator.FromOle(9149384);
			colorArray[47] = ColorTranslator.FromOle(8291741);
			colorArray[48] = ColorTranslator.FromOle(12690847);
			colorArray[49] = ColorTranslator.FromOle(15129804);
			return colorArray;
		}

		/// <summary>
		/// Builds the Office palette. Indices 42 to 49 follow indices 6 to 13, except that indices
		/// 44 and 49 hold values of their own.
		/// </summary>
		private Color[] InitOffice()
		{
			Color[] colorArray = new Color[50];
			colorArray[0] = ColorTranslator.FromOle(14390640);
			colorArray[1] = ColorTranslator.FromOle(4431359);
			colorArray[2] = ColorTranslator.FromOle(6011524);
			colorArray[3] = ColorTranslator.FromOle(6118891);
			colorArray[4] = ColorTranslator.FromOle(8750463);
			colorArray[5] = ColorTranslator.FromOle(7652300);
			colorArray[6] = ColorTranslator.FromOle(13020746);
			colorArray[7] = ColorTranslator.FromOle(4364023);
			colorArray[8] = ColorTranslator.FromOle(9812068);
			colorArray[9] = ColorTranslator.FromOle(6646479);
			colorArray[10] = ColorTranslator.FromOle(7587243);
			colorArray[11] = ColorTranslator.FromOle(11697302);
			colorArray[12] = ColorTranslator.FromOle(13613669);
			colorArray[13] = ColorTranslator.FromOle(6596856);
			colorArray[14] = ColorTranslator.FromOle(13674110);
			colorArray[15] = ColorTranslator.FromOle(8422615);
			colorArray[16] = ColorTranslator.FromOle(9228218);
			colorArray[17] = ColorTranslator.FromOle(12554920);
			colorArray[18] = ColorTranslator.FromOle(14141056);
			colorArray[19] = ColorTranslator.FromOle(8830202);
			colorArray[20] = ColorTranslator.FromOle(14334104);
			colorArray[21] = ColorTranslator.FromOle(10198752);
			colorArray[22] = ColorTranslator.FromOle(10869449);
			colorArray[23] = ColorTranslator.FromOle(13412538);
			colorArray[24] = ColorTranslator.FromOle(14733979);
			colorArray[25] = ColorTranslator.FromOle(11063291);
			colorArray[26] = ColorTranslator.FromOle(14928562);
			colorArray[27] = ColorTranslator.FromOle(11974888);
			colorArray[28] = ColorTranslator.FromOle(12510424);
			colorArray[29] = ColorTranslator.FromOle(14270412);
			colorArray[30] = ColorTranslator.FromOle(15261366);
			colorArray[31] = ColorTranslator.FromOle(13296381);
			colorArray[32] = ColorTranslator.FromOle(15588556);
			colorArray[33] = ColorTranslator.FromOle(13751025);
			colorArray[34] = ColorTranslator.FromOle(14151399);
			colorArray[35] = ColorTranslator.FromOle(15128030);
			colorArray[36] = ColorTranslator.FromOle(15854289);
			colorArray[37] = ColorTranslator.FromOle(15529470);
			colorArray[38] = ColorTranslator.FromOle(12419658);
			colorArray[39] = ColorTranslator.FromOle(4870342);
			colorArray[40] = ColorTranslator.FromOle(5946012);
			colorArray[41] = ColorTranslator.FromOle(10839428);
			// Start of the run that mirrors indices 6 onward; the entries at 44 and 49 break the
			// pattern.
			colorArray[42] = ColorTranslator.FromOle(13020746);
			colorArray[43] = ColorTranslator.FromOle(4364023);
			colorArray[44] = ColorTranslator.FromOle(13079652);
			colorArray[45] = ColorTranslator.FromOle(6646479);
			colorArray[46] = ColorTranslator.FromOle(7587243);
			colorArray[47] = ColorTranslator.FromOle(11697302);
			colorArray[48] = ColorTranslator.FromOle(13613669);
			colorArray[49] = ColorTranslator.FromOle(6597112);
			return colorArray;
		}

		/// <summary>
		/// Builds the Red Sky palette, which GetPointColors also returns for any unrecognised name.
		/// Indices 8, 9 and 14 through 49 hold the same values as InitNeonLights and InitBlack at
		/// the same positions, so editing them here does not change those palettes.
		/// </summary>
		private Color[] InitRedSky()
		{
			Color[] colorArray = new Color[50];
			colorArray[0] = ColorTranslator.FromOle(9803263);
			colorArray[1] = ColorTranslator.FromOle(8454143);
			colorArray[2] = ColorTranslator.FromOle(12451469);
			colorArray[3] = ColorTranslator.FromOle(9946868);
			colorArray[4] = ColorTranslator.FromOle(16757683);
			colorArray[5] = ColorTranslator.FromOle(12632256);
			colorArray[6] = ColorTranslator.FromOle(13606911);
			colorArray[7] = ColorTranslator.FromOle(16777145);
			colorArray[8] = ColorTranslator.FromOle(9812223);
			colorArray[9] = ColorTranslator.FromOle(8421504);
			colorArray[10] = ColorTranslator.FromOle(7634652);
			colorArray[11] = ColorTranslator.FromOle(11946419);
			colorArray[12] = ColorTranslator.FromOle(4968947);
			colorArray[13] = ColorTranslator.FromOle(3768320);
			colorArray[14] = ColorTranslator.FromOle(12615680);
			colorArray[15] = ColorTranslator.FromOle(16711935);
			colorArray[16] = ColorTranslator.FromOle(4210816);
			colorArray[17] = ColorTranslator.FromOle(65280);
			colorArray[18] = ColorTranslator.FromOle(13986304);
			colorArray[19] = ColorTranslator.FromOle(10304767);
			colorArray[20] = ColorTranslator.FromOle(8432127);
			colorArray[21] = ColorTranslator.FromOle(8421376);
			colorArray[22] = ColorTranslator.FromOle(16744576);
			colorArray[23] = ColorTranslator.FromOle(8388863);
			colorArray[24] = ColorTranslator.FromOle(65535);
			colorArray[25] = ColorTranslator.FromOle(155);
			colorArray[26] = ColorTranslator.FromOle(6401967);
			colorArray[27] = ColorTranslator.FromOle(16711680);
			colorArray[28] = ColorTranslator.FromOle(7405793);
			colorArray[29] = ColorTranslator.FromOle(3198820);
			colorArray[30] = ColorTranslator.FromOle(7237230);
			colorArray[31] = ColorTranslator.FromOle(8454143);
			colorArray[32] = ColorTranslator.FromOle(16733097);
			colorArray[33] = ColorTranslator.FromOle(64);
			colorArray[34] = ColorTranslator.FromOle(60416);
			colorArray[35] = ColorTranslator.FromOle(1401599);
			colorArray[36] = ColorTranslator.FromOle(4194368);
			colorArray[37] = ColorTranslator.FromOle(7321599);
			colorArray[38] = ColorTranslator.FromOle(9539840);
			colorArray[39] = ColorTranslator.FromOle(6908265);
			colorArray[40] = ColorTranslator.FromOle(16777088);
			colorArray[41] = ColorTranslator.FromOle(8388863);
			colorArray[42] = ColorTranslator.FromOle(11047863);
			colorArray[43] = ColorTranslator.FromOle(8437695);
			colorArray[44] = ColorTranslator.FromOle(8421440);
			colorArray[45] = ColorTranslator.FromOle(510200);
			colorArray[46] = ColorTranslator.FromOle(255);
			colorArray[47] = ColorTranslator.FromOle(52224);
			colorArray[48] = ColorTranslator.FromOle(12632256);
			colorArray[49] = ColorTranslator.FromOle(5350050);
			return colorArray;
		}

		/// <summary>
		/// Holds schemas parsed by LoadGraphSchemaFromXml, keyed by their ItemName; that is the
		/// only method in the class that writes to it. The dictionary lives as long as the manager
		/// instance and is never cleared here. GetSchema reads it before the built-in table, and
		/// AvailableSchemes reads it for its extra names.
		/// </summary>
		private Dictionary<string, GraphColorSchema> loadedSchemas = new Dictionary<string, GraphColorSchema>();
	}
}
