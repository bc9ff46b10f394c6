/*
 * Collects chart options as separately keyed values in the inherited store and renders them as
 * key:value lines. The options cover an Alpha value, a box flag and graph type, the last measure,
 * several show flags, cluster overlap and width, an offset and a schema name. No property reads or
 * adjusts another, so combinations such as ShowStacked with ShowInverted are stored exactly as
 * given.
 */
using Calrivex.Lib.Configuration;
using System.Xml.Serialization;

namespace Calrivex.Meta.Presentation
{
    public class OtherChartSettings : GenericConfiguration, IPresentationSetting
    {
        #region Properties

        /// <summary>
        /// Alpha, ClusterOverlap, ClusterWidth and Offset are plain ints, and their setters hand
        /// any value to SetValue without a range check.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual int Alpha { get { return GetValue<int>("Alpha"); } set { SetValue("Alpha", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool Boxed { get { return GetValue<bool>("Boxed"); } set { SetValue("Boxed", value); } }

        /// <summary>
        /// GraphType is a GraphTypeEnum, so ToString prints its member name, or its number when the
        /// stored value is not a defined member.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual GraphTypeEnum GraphType { get { return GetValue<GraphTypeEnum>("GraphType"); } set { SetValue("GraphType", value); } }

        [CalrivexIgnoreProperty]
        public virtual string LastMeasure { get { return GetValue<string>("LastMeasure"); } set { SetValue("LastMeasure", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool ShowCurrentMemberGraph { get { return GetValue<bool>("ShowCurrentMemberGraph"); } set { SetValue("ShowCurrentMemberGraph", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool ShowInverted { get { return GetValue<bool>("ShowInverted"); } set { SetValue("ShowInverted", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool ShowOutline { get { return GetValue<bool>("ShowOutline"); } set { SetValue("ShowOutline", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool ShowStacked { get { return GetValue<bool>("ShowStacked"); } set { SetValue("ShowStacked", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool Visible { get { return GetValue<bool>("Visible"); } set { SetValue("Visible", value); } }

        [CalrivexIgnoreProperty]
        public virtual int ClusterOverlap { get { return GetValue<int>("ClusterOverlap"); } set { SetValue("ClusterOverlap", value); } }

        [CalrivexIgnoreProperty]
        public virtual int ClusterWidth { get { return GetValue<int>("ClusterWidth"); } set { SetValue("ClusterWidth", value); } }

	    [CalrivexIgnoreProperty]
        public virtual int Offset { get { return GetValue<int>("Offset"); } set { SetValue("Offset", value); } }

        [CalrivexIgnoreProperty]
        public virtual string SchemaName { get { return GetValue<string>("SchemaName"); } set { SetValue("SchemaName", value); } }
        #endregion
        
        /// <summary>
        /// Uses the same walk as the other settings classes: keys in store order, nulls skipped,
        /// and each value written through its own ToString.
        /// </summary>
        public override string ToString()
        {
            string ret = string.Empty;
            foreach (string key in base.Values.Keys)
            {
                if (base.Values[key] == null) continue;
                ret += string.Format("{0}:{1};\r\n", key, base.Values[key].ToString());
            }
            return ret;
        }
    }
}
