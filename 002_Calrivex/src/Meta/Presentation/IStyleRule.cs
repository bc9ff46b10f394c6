/*
 * Configuration rule that links a list of conditions to a style through StyleID, and carries its
 * own RuleID and an integer Ordinal.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.XmlSerialization;

namespace Calrivex.Meta.Presentation {
    [ObjectProvider]
    public interface IStyleRule : IGenericConfiguration {
        /// <summary>
        /// Conditions is a settable List, so callers can replace the whole list or change it in
        /// place.
        /// </summary>
        List<ICondition> Conditions { get; set; }
        int Ordinal { get; set; }
        IPID RuleID { get; set; }
        IPID StyleID { get; set; }
    }
}
