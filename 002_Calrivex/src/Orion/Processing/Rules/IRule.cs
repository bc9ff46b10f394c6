/*
 * Generic rule with a Condition of type T, an Execute that maps T to T, and a parameterless
 * Execute that returns a string.
 */
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;

using System.Xml.Serialization;
using Calrivex.Lib.Configuration;

namespace Calrivex.Orion.Processing.Rules {
    public interface IRule<T> {
        T Execute(T input);
        T Condition { get; set; }
        string Execute();
    }
}
