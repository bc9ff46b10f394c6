/*
 * Groups trend options as typed properties kept in the GenericConfiguration store under their own
 * names. These are whether a trend is drawn, the forecast type as free text, the period count,
 * stacking, and whether the average, minimum and maximum are shown. ToString renders the stored
 * entries as text.
 */
using System;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;

namespace Calrivex.Meta.Presentation{
    public class TrendSettings : GenericConfiguration, IPresentationSetting{
        [CalrivexIgnoreProperty]
        public virtual bool TrendEnabled{
            get { return GetValue<bool>("TrendEnabled"); }
            set { SetValue("TrendEnabled", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual String TrendForecastType{
            get { return GetValue<String>("TrendForecastType"); }
            set { SetValue("TrendForecastType", value); }
        }

        /// <summary>
        /// The period count is a plain int with no range check here, so zero or negative values are
        /// kept as given.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual int TrendPeriods{
            get { return GetValue<int>("TrendPeriods"); }
            set { SetValue("TrendPeriods", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool TrendStacked{
            get { return GetValue<bool>("TrendStacked"); }
            set { SetValue("TrendStacked", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual Boolean ShowAverage{
            get { return GetValue<Boolean>("ShowAverage"); }
            set { SetValue("ShowAverage", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual Boolean ShowMin{
            get { return GetValue<Boolean>("ShowMin"); }
            set { SetValue("ShowMin", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual Boolean ShowMax{
            get { return GetValue<Boolean>("ShowMax"); }
            set { SetValue("ShowMax", value); }
        }

        /// <summary>
        /// Emits "name:value;" with CRLF for each non-null entry. Booleans print as True or False,
        /// so an entry TrendEnabled holding true gives "TrendEnabled:True;".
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
