/*
 * Text style settings: alignment, direction, effect name, word wrap and trimming, where trimming
 * uses the WPF System.Windows.TextTrimming enumeration.
 */
using System.Xml.Serialization;
using Calrivex.Lib.Configuration;


namespace Calrivex.Meta.Presentation {
    public interface ITextStyle : IPresentationStyle {
        ContentAlignmentEx TextAlign { get; set; }
        DirectionEnum TextDirection { get; set; }
        string TextEffect { get; set; }
        System.Windows.TextTrimming TextTrimming { get; set; }
        bool WordWrap { get; set; }
    }
}
