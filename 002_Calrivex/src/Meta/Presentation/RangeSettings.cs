/*
 * Keeps range (interval) options in the inherited keyed store: an enable flag, a unique name, an
 * interval count, a direction flag, a list of BasicInterval endpoints and two relation strings.
 * Each property reads and writes the entry named after it. ToString formats the endpoint list item
 * by item and the other entries as single values. System.Linq is imported for the Count()
 * extension used there.
 */
using Calrivex.Lib.Configuration;
using Calrivex.Meta;
using System.Collections.Generic;
using System.Linq;

namespace Calrivex.Meta.Presentation
{
    public class RangeSettings: GenericConfiguration, IPresentationSetting
    {
		[CalrivexIgnoreProperty]
		public virtual bool RangesEnabled
		{
			get { return GetValue<bool>("RangesEnabled"); }
			set { SetValue("RangesEnabled", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual string UniqueName
		{
			get { return GetValue<string>("UniqueName"); }
			set { SetValue("UniqueName", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual int NumberOfIntervals
		{
			get { return GetValue<int>("NumberOfIntervals"); }
			set { SetValue("NumberOfIntervals", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool MeasureDirection
		{
			get { return GetValue<bool>("MeasureDirection"); }
			set { SetValue("MeasureDirection", value); }
		}
		
		/// <summary>
		/// The whole list is one store entry. Code that changes the returned list's items without
		/// calling the setter is working on whatever object GetValue hands back.
		/// </summary>
		[CalrivexIgnoreProperty]
		public virtual List<BasicInterval> Endpoints
		{
			get { return GetValue<List<BasicInterval>>("Endpoints"); }
			set { SetValue("Endpoints", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual string LowerRelation
		{
			get { return GetValue<string>("LowerRelation"); }
			set { SetValue("LowerRelation", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual string UpperRelation
		{
			get { return GetValue<string>("UpperRelation"); }
			set { SetValue("UpperRelation", value); }
		}
        /// <summary>
        /// Null entries are skipped. "Endpoints" is expanded through the Endpoints property, each
        /// item joined by ", ", so items a, b, c give "Endpoints:a, b, c;\r\n". An empty list gives
        /// "Endpoints:;\r\n". Every other entry gives "key:value;\r\n".
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else if (key == "Endpoints")
                {
                    result += string.Format("{0}:", key);
                    // The loop stops one item short so that the last item can end with ";\r\n" and
                    // not with a trailing comma.
                    for (int i = 0; i < Endpoints.Count() - 1; i++)
                        result += string.Format("{0}, ", Endpoints[i]);
                    if (Endpoints.Count() > 0)
                        result += string.Format("{0};\r\n", Endpoints[Endpoints.Count() - 1]);
                    else
                        result += ";\r\n";
                }
                else
                    result += string.Format("{0}:{1};\r\n", key, Values[key].ToString());
            return result;
        }

    }

}
