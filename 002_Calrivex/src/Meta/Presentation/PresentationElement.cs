/*
 * Groups everything one presented element carries: a settings list, a styles list and a style rule
 * list, each stored whole as a single keyed entry. ToString prints each list that is not null as
 * one entry.
 */
using Calrivex.Lib.Configuration;
using Calrivex.Meta;

namespace Calrivex.Meta.Presentation
{
    public class PresentationElement: GenericConfiguration, IPresentationElement
    {
		[CalrivexIgnoreProperty]
		public virtual PresentationSettings Settings
		{
			get { return GetValue<PresentationSettings>("Settings"); }
			set { SetValue("Settings", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual PresentationStyles Styles
		{
			get { return GetValue<PresentationStyles>("Styles"); }
			set { SetValue("Styles", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual PresentationRules StyleRules
		{
			get { return GetValue<PresentationRules>("StyleRules"); }
			set { SetValue("StyleRules", value); }
		}

        /// <summary>
        /// The three lists are List-derived classes with no ToString override, so each line shows
        /// the type name, for example
        /// "Settings:Calrivex.Meta.Presentation.PresentationSettings;\r\n", not the list's
        /// contents.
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
