/*
 * Pairs a UniqueName string with an int GroupNumber, both stored under their own property names in
 * the GenericConfiguration store.
 */
using System;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;

namespace Calrivex.Meta.Presentation{
    public class UserGroupsMappingSettings : GenericConfiguration, IPresentationSetting{
        [CalrivexIgnoreProperty]
        public virtual String UniqueName{
            get { return GetValue<String>("UniqueName"); }
            set { SetValue("UniqueName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual int GroupNumber{
            get { return GetValue<int>("GroupNumber"); }
            set { SetValue("GroupNumber", value); }
        }

        /// <summary>
        /// Writes each non-null entry as "name:value;" plus CRLF, so GroupNumber 3 appears as
        /// "GroupNumber:3;".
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
