/*
 * Groups a list of Function definitions under a UniqueName, kept as keyed values. ToString expands
 * the Function list. Each Function then expands its own parameters, so the text nests three levels
 * deep: hierarchy, functions, parameters.
 */
namespace Calrivex.Meta.Document
{
    using System.Collections.Generic;
    using Calrivex.Lib.Configuration;
    
    public class HierarchyFunctions : GenericConfiguration
    {
        #region Properties
		[CalrivexIgnoreProperty]
        public virtual string UniqueName
        {
            get { return GetValue<string>("UniqueName"); }
            set { SetValue("UniqueName", value); }
        }

		[CalrivexIgnoreProperty]
        public virtual IList<Function> Functions
        {
            get { return GetValue<IList<Function>>("Functions"); }
            set { SetValue("Functions", value); }
        }

        #endregion Properties

        #region Overrides
        public override string ToString()
        {
            string result = string.Empty;
            foreach (string key in this.Values.Keys)
            {
                if (this.Values[key] == null)
                    continue;
                else if (this.Values[key] is IList<Function>)
                {
                    result += string.Format("{0}:{1}", key, "\r\n");
                    // As in Function.ToString, all but the last element end with ", ". A list with
                    // one function gives "Functions:\r\n[0]:\r\n f0;\r\n", and an empty list gives
                    // ";\r\n".
                    int s = ((IList<Function>)this.Values[key]).Count;
                    for (int i = 0; i < s - 1; i++)
                        result += string.Format("[{0}]:{1} {2}, ", i, "\r\n", ((IList<Function>)this.Values[key])[i].ToString());
                    result += s <= 0 ? ";\r\n" : string.Format("[{0}]:{1} {2};{3}", s - 1, "\r\n", ((IList<Function>)this.Values[key])[s - 1].ToString(), "\r\n");
                }
                else
                    result += string.Format("{0}:{1};\r\n", key, this.Values[key].ToString());
            }
            return result;
        }
        #endregion Overrides
    }
}
