/*
 * Represents a measure cell: a MemberItem whose IsMeasure is always true, with a numeric range,
 * minimum and maximum thresholds with back colors, a format string and a mini-chart display
 * setting. Identity is the unique name ignoring case in both Equals and GetHashCode, so two items
 * that differ only in case count as one in hash-based collections. Implicit conversions let a
 * measure stand in for a Member or a unique-name string, and turn a plain name into a MeasureItem
 * by wrapping it as [Measures].[name] unless it already has that prefix.
 */
namespace Calrivex.Lib.Olap.Data
{
    using System;
    using Calrivex.Lib.Configuration;
    using Calrivex.Lib.Olap.Structure;
    using Color = System.Drawing.Color;

    /// <summary>
    /// This class represents the the table cell on overview table in Calrivex client. This entity is responsible
    /// for the cell value and config information.
    /// </summary>
    /// <projname>Calrivex.Lib.Olap</projname>
    public class MeasureItem : MemberItem
    {
        bool isNumeric = false;

        /// <summary>
        /// MeasureMinValue and MeasureMaxValue start at 0 and are separate from MinimumValue and
        /// MaximumValue below, which are paired with their own back colors.
        /// </summary>
        double measureMinValue = 0;

        double measureMaxValue = 0;

        bool isExceptionDefined;

        double maximumValue;

        double minimumValue;

        /// <summary>
        /// As a struct, Color defaults to Color.Empty until a value is assigned.
        /// </summary>
        Color minimumBackColor;

        Color maximumBackColor;

        /// <summary>
        /// Custom numeric format with thousands separators, at least one integer digit and two
        /// decimals, so 1234.5 renders as 1,234.50 and 0.5 as 0.50.
        /// </summary>
        string formatString = "#,#0.00";

        private IMiniChartConfiguration _Display;

        public MeasureItem()
           
        {
        }

        public MeasureItem(Coord c)
            : base(c.Caption, c.UniqueName, c.AxisIndex)
        {
        }

        public MeasureItem(string memberCaption, string memberUniqueName, int axis)
            : base(memberCaption, memberUniqueName, axis)
        {          
        }

        /// <summary>
        /// Copies one property at a time through the setters. Display is assigned, not cloned, so
        /// the copy and the source share the same configuration object. A new property must be
        /// added here, or copies will lose it.
        /// </summary>
        public MeasureItem(MeasureItem mi)
        {
            this.Axis = mi.Axis;
            this.Caption = mi.Caption;
            this.Column = mi.Column;
            this.Display = mi.Display;
            this.FormatString = mi.FormatString;
            this.HierarchyCaption = mi.HierarchyCaption;
            this.HierarchyUniqueName = mi.HierarchyUniqueName;
            this.IsExceptionDefined = mi.IsExceptionDefined;
            this.IsNumeric = mi.IsNumeric;
            this.LevelCaption = mi.LevelCaption;
            this.LevelDepth = mi.LevelDepth;
            this.LevelUniqueName = mi.LevelUniqueName;
            this.MaximumBackColor = mi.MaximumBackColor;
            this.MaximumValue = mi.MaximumValue;
            this.MeasureMaxValue = mi.MeasureMaxValue;
            this.MeasureMinValue = mi.MeasureMinValue;
            this.MinimumBackColor = mi.MinimumBackColor;
            this.MinimumValue = mi.MinimumValue;
            this.Row = mi.Row;
            this.UniqueName = mi.UniqueName;
        }

        public bool IsNumeric
        {
            get
            {
                return isNumeric;
            }
            set
            {
                isNumeric = value;
            }
        }

        public double MeasureMinValue
        {
            get
            {
                return measureMinValue;
            }
            set
            {
                measureMinValue = value;
            }
        }

        public double MeasureMaxValue
        {
            get
            {
                return measureMaxValue;
            }
            set
            {
                measureMaxValue = value;
            }
        }

        public bool IsExceptionDefined
        {
            get
            {
                return isExceptionDefined;
            }
            set
            {
                isExceptionDefined = value;
            }
        }

        public double MaximumValue
        {
            get
            {
                return maximumValue;
            }
            set
            {
                maximumValue = value;
            }
        }

        public double MinimumValue
        {
            get
            {
                return minimumValue;
            }
            set
            {
                minimumValue = value;
            }
        }

        public Color MinimumBackColor
        {
            get
            {
                return minimumBackColor;
            }
            set
            {
                minimumBackColor = value;
            }
        }
        
        public Color MaximumBackColor
        {
            get
            {
                return maximumBackColor;
            }
            set
            {
                maximumBackColor = value;
            }
        }

        /// <summary>
        /// Gets a value indicating that this item is a measure.
        /// </summary>
        /// <returns>Always true</returns>
        public override bool IsMeasure
        {
            get
            {
                return true;
            }

        }

        /// <summary>
        /// The value of the type of the literal to be formatted.
        /// </summary>
        public string FormatString
        {
            get
            {
                return formatString;
            }
            set
            {
                formatString = value;
            }
        }

        public IMiniChartConfiguration Display
        {
            get { return _Display; }
            set { _Display = value; }
        }

        #region << Utility Methods >>
        /// <summary>
        /// Lowercases the unique name so the hash agrees with the case-insensitive Equals; a null
        /// uniqueName throws here.
        /// </summary>
        public override int GetHashCode()
        {
            return this.uniqueName.ToLower().GetHashCode();
        }

        /// <summary>
        /// Two MeasureItems are equal when their unique names match ignoring case, so
        /// [Measures].[Sales] equals [measures].[sales]. Any other object, including null, goes to
        /// the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool isEquals = false;

            if (!(obj is MeasureItem))
                isEquals = base.Equals(obj);
            else
                isEquals = ((MeasureItem)obj).UniqueName.ToLower() == this.UniqueName.ToLower();

            return isEquals;
        }

        /// <summary>
        /// This method gets the unique name of a measure and returns the member name
        /// </summary>
        /// <param name="uniqueName">Unique name of the member</param>
        /// <returns>Member name of the unique name</returns>
        public static string ExtractCaption(string uniqueName)
        {
            return Member.ExtractCaption(uniqueName);
        }

        public static implicit operator Member(MeasureItem v1)
        {
            Member measure = null;
            // A null item skips construction and converts to a null Member; otherwise the unique
            // name fills both of the first two arguments.
            if((MemberItem)v1 != null)
            {
                measure = new Member(v1.UniqueName, v1.UniqueName, v1.caption);
            }

            return measure;
        }

        public static implicit operator string(MeasureItem v1)
        {
            string result=string.Empty;
            // A null item converts to an empty string rather than null.
            if ((MemberItem)v1 != null)
            {
                result = v1.UniqueName;
            }
            return result;
        }
        public static implicit operator MeasureItem(string v1)
        {
            // A name that does not already start with [Measures].[ in any letter case is wrapped,
            // so Sales becomes [Measures].[Sales] while [measures].[Sales] is kept as it is. The
            // caption is taken from the raw input, and the axis is -1. Null yields an item with an
            // empty caption and an empty unique name.
            if (v1 != null)
                return new MeasureItem(ExtractCaption(v1), (v1.ToLower().StartsWith("[measures].[") ? v1 : string.Format("[Measures].[{0}]", v1)), -1);
            else
                return new MeasureItem(string.Empty, string.Empty, -1);
        }
        #endregion

    }
}
