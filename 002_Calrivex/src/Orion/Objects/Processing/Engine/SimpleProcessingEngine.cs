/*
 * Applies processing rules to objects selected from a marks list. Init copies the rules of
 * implementedRuleType into a fresh RuleList. Execute then runs a SimpleTargetingEngine per rule
 * over marks and passes each target to ExecuteRule, ignoring its return value.
 */
using System.Collections;
using Calrivex.Lib;
using Calrivex.Orion.Objects.Processing.Rules;
using Calrivex.Orion.Objects.Processing.Rules.Targeting;

namespace Calrivex.Orion.Objects.Processing.Engine{
    public class SimpleProcessingEngine<T> : IProcessingEngine<T>{
        protected IRuleList<T> processingRules;
        protected IList marks;
        protected System.Type implementedRuleType;

        public SimpleProcessingEngine(){}

        public SimpleProcessingEngine(IRuleList<T> rules, IList marks){
            Init(rules, marks);
        }

        public System.Type ImplementedRuleType{
            get { return implementedRuleType; }
            set { implementedRuleType = value; }
        }

        /// <summary>
        /// ImplementedRuleType must be set before Init because the filter reads it there, and the
        /// two-argument constructor calls Init while it is still null. Calling Execute without Init
        /// fails on a null rule list.
        /// </summary>
        protected void Init(IRuleList<T> rules, IList marks){
            processingRules = new RuleList<T>();
            processingRules.AddRange(rules.GetRecursive(implementedRuleType).GetEnumerator());
            this.marks = marks;
        }

        public virtual void Execute(IRuleList<T> processingRules, IList marks){
            Init(processingRules, marks);
            Execute();
        }

        public virtual void Execute(){
            foreach (IProcessingRule<T> pr in processingRules){
                var se = new SimpleTargetingEngine(pr.TargetingRules, marks);
                object[] Targets = se.GetTargets();

                foreach (object target in Targets) ExecuteRule(pr, target);
            }
        }

        /// <summary>
        /// The base version does nothing and returns false; subclasses override it to act on the
        /// target.
        /// </summary>
        public virtual bool ExecuteRule(IProcessingRule<T> r, object target){
            return false;
        }
    }
}
