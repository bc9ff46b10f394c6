/*
 * Holds groups of display options in GenericConfiguration classes. Each typed property reads and
 * writes one value through GetValue and SetValue. ExceptionSettings, FormatsSettings,
 * FreezingSettings and GeneralSettings also implement IPresentationSetting; SimpleFont does not.
 * Every class overrides ToString the same way: it walks the inherited Values store and writes one
 * "key:value;" line for each non-null entry. The text therefore shows whatever keys the store
 * holds, not a fixed list of properties.
 */
using System.Xml.Serialization;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// The over and under thresholds each come with their own number format string. They are stored
    /// side by side, and no member compares OverValue with UnderValue, so nothing here keeps one
    /// above the other.
    /// </summary>
    public class ExceptionSettings : GenericConfiguration, IPresentationSetting
    {
        #region Properties

        /// <summary>
        /// Every property here is tagged CalrivexIgnoreProperty and reads or writes the keyed store
        /// under a key equal to its own name, so renaming the key string changes what gets stored.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual string UniqueName
        {
            get { return GetValue<string>("UniqueName"); }
            set { SetValue("UniqueName", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool EmptyCells
        {
            get { return GetValue<bool>("EmptyCells"); }
            set { SetValue("EmptyCells", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual double OverValue
        {
            get { return GetValue<double>("OverValue"); }
            set { SetValue("OverValue", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual double UnderValue
        {
            get { return GetValue<double>("UnderValue"); }
            set { SetValue("UnderValue", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string OverNumberFormat
        {
            get { return GetValue<string>("OverNumberFormat"); }
            set { SetValue("OverNumberFormat", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string UnderNumberFormat
        {
            get { return GetValue<string>("UnderNumberFormat"); }
            set { SetValue("UnderNumberFormat", value); }
        }
        #endregion
        
        /// <summary>
        /// Builds the text by walking base.Values.Keys in the store's own order. For each key it
        /// appends the key, a colon, the value's ToString, a semicolon and CRLF. For example, with
        /// UniqueName "Sales" and EmptyCells true the result contains "UniqueName:Sales;\r\n" and
        /// "EmptyCells:True;\r\n", in whatever order the keys come. An empty store gives an empty
        /// string, not null.
        /// </summary>
        public override string ToString()
        {
            string ret = string.Empty;
            foreach(string key in base.Values.Keys)
            {
                // A null value is skipped together with its key, because calling ToString on it
                // would throw. A property that was set to null therefore leaves no line at all.
                if(base.Values[key] == null) continue;
                // Doubles such as OverValue are formatted with the current culture here, so 1.5
                // can come out as "1,5" on a machine whose culture uses a decimal comma.
                ret += string.Format("{0}:{1};\r\n", key, base.Values[key].ToString());
            }
            return ret;
        }
    }

    /// <summary>
    /// Unlike its neighbours, this class does not implement IPresentationSetting, so it cannot be
    /// passed where that interface is required. FontSize and FontSizeInPixels are separate keys,
    /// and neither setter touches the other key.
    /// </summary>
    public class SimpleFont : GenericConfiguration
    {
        #region Properties

	    [CalrivexIgnoreProperty]
        public virtual string FontFamily
        {
            get { return GetValue<string>("FontFamily"); }
            set { SetValue("FontFamily", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string FontStretch
        {
            get { return GetValue<string>("FontStretch"); }
            set { SetValue("FontStretch", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string FontStyle
        {
            get { return GetValue<string>("FontStyle"); }
            set { SetValue("FontStyle", value); }
        }
        [CalrivexIgnoreProperty]
        public virtual string FontWeight
        {
            get { return GetValue<string>("FontWeight"); }
            set { SetValue("FontWeight", value); }
        }
        [CalrivexIgnoreProperty]
        public virtual double FontSize
        {
            get { return GetValue<double>("FontSize"); }
            set { SetValue("FontSize", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual double FontSizeInPixels
        {
            get { return GetValue<double>("FontSizeInPixels"); }
            set { SetValue("FontSizeInPixels", value); }
        }
        #endregion
        
        /// <summary>
        /// Uses the same key:value line format as the other settings classes and also skips null
        /// entries.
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

	/// <summary>
	/// The four flags are separate keys and no property reads another, so any combination of them
	/// can be stored.
	/// </summary>
	public class FormatsSettings : GenericConfiguration, IPresentationSetting
    {
        #region Properties

        [CalrivexIgnoreProperty]
        public virtual bool ShortFormat
        {
            get { return GetValue<bool>("ShortFormat"); }
            set { SetValue("ShortFormat", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool OverrideCPSetting
        {
            get { return GetValue<bool>("OverrideCPSetting"); }
            set { SetValue("OverrideCPSetting", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool NonFormattedValue
        {
            get { return GetValue<bool>("NonFormattedValue"); }
            set { SetValue("NonFormattedValue", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool NoZerosShortFormat
        {
            get { return GetValue<bool>("NoZerosShortFormat"); }
            set { SetValue("NoZerosShortFormat", value); }
        }
        #endregion
        
        /// <summary>
        /// A false flag still prints as "False", because only null values are skipped.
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

    /// <summary>
    /// The enabled flags and the counts are stored under separate keys and never update each other.
    /// NumberOfFrozenRows can hold 3 while FrozenRowsEnabled is false, so a reader that wants the
    /// effective count has to combine the two itself.
    /// </summary>
    public class FreezingSettings : GenericConfiguration, IPresentationSetting
    {
        #region Properties

	    [CalrivexIgnoreProperty]
        public virtual bool FrozenRowsEnabled
        {
            get { return GetValue<bool>("FrozenRowsEnabled"); }
            set { SetValue("FrozenRowsEnabled", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual int NumberOfFrozenRows
        {
            // The setter passes any int through, including zero or a negative count.
            get { return GetValue<int>("NumberOfFrozenRows"); }
            set { SetValue("NumberOfFrozenRows", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool FrozenColumnsEnabled
        {
            get { return GetValue<bool>("FrozenColumnsEnabled"); }
            set { SetValue("FrozenColumnsEnabled", value); }
        }
        [CalrivexIgnoreProperty]
        public virtual int NumberOfFrozenColumns
        {
            get { return GetValue<int>("NumberOfFrozenColumns"); }
            set { SetValue("NumberOfFrozenColumns", value); }
        }
        #endregion
        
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

    /// <summary>
    /// NonFormattedValue here lives in this instance's own store. Setting it leaves
    /// FormatsSettings.NonFormattedValue untouched, and the reverse also holds.
    /// </summary>
    public class GeneralSettings : GenericConfiguration, IPresentationSetting
    {
        #region Properties

        [CalrivexIgnoreProperty]
        public virtual int ColumnAutosizeTreshold
        {
            get { return GetValue<int>("ColumnAutosizeTreshold"); }
            set { SetValue("ColumnAutosizeTreshold", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual int RowAutosizeTreshold
        {
            get { return GetValue<int>("RowAutosizeTreshold"); }
            set { SetValue("RowAutosizeTreshold", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool SubTotalsAtTop
        {
            get { return GetValue<bool>("SubTotalsAtTop"); }
            set { SetValue("SubTotalsAtTop", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string ReplacementString
        {
            get { return GetValue<string>("ReplacementString"); }
            set { SetValue("ReplacementString", value); }
        }

	    [CalrivexIgnoreProperty]
        public virtual bool PlaceHolders
        {
            get { return GetValue<bool>("PlaceHolders"); }
            set { SetValue("PlaceHolders", value); }
        }
        [CalrivexIgnoreProperty]
        public virtual bool DataAnalyzerMode
        {
            get { return GetValue<bool>("DataAnalyzerMode"); }
            set { SetValue("DataAnalyzerMode", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool NonFormattedValue
        {
            get { return GetValue<bool>("NonFormattedValue"); }
            set { SetValue("NonFormattedValue", value); }
        }
        #endregion
        
        /// <summary>
        /// ReplacementString set to an empty string still prints as "ReplacementString:;", since
        /// only null is skipped.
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
