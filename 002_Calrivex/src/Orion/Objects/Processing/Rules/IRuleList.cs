/*
 * Typed list of processing rules that is also a particle list and exposes read-only targeting
 * rules.
 */
using Calrivex.Lib.Objects;
using Calrivex.Orion.Objects.Processing.Rules.Targeting;
using Calrivex.Lib.Core;

namespace Calrivex.Orion.Objects.Processing.Rules {

    public interface IRuleList<T> : ILista<IProcessingRule<T>>, IParticleList {
        ITargetingRuleList TargetingRules { get; }
    }

}
