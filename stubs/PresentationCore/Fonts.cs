// Stands in for the WPF font and text types of PresentationCore (not on Mono): FontWeight,
// FontStyle, FontStretch with their named values and string converters, and TextTrimming.
using System;
using System.ComponentModel;
using System.Globalization;

namespace System.Windows
{
    public enum TextTrimming
    {
        None = 0,
        CharacterEllipsis = 1,
        WordEllipsis = 2
    }

    /// <summary>
    /// A weight from 1 to 999; the default is Normal (400).
    /// </summary>
    public struct FontWeight
    {
        internal static readonly string[] Names = { "Thin", "ExtraLight", "Light", "Normal", "Medium", "SemiBold", "Bold", "ExtraBold", "Black" };

        private int delta;

        internal FontWeight(int weight)
        {
            delta = weight - 400;
        }

        public override string ToString()
        {
            int w = delta + 400;
            return w % 100 == 0 && w >= 100 && w <= 900 ? Names[w / 100 - 1] : w.ToString(CultureInfo.InvariantCulture);
        }
    }

    public static class FontWeights
    {
        public static FontWeight Normal { get { return new FontWeight(400); } }
        public static FontWeight Bold { get { return new FontWeight(700); } }
    }

    /// <summary>
    /// Normal, Oblique or Italic; the default is Normal.
    /// </summary>
    public struct FontStyle
    {
        private int style;

        internal FontStyle(int style)
        {
            this.style = style;
        }

        public override string ToString()
        {
            return style == 1 ? "Oblique" : style == 2 ? "Italic" : "Normal";
        }
    }

    public static class FontStyles
    {
        public static FontStyle Normal { get { return new FontStyle(0); } }
        public static FontStyle Oblique { get { return new FontStyle(1); } }
        public static FontStyle Italic { get { return new FontStyle(2); } }
    }

    /// <summary>
    /// A stretch from 1 (UltraCondensed) to 9 (UltraExpanded); the default is Normal (5).
    /// </summary>
    public struct FontStretch
    {
        internal static readonly string[] Names = { "UltraCondensed", "ExtraCondensed", "Condensed", "SemiCondensed", "Normal", "SemiExpanded", "Expanded", "ExtraExpanded", "UltraExpanded" };

        private int delta;

        internal FontStretch(int stretch)
        {
            delta = stretch - 5;
        }

        public override string ToString()
        {
            return Names[delta + 4];
        }
    }

    public class FontWeightConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = ((string)value).Trim();
            int i = Array.FindIndex(FontWeight.Names, n => string.Equals(n, s, StringComparison.OrdinalIgnoreCase));
            if (i >= 0)
                return new FontWeight((i + 1) * 100);
            if (string.Equals(s, "Regular", StringComparison.OrdinalIgnoreCase))
                return FontWeights.Normal;
            return new FontWeight(int.Parse(s, CultureInfo.InvariantCulture));
        }
    }

    public class FontStyleConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            switch (((string)value).Trim().ToLowerInvariant())
            {
                case "normal": return FontStyles.Normal;
                case "oblique": return FontStyles.Oblique;
                case "italic": return FontStyles.Italic;
            }
            throw new FormatException("Unknown font style: " + value);
        }
    }

    public class FontStretchConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = ((string)value).Trim();
            int i = Array.FindIndex(FontStretch.Names, n => string.Equals(n, s, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                throw new FormatException("Unknown font stretch: " + value);
            return new FontStretch(i + 1);
        }
    }
}
