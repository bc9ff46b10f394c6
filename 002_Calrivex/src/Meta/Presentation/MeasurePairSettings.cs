/*
 * Stores two measure names, each with its own format string, plus an enabled flag, all in the
 * keyed store.
 */
using Calrivex.Lib.Configuration;
using System.Xml.Serialization;

namespace Calrivex.Meta.Presentation
{
    public class MeasurePairSettings : GenericConfiguration, IPresentationSetting
    {
        #region Properties

        /// <summary>
        /// The other properties never consult this flag, so MeasurePair1 and MeasurePair2 keep
        /// their values whether it is on or off.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual bool MeasurePairEnabled { get { return GetValue<bool>("MeasurePairEnabled"); } set { SetValue("MeasurePairEnabled", value); } }

        [CalrivexIgnoreProperty]
        public virtual string MeasurePair1 { get { return GetValue<string>("MeasurePair1"); } set { SetValue("MeasurePair1", value); } }

        [CalrivexIgnoreProperty]
        public virtual string MeasurePair2 { get { return GetValue<string>("MeasurePair2"); } set { SetValue("MeasurePair2", value); } }

        [CalrivexIgnoreProperty]
        public virtual string MeasurePair1Format { get { return GetValue<string>("MeasurePair1Format"); } set { SetValue("MeasurePair1Format", value); } }

        [CalrivexIgnoreProperty]
        public virtual string MeasurePair2Format { get { return GetValue<string>("MeasurePair2Format"); } set { SetValue("MeasurePair2Format", value); } }
        #endregion
        
        /// <summary>
        /// Walks the stored keys and writes key:value lines while skipping nulls, so a format
        /// string set to null leaves no line.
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
