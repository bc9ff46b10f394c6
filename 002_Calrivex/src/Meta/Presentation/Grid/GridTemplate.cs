/*
 * Describes a grid layout. A GridTemplate carries a name and a ColumnTemplates list, and each
 * ColumnTemplate keeps a column's caption, visibility and optional lookup settings in its keyed
 * store. ColumnTemplates adds lookup by column name on top of List. GridTemplate.Columns creates
 * the list on first read, so callers can add columns without checking for null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation.Grid
{
    [Serializable]
    public class ColumnTemplate : GenericConfiguration, IPresentationSetting
    {
        #region Properties

        [CalrivexIgnoreProperty]
        public virtual string Column { get { return GetValue<string>("Column"); } set { SetValue("Column", value); } }
        [CalrivexIgnoreProperty]
        public virtual string Caption { get { return GetValue<string>("Caption"); } set { SetValue("Caption", value); } }
        [CalrivexIgnoreProperty]
        public virtual bool Visible { get { return GetValue<bool>("Visible"); } set { SetValue("Visible", value); } }

        [CalrivexIgnoreProperty]
        public virtual string LookupValueColumn { get { return GetValue<string>("LookupValueColumn"); } set { SetValue("LookupValueColumn", value); } }
        [CalrivexIgnoreProperty]
        public virtual string LookupCaptionColumn { get { return GetValue<string>("LookupCaptionColumn"); } set { SetValue("LookupCaptionColumn", value); } }
        [CalrivexIgnoreProperty]
        public virtual string LookupQuery { get { return GetValue<string>("LookupQuery"); } set { SetValue("LookupQuery", value); } }

        /// <summary>
        /// True only when the query, caption column and value column are all non-null and
        /// non-empty. For example, a query with an empty LookupCaptionColumn gives false. It has no
        /// setter and no store key, so it is recomputed on every read.
        /// </summary>
        public bool HasLookup { get { return !string.IsNullOrEmpty(LookupQuery) && !string.IsNullOrEmpty(LookupCaptionColumn) && !string.IsNullOrEmpty(LookupValueColumn); } }
        #endregion
    }

    [Serializable]
    public class ColumnTemplates : List<ColumnTemplate>
    {
        /// <summary>
        /// Scans the list in order and returns the first template whose Column equals columnName,
        /// using ordinal, case-sensitive string equality. It returns null when nothing matches, and
        /// it never reaches a duplicate that comes after the first match.
        /// </summary>
        public ColumnTemplate this[string columnName]
        {
            get
            {
                foreach (ColumnTemplate ct in this)
                {
                    if (ct.Column == columnName) return ct;
                }
                return null;
            }
        }
    }

    [Serializable]
    public class GridTemplate : GenericConfiguration, IPresentationSetting
    {
        #region Properties

        [CalrivexIgnoreProperty]
        public virtual string Name { get { return GetValue<string>("Name"); } set { SetValue("Name", value); } }

        [CalrivexIgnoreProperty]
        public virtual ColumnTemplates Columns 
        { 
            get 
            { 
                var val = GetValue<ColumnTemplates>("Columns");
                // When the store yields null, a new empty list is stored and then returned, so
                // this getter never returns null.
                if (val == null) { val = new ColumnTemplates(); SetValue("Columns", val); }
                return val; 
            } 
            set { SetValue("Columns", value); } 
        }
        #endregion
    }
}
