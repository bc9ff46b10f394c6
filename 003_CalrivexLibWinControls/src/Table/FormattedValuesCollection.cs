/*
 * Stores cell values with their formatted text and format string, keyed by a Point whose X is the
 * row and Y the column. FormattedValue wraps an OlapValue, FormattedValues is the dictionary of
 * them, and FormattedValuesCollection adds row/column access plus flags for the kinds of
 * formatting data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Calrivex.Lib.Olap.Data;

namespace Calrivex.Lib.WinControls.Table
{
    /// <summary>
    /// Holds formatted values and formatting information for a value
    /// </summary>
    class FormattedValue : ValueItem
    {
        public FormattedValue()
            : base()
        {
        }

        public FormattedValue(Object val, string formatted)
        {
            itemValue = new OlapValue(val, formatted);
        }

        public FormattedValue(Object val, string formatted, string formatString)
            : base(val, formatted)
        {
            itemValue.FormatString = formatString;
        }

        public FormattedValue(Object val)
        {
            itemValue = new OlapValue(val);
        }

        public static string GetDefaultFormatStringForType(Type type)
        {
            return OlapValue.GetDefaultFormatStringForType(type);
        }
    }

    /// <summary>
    /// A collection of formatted values keyed by cell position.
    /// </summary>
    class FormattedValues : Dictionary<Point, FormattedValue>
    {
        public FormattedValues() : base()
        {
        }
    }

    /// <summary>
    /// Holds formatted values by row and column, together with flags telling
    /// which kinds of formatting information are present.
    /// </summary>
    class FormattedValuesCollection
    {
        /// <summary>
        /// An alternative to TryGetValue. 
        /// </summary>
        internal FormattedValue this[int row, int col]
        {
            get
            {
                // A missing cell returns a new FormattedValue with a null value, which is not
                // added to Values, so reading never grows the collection.
                tmpPoint.X = row;
                tmpPoint.Y = col;
                if (Values.ContainsKey(tmpPoint))
                    return (Values[tmpPoint]);
                else
                    return new FormattedValue(null);
            }
        }

        internal void Add(int row, int col, FormattedValue f)
        { 
            // Point is a struct, so Dictionary.Add stores a copy of tmpPoint, and refilling
            // tmpPoint later leaves stored keys unchanged. Adding the same row and column twice
            // throws ArgumentException.
            tmpPoint.X = row;
            tmpPoint.Y = col;
            Values.Add(tmpPoint, f);
        }

        /// <summary>
        /// The arguments come as value, format, formatted text, but FormattedValue takes value,
        /// formatted text, format string, so the call below reorders them.
        /// </summary>
        internal void Add(int row, int col, object value, string format, string formatedValue)
        { 
            tmpPoint.X = row;
            tmpPoint.Y = col;
            Values.Add(tmpPoint, new FormattedValue(value, formatedValue, format));
        }

        internal int Count { get { return Values.Count; } }

        /// <summary>
        /// Nothing in this class sets or reads these flags, so they stay false until a caller sets
        /// them.
        /// </summary>
        public bool HasValue { get; set; }
        public bool HasFormattedValue { get; set; }
        public bool HasFormatString { get; set; }
        public bool HasNonEmptyBehavior { get; set; }
        public bool HasBackColor { get; set; }
        public bool HasForeColor { get; set; }
        public bool HasFontSize { get; set; }
        public bool HasFontFlags { get; set; }

        #region Private Members

        internal FormattedValues Values = new FormattedValues();
        private Point tmpPoint = new Point();
        #endregion
    }
}
