/*
 * Holds user-group options: a Hierarchy string, a Name string and the UserGroupsEnabled flag. Each
 * is kept under its own property name in the GenericConfiguration store, and ToString dumps the
 * stored entries as text.
 */
using System;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;

namespace Calrivex.Meta.Presentation{
    public class UserGroupsSettings : GenericConfiguration, IPresentationSetting {
        [CalrivexIgnoreProperty]
        public virtual String Hierarchy{
            get { return GetValue<String>("Hierarchy"); }
            set { SetValue("Hierarchy", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual String Name{
            get { return GetValue<String>("Name"); }
            set { SetValue("Name", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool UserGroupsEnabled{
            get { return GetValue<bool>("UserGroupsEnabled"); }
            set { SetValue("UserGroupsEnabled", value); }
        }

        /// <summary>
        /// Builds the dump by string concatenation, one "name:value;" CRLF line per non-null entry.
        /// An empty store yields the empty string.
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
