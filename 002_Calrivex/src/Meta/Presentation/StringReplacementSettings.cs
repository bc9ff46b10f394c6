/*
 * Keeps string replacement options in the inherited keyed store: flags for blank columns, blank
 * rows, overriding blanks and shortening or overriding hierarchy names, plus the text used for
 * blanks. Each property maps to the entry of the same name, and ToString lists the entries that
 * are not null.
 */
using Calrivex.Lib.Configuration;
using Calrivex.Meta;

namespace Calrivex.Meta.Presentation
{
    public class StringReplacementSettings: GenericConfiguration, IPresentationSetting
    {
		[CalrivexIgnoreProperty]
		public virtual bool BlanksColumns
		{
			get { return GetValue<bool>("BlanksColumns"); }
			set { SetValue("BlanksColumns", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool BlanksRows
		{
			get { return GetValue<bool>("BlanksRows"); }
			set { SetValue("BlanksRows", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool OverrideBlanks
		{
			get { return GetValue<bool>("OverrideBlanks"); }
			set { SetValue("OverrideBlanks", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool ShortHierarchyName
		{
			get { return GetValue<bool>("ShortHierarchyName"); }
			set { SetValue("ShortHierarchyName", value); }
		}
		
		[CalrivexIgnoreProperty]
		public virtual bool OverrideHierarchyName
		{
			get { return GetValue<bool>("OverrideHierarchyName"); }
			set { SetValue("OverrideHierarchyName", value); }
		}
		
		/// <summary>
		/// The only string entry here; while it is null, ToString leaves it out.
		/// </summary>
		[CalrivexIgnoreProperty]
		public virtual string NewStringBlanks
		{
			get { return GetValue<string>("NewStringBlanks"); }
			set { SetValue("NewStringBlanks", value); }
		}

        /// <summary>
        /// Gives "key:value;\r\n" per entry that is not null, for example
        /// "OverrideBlanks:True;\r\n".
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
