/*
 * Converts between the WPF System.Windows.Media.Color and SimpleColor by copying the alpha, red,
 * green and blue channels one to one. Convert turns a Color into a SimpleColor, while ConvertBack
 * and the static helper turn a SimpleColor back into a Color.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Calrivex.Meta.Presentation;

namespace Calrivex.Lib.Compatibility
{
    [ValueConversion(typeof(System.Windows.Media.Color), typeof(SimpleColor))]
    public class CalrivexColorConverter : IValueConverter
    {
        /// <summary>
        /// Static helper that does the same channel copy as ConvertBack but can be called outside a
        /// binding. Each SimpleColor channel is cast to byte before Color.FromArgb.
        /// </summary>
        public static System.Windows.Media.Color ConvertToDrawingColor(SimpleColor value)
        {
            var color = (SimpleColor)value;

            Color fillColor = Color.FromArgb((byte)color.A, (byte)color.R, (byte)color.G, (byte)color.B);
            return fillColor;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a boxed Color, null included, converts to null instead of
            // throwing. ConvertBack treats non-SimpleColor input the same way.
            if (value != null && value is Color)
            {
                var color = (Color)value;
                return new SimpleColor { A = color.A, R = color.R, G = color.G, B = color.B };
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is SimpleColor)
            {
                var color = (SimpleColor)value;

                Color fillColor = Color.FromArgb((byte)color.A, (byte)color.R, (byte)color.G, (byte)color.B);
                return fillColor;
            }

            return null;
        }
    }
}
