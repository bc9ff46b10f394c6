using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;
using Calrivex.Orion.Objects.Processing.Rules;
using Calrivex.Orion.Objects.Processing.Rules.Targeting;

namespace Calrivex.Orion.Processing.Rules.Text {
    /// <summary>
    /// A processing rule that rewrites the text at Putanja of every target with ExecutionRule.
    /// </summary>
    public class StringProcessingRule : IProcessingRule<string> {
        private readonly TargetingRuleList targetingRules = new TargetingRuleList();
        private OID id = new OID();
        private IPID identification = PID.NewPID();
        private string putanja;

        public ITargetingRuleList TargetingRules {
            get { return targetingRules; }
        }

        public string Putanja {
            get { return putanja; }
            set { putanja = value; }
        }

        /// <summary>
        /// Putanja split at its dots.
        /// </summary>
        public string[] Putanje {
            get { return putanja == null ? null : putanja.Split('.'); }
            set { putanja = value == null ? null : string.Join(".", value); }
        }

        public IRule<string> ExecutionRule { get; set; }

        public OID ID {
            get { return id; }
            set { id = value; }
        }

        public IPID Identification {
            get { return identification; }
            set { identification = value; }
        }

        public ElementiObjekta Elementi { get; set; }
    }
}
