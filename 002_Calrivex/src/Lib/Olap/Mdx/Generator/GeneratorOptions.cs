/*
 * A serializable bag of booleans that steer MDX generation, with no logic beyond storing them. The
 * constructor's defaults are NON EMPTY on columns and rows, a plain CrossJoin, no Distinct wrapper
 * and .AllMembers for levels. UseCellProperty starts off, while each individual CP flag starts on.
 * Axis_OLD reads NonEmptyCrossJoin, AllMembers and AllowDistinctMembers.
 */
namespace Calrivex.Lib.Olap.Mdx.Generator
{
    using System;

    using Calrivex.Lib.Core;

    [Serializable]
    public class GeneratorOptions
    {
        /// <summary>
        /// Axis_OLD chooses NonEmptyCrossJoin over CrossJoin on this flag, and appends the set
        /// count only when it is true.
        /// </summary>
        private bool _nonEmptyCrossJoin;
        private bool _nonEmptyColumns;
        private bool _nonEmptyRows;
        /// <summary>
        /// When true, Axis_OLD wraps the whole axis set in Distinct ( ... ), even when the set is
        /// empty.
        /// </summary>
        private bool _allowDistinctMembers;
        /// <summary>
        /// Chooses the suffix that Axis_OLD appends to Level elements: .AllMembers when true and
        /// .Members when false.
        /// </summary>
        private bool _allMembers;

        /// <summary>
        /// Master switch for cell properties, off by default. The CP flags below match by name the
        /// standard MDX cell properties VALUE, FORMATTED_VALUE, CELL_ORDINAL, FORMAT_STRING,
        /// BACK_COLOR, FORE_COLOR, FONT_SIZE and FONT_FLAGS.
        /// </summary>
        private bool _useCellProperty;
        private bool _cpValue;
        private bool _cpFormattedValue;
        private bool _cpCellOrdinal;
        private bool _cpFormatString;
        private bool _cpBackColor;
        private bool _cpForeColor;
        private bool _cpFontSize;
        private bool _cpFontFlags;

        public GeneratorOptions() {
            this.NonEmptyCrossJoin = false;
            this.NonEmptyColumns = true;
            this.NonEmptyRows = true;
            this.AllowDistinctMembers = false;
            this.AllMembers = true;

            this.UseCellProperty = false;
            this.CPValue = true;
            this.CPFormattedValue = true;
            this.CPCellOrdinal = true;
            this.CPFormatString = true;
            this.CPBackColor = true;
            this.CPForeColor = true;
            this.CPFontSize = true;
            this.CPFontFlags = true;
        }

        public bool NonEmptyCrossJoin {
            get { return this._nonEmptyCrossJoin; }
            set { this._nonEmptyCrossJoin = value; }
        }

        public bool NonEmptyColumns {
            get { return this._nonEmptyColumns; }
            set { this._nonEmptyColumns = value; }
        }

        public bool NonEmptyRows {
            get { return this._nonEmptyRows; }
            set { this._nonEmptyRows = value; }
        }

        public bool AllowDistinctMembers {
            get { return this._allowDistinctMembers; }
            set { this._allowDistinctMembers = value; }
        }

        public bool AllMembers {
            get { return this._allMembers; }
            set { this._allMembers = value; }
        }

        public bool UseCellProperty {
            get { return this._useCellProperty; }
            set { this._useCellProperty = value; }
        }

        public bool CPValue {
            get { return this._cpValue; }
            set { this._cpValue = value; }
        }

        public bool CPFormattedValue {
            get { return this._cpFormattedValue; }
            set { this._cpFormattedValue = value; }
        }

        public bool CPCellOrdinal {
            get { return this._cpCellOrdinal; }
            set { this._cpCellOrdinal = value; }
        }

        public bool CPFormatString {
            get { return this._cpFormatString; }
            set { this._cpFormatString = value; }
        }

        public bool CPBackColor {
            get { return this._cpBackColor; }
            set { this._cpBackColor = value; }
        }

        public bool CPForeColor {
            get { return this._cpForeColor; }
            set { this._cpForeColor = value; }
        }

        public bool CPFontSize {
            get { return this._cpFontSize; }
            set { this._cpFontSize = value; }
        }

        public bool CPFontFlags {
            get { return this._cpFontFlags; }
            set { this._cpFontFlags = value; }
        }
    }
}
