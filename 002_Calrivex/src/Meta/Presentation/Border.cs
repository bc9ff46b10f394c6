/*
 * Describes a border line by its color, visibility, line type and width, held in the inherited
 * key-value store. ToString prints the set values as CSS-like "key:value;" lines.
 */
using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    public class Border : Calrivex.Lib.Configuration.GenericConfiguration
    {
        /// <summary>
        /// Цвет границы.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual SimpleColor Color
        {
            // Reads and writes share the "Color" key in the base store; ToString prints this value
            // in rgba() form.
            get { return GetValue<SimpleColor>("Color"); }
            set{ SetValue("Color", value);}
        }
        /// <summary>
        /// Видима границы или нет
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Visible
        {
            get { return GetValue<Boolean>("Visible"); }
            set { SetValue("Visible", value); }
        }
        /// <summary>
        /// Тип линии границы
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual BorderTypeEnum Type
        {
            get { return GetValue<BorderTypeEnum>("Type"); }
            set{ SetValue("Type", value);}
        }
        /// <summary>
        /// Ширина линии границы
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 Width
        {
            get { return GetValue<Int32>("Width"); }
            set{ SetValue("Width", value);}
        }
        #region Переопределения

        /// <summary>
        /// If only Visible=true and Width=2 are stored, the result is
        /// "Visible:True;\r\nWidth:2;\r\n".
        /// </summary>
        public override string ToString()
        {
            String output = String.Empty;
            // Null entries are skipped. A color with alpha 255 prints an alpha of 1, with a dot
            // under any culture. Other values, such as the BorderTypeEnum line type, use their own
            // ToString, which for an enum gives the member name.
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
