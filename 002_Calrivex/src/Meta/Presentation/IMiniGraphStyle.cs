/*
 * Style settings for a mini graph: the graph kind (Pin, Bar or Line), fill, outline, stacking and
 * inversion flags, optional min/max dots drawn in two colors, and axis, label and value display.
 * Every member is a settable property, so any implementation can be filled and changed field by
 * field.
 */
using System;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;
using Calrivex.XmlSerialization;

using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using Calrivex.Lib.Core;
using Calrivex.Orion.Q;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Objects;
using Calrivex.Orion.App;
using Calrivex.Orion.Q;

namespace Calrivex.Meta.Presentation {
    [ObjectProvider]
    public interface IMiniGraphStyle : IPresentationStyle {
        MiniGraphTypeEnum Type { get; set; }
        bool InRed { get; set; }
        bool UseException { get; set; }
        bool ManualBackground { get; set; }
        bool Srafure { get; set; }
        bool Srafure1 { get; set; }
        bool Srafure2 { get; set; }
        bool Srafure3 { get; set; }
        bool Outline { get; set; }
        bool PinRelative { get; set; }
        bool Stacked { get; set; }
        bool Inverted { get; set; }
        bool MinMaxDots { get; set; }
        bool MinMaxDefinition { get; set; }
        SimpleColor MinColor { get; set; }
        SimpleColor MaxColor { get; set; }


        /// <summary>
        /// The axis, number, label and value flags below go with the X and Y font size and rotation
        /// settings at the end.
        /// </summary>
        bool AxisX { get; set; }
        bool AxisY { get; set; }
        bool NumbersY { get; set; }
        bool LabelsX { get; set; }
        bool AverageValues { get; set; }
        bool MinMaxValues { get; set; }
        /// <summary>
        /// Font sizes and rotations are plain ints, and this interface enforces no range on them.
        /// </summary>
        int FontSizeX { get; set; }
        int FontSizeY { get; set; }
        int RotationX { get; set; }
        int RotationY { get; set; }
    }
}
