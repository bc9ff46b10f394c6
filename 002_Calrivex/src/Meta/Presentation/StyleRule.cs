/*
 * Describes one styling rule: an ordinal, a list of conditions, its own rule ID and the ID of the
 * style it points to, all kept as keyed entries. ToString prints the conditions one per line in
 * place of the list object.
 */
using System.Collections.Generic;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Meta;

namespace Calrivex.Meta.Presentation
{
    public class StyleRule : GenericConfiguration,IStyleRule
    {
        /// <summary>
        /// A new rule starts with Ordinal -1 and RuleID taken from the inherited Identification.
        /// Conditions and StyleID are not set here.
        /// </summary>
        public StyleRule()
        {
            SetValue("Ordinal", -1);
            SetValue("RuleID", Identification); 
        }
        [CalrivexIgnoreProperty]
        public virtual int Ordinal 
        {
          get { return GetValue<int> ("Ordinal"); } 
          set { SetValue("Ordinal", value); } 
        }
        [CalrivexIgnoreProperty]
        public List<ICondition> Conditions 
        {
          get { return GetValue<List<ICondition>> ("Conditions"); } 
          set { SetValue("Conditions", value); } 
        }
        [CalrivexIgnoreProperty]
        public IPID RuleID 
        {
          get { return GetValue<IPID> ("RuleID"); } 
          set { SetValue("RuleID", value); } 
        }
        [CalrivexIgnoreProperty]
        public IPID StyleID 
        {
          get { return GetValue<IPID> ("StyleID"); } 
          set { SetValue("StyleID", value); } 
        }
        /// <summary>
        /// When "Conditions" has a value, each condition prints as "function:value;\r\n" and the
        /// "Conditions" key itself is not printed. A null condition value prints as empty after the
        /// colon. Casting to object makes the null test a plain reference check and not a dynamic
        /// operation.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else if (key== "Conditions")
                {
                    foreach (ICondition condition in Conditions)
                        result += string.Format("{0}:{1};\r\n", condition.ConditionFunction, (object)condition.ConditionValue == null ? string.Empty : condition.ConditionValue.ToString());
                }
                else
                    result += string.Format("{0}:{1};\r\n", key, Values[key].ToString());
            return result;
        }

    }

}
