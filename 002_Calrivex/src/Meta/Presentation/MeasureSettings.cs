/*
 * Stores display options for one measure in the keyed store: caption, UniqueName, display type,
 * and a format string with a FormatExists flag. ToString renders them as key:value lines.
 */
using Calrivex.Lib.Configuration;
using System.Xml.Serialization;

namespace Calrivex.Meta.Presentation
{
    public class MeasureSettings : GenericConfiguration, IPresentationSetting
    {

        #region Properties
        [CalrivexIgnoreProperty]
        public virtual string MeasureCaption { get { return GetValue<string>("MeasureCaption"); } set { SetValue("MeasureCaption", value); } }

	    [CalrivexIgnoreProperty]
        public virtual string UniqueName { get { return GetValue<string>("UniqueName"); } set { SetValue("UniqueName", value); } }

        [CalrivexIgnoreProperty]
        public virtual string DisplayType { get { return GetValue<string>("DisplayType"); } set { SetValue("DisplayType", value); } }

        /// <summary>
        /// FormatExists is its own key and is not derived from Format, so the flag can be true
        /// while Format is null or empty.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual bool FormatExists { get { return GetValue<bool>("FormatExists"); } set { SetValue("FormatExists", value); } }

        [CalrivexIgnoreProperty]
        public virtual string Format { get { return GetValue<string>("Format"); } set { SetValue("Format", value); } }
        #endregion
        
        /// <summary>
        /// Null entries are skipped, but an empty Format still prints as "Format:;".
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
