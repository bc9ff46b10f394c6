/*
 * Holds the styling of a mini graph on top of PresentationStyle and exposes it through
 * IMiniGraphStyle. The settings cover graph type, red, exception and background switches, bar and
 * box options, min and max colors, and axis, label, font size and rotation values, each under its
 * own key in the inherited store. ToString is the only member with logic: it turns the store into
 * "key:value;" lines and writes SimpleColor values as rgba() with alpha scaled into the 0 to 1
 * range.
 */
using System;
using Calrivex.Lib.Configuration;
using System.Xml.Serialization;

namespace Calrivex.Meta.Presentation
{
    public class MiniGraphStyle : PresentationStyle, IMiniGraphStyle
    {
        #region Properties

        [CalrivexIgnoreProperty]
        public virtual MiniGraphTypeEnum Type { get { return GetValue<MiniGraphTypeEnum>("Type"); } set { SetValue("Type", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool InRed { get { return GetValue<bool>("InRed"); } set { SetValue("InRed", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool UseException { get { return GetValue<bool>("UseException"); } set { SetValue("UseException", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool ManualBackground { get { return GetValue<bool>("ManualBackground"); } set { SetValue("ManualBackground", value); } }

        #region Bar/CBox

        /// <summary>
        /// Srafure and Srafure1 to Srafure3 are four independent flags. No setter clears the
        /// others, so several can be true at once.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual bool Srafure { get { return GetValue<bool>("Srafure"); } set { SetValue("Srafure", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool Srafure1 { get { return GetValue<bool>("Srafure1"); } set { SetValue("Srafure1", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool Srafure2 { get { return GetValue<bool>("Srafure2"); } set { SetValue("Srafure2", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool Srafure3 { get { return GetValue<bool>("Srafure3"); } set { SetValue("Srafure3", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool Outline { get { return GetValue<bool>("Outline"); } set { SetValue("Outline", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool PinRelative { get { return GetValue<bool>("PinRelative"); } set { SetValue("PinRelative", value); } }

	    [CalrivexIgnoreProperty]
        public virtual bool Stacked { get { return GetValue<bool>("Stacked"); } set { SetValue("Stacked", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool Inverted { get { return GetValue<bool>("Inverted"); } set { SetValue("Inverted", value); } }
        #endregion

        #region MinMax
        [CalrivexIgnoreProperty]
        public virtual bool MinMaxDots { get { return GetValue<bool>("MinMaxDots"); } set { SetValue("MinMaxDots", value); } }
        [CalrivexIgnoreProperty]
        public virtual bool MinMaxDefinition { get { return GetValue<bool>("MinMaxDefinition"); } set { SetValue("MinMaxDefinition", value); } }
        /// <summary>
        /// MinColor and MaxColor are stored as SimpleColor values, which ToString writes in rgba
        /// form instead of through their own ToString.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual SimpleColor MinColor { get { return GetValue<SimpleColor>("MinColor"); } set { SetValue("MinColor", value); } }
        [CalrivexIgnoreProperty]
        public virtual SimpleColor MaxColor { get { return GetValue<SimpleColor>("MaxColor"); } set { SetValue("MaxColor", value); } }
        #endregion

        #region Common property

        [CalrivexIgnoreProperty]
        public virtual bool AxisX { get { return GetValue<bool>("AxisX"); } set { SetValue("AxisX", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool AxisY { get { return GetValue<bool>("AxisY"); } set { SetValue("AxisY", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool NumbersY { get { return GetValue<bool>("NumbersY"); } set { SetValue("NumbersY", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool LabelsX { get { return GetValue<bool>("LabelsX"); } set { SetValue("LabelsX", value); } }

	    [CalrivexIgnoreProperty]
        public virtual bool AverageValues { get { return GetValue<bool>("AverageValues"); } set { SetValue("AverageValues", value); } }

        [CalrivexIgnoreProperty]
        public virtual bool MinMaxValues { get { return GetValue<bool>("MinMaxValues"); } set { SetValue("MinMaxValues", value); } }

        /// <summary>
        /// Font sizes and rotations are plain ints. Their setters do no range check, and ToString
        /// prints them with their default formatting.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual int FontSizeX { get { return GetValue<int>("FontSizeX"); } set { SetValue("FontSizeX", value); } }

        [CalrivexIgnoreProperty]
        public virtual int FontSizeY { get { return GetValue<int>("FontSizeY"); } set { SetValue("FontSizeY", value); } }

        [CalrivexIgnoreProperty]
        public virtual int RotationX { get { return GetValue<int>("RotationX"); } set { SetValue("RotationX", value); } }

        [CalrivexIgnoreProperty]
        public virtual int RotationY { get { return GetValue<int>("RotationY"); } set { SetValue("RotationY", value); } }
        #endregion 
        #endregion

        /// <summary>
        /// Goes over every stored key in enumeration order and skips nulls. It chooses the format
        /// by the value's runtime type, not by key, so a SimpleColor stored under any key is
        /// written as rgba.
        /// </summary>
        public override string ToString()
        {
            string ret = string.Empty;
            foreach (string key in base.Values.Keys)
            {
                if (base.Values[key] == null) continue;
                // R, G and B are written as they are. A is divided by 255.0 and formatted with the
                // invariant culture, so the decimal separator stays a dot. For example, R 255, G
                // 0, B 0, A 51 under MinColor gives "MinColor:rgba(255, 0, 0, 0.2);\r\n", and A
                // 255 gives 1.
                if (base.Values[key] is SimpleColor)
                    ret += string.Format("{0}:rgba({1}, {2}, {3}, {4});\r\n", key,
                        ((SimpleColor)base.Values[key]).R,
                        ((SimpleColor)base.Values[key]).G,
                        ((SimpleColor)base.Values[key]).B,
                        (((SimpleColor)base.Values[key]).A / 255.0).ToString(System.Globalization.NumberFormatInfo.InvariantInfo)
                        );
                else ret += string.Format("{0}:{1};\r\n", key, base.Values[key].ToString());
            }
            return ret;
        }
    }
}
