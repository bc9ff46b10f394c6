/*
 * Rule variant that also carries a style given as a string.
 */
using Calrivex.Orion.Processing.Rules;

namespace Calrivex.Orion.Processing.Rules.Formating {

    public interface IFormatingRule<T> : IRule<T> {
        string Style { get; set; }
    }
}
