/*
 * Keeps chart legend options in the keyed store. It can be filled from a GraphLegend by copying
 * that legend's compass position, orientation, enabled flag and reversed flag.
 */
using Calrivex.Lib.Configuration;
using System.Xml.Serialization;
using Calrivex.Lib.CP3;

namespace Calrivex.Meta.Presentation
{
    public class LegendSettings : GenericConfiguration, IPresentationSetting
    {
        #region Constructors

        public LegendSettings() { }
        /// <summary>
        /// The casts convert by numeric value, so CompassEnum and OrientationEnum must line up with
        /// the legend's values. A number with no matching member becomes an undefined enum value
        /// rather than an error. Enabled is copied into Visible.
        /// </summary>
        public LegendSettings(GraphLegend legend)
        {
            Compass = (CompassEnum)legend.Compass;
            Orientation = (OrientationEnum)legend.Orientation;
            Visible = legend.Enabled;
            Reversed = legend.Reversed;
        }

        #endregion

        #region Properties
                
        [CalrivexIgnoreProperty]
        public virtual CompassEnum Compass { get { return GetValue<CompassEnum>("Compass"); } set { SetValue("Compass", value); } }
        
        [CalrivexIgnoreProperty]
        public virtual OrientationEnum Orientation { get { return GetValue<OrientationEnum>("Orientation"); } set { SetValue("Orientation", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool Reversed { get { return GetValue<bool>("Reversed"); } set { SetValue("Reversed", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool Visible { get { return GetValue<bool>("Visible"); } set { SetValue("Visible", value); } }
        #endregion
        
        /// <summary>
        /// Uses the same key:value line format as the other settings classes, with null entries
        /// left out.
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
