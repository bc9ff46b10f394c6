/*
 * Keeps pie chart geometry (inner radius, offset and start) as integer entries in the inherited
 * keyed store, each under its property's name. ToString lists the entries that are not null.
 */
using Calrivex.Lib.Configuration;
using Calrivex.Meta;

namespace Calrivex.Meta.Presentation
{
    public class PieSettings: GenericConfiguration, IPresentationSetting
    {
		[CalrivexIgnoreProperty]
		public virtual int InnerRadius
		{
			get { return GetValue<int>("InnerRadius"); }
			set { SetValue("InnerRadius", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual int Offset
		{
			get { return GetValue<int>("Offset"); }
			set { SetValue("Offset", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual int Start
		{
			get { return GetValue<int>("Start"); }
			set { SetValue("Start", value); }
		}
        /// <summary>
        /// Builds "key:value;\r\n" per entry that is not null, so InnerRadius 30 becomes
        /// "InnerRadius:30;\r\n"; an empty store returns an empty string.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else
                    result += string.Format("{0}:{1};\r\n", key, Values[key].ToString());
            return result;
        }

    }

}
