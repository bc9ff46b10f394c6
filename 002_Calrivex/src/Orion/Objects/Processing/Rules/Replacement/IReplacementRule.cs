/*
 * Rule variant that also carries a replacement value of type T.
 */
using Calrivex.Orion.Processing.Rules;

namespace Calrivex.Orion.Objects.Processing.Rules.Replacement {

    public interface IReplacementRule<T> : IRule<T> {
        T Replacement { get; set; }
    }
}
