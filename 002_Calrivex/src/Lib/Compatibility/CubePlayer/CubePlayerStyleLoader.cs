/*
 * Translates CubePlayer style CData into the table and chart part styles of the presentation
 * model. Each extension method passes the CData string to CubePlayerParsingHelper.GetData, which
 * returns a key/value dictionary. It then copies each recognized key onto the target style, using
 * the helper's color, font, enum and bool parsers. Absent keys leave their properties as they
 * were. The borders are the exception: they are always replaced by fresh Border objects before any
 * value is applied.
 */
using System.Collections.Generic;
using Microsoft.AnalysisServices.AdomdClient;
using Calrivex.Meta.Presentation;
using System.Windows;
using System;

namespace Calrivex.Lib.Compatibility.CubePlayer
{
    /// <summary>
    /// Fills table and chart part styles from CubePlayer style values.
    /// </summary>
    public static class CubePlayerStyleLoader
    {
        /// <summary>
        /// Assigns TablePartStyle property values based on CubePlayer Style values
        /// </summary>
        /// <param name="tps">table part style containing control style objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing a CubePlayer table style</param>
        public static void FillTablePartStyle(this TablePartStyle tps, string cdata)
        {
            Dictionary<string, string> tablePartValues = CubePlayerParsingHelper.GetData(cdata);
            // Fresh borders are created on every call, so border values from an earlier fill are
            // discarded. This also lets the chained assignments below dereference all four sides
            // without null checks.
            tps.RightBorder = new Border();
            tps.TopBorder = new Border();
            tps.LeftBorder = new Border();
            tps.BottomBorder = new Border();

            if (tablePartValues.ContainsKey("BackColor"))
                tps.BackColor = CubePlayerParsingHelper.ParseToSimpleColor(tablePartValues["BackColor"]);
            if (tablePartValues.ContainsKey("ForeColor"))
                tps.ForeColor = CubePlayerParsingHelper.ParseToSimpleColor(tablePartValues["ForeColor"]);
            int parsedInt;
            // One BorderColor, BorderWidth and BorderStyle value is applied to all four sides,
            // because the code reads no per-side keys.
            if (tablePartValues.ContainsKey("BorderColor"))
                tps.RightBorder.Color = tps.BottomBorder.Color = tps.LeftBorder.Color = tps.TopBorder.Color = CubePlayerParsingHelper.ParseToSimpleColor(tablePartValues["BorderColor"]);
            if (tablePartValues.ContainsKey("BorderWidth"))
                if (Int32.TryParse(tablePartValues["BorderWidth"], out parsedInt))
                    tps.RightBorder.Width = tps.BottomBorder.Width = tps.LeftBorder.Width = tps.TopBorder.Width = parsedInt;
            // The font is built only when all four font keys are present. If any one is missing,
            // Font is left untouched, even if the other three exist.
            if (tablePartValues.ContainsKey("FontFamily") && tablePartValues.ContainsKey("FontStyle") && tablePartValues.ContainsKey("FontSize") && tablePartValues.ContainsKey("GraphicsUnit"))
                tps.Font = CubePlayerParsingHelper.ParseFont(tablePartValues["FontFamily"], tablePartValues["FontSize"], tablePartValues["FontStyle"], tablePartValues["GraphicsUnit"]);
            if (tablePartValues.ContainsKey("BorderStyle"))
                tps.RightBorder.Type = tps.BottomBorder.Type = tps.LeftBorder.Type = tps.TopBorder.Type = CubePlayerParsingHelper.SetEnum<BorderTypeEnum>(tablePartValues["BorderStyle"]);
            if (tablePartValues.ContainsKey("TextAlign"))
                tps.TextAlign = CubePlayerParsingHelper.ParseContentAlignmentEx(tablePartValues["TextAlign"]);
            if (tablePartValues.ContainsKey("TextDirection"))
                tps.TextDirection = CubePlayerParsingHelper.SetEnum<DirectionEnum>(tablePartValues["TextDirection"]);
            if (tablePartValues.ContainsKey("TextTrimming"))
                tps.TextTrimming = CubePlayerParsingHelper.SetEnum<TextTrimming>(tablePartValues["TextTrimming"]);
            // Both TextTrimming and Trimming feed the same property. When both keys exist,
            // Trimming wins because it is applied second.
            if (tablePartValues.ContainsKey("Trimming"))
                tps.TextTrimming = CubePlayerParsingHelper.SetEnum<TextTrimming>(tablePartValues["Trimming"]);
            if (tablePartValues.ContainsKey("TextEffect"))
                tps.TextEffect = tablePartValues["TextEffect"];
            if (tablePartValues.ContainsKey("WordWrap"))
                tps.WordWrap = CubePlayerParsingHelper.ParseBool(tablePartValues["WordWrap"]);

            // Border direction may affect Border.Visible. "None" can mean hasHorizontalLines and hasVerticalLines were false, so 
            // displayed tables will not have any borders
            if (tablePartValues.ContainsKey("BorderDirection"))
            {
                // Example: a value that parses to Horizontal shows the top and bottom borders and
                // hides left and right. Without a BorderDirection key, the Visible flags stay as
                // the newly created Border objects set them.
                switch (CubePlayerParsingHelper.SetEnum<DirectionEnum>(tablePartValues["BorderDirection"]))
                {
                    case DirectionEnum.Both:
                        tps.RightBorder.Visible = tps.BottomBorder.Visible = tps.LeftBorder.Visible = tps.TopBorder.Visible = true;
                        break;
                    case DirectionEnum.Horizontal:
                        tps.TopBorder.Visible = tps.BottomBorder.Visible = true;
                        tps.LeftBorder.Visible = tps.RightBorder.Visible = false;
                        break;
                    case DirectionEnum.Vertical:
                        tps.TopBorder.Visible = tps.BottomBorder.Visible = false;
                        tps.LeftBorder.Visible = tps.RightBorder.Visible = true;
                        break;
                    case DirectionEnum.None:
                    // Any value the enum parser yields outside the three handled cases falls
                    // through to here and hides all four sides, just as None does.
                    default:
                        tps.RightBorder.Visible = tps.BottomBorder.Visible = tps.LeftBorder.Visible = tps.TopBorder.Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Assigns ChartPartStyle property values based on CubePlayer Style values
        /// </summary>
        /// <param name="cps">chart part style containing control style objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing a CubePlayer chart style</param>
        public static void FillChartPartStyle(this ChartPartStyle cps, string cdata)
        {
            Dictionary<string, string> chartPartValues = CubePlayerParsingHelper.GetData(cdata);
            // The chart part has a single border for all sides, recreated on each call like the
            // table borders.
            cps.Border = new Border();
            if (chartPartValues.ContainsKey("BorderColor"))
                cps.Border.Color = CubePlayerParsingHelper.ParseToSimpleColor(chartPartValues["BorderColor"]);
            if (chartPartValues.ContainsKey("BorderStyle"))
                cps.Border.Type = CubePlayerParsingHelper.SetEnum<BorderTypeEnum>(chartPartValues["BorderStyle"]);
            if (chartPartValues.ContainsKey("BorderWidth"))
            {
                int parsedInt;
                // This only ever switches visibility on. For example, "2" gives Width 2 and
                // Visible true. "0" or a negative width stores the width but leaves Visible at the
                // new border's default.
                if (Int32.TryParse(chartPartValues["BorderWidth"], out parsedInt))
                {
                    cps.Border.Width = parsedInt;
                    if (parsedInt > 0) cps.Border.Visible = true;
                }                
            }
            // As for tables, all four font keys are required before ParseFont is called; otherwise
            // Font keeps its previous value.
            if (chartPartValues.ContainsKey("FontFamily") && chartPartValues.ContainsKey("FontStyle") && 
                chartPartValues.ContainsKey("FontSize") && chartPartValues.ContainsKey("GraphicsUnit"))
                cps.Font = CubePlayerParsingHelper.ParseFont(chartPartValues["FontFamily"], chartPartValues["FontSize"], chartPartValues["FontStyle"], chartPartValues["GraphicsUnit"]);

            // The first background color goes to BackColor. The second is kept separately in
            // AdditionalBackColor, alongside the Gradient and Hatch values read below.
            if (chartPartValues.ContainsKey("BackColor1"))
                cps.BackColor = CubePlayerParsingHelper.ParseToSimpleColor(chartPartValues["BackColor1"]);
            if (chartPartValues.ContainsKey("BackColor2"))
                cps.AdditionalBackColor = CubePlayerParsingHelper.ParseToSimpleColor(chartPartValues["BackColor2"]);
            if (chartPartValues.ContainsKey("ForeColor"))
                cps.ForeColor = CubePlayerParsingHelper.ParseToSimpleColor(chartPartValues["ForeColor"]);

            // Gradient, Hatch, Horizontal, Vertical and Rotation are each converted by the generic
            // SetEnum helper into their matching presentation enum.
            if (chartPartValues.ContainsKey("Gradient"))
                cps.Gradient = CubePlayerParsingHelper.SetEnum<GradientTypeEnum>(chartPartValues["Gradient"]);
            if (chartPartValues.ContainsKey("Hatch"))
                cps.Hatch = CubePlayerParsingHelper.SetEnum<HatchTypeEnum>(chartPartValues["Hatch"]);
            if (chartPartValues.ContainsKey("Horizontal"))
                cps.Horizontal = CubePlayerParsingHelper.SetEnum<HorizontalTypeEnum>(chartPartValues["Horizontal"]);
            if (chartPartValues.ContainsKey("Vertical"))
                cps.Vertical = CubePlayerParsingHelper.SetEnum<VerticalTypeEnum>(chartPartValues["Vertical"]);
            if (chartPartValues.ContainsKey("Rotation"))
                cps.Rotation = CubePlayerParsingHelper.SetEnum<RotationTypeEnum>(chartPartValues["Rotation"]);
        }
    }
}
