using System;
using Calrivex.Lib;
using Calrivex.Orion.Objects.Processing.Rules;
using Calrivex.Orion.Processing.Rules.Text;

namespace Calrivex.Orion.Objects.Processing.Engine{
    /// <summary>
    /// Processing engine for string rules; it only picks up rules of type StringProcessingRule.
    /// </summary>
    public class StringProcessingEngine : SimpleProcessingEngine<string>{
        public StringProcessingEngine(){
            implementedRuleType = typeof (StringProcessingRule);
        }

        /// <summary>
        /// Chaining to this() sets the rule type before Init filters the rules by it.
        /// </summary>
        public StringProcessingEngine(IRuleList<string> rules, System.Collections.IList marks) : this(){
            Init(rules, marks);
        }

        public override bool ExecuteRule(IProcessingRule<string> r, object target){
            object oPropertyValue;
            string oPropertyValueStr;

            if (r.Putanja == null){
                oPropertyValue = target;
            } else{
                oPropertyValue = Poly.GetPropertyValue(target, r.Putanje);
            }

            // A null property value is processed as "".
            oPropertyValueStr = oPropertyValue == null ? "" : oPropertyValue.ToString();
            String processed = r.ExecutionRule.Execute(oPropertyValueStr);
            // The result is written back through the same path. A null path names the target
            // itself, which cannot be replaced from here, so nothing is written and the rule
            // reports false.
            if (r.Putanja == null) return false;
            Poly.SetValue(target, r.Putanje, processed);
            return true;
        }
    }
}
