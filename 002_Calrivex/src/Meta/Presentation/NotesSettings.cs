/*
 * Stores a notes flag and the notes text in the keyed store and prints them as key:value lines.
 */
using Calrivex.Lib.Configuration;
using System.Xml.Serialization;

namespace Calrivex.Meta.Presentation
{
    public class NotesSettings : GenericConfiguration, IPresentationSetting
    {
        #region Properties

        [CalrivexIgnoreProperty]
        public virtual bool NotesEnabled { get { return GetValue<bool>("NotesEnabled"); } set { SetValue("NotesEnabled", value); } }

        [CalrivexIgnoreProperty]
        public virtual string NotesText { get { return GetValue<string>("NotesText"); } set { SetValue("NotesText", value); } }
        #endregion

        /// <summary>
        /// NotesText is written as is, with no escaping, so any semicolons or line breaks in it
        /// appear inside its line of output.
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
