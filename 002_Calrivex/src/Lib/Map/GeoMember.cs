using System;
using System.Collections.Generic;
using Calrivex.Meta;

namespace Calrivex.Lib.Map
{
    /// <summary>
    /// One member of the geo hierarchy shown on the map: the OLAP member, the keyword its shape
    /// is looked up by, where it sits in the report's table and the views drawn for it.
    /// </summary>
    [Serializable]
    public class GeoMember
    {
        private Olap.Data.MemberItem memberItem;
        private GeoQuery query;
        private string elementQuery;
        private bool isSelected;
        private List<int> geoMemberTableLocation = new List<int>();
        private List<GeoView> views = new List<GeoView>();

        [NonSerialized]
        private CP3.Report report;
        [NonSerialized]
        private Olap.Data.OlapTable table;

        public GeoMember()
        {
        }

        /// <summary>
        /// A member of query found in the report query is mapping; elementQuery is the keyword
        /// the member's shape is looked up by.
        /// </summary>
        public GeoMember(Olap.Data.MemberItem memberItem, GeoQuery query, string elementQuery)
        {
            this.memberItem = memberItem;
            this.query = query;
            this.elementQuery = elementQuery;
            if (query != null)
            {
                report = query.mappedReport;
                table = query.mappedTable;
            }
        }

        public Olap.Data.MemberItem MemberItem
        {
            get { return memberItem; }
            set { memberItem = value; }
        }

        public string UniqueName
        {
            get { return memberItem == null ? null : memberItem.UniqueName; }
        }

        public string Caption
        {
            get { return memberItem == null ? null : memberItem.Caption; }
        }

        public int LevelDepth
        {
            get { return memberItem == null ? 0 : memberItem.LevelDepth; }
        }

        /// <summary>
        /// Keyword the member's shape is looked up by ("country,state,city" for a city).
        /// </summary>
        public string ElementQuery
        {
            get { return elementQuery; }
            set
            {
                elementQuery = value;
                if (query != null) query.RaiseGeoMemberPropertyChanged("ElementQuery");
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                if (query != null) query.RaiseGeoMemberPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// The rows (geo hierarchy on rows) or columns of Table where the member is found.
        /// </summary>
        public List<int> GeoMemberTableLocation
        {
            get { return geoMemberTableLocation; }
            set { geoMemberTableLocation = value; }
        }

        /// <summary>
        /// What is drawn for the member on the map (bubbles, chart, table, mini graphs).
        /// </summary>
        public List<GeoView> Views
        {
            get { return views; }
            set { views = value; }
        }

        /// <summary>
        /// The report the member was mapped from; a member taken over by a new mapping (which
        /// clears it) gives the report its query was mapped from.
        /// </summary>
        [CalrivexIgnoreProperty]
        public CP3.Report Report
        {
            get { return report ?? (query == null ? null : query.mappedReport); }
            set { report = value; }
        }

        /// <summary>
        /// The report's table the member was mapped from.
        /// </summary>
        [CalrivexIgnoreProperty]
        public Olap.Data.OlapTable Table
        {
            get { return table ?? (query == null ? null : query.mappedTable); }
            set { table = value; }
        }

        /// <summary>
        /// The id a designer document names the member by.
        /// </summary>
        public object MemberId { get; set; }

        /// <summary>
        /// The member above this one in the geo hierarchy (a city's country).
        /// </summary>
        [CalrivexIgnoreProperty]
        public GeoMember Parent { get; set; }

        /// <summary>
        /// Set while the member's selection is being changed by its own view, so a designer
        /// syncing the selection leaves it alone.
        /// </summary>
        public bool Handled { get; set; }
    }
}
