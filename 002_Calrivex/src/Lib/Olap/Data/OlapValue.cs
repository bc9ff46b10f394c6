using System;
using Calrivex.Lib.Olap.Structure;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// A ValueItem that holds an actual value for a Cube cell, e.g., a number, date, or string.
    /// </summary>
    public class OlapValue : IComparable<OlapValue>, System.IDisposable, ISerializable
    {
        /// <summary>
        /// Text supplied from outside, such as by the cube server; this class only stores it and
        /// never derives it from val and formatString.
        /// </summary>
        private string formattedValue;
        private string formatString;

        #region Disposable members

        /// <summary>
        /// Disposes the wrapped value only when it implements IDisposable, then drops every
        /// reference so a disposed instance behaves like an empty one.
        /// </summary>
        public void Dispose()
        {
            if (val != null)
                if (val is IDisposable) ((IDisposable)val).Dispose();

            formattedValue = null;
            formatString = null;

            val = null;
        }

        #endregion

        #region Properties and custom constructors

        /// <summary>
        /// The value object.
        /// </summary>
        public object val { get; set; }

        /// <summary>
        /// Constructs an empty OlapValue object.
        /// </summary>
        public OlapValue()
        {

        }

        /// <summary>
        /// Constructs an OlapValue object with the specified object and formatted value.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="formatted"></param>
        public OlapValue(object val, string formatted)
            : this(val)
        {
            this.formattedValue = formatted;
        }

        /// <summary>
        /// Constructs a simple OlapValue object. The FormattedValue is not set.
        /// </summary>
        /// <param name="val"></param>
        public OlapValue(object val)
        {
            // An OlapValue argument is unwrapped rather than nested, so val is never itself an
            // OlapValue when built through this constructor.
            if (val == null)
            {
                this.val = null;
            }
            else if (val.GetType() == typeof(OlapValue))
            {
                this.val = ((OlapValue)val).ObjectValue;
                this.FormatString = ((OlapValue)val).FormatString;
                // This format string is overwritten below by the type default, so only the copied
                // FormattedValue survives from the source value.
                this.FormattedValue = ((OlapValue)val).FormattedValue;
            }
            else
            {
                this.val = val;
            }

            // The format string is always reset here, so a caller that needs a specific format
            // must set FormatString after construction.
            if (this.val == null)
            {
                this.FormatString = "";
            }
            else
            {
                this.FormatString = GetDefaultFormatStringForType(this.val.GetType());
            }
        }

        /// <summary>
        /// The type of value in the object.
        /// </summary>
        public Type Type
        {
            get
            {
                if (val == null) return null;
                else return val.GetType();
            }
        }

        /// <summary>
        /// Returns true if the value's type is integer.
        /// </summary>
        public bool IsInteger
        {
            get
            {
                return IsTypeInteger(Type);
            }
        }

        /// <summary>
        /// Returns true if the value's type is float.
        /// </summary>
        public bool IsFloat
        {
            get
            {
                return IsTypeFloat(Type);
            }
        }

        /// <summary>
        /// Returns true if the value's type is either floating point or integer.
        /// </summary>
        public bool IsNumeric
        {
            get
            {
                return this.IsFloat || this.IsInteger;
            }
        }

        /// <summary>
        /// Returns true if the type object is integer.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool IsTypeInteger(Type t)
        {
            return Measure.IsTypeInteger(t);
        }

        /// <summary>
        /// Returns true if the type object is floating point.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool IsTypeFloat(Type t)
        {
            return Measure.IsTypeFloat(t);
        }

        /// <summary>
        /// Returns true if the type object is either floating point or integer.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool IsTypeNumeric(Type t)
        {
            return Measure.IsTypeNumeric(t);
        }  
        
        /// <summary>
        /// The value formatted for textual output by the system or by Calrivex.
        /// </summary>
        public string FormattedValue
        {
            get
            {
                return formattedValue;
            }
            set
            {
                formattedValue = value;
            }
        }
        
        /// <summary>
        /// The FormatString used to create the FormattedValue.
        /// </summary>
        public string FormatString
        {
            get
            {
                return formatString;
            }
            // Named formats are mapped to .NET format strings; any other text is stored unchanged.
            // Setting this while val is null always stores an empty string, so assign val first.
            set
            {
                if (val == null)
                {
                    formatString = "";
                }
                else if (value == "Standard")
                {
                    formatString = GetDefaultFormatStringForType(val.GetType());
                }
                else if (value == "Percent")
                {
                    // For example, 0.1234 formats as "12.34%" with this pattern.
                    formatString = "0.00%";
                }
                else if (value == "Currency")
                {
                    formatString = "$#,##00.00";
                }
                else if (value == "Short date")
                {
                    // Single-letter standard date and time specifiers, formatted by the current
                    // culture.
                    formatString = @"d";
                }
                else if (value == "Long date")
                {
                    formatString = @"D";
                }
                else if (value == "Short time")
                {
                    formatString = @"t";
                }
                else if (value == "Long time")
                {
                    formatString = @"T";
                }
                else
                {
                    formatString = value;
                }
            }
        }

        /// <summary>
        /// Returns the default format string for the specified object type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetDefaultFormatStringForType(Type type)
        {
            return Measure.GetDefaultFormatStringForType(type);
        }

        /// <summary>
        /// If the value can be converted to decimal data type, returns it.  Otherwise, returns 0.
        /// </summary>
        public decimal DecimalValue
        {
            // Values that are not decimal go through their ToString text and the current culture's
            // parse rules, so a double such as 1.5 only converts where "." is the decimal
            // separator. Null and unparsable text both give 0, which cannot be told apart from a
            // real zero.
            get
            {
                decimal d = 0;
                try
                {
                    if (val is Decimal)
                    {
                        return (Decimal)val;
                    }

                    if (val == null)
                    {
                        return 0;
                    }

                    // Exponents are allowed: a small or large double such as 0.00005 gives "5E-05".
                    if (!Decimal.TryParse(val.ToString(), System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.CurrentCulture, out d)) return 0;
                }
                catch
                {
                    return 0;
                }
                return d;
            }
        }

        /// <summary>
        /// If the value can be converted to double data type, returns it.  Otherwise, returns NaN.
        /// </summary>
        public double DoubleValue
        {
            get
            {
                double d = 0;
                // Null gives 0 rather than NaN; only a failed conversion gives NaN.
                if (val == null) return d;
                try
                {
                    d = Convert.ToDouble(val);
                }
                catch
                {
                    return Double.NaN;
                }
                return d;
            }
        }

        /// <summary>
        /// If the value can be converted to float data type, returns it.  Otherwise, returns NaN.
        /// </summary>
        public float SingleValue
        {
            get
            {
                float f = 0;
                // Same rules as DoubleValue: null gives 0, a failed conversion gives NaN.
                if (val == null) return f;
                try
                {
                    f = Convert.ToSingle(val);
                }
                catch
                {
                    return Single.NaN;
                }
                return f;
            }
        }

        /// <summary>
        /// Returns the value object.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                return val;
            }
        }

        #endregion

        #region Operators and object functions

        /// <summary>
        /// Formats the output based on whether the value is numeric or not.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Only numeric values use formatString; other values such as dates ignore it and use
            // their plain ToString.
            return IsNumeric ? String.Format("{0:" + this.formatString + "}", this.val) : this.val == null ? string.Empty : this.val.ToString();
        }

        /// <summary>
        /// Performs addition of two CellData objects or their subclasses.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static OlapValue operator +(OlapValue v1, OlapValue v2)
        {
            // Stays null when either side is non-numeric, so the result is an empty value rather
            // than an exception.
            object o = null;

            if (v1.Type == null)
            {
                return v2;
            }

            if (v2.Type == null)
            {
                return v1;
            }

            if (v1.IsFloat)
            {
                double d1, d2;
                if (v2.IsFloat)
                {
                    d1 = Convert.ToDouble(v1.val);
                    d2 = Convert.ToDouble(v2.val);
                    o = d1 + d2;
                }
                else if (v2.IsInteger)
                {
                    d1 = Convert.ToDouble(v1.val);
                    long i2 = Convert.ToInt64(v2.val);
                    o = d1 + i2;
                }
            }

            // Integer operands go through Convert.ToInt64, so sums beyond the int range are kept.
            // For example, 3 + 4 gives long 7, and 3 + 0.5 gives double 3.5.
            if (v1.IsInteger)
            {
                long i1, i2;
                if (v2.IsInteger)
                {
                    i1 = Convert.ToInt64(v1.val);
                    i2 = Convert.ToInt64(v2.val);
                    o = i1 + i2;
                }
                else if (v2.IsFloat)
                {
                    i1 = Convert.ToInt64(v1.val);
                    double d2 = Convert.ToDouble(v2.val);
                    o = i1 + d2;
                }
            }
            return new OlapValue(o);
        }

        /// <summary>
        /// Performs subtraction of two CellData objects or their subclasses.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static OlapValue operator -(OlapValue v1, OlapValue v2)
        {
            // Unlike +, there is no null short-cut, so a null operand is neither float nor integer
            // and the result is an empty value.
            object o = null;

            if (v1.IsFloat)
            {
                double d1, d2;
                if (v2.IsFloat)
                {
                    d1 = Convert.ToDouble(v1.val);
                    d2 = Convert.ToDouble(v2.val);
                    o = d1 - d2;
                }
                else if (v2.IsInteger)
                {
                    d1 = Convert.ToDouble(v1.val);
                    long i2 = Convert.ToInt64(v2.val);
                    o = d1 - i2;
                }
            }

            if (v1.IsInteger)
            {
                long i1, i2;
                if (v2.IsInteger)
                {
                    i1 = Convert.ToInt64(v1.val);
                    i2 = Convert.ToInt64(v2.val);
                    o = i1 - i2;
                }
                else if (v2.IsFloat)
                {
                    i1 = Convert.ToInt64(v1.val);
                    double d2 = Convert.ToDouble(v2.val);
                    o = i1 - d2;
                }
            }
            return new OlapValue(o);
        }

        /// <summary>
        /// Performs multiplication of two objects.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static OlapValue operator *(OlapValue v1, OlapValue v2)
        {
            object o = null;
            // A null operand makes the product empty instead of treating the missing side as zero
            // or one.
            if (v1.val == null || v2.val == null)
            {
                return new OlapValue(null);
            }

            if (v1.IsFloat)
            {
                double d1, d2;
                if (v2.IsFloat)
                {
                    d1 = Convert.ToDouble(v1.val);
                    d2 = Convert.ToDouble(v2.val);
                    o = d1 * d2;
                }
                else if (v2.IsInteger)
                {
                    d1 = Convert.ToDouble(v1.val);
                    long i2 = Convert.ToInt64(v2.val);
                    o = d1 * i2;
                }
            }

            if (v1.IsInteger)
            {
                long i1, i2;
                if (v2.IsInteger)
                {
                    i1 = Convert.ToInt64(v1.val);
                    i2 = Convert.ToInt64(v2.val);
                    o = i1 * i2;
                }
                else if (v2.IsFloat)
                {
                    i1 = Convert.ToInt64(v1.val);
                    double d2 = Convert.ToDouble(v2.val);
                    o = i1 * d2;
                }
            }
            return new OlapValue(o);
        }

        /// <summary>
        /// Performs division of two objects.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static OlapValue operator /(OlapValue v1, OlapValue v2)
        {
            object o = null;
            if (v1.val == null || v2.val == null)
            {
                return new OlapValue(null);
            }

            if (v1.IsFloat)
            {
                double d1, d2;
                if (v2.IsFloat)
                {
                    d1 = Convert.ToDouble(v1.val);
                    d2 = Convert.ToDouble(v2.val);
                    o = d1 / d2;
                }
                else if (v2.IsInteger)
                {
                    d1 = Convert.ToDouble(v1.val);
                    d2 = Convert.ToDouble(v2.val);
                    o = d1 / d2;
                }
            }

            // Integer division is always done in double, so 7 / 2 gives 3.5, not 3. A zero divisor
            // gives Infinity or NaN rather than throwing.
            if (v1.IsInteger)
            {
                double d1, d2;
                if (v2.IsInteger)
                {
                    d1 = Convert.ToDouble(v1.val);
                    d2 = Convert.ToDouble(v2.val);
                    o = d1 / d2;
                }
                else if (v2.IsFloat)
                {
                    d1 = Convert.ToDouble(v1.val);
                    d2 = Convert.ToDouble(v2.val);
                    o = d1 / d2;
                }
            }
            return new OlapValue(o);
        }

        /// <summary>
        /// Perform an implicit conversion from value cell item to nullable decimal.
        /// </summary>
        /// <param name="v1"></param>
        /// <returns></returns>
        public static implicit operator Nullable<decimal>(OlapValue v1)
        {
            // A null reference becomes a null decimal, but a null inner value becomes 0 through
            // DecimalValue.
            Nullable<decimal> flag = null;
            return v1 == null ? flag : new Nullable<decimal>(v1.DecimalValue);
        }

        /// <summary>
        /// Perform an implicit conversion from value cell item to nullable double.
        /// </summary>
        /// <param name="v1"></param>
        /// <returns></returns>
        public static implicit operator Nullable<double>(OlapValue v1)
        {
            Nullable<double> flag = null;
            return v1 == null ? flag : new Nullable<double>(v1.DoubleValue);
        }

        /// <summary>
        /// Compares two OlapValue objects.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool operator >(OlapValue v1, OlapValue v2)
        {
            // A null reference sorts first, as in CompareTo, so it is never greater.
            if (v1 == null)
            {
                return false;
            }
            return (v1.CompareTo(v2) > 0) ? true : false;
        }

        /// <summary>
        /// Compares two OlapValue objects.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool operator <(OlapValue v1, OlapValue v2)
        {
            if (v1 == null)
            {
                return (v2 == null) ? false : true;
            }
            return (v1.CompareTo(v2) < 0) ? true : false;
        }

        /// <summary>
        /// Returns a value less than, equal to, or greater than 0 indicating if this instance
        /// precedes, follows, or is the same as the specified OlapValue object in the sort order.
        /// </summary>
        /// <param name="v"></param>
        /// <returns>
        /// A 32-bit signed integer that indicates whether this instance precedes (a negative integer),
        /// follows (a positive integer), or is the same as v (0).
        /// </returns>
        public int CompareTo(OlapValue v)
        {
            // Null values sort before non-null values. Two numeric values are compared through
            // DecimalValue, and anything else by ordinal-insensitive string comparison of their
            // ToString text.
            int i = -1;
            if (v == null)
            {
                i = 1;
            }
            else if (this.ObjectValue == null && v.ObjectValue == null)
            {
                i = 0;
            }
            else if (this.ObjectValue == null && v.ObjectValue != null)
            {
                i = -1;
            }
            else if (this.ObjectValue != null && v.ObjectValue == null)
            {
                i = 1;
            }
            else if (this.IsNumeric && v.IsNumeric)
            {
                // Both sides go through DecimalValue and its culture-dependent parse, so two
                // values that fail to parse both compare as 0 and are treated as equal.
                i = this.DecimalValue.CompareTo(v.DecimalValue);
            }
            else
            {
                i = this.ObjectValue.ToString().CompareTo(v.ObjectValue.ToString());
            }
            return i;
        }

        /// <summary>
        /// Writes the same three field names that the deserialization constructor reads back.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("val", this.val);
            info.AddValue("formatString", this.formatString);
            info.AddValue("formattedValue", this.formattedValue);
        }

        // The special constructor is used to deserialize values.
        protected OlapValue(SerializationInfo info, StreamingContext context)
        {
            this.val = info.GetValue("val", typeof(object));
            // Assigned straight to the field so the FormatString setter's mapping and null check
            // are not reapplied to the stored format.
            this.formatString = info.GetString("formatString");
            this.FormattedValue = info.GetString("formattedValue");
        }

        #endregion

        /// <summary>
        /// Uses InvariantCulture to convert double or string.
        /// </summary>
        /// <returns></returns>
        public string ToInvariantString()
        {
            // Any boxed integer type is formatted through IFormattable without unboxing to int.
            if (this.IsInteger)
            {
                return ((IFormattable)this.val).ToString(String.Empty, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (this.IsNumeric)
            {
                // The "n" specifier adds group separators and two decimals, so 1234.5 becomes
                // "1,234.50".
                return this.DecimalValue.ToString("n", System.Globalization.CultureInfo.InvariantCulture);
            }
            else return this.ToString();
        }
    }
}
