/*
 * Pairs a condition function with a comparison value and stores both as keyed entries. The value
 * is typed dynamic, so any object can be held. ToString lists the two entries that are not null.
 */
using Calrivex.Lib.Configuration;
using Calrivex.Meta;

namespace Calrivex.Meta.Presentation
{
    public class RuleCondition: GenericConfiguration, ICondition
    {
        /// <summary>
        /// Both keys are written at construction, so they are in the store from the start even when
        /// the value is null.
        /// </summary>
        public RuleCondition (ConditionFunctionEnum conditionFunction, object conditionValue)
        {
            SetValue("ConditionFunction", conditionFunction);
            SetValue("ConditionValue", conditionValue);
        }
        /// <summary>
        /// With no arguments the condition is ConditionFunctionEnum.Default with a null value.
        /// </summary>
        public RuleCondition ():
            this (ConditionFunctionEnum.Default, null){}

        [CalrivexIgnoreProperty]
        public ConditionFunctionEnum ConditionFunction
        {
          get { return GetValue<ConditionFunctionEnum> ("ConditionFunction"); } 
          set { SetValue("ConditionFunction", value); } 
        }
        
        [CalrivexIgnoreProperty]
        public dynamic ConditionValue
        {
          get { return GetValue<dynamic>("ConditionValue"); } 
          set { SetValue("ConditionValue", value); } 
        }
        /// <summary>
        /// A null ConditionValue is skipped, so a condition made with no arguments prints only its
        /// "ConditionFunction:...;\r\n" line.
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
