/*
 * Presentation style that exposes its font as a SimpleFont, hiding the inherited Font member.
 */
using Calrivex.Lib.Core;

namespace Calrivex.Meta.Presentation {
    [ObjectProvider]
    public interface IFontStyle : IPresentationStyle {
        new SimpleFont Font { get; set; }

    }
}
