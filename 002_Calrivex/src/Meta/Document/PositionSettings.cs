/*
 * Records where an item is placed: dashboard, group, panel and sheet by index and ID, the group
 * name, group and panel lags plus a general lag, the panel direction, and the starting row, column
 * and spans of a cell range. Each value is kept as a named entry in the GenericConfiguration
 * store. Every property maps to GetValue<T> and SetValue with a key equal to its name. ToString
 * writes all non-null entries as 'key:value;' lines, with no special handling for any value type.
 */
using System;

using Calrivex.Lib.Configuration;
using Calrivex.Meta.Presentation;


namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Position settings description
    /// </summary>
    public class PositionSettings : GenericConfiguration
    {

        /// <summary>
        /// Each level is identified twice, by an Int32 index and a String ID (DashboardIndex and
        /// DashboardID, and likewise for group, panel and sheet). The class stores both without
        /// checking that they agree.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 DashboardIndex
        {
            get { return base.GetValue<Int32>("DashboardIndex"); }
            set { SetValue("DashboardIndex", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String DashboardID
        {
            get { return base.GetValue<String>("DashboardID"); }
            set { SetValue("DashboardID", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Int32 GroupIndex
        {
            get { return base.GetValue<Int32>("GroupIndex"); }
            set { SetValue("GroupIndex", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String GroupID
        {
            get { return base.GetValue<String>("GroupID"); }
            set { SetValue("GroupID", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String GroupName
        {
            get { return base.GetValue<String>("GroupName"); }
            set { SetValue("GroupName", value); }
        }


        /// <summary>
        /// GroupLag, PanelLag and Lag are plain integers, and no range or sign is enforced on them
        /// in this class.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 GroupLag
        {
            get { return base.GetValue<Int32>("GroupLag"); }
            set { SetValue("GroupLag", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Int32 PanelIndex
        {
            get { return base.GetValue<Int32>("PanelIndex"); }
            set { SetValue("PanelIndex", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String PanelID
        {
            get { return base.GetValue<String>("PanelID"); }
            set { SetValue("PanelID", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Int32 PanelLag
        {
            get { return base.GetValue<Int32>("PanelLag"); }
            set { SetValue("PanelLag", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Int32 Lag
        {
            get { return base.GetValue<Int32>("Lag"); }
            set { SetValue("Lag", value); }
        }


        /// <summary>
        /// PanelDirection uses DirectionEnum from the Presentation namespace, a different type from
        /// the DirectionOptionEnum used by ParentMember and QueryAxisMember.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual DirectionEnum PanelDirection
        {
            get { return base.GetValue<DirectionEnum>("PanelDirection"); }
            set { SetValue("PanelDirection", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Int32 SheetIndex
        {
            get { return base.GetValue<Int32>("SheetIndex"); }
            set { SetValue("SheetIndex", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String SheetID
        {
            get { return base.GetValue<String>("SheetID"); }
            set { SetValue("SheetID", value); }
        }


        /// <summary>
        /// StartingRow, StartingColumn, RowSpan and ColumnSpan are stored as given; nothing here
        /// checks that spans are positive or that the range fits a sheet.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 StartingRow
        {
            get { return base.GetValue<Int32>("StartingRow"); }
            set { SetValue("StartingRow", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Int32 StartingColumn
        {
            get { return base.GetValue<Int32>("StartingColumn"); }
            set { SetValue("StartingColumn", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Int32 RowSpan
        {
            get { return base.GetValue<Int32>("RowSpan"); }
            set { SetValue("RowSpan", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Int32 ColumnSpan
        {
            get { return base.GetValue<Int32>("ColumnSpan"); }
            set { SetValue("ColumnSpan", value); }
        }

        // to string method

        public override String ToString()
        {
            // Every entry takes the same 'key:value;' plus CRLF form. For example, StartingRow = 3
            // and RowSpan = 2 print as 'StartingRow:3;' and 'RowSpan:2;' on separate lines, in the
            // order Values.Keys enumerates them; null entries are skipped.
            String result = String.Empty;

            foreach (String key in Values.Keys)
            {
                if (Values[key] == null)
                {
                    continue;
                }

                result += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
            }

            return result;
        }

    }
}
