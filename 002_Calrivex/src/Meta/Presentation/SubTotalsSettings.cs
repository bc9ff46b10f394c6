/*
 * Holds subtotal display options as typed properties over the GenericConfiguration store. Each
 * property reads and writes the entry whose key equals its own name, and ToString turns the stored
 * entries into text.
 */
using System;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;

namespace Calrivex.Meta.Presentation{
    public class SubTotalsSettings : GenericConfiguration, IPresentationSetting{
        [CalrivexIgnoreProperty]
        public virtual bool SubTotalsVisible{
            get { return GetValue<bool>("SubTotalsVisible"); }
            set { SetValue("SubTotalsVisible", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool NormalPlusSubTotal{
            get { return GetValue<bool>("NormalPlusSubTotal"); }
            set { SetValue("NormalPlusSubTotal", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual String SubTotalsAt{
            get { return GetValue<String>("SubTotalsAt"); }
            set { SetValue("SubTotalsAt", value); }
        }

        /// <summary>
        /// Emits one "name:value;" line ending in CRLF for each non-null entry, in the key order of
        /// Values. An entry SubTotalsVisible holding true gives "SubTotalsVisible:True;\r\n".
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
