/*
 * Processing rule that pairs read-only targeting rules with an IRule<T> doing the work, plus one
 * Putanja string and a Putanje array.
 */
using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;
using Calrivex.Orion.Objects.Processing.Rules.Targeting;
using Calrivex.Orion.Processing.Rules;

namespace Calrivex.Orion.Objects.Processing.Rules {
    public interface IProcessingRule<T> : IOsnovniObjekt, IElementi {

        ITargetingRuleList TargetingRules { get; }
        string Putanja { get; set; }
        string[] Putanje { get; set; }
        IRule<T> ExecutionRule { get; set; }
    }
}
