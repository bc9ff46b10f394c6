/*
 * Stores one header or footer entry as four keyed values: a HeaderOrFooter string, a CompassEnum
 * placement, description text and a Visible flag. ToString renders them as key:value lines.
 */
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    public class HeaderFooterSettings : GenericConfiguration, IPresentationSetting
    {
        #region Properties

        [CalrivexIgnoreProperty]
        public virtual string HeaderOrFooter
        {
            // This is a plain string, so any text is accepted; nothing here restricts it to a
            // fixed set of values.
            get { return GetValue<string>("HeaderOrFooter"); }
            set { SetValue("HeaderOrFooter", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual CompassEnum Compass
        {
            get { return GetValue<CompassEnum>("Compass"); }
            set { SetValue("Compass", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string DescriptionText
        {
            get { return GetValue<string>("DescriptionText"); }
            set { SetValue("DescriptionText", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool Visible
        {
            get { return GetValue<bool>("Visible"); }
            set { SetValue("Visible", value); }
        }

        #endregion
        
        /// <summary>
        /// Writes one key:value line per non-null entry. Compass prints as its enum member name, or
        /// as a number when the stored value is not a defined member.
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
