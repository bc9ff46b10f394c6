using Calrivex.Lib.Objects;

namespace Calrivex.Orion.Objects.Processing.Rules.Targeting {
    /// <summary>
    /// Picks the objects a processing rule applies to: the value at Putanja (a property path, or
    /// the object itself when null) is compared with Vrijednost under Uvjet.
    /// </summary>
    public interface ITargetingRule {
        /// <summary>
        /// Whether the rule is joined to the previous one with OR.
        /// </summary>
        bool Ili { get; set; }
        string Putanja { get; set; }
        string[] Putanje { get; set; }
        UvjetKomparacije Uvjet { get; set; }
        object Vrijednost { get; set; }
    }

    /// <summary>
    /// The targeting rules of a processing rule.
    /// </summary>
    public interface ITargetingRuleList : ILista<ITargetingRule> {
    }

    public class TargetingRuleList : Lista<ITargetingRule>, ITargetingRuleList {
    }
}
