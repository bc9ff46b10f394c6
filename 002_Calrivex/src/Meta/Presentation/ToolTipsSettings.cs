/*
 * Keeps tooltip options as two string properties, MemberPropetiesSelected and
 * ToolTipHierarchiesString, each stored through GetValue and SetValue under a key equal to its own
 * name.
 */
using System;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;

namespace Calrivex.Meta.Presentation{
    public class ToolTipsSettings : GenericConfiguration, IPresentationSetting{
        [CalrivexIgnoreProperty]
        public virtual String MemberPropetiesSelected{
            get { return GetValue<String>("MemberPropetiesSelected"); }
            set { SetValue("MemberPropetiesSelected", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String ToolTipHierarchiesString{
            get { return GetValue<String>("ToolTipHierarchiesString"); }
            set { SetValue("ToolTipHierarchiesString", value); }
        }

        /// <summary>
        /// Concatenates "name:value;" plus CRLF for every non-null stored entry. Strings are
        /// written verbatim, so a value containing ';' is not escaped.
        /// </summary>
        public override string ToString(){
            String st = String.Empty;

            foreach (String name in Values.Keys){
                if (Values[name] == null){
                    continue;
                } else st += String.Format("{0}:{1};\r\n", name, Values[name].ToString());
            }

            return st;
        }
    }
}
