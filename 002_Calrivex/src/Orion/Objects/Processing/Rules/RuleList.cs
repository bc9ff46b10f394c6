using Calrivex.Lib.Objects;
using Calrivex.Orion.Objects.Processing.Rules.Targeting;

namespace Calrivex.Orion.Objects.Processing.Rules {
    /// <summary>
    /// A list of processing rules.
    /// </summary>
    public class RuleList<T> : Lista<IProcessingRule<T>>, IRuleList<T> {
        private readonly TargetingRuleList targetingRules = new TargetingRuleList();

        public ITargetingRuleList TargetingRules {
            get { return targetingRules; }
        }
    }
}
