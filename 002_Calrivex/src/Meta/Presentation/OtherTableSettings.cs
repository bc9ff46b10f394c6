/*
 * Keeps a table's display options (header lengths, display mode, how results are aggregated, row
 * height and several visibility and merge flags) as entries in the keyed store inherited from
 * GenericConfiguration. No property has a field of its own: each getter and setter passes the same
 * string key to GetValue and SetValue. ToString turns whatever entries the store holds into a text
 * listing.
 */
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Configuration;
using Calrivex.Meta;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Table layout settings held in the keyed store under keys matching the property names.
    /// CalrivexIgnoreProperty marks each wrapper property, so the store entries are what get stored
    /// rather than the properties themselves.
    /// </summary>
    public class OtherTableSettings: GenericConfiguration, IPresentationSetting
    {
		[CalrivexIgnoreProperty]
		public virtual int ColumnHeaderLength
		{
			// The key string here must match the one in the setter, or the two accessors would
			// reach different store entries; the same holds for every property below.
			get { return GetValue<int>("ColumnHeaderLength"); }
			set { SetValue("ColumnHeaderLength", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual TableDisplayModeEnum DisplayMode
		{
			get { return GetValue<TableDisplayModeEnum>("DisplayMode"); }
			set { SetValue("DisplayMode", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual int RowHeaderLength
		{
			get { return GetValue<int>("RowHeaderLength"); }
			set { SetValue("RowHeaderLength", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual AggregateTypeEnum ResultsDisplay
		{
			get { return GetValue<AggregateTypeEnum>("ResultsDisplay"); }
			set { SetValue("ResultsDisplay", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool ColapseExpandExtraColumns
		{
			get { return GetValue<bool>("ColapseExpandExtraColumns"); }
			set { SetValue("ColapseExpandExtraColumns", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool RowNumbersVisible
		{
			get { return GetValue<bool>("RowNumbersVisible"); }
			set { SetValue("RowNumbersVisible", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool BarsVisible
		{
			get { return GetValue<bool>("BarsVisible"); }
			set { SetValue("BarsVisible", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool MergeRows
		{
			get { return GetValue<bool>("MergeRows"); }
			set { SetValue("MergeRows", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool RowHeightEnabled
		{
			get { return GetValue<bool>("RowHeightEnabled"); }
			set { SetValue("RowHeightEnabled", value); }
		}
		
		/// <summary>
		/// RowHeight and RowHeightEnabled are separate entries; this class stores each one without
		/// checking it against the other.
		/// </summary>
		[CalrivexIgnoreProperty]
		public virtual int RowHeight
		{
			get { return GetValue<int>("RowHeight"); }
			set { SetValue("RowHeight", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool Visible
		{
			get { return GetValue<bool>("Visible"); }
			set { SetValue("Visible", value); }
		}

        /// <summary>
        /// Writes one "key:value;\r\n" line for each store entry whose value is not null, in the
        /// order Values.Keys gives them. Null entries are left out and an empty store gives an
        /// empty string. For example, RowHeight 20 and Visible true give
        /// "RowHeight:20;\r\nVisible:True;\r\n", because bool formats as True or False.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else
                    result += string.Format("{0}:{1};\r\n", key, Values[key].ToString());
            return result;
        }

    }

}
