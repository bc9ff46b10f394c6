/*
 * Generic rule engine that runs either with no arguments or over a given rule list and a
 * non-generic list of marks; ExecuteRule applies one rule to an object target and returns a bool.
 */
using System;
using System.Collections;
using Calrivex.Lib.Core;
using Calrivex.Orion.Objects.Processing.Rules;
using Calrivex.Orion.Processing.Rules;

namespace Calrivex.Orion.Objects.Processing.Engine {

    public interface IProcessingEngine<T> {
        Type ImplementedRuleType { get; set; }

        void Execute();

        void Execute(IRuleList<T> rules, IList marks);

        bool ExecuteRule(IProcessingRule<T> r, object target);
    }
}
