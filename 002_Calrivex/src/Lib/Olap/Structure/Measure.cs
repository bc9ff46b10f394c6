using System;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// A measure: a member of the measures level with its data type and formats.
    /// </summary>
    [Serializable]
    public class Measure : Member
    {
        private string defaultFormat;
        private string currentFormat;
        private bool? isNumeric;
        private OlapDataTypeEnum olapDataType = OlapDataTypeEnum.Empty;
        private int numericPrecision;
        private int numericScale;
        private string groupName;
        private string displayFolder;
        private string database;
        private string cube;
        private int aggregator;
        private bool isVisible = true;
        private string unqualifiedCaption;
        private string sqlColName;
        private string expression;
        private bool isQueryMeasure;

        public Measure()
        {
        }

        public Measure(string uniqueName, string name, string caption)
            : base(uniqueName, name, caption)
        {
        }

        /// <summary>
        /// DEFAULT_FORMAT_STRING of the cube (or the query's FORMAT_STRING).
        /// </summary>
        public string DefaultFormat
        {
            get { return defaultFormat; }
            set { defaultFormat = value; }
        }

        /// <summary>
        /// The format in use; the default format until one is set.
        /// </summary>
        public string CurrentFormat
        {
            get { return currentFormat ?? defaultFormat; }
            set { currentFormat = value; }
        }

        /// <summary>
        /// Format for short display of numeric values, in whole thousands (1,200.99 -> 1 K); other
        /// values keep their current format.
        /// </summary>
        public string ShortFormat
        {
            get { return IsNumeric ? "#,#0, K" : CurrentFormat; }
        }

        /// <summary>
        /// Format for short display of numeric values in thousands with two decimals (1,230.99 ->
        /// 1.23 K).
        /// </summary>
        public string ShortFormatWithDecimals
        {
            get { return IsNumeric ? "#,#0,.00 K" : CurrentFormat; }
        }

        /// <summary>
        /// Follows the data type unless it was set explicitly (KPIs and query measures).
        /// </summary>
        public bool IsNumeric
        {
            get { return isNumeric ?? IsTypeNumeric(DataType); }
            set { isNumeric = value; }
        }

        /// <summary>
        /// True when the data type holds fractions (float, double, decimal, currency).
        /// </summary>
        public bool IsDecimal
        {
            get { return IsTypeFloat(DataType); }
        }

        /// <summary>
        /// DATA_TYPE of the schema rowset.
        /// </summary>
        public OlapDataTypeEnum OlapDataType
        {
            get { return olapDataType; }
            set { olapDataType = value; }
        }

        /// <summary>
        /// The .NET type of the measure's values, from OlapDataType (the Array bit masked off).
        /// </summary>
        public Type DataType
        {
            get
            {
                switch (olapDataType & ~OlapDataTypeEnum.Array)
                {
                    case OlapDataTypeEnum.TinyInt: return typeof(sbyte);
                    case OlapDataTypeEnum.UnsignedTinyInt: return typeof(byte);
                    case OlapDataTypeEnum.SmallInt: return typeof(short);
                    case OlapDataTypeEnum.UnsignedSmallInt: return typeof(ushort);
                    case OlapDataTypeEnum.Integer: return typeof(int);
                    case OlapDataTypeEnum.UnsignedInt: return typeof(uint);
                    case OlapDataTypeEnum.BigInt: return typeof(long);
                    case OlapDataTypeEnum.UnsignedBigInt: return typeof(ulong);
                    case OlapDataTypeEnum.Single: return typeof(float);
                    case OlapDataTypeEnum.Double: return typeof(double);
                    case OlapDataTypeEnum.Currency:
                    case OlapDataTypeEnum.Decimal:
                    case OlapDataTypeEnum.Numeric:
                    case OlapDataTypeEnum.VarNumeric: return typeof(decimal);
                    case OlapDataTypeEnum.Boolean: return typeof(bool);
                    case OlapDataTypeEnum.Date:
                    case OlapDataTypeEnum.DBDate:
                    case OlapDataTypeEnum.DBTime:
                    case OlapDataTypeEnum.DBTimeStamp:
                    case OlapDataTypeEnum.FileTime: return typeof(DateTime);
                    case OlapDataTypeEnum.GUID: return typeof(Guid);
                    case OlapDataTypeEnum.BSTR:
                    case OlapDataTypeEnum.Char:
                    case OlapDataTypeEnum.WChar:
                    case OlapDataTypeEnum.VarChar:
                    case OlapDataTypeEnum.LongVarChar:
                    case OlapDataTypeEnum.VarWChar:
                    case OlapDataTypeEnum.LongVarWChar: return typeof(string);
                    default: return typeof(object);
                }
            }
        }

        public int NumericPrecision
        {
            get { return numericPrecision; }
            set { numericPrecision = value; }
        }

        public int NumericScale
        {
            get { return numericScale; }
            set { numericScale = value; }
        }

        /// <summary>
        /// MEASUREGROUP_NAME.
        /// </summary>
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }

        public string DisplayFolder
        {
            get { return displayFolder; }
            set { displayFolder = value; }
        }

        /// <summary>
        /// CATALOG_NAME of the measure.
        /// </summary>
        public string Database
        {
            get { return database; }
            set { database = value; }
        }

        /// <summary>
        /// CUBE_NAME of the measure.
        /// </summary>
        public string Cube
        {
            get { return cube; }
            set { cube = value; }
        }

        /// <summary>
        /// MEASURE_AGGREGATOR of the schema rowset (-1 for measures of a query).
        /// </summary>
        public int Aggregator
        {
            get { return aggregator; }
            set { aggregator = value; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        public string UnqualifiedCaption
        {
            get { return unqualifiedCaption; }
            set { unqualifiedCaption = value; }
        }

        public string SqlColName
        {
            get { return sqlColName; }
            set { sqlColName = value; }
        }

        /// <summary>
        /// The calculation of a calculated measure.
        /// </summary>
        public string Expression
        {
            get { return expression; }
            set { expression = value; }
        }

        /// <summary>
        /// True for a measure defined by the query's WITH MEMBER.
        /// </summary>
        public bool IsQueryMeasure
        {
            get { return isQueryMeasure; }
            set { isQueryMeasure = value; }
        }

        public static bool IsTypeInteger(Type t)
        {
            return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(sbyte)
                || t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort) || t == typeof(byte);
        }

        public static bool IsTypeFloat(Type t)
        {
            return t == typeof(double) || t == typeof(float) || t == typeof(decimal);
        }

        public static bool IsTypeNumeric(Type t)
        {
            return IsTypeInteger(t) || IsTypeFloat(t);
        }

        /// <summary>
        /// "#,#0" for integers, "#,#0.00" for fractions, "d" for dates and an empty format
        /// (plain text) for anything else.
        /// </summary>
        public static string GetDefaultFormatStringForType(Type type)
        {
            if (IsTypeInteger(type)) return "#,#0";
            if (IsTypeFloat(type)) return "#,#0.00";
            if (type == typeof(DateTime)) return "d";
            return string.Empty;
        }
    }
}
