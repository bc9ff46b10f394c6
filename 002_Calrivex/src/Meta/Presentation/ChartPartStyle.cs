/*
 * Gathers the formatting of one chart part in the inherited key-value store and exposes it through
 * IColorsStyle, IFontStyle and IChartStyle. This covers the fill and text colors, a font, a second
 * fill color, the gradient, hatch, alignment and rotation choices, and a nested Border. ToString
 * walks the stored values and emits CSS-like lines. Colors become rgba(), the font becomes three
 * font-* declarations, and everything else becomes "key:value;".
 */
using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс, представляющий раздел (часть диаграммы) с табличным предствалением настроек форматирования.
    /// </summary>
    public class ChartPartStyle : PresentationStyle, IColorsStyle, IFontStyle, IChartStyle
    {
        #region Интерфейс IColorsStyle
        /// <summary>
        /// Цвет фона
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual SimpleColor BackColor
        {
            // Uses the same "BackColor" key as BasicStyle, so both classes print it in the same
            // rgba() form.
            get { return GetValue<SimpleColor>("BackColor"); }
            set{ SetValue("BackColor", value);}
        }
        /// <summary>
        /// Цвет переднего плана (текста)
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual SimpleColor ForeColor
        {
            get { return GetValue<SimpleColor>("ForeColor"); }
            set{ SetValue("ForeColor", value);}
        }
        
        #endregion
        #region Интерфейс IFontStyle
        /// <summary>
        /// Шрифт текста
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual SimpleFont Font
        {
            // The font is stored as one SimpleFont object under "Font"; ToString expands it into
            // separate declarations instead of printing it under its key.
            get { return (GetValue<SimpleFont>("Font")); }
            set{ SetValue("Font", value);}
        }
        #endregion
        #region Интерфейс IChartStyle
        /// <summary>
        /// Цвет фона для кисти градиента, штриховки
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual SimpleColor AdditionalBackColor
        {
            // This second color is also a SimpleColor, so ToString prints it in rgba() form just
            // like BackColor.
            get { return GetValue<SimpleColor>("AdditionalBackColor"); }
            set { SetValue("AdditionalBackColor", value); }
        }
        /// <summary>
        /// Тип градиентной прорисовки
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual GradientTypeEnum Gradient
        {
            // Enum values such as this one fall through to the last branch of ToString and print
            // as "Gradient:" followed by the member name.
            get { return GetValue<GradientTypeEnum>("Gradient"); }
            set { SetValue("Gradient", value); }
        }
        /// <summary>
        /// Тип штриховой прорисовки
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual HatchTypeEnum Hatch
        {
            get { return GetValue<HatchTypeEnum>("Hatch"); }
            set { SetValue("Hatch", value); }
        }
        /// <summary>
        /// Тип горизонтальной прорисовки
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual HorizontalTypeEnum Horizontal
        {
            get { return GetValue<HorizontalTypeEnum>("Horizontal"); }
            set { SetValue("Horizontal", value); }
        }
        /// <summary>
        /// Тип поворота прорисовки
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual RotationTypeEnum Rotation
        {
            get { return GetValue<RotationTypeEnum>("Rotation"); }
            set { SetValue("Rotation", value); }
        }
        /// <summary>
        /// Тип вертикальной прорисовки
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual VerticalTypeEnum Vertical
        {
            get { return GetValue<VerticalTypeEnum>("Vertical"); }
            set { SetValue("Vertical", value); }
        }
        [CalrivexIgnoreProperty]
        /// <summary>
        /// Граница для элементов диаграммы
        /// </summary>
        public virtual Border Border
        {
            // A Border stored here reaches the final branch of ToString. Its own multi-line
            // output, ending in ";\r\n", is placed after "Border:" and then followed by another
            // ";\r\n".
            get { return GetValue<Border>("Border"); }
            set { SetValue("Border", value); }
        }
        #endregion

        #region Переопределения

        public override string ToString()
        {
            String output = String.Empty;
            // Null is checked first, so no cast or ToString runs on it. The font branch writes
            // FontFamily, FontSize and FontStyle as font-family, font-size and font-style with no
            // key prefix, so the "Font" key name does not appear in the output.
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else if (Values[key] is SimpleColor)
                    output += String.Format("{0}:rgba({1}, {2}, {3}, {4});\r\n", key, ((SimpleColor)Values[key]).R.ToString(), ((SimpleColor)Values[key]).G.ToString(), ((SimpleColor)Values[key]).B.ToString(), ((((SimpleColor)Values[key]).A) / 255.0).ToString(System.Globalization.CultureInfo.InvariantCulture)); 
                else if (Values[key] is SimpleFont)
                    output += String.Format("font-family:{0}; font-size:{1}; font-style:{2};\r\n", ((SimpleFont)Values[key]).FontFamily, ((SimpleFont)Values[key]).FontSize, ((SimpleFont)Values[key]).FontStyle);
                else
                    output += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
            // The result is an empty string when no non-null value is stored.
            return output;
        }

        #endregion

    }
}
