/*
 * A named command text inside a group, with all three values kept as keyed values and marked
 * CalrivexIgnoreProperty. ToString writes each non-null value as "key:value;\r\n".
 */
namespace Calrivex.Meta.Document
{
    using Calrivex.Lib.Configuration;
    
    public class InnerQuery : GenericConfiguration
    {

        #region Properties
		[CalrivexIgnoreProperty]
        public virtual string InnerQueryGroup
        {
            get { return GetValue<string>("InnerQueryGroup"); }
            set { SetValue("InnerQueryGroup", value); }
        }

		[CalrivexIgnoreProperty]
        public virtual string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue("Name", value); }
        }

		[CalrivexIgnoreProperty]
        public virtual string Command
        {
            get { return GetValue<string>("Command"); }
            set { SetValue("Command", value); }
        }

        #endregion Properties

        #region Overrides
        /// <summary>
        /// An unset Command is skipped, so a query with only Name "Q1" gives "Name:Q1;\r\n".
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            foreach (string key in this.Values.Keys)
            {
                if (this.Values[key] == null)
                    continue;
                result += string.Format("{0}:{1};\r\n", key, this.Values[key].ToString());
            }
            return result;
        }
        #endregion Overrides
    }
}
