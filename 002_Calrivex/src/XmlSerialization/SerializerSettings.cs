/*
 * Holds the options an XML serializer consults: shared name constants, the list of properties to
 * skip, and the converter between types and type names. The default constructor shares one lazily
 * built static default ignore list, while the other constructor takes the caller's list as given.
 * The type name converter is created on first read when none has been assigned.
 */
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.XmlSerialization
{
	public class SerializerSettings
	{
		#region Constants

		/// <summary>
		/// Shared string constants for serialized names; CONNECTION and CONNECTIONDATA hold the
		/// same text.
		/// </summary>
		public const string OMNIPROJECT = "OmniProject";
		public const string ANALYSIS = "Analysis";
		public const string META = "MetaDocument";
		public const string STATIC = "StaticData";
		public const string ANALYSES = "Analyses";
		public const string STRUCTURE = "QueryStructure";
		public const string VALUE = "v";
		public const string VALUE_TYPE = "vt";
		public const string ITEM = "Item";
		public const string ID = "id";
		public const string COLUMN = "StaticDataColum";
		public const string ROW = "StaticDataRow";
		public const string COUNT = "c";
		public const string SETTINGS = "Settings";
		public const string USERGRAPHSETTINGS = "UserGraphSettings";
		public const string GRAPHSETTINGSCOLLECTION = "GraphSettingsCollection";
		/// <summary>
		/// Includes the leading dot, so it can be appended straight to a file name.
		/// </summary>
		public const string EXTENSION = ".analysis";
		public const string CONNECTION = "Connection";
		public const string LINKEDPARAMETERS = "LinkedParameters";
		public const string CUBESCHEMA = "CubesSchema";
		public const string HIERARCHIESSCHEMA = "HierarchiesSchema";
		public const string LEVELSSCHEMA = "LevelsSchema";
		public const string DIMENSIONSSCHEMA = "DimensionsSchema";
		public const string KPISSCHEMA = "KpisSchema";
		public const string SETSSCHEMA = "SetsSchema";
		public const string MEASURESSCHEMA = "MeasuresSchema";
		public const string ACDESIGNERROOT = "ACDesigner";
		public const string ACANALYSIS = "Report";
		public const string ACDASHBOARD = "Dashboard";
		public const string CONNECTIONDATA = "Connection";
		public const string GEOQUERY = "GeoQuery";

		#endregion
		#region Fields

		/// <summary>
		/// Per-instance ignore list; it may be null when constructed or set that way.
		/// </summary>
		private PropertiesToIgnore propertiesToIgnore;
		/// <summary>
		/// Static cache filled on the first read of DefaultPropertiesToIgnore and shared by every
		/// instance built with the default constructor, so a change made through one instance is
		/// seen by all of them.
		/// </summary>
		private static PropertiesToIgnore defaultPropertiesToIgnore;
		/// <summary>
		/// Null until the first read of TypeNameConverter, which then creates one.
		/// </summary>
		private ITypeNameConverter typeNameConverter;

		#endregion
		#region Constructors and Destructors

		public SerializerSettings()
		{
			// Shares the static default list by reference rather than copying it.
			propertiesToIgnore = DefaultPropertiesToIgnore;
		}

		public SerializerSettings(PropertiesToIgnore propertiesToIgnore)
		{
			this.propertiesToIgnore = propertiesToIgnore;
		}

		#endregion
		#region Public Properties

		public PropertiesToIgnore PropertiesToIgnore {
			get {
				// A null list yields a new list on each read, holding only the Item entry from the
				// PropertiesToIgnore constructor and not the default set. It is not stored, so
				// anything added to it is lost.
				if (propertiesToIgnore == null)
					return new PropertiesToIgnore();
				return propertiesToIgnore;
			}
			set {
				propertiesToIgnore = value;
			}
		}

		public static PropertiesToIgnore DefaultPropertiesToIgnore {
			get {
				if (defaultPropertiesToIgnore == null)
					defaultPropertiesToIgnore = SetUpDefaultPropertiesToIgnore();
				return defaultPropertiesToIgnore;
			}
		}

		public ITypeNameConverter TypeNameConverter {
			get {
				// A new TypeNameConverter scans the executing assembly's types in its constructor,
				// so the first read does that work once per settings instance.
				if (typeNameConverter == null)
					typeNameConverter = new TypeNameConverter();
				return typeNameConverter;
			}
			// Assigning null makes the next read create a fresh converter.
			set {
				typeNameConverter = value;
			}
		}

		#endregion
		#region Methods

		private static PropertiesToIgnore SetUpDefaultPropertiesToIgnore()
		{
			// The collection initializer calls Add after the constructor has added Item, so the
			// result holds nine entries: Item plus these eight pairs.
			return new PropertiesToIgnore {
				new PropertyData(typeof(ColumnSubstitute), "DataColumn"),
				new PropertyData(typeof(ValueItem), "FormattedValue"),
				new PropertyData(typeof(ValueItem), "FormatString"),
				new PropertyData(typeof(BaseOlapElement), "Key"),
				new PropertyData(typeof(BaseOlapElement), "Identification"),
				new PropertyData(typeof(MdxDesignElement), "Key"),
				new PropertyData(typeof(MdxDesignElement), "Identification"),
				new PropertyData(typeof(MdxDesignCollection), "Identification")
			};
		}

		#endregion
	}
}
