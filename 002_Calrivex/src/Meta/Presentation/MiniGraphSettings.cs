/*
 * Holds two mini graph flags, AdditionalStyleEnabled and UnsortedMeasures, in the keyed store and
 * prints them as key:value lines.
 */
using Calrivex.Lib.Configuration;
using System.Xml.Serialization;

namespace Calrivex.Meta.Presentation
{
    public class MiniGraphSettings : GenericConfiguration, IPresentationSetting
    {
        #region Properties

	    [CalrivexIgnoreProperty]
        public virtual bool AdditionalStyleEnabled { get { return GetValue<bool>("AdditionalStyleEnabled"); } set { SetValue("AdditionalStyleEnabled", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool UnsortedMeasures { get { return GetValue<bool>("UnsortedMeasures"); } set { SetValue("UnsortedMeasures", value); } }
        #endregion

        /// <summary>
        /// A stored false prints as "False". Only null entries are left out, so the output lists
        /// every key that holds a value.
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
