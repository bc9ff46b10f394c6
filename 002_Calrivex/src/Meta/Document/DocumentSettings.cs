/*
 * Per-document settings kept as keyed values: names, location, query, axes, cube, position and
 * display options. Most properties carry CalrivexIgnoreProperty; GroupingDirection, Mode,
 * DocumentQuery and MergeCells do not. Some setters use the indexer and others SetValue, each with
 * the same key string its getter reads. ToString lists every non-null value.
 */
namespace Calrivex.Meta.Document
{
	using Calrivex.Lib.Configuration;
	using Calrivex.Lib.Core;
	using Calrivex.Meta.Presentation;
	
	public class DocumentSettings : GenericConfiguration
	{

        #region Properties

		[CalrivexIgnoreProperty]
        public virtual string Name
        {
            get { return GetValue<string>("Name"); }
            set { this["Name"] = value; }
        }

		[CalrivexIgnoreProperty]
		public virtual string DocumentDescription
		{
			get { return GetValue<string>("DocumentDescription"); }
			set { this["DocumentDescription"] = value; }
		}

		[CalrivexIgnoreProperty]
		public virtual string Location
		{
			get { return GetValue<string>("Location"); }
			set { this["Location"] = value; }
		}

		[CalrivexIgnoreProperty]
        public virtual string Configuration
        {
            get { return GetValue<string>("Configuration"); }
            set { this["Configuration"] = value; }
        }

		/// <summary>
		/// The setter writes through the indexer rather than SetValue.
		/// </summary>
		public virtual DirectionEnum GroupingDirection
		{
			get { return GetValue<DirectionEnum>("GroupingDirection"); }
			set { this["GroupingDirection"] = value; }
		}

		[CalrivexIgnoreProperty]
        public virtual ReportTypeEnum ReportType
        {
			get { return GetValue<ReportTypeEnum>("ReportType"); }
			set { SetValue("ReportType", value); }
        }

        public virtual VisualizationModeEnum Mode
        {
            get { return GetValue<VisualizationModeEnum>("Mode"); }
            set { SetValue("Mode", value); }
        }


		[CalrivexIgnoreProperty]
        public virtual string SaveKey
        {
            get { return GetValue<string>("SaveKey"); }
            set { SetValue("SaveKey", value); }
        }

		[CalrivexIgnoreProperty]
        public virtual string SaveGroupId
        {
            get { return GetValue<string>("SaveGroupId"); }
            set { SetValue("SaveGroupId", value); }
        }

		[CalrivexIgnoreProperty]
        public virtual bool MeasureInColumn
        {
            get { return GetValue<bool>("MeasureInColumn"); }
            set { SetValue("MeasureInColumn", value); }
        }

        public virtual MetaQuery DocumentQuery
        {
            get { return GetValue<MetaQuery>("DocumentQuery"); }
            set { SetValue("DocumentQuery", value); }
        }

		[CalrivexIgnoreProperty]
        public virtual QueryAxes AxesMembers
        {
            get { return GetValue<QueryAxes>("AxesMembers"); }
            set { SetValue("AxesMembers", value); }
        }

		[CalrivexIgnoreProperty]
        public virtual PositionSettings Position
        {
            get { return GetValue<PositionSettings>("Position"); }
            set { SetValue("Position", value); }
        }

		[CalrivexIgnoreProperty]
        public virtual MetaCube DocumentCube
        {
            get { return GetValue<MetaCube>("DocumentCube"); }
            set { SetValue("DocumentCube", value); }
        }

        /// <summary>
        /// Stored under the key "table.merge", not under the property name. The value may be a
        /// string or a bool.
        /// </summary>
        public virtual bool MergeCells
        {
            get { 
                // The string test is case-sensitive: only "false" gives false, while "False", "0"
                // or an empty string all give true.
                if (this.GetValue<object>("table.merge") is string)
                    return (string)this.GetValue<object>("table.merge")=="false" ? false : true;
                else
                    return this.GetValue<bool>("table.merge");                
            }
            set { SetValue("table.merge", value); }
        }
		#endregion Properties
		
		#region Overrides
		
		/// <summary>
		/// Each non-null value becomes "key:value;\r\n"; a Name of "Sales" gives "Name:Sales;\r\n".
		/// </summary>
		public override string ToString()
		{
			string result=string.Empty;
			foreach(string key in this.Values.Keys) {
				if (this.Values[key]==null)
					continue;
				result+=string.Format("{0}:{1};\r\n",key,this.Values[key].ToString());
			}
			return result;
		}
		#endregion Overrides


	}
}
