/*
 * Configuration object that bundles presentation settings, a set of styles, and the style rules,
 * each kept as a separate property.
 */
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;

using System.Xml.Serialization;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;

namespace Calrivex.Meta.Presentation {
    [ObjectProvider]
    public interface IPresentationElement : IGenericConfiguration {
        PresentationSettings Settings { get; set; }
        PresentationStyles Styles { get; set; }
        PresentationRules StyleRules { get; set; }
    }
}
