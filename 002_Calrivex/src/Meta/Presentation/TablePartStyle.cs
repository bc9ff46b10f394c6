/*
 * Carries the visual style of one table part: colours, four borders, font, alignment, direction,
 * effect, trimming and wrapping. Each is stored through GetValue and SetValue under its own
 * property name, and ToString serialises the stored entries as CSS-like declarations. Colours and
 * fonts get their own formats, while every other non-null entry is written with its own ToString.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;

namespace Calrivex.Meta.Presentation{
    public class TablePartStyle : PresentationStyle, IColorsStyle, IFontStyle, ITextStyle, IBordersStyle{
        [CalrivexIgnoreProperty]
        public virtual SimpleColor BackColor{
            get { return GetValue<SimpleColor>("BackColor"); }
            set { SetValue("BackColor", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual Border TopBorder{
            get { return GetValue<Border>("TopBorder"); }
            set { SetValue("TopBorder", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual Border BottomBorder{
            get { return GetValue<Border>("BottomBorder"); }
            set { SetValue("BottomBorder", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual Border RightBorder{
            get { return GetValue<Border>("RightBorder"); }
            set { SetValue("RightBorder", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Border LeftBorder{
            get { return GetValue<Border>("LeftBorder"); }
            set { SetValue("LeftBorder", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual SimpleFont Font{
            get { return GetValue<SimpleFont>("Font"); }
            set { SetValue("Font", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual SimpleColor ForeColor{
            get { return GetValue<SimpleColor>("ForeColor"); }
            set { SetValue("ForeColor", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual ContentAlignmentEx TextAlign{
            get { return GetValue<ContentAlignmentEx>("TextAlign"); }
            set { SetValue("TextAlign", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual DirectionEnum TextDirection{
            get { return GetValue<DirectionEnum>("TextDirection"); }
            set { SetValue("TextDirection", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual String TextEffect{
            get { return GetValue<String>("TextEffect"); }
            set { SetValue("TextEffect", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual TextTrimming TextTrimming{
            get { return GetValue<TextTrimming>("TextTrimming"); }
            set { SetValue("TextTrimming", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual Boolean WordWrap{
            get { return GetValue<Boolean>("WordWrap"); }
            set { SetValue("WordWrap", value); }
        }

        /// <summary>
        /// Walks the stored entries in the key order of Values and appends one CSS-like declaration
        /// per non-null entry, each ending in CRLF.
        /// </summary>
        public override string ToString(){
            String st = String.Empty;
            foreach (String name in Values.Keys){
                if (Values[name] == null){
                    continue;
                } else if (Values[name] is SimpleColor){
                    st += String.Format("{0}:rgba({1}, {2}, {3}, {4});\r\n", name, ((SimpleColor) Values[name]).R,
                                        ((SimpleColor) Values[name]).G, ((SimpleColor) Values[name]).B, (((SimpleColor) Values[name]).A/255.0).ToString(NumberFormatInfo.InvariantInfo));
                } else if (Values[name] is SimpleFont){
                    st += String.Format("font-family:{0}; font-size:{1}; font-style:{2};\r\n", ((SimpleFont) Values[name]).FontFamily,
                                        ((SimpleFont) Values[name]).FontSize, ((SimpleFont) Values[name]).FontStyle);
                } else st += String.Format("{0}:{1};\r\n", name, Values[name].ToString());
            }

            return st;
        }
    }
}
