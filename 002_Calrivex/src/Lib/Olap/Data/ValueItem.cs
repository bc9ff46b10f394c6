using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Member = Calrivex.Lib.Olap.Structure.Member;
using System.Drawing;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// A cell value bound to its members and measure, with an optional transformed value that takes
    /// priority when the cell is shown or converted.
    /// </summary>
    public class ValueItem : DataItem, IComparable<ValueItem>, IConvertible, IXmlSerializable
    {
        #region Non-serialized and special bound properties (e.g., OlapValue)

        private List<Member> members;
        private Member measure;
        protected OlapValue itemValue;
        protected OlapValue transformedValue;
        private Color? backColor;
        private Color? foreColor;
        private string cellPropertyFormatString;

        public int CompareTo(ValueItem v)
        {
            if (v == null) return 1;
            else
                return this.OlapValue.CompareTo(v.OlapValue);
        }

        public Color? BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        public Color? ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        public string CellPropertyFormatString
        {
            get { return cellPropertyFormatString; }
            set { cellPropertyFormatString = value; }
        }

        #endregion

        #region Constructors

        private bool isCalculated = false;

        /// <summary>
        /// Constructs a ValueItem with an empty value. Intended for use with serialization.
        /// </summary>
        public ValueItem()
        {

        }

        /// <summary>
        /// Create an OlapCellData object with just the value set.
        /// </summary>
        /// <param name="val"></param>
        public ValueItem(object val)
        {
            // DBNull from the data reader is stored as null, so the cell counts as empty rather
            // than holding a DBNull object.
            if (val is System.DBNull)
            {
                val = null;
            }
            members = new List<Member>();
            itemValue = new OlapValue(val);
        }

        /// <summary>
        /// Create an OlapCellData object with just the value set.
        /// </summary>
        /// <param name="ovalue"></param>
        public ValueItem(OlapValue ovalue)
        {
            members = new List<Member>();
            itemValue = ovalue;
        }

        /// <summary>
        /// Create an OlapCellData object with the object and its formatted representation.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="formattedVal"></param>
        public ValueItem(object val, string formattedVal)
            : this(val)
        {
            // This replaces the OlapValue built by the chained constructor. DBNull is
            // converted to null on this path as well.
            itemValue = new OlapValue(val is System.DBNull ? null : val);
            itemValue.FormattedValue = formattedVal;
        }

        /// <summary>
        /// Create a new instance of an OlapCellData object with a calculation applied to the value.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="transformedVal"></param>
        public ValueItem(object val, object transformedVal, string formattedVal)
            : this(val, formattedVal)
        {
            transformedValue = new OlapValue(transformedVal);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="vi"></param>
        public ValueItem(ValueItem vi)
        {
            // A shallow copy: the same OlapValue instances and the same Members list are shared
            // with the source, so a change through one item shows in the other.
            BackColor = vi.BackColor;
            CellPropertyFormatString = vi.CellPropertyFormatString;
            ForeColor = vi.ForeColor;
            FormatString = vi.FormatString;
            FormattedTransformedValue = vi.FormattedTransformedValue;
            FormattedValue = vi.FormattedValue;
            IsCalculated = vi.isCalculated;
            itemValue = vi.itemValue;
            Measure = vi.Measure;
            Members = vi.Members;
            TransformedFormatString = vi.TransformedFormatString;
            TransformedValue = vi.TransformedValue;
            Value = vi.Value;
        }

        #endregion

        public override bool IsValueItem
        {
            get
            {
                return true;
            }
        }

        [Calrivex.Meta.CalrivexIgnoreProperty]
        public override bool IsCalculated
        {
            get
            {
                return isCalculated;
            }
            set 
            { 
                isCalculated = value; 
            }
        }

        [Calrivex.Meta.CalrivexIgnoreProperty]
        public override OlapValue OlapValue
        {
            get
            {
                return this.Value;
            }
        }

        public OlapValue Value
        {
            get
            {
                return itemValue;
            }
            set
            {
                itemValue = value;
            }
        }

        [Calrivex.Meta.CalrivexIgnoreProperty]
        public string FormattedValue
        {
            get
            {
                // Always computed from the value and its format string; the setter has no effect.
                string value = itemValue == null ? null : itemValue.ToString();
                return value;
            }
            set
            {
            }
        }

        [Calrivex.Meta.CalrivexIgnoreProperty]
        public string FormatString
        {
            get
            {
                return itemValue == null ? string.Empty : itemValue.FormatString;
            }
            set
            {
                if (itemValue != null)
                {
                    itemValue.FormatString = value;
                }
            }
        }

        [Calrivex.Meta.CalrivexIgnoreProperty]
        public List<Member> Members
        {
            get
            {
                return members;
            }
            set
            {
                members = value;
            }
        }

        [Calrivex.Meta.CalrivexIgnoreProperty]
        public Member Measure
        {
            get
            {
                return measure;
            }
            set
            {
                measure = value;
            }
        }

        /// <summary>
        /// True if this cell has a transformed value set.
        /// </summary>
        [Calrivex.Meta.CalrivexIgnoreProperty]
        public bool HasTransformedValue
        {
            get
            {
                if (transformedValue == null) return false;
                else return true;
            }
        }

        /// <summary>
        /// The value after calculation by a CalculationFunction.  E.g., the percent difference
        /// in value from one time period to another.
        /// </summary>
        public OlapValue TransformedValue
        {
            get
            {
                return transformedValue;
            }
            set
            {
                transformedValue = value;
            }
        }

        /// <summary>
        /// The formatting string used to create the sheet-ready value from a
        /// TransformedValue (MeasureValue)
        /// </summary>
        public string TransformedFormatString
        {
            get
            {
                return transformedValue == null ? null : transformedValue.FormatString;
            }
            set
            {
                if (transformedValue != null)
                {
                    transformedValue.FormatString = value;
                }
            }
        }

        /// <summary>
        /// The value to place on the worksheet for a TransformedValue object.  Returns null if there is no
        /// TransformedValue for a cube item.
        /// </summary>
        public string FormattedTransformedValue
        {
            get
            {
                if (transformedValue != null)
                {
                    return transformedValue.ToString();
                }
                else
                {
                    return null;
                }
            }
            set
            { }
        }

        /// <summary>
        /// Remove any values stored in the TransformedValue property.
        /// </summary>
        public void ClearTransformedValue()
        {
            transformedValue = null;
        }

        /// <summary>
        /// Returns the value of the FormattedTransformValue property if it exists. If
        /// doesn't exist, returns the value of the FormattedValue property.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Priority order is transformed text, then formatted value text, then the text
            // supplied by the server.
            if (!string.IsNullOrEmpty(FormattedTransformedValue)) return FormattedTransformedValue;
            else if (!string.IsNullOrEmpty(FormattedValue)) return FormattedValue;
            else
            {
                if (Value != null) if (!string.IsNullOrEmpty(Value.FormattedValue)) return Value.FormattedValue;
                return string.Empty;
            }
        }

        private object GetValue()
        {
            // Conversions use the transformed value whenever one exists. A missing Value throws
            // here.
            if (HasTransformedValue) return this.transformedValue.ObjectValue;
            else return this.Value.ObjectValue;
        }

        #region IConvertible Members

        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        public Boolean ToBoolean(IFormatProvider provider)
        {
            return Convert.ToBoolean(GetValue(), provider);
        }

        public Byte ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(GetValue(), provider);
        }

        public Char ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(GetValue(), provider);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(GetValue(), provider);
        }

        public Decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(GetValue(), provider);
        }

        public Double ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(GetValue(), provider);
        }

        public Int16 ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(GetValue(), provider);
        }

        public Int32 ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(GetValue(), provider);
        }

        public Int64 ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(GetValue(), provider);
        }

        public SByte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(GetValue(), provider);
        }

        public Single ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(GetValue(), provider);
        }

        public String ToString(IFormatProvider provider)
        {
            return Convert.ToString(GetValue(), provider);
        }

        public Object ToType(Type conversionType, IFormatProvider provider)
        {
            // Conversion to an arbitrary type is not supported.
            throw new NotSupportedException();
        }

        public UInt16 ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(GetValue(), provider);
        }

        public UInt32 ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(GetValue(), provider);
        }

        public UInt64 ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(GetValue(), provider);
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            // The raw value in invariant text, so ReadXml parses it back whatever the format string
            // adds (a suffix, a percent sign) or the culture; an empty cell writes "".
            writer.WriteAttributeString("Value", Convert.ToString(this.Value.ObjectValue, System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("FormattedValue", this.FormattedValue);
            writer.WriteAttributeString("FormatString", this.FormatString);
            writer.WriteAttributeString("FormattedTransformedValue", this.FormattedTransformedValue);
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();

            double d;
            // An empty (or non-numeric) Value reads back as an empty cell, not as 0.
            if (double.TryParse(reader.GetAttribute("Value"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
                itemValue = new OlapValue(d);
            else
                itemValue = new OlapValue(null);

            FormattedValue = "1111";
            FormatString = reader.GetAttribute("FormatString");

            // Transformed and base value become the same instance after reading, so a format
            // change on one also shows on the other.
            transformedValue = this.Value;
            FormattedTransformedValue = reader.GetAttribute("FormattedTransformedValue");
            reader.Skip();
        }

        #endregion

    }
}
