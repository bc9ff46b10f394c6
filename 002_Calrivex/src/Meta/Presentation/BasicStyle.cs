/*
 * Stores a background and a text color in the inherited key-value store. ToString renders every
 * non-null stored value as a "key:value;" line and writes colors in rgba() form.
 */
using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс, представляющий множество настроек форматирования каскадным css-стилем
    /// </summary>
    public class BasicStyle : PresentationStyle, IColorsStyle 
    {
        #region Интерфейс IColorsStyle
        /// <summary>
        /// Цвет фона
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual SimpleColor BackColor
        {
            // The getter and setter must use the same key string; if they differed, a written
            // value would never be read back.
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

        #region Переопределения

        public override string ToString()
        {
            String output = String.Empty;
            // Null entries add nothing. A SimpleColor with R=255, G=0, B=0, A=51 becomes
            // "BackColor:rgba(255, 0, 0, 0.2);" because alpha is divided by 255.0. Invariant
            // culture keeps the decimal point a dot, so a comma locale cannot print "0,2" among
            // the comma-separated parts.
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else if (Values[key] is SimpleColor)
                    output += String.Format("{0}:rgba({1}, {2}, {3}, {4});\r\n", key, ((SimpleColor)Values[key]).R.ToString(), ((SimpleColor)Values[key]).G.ToString(), ((SimpleColor)Values[key]).B.ToString(), ((((SimpleColor)Values[key]).A) / 255.0).ToString(System.Globalization.CultureInfo.InvariantCulture)); 
                else
                    output += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
            return output;
        }

        #endregion
    }
}
