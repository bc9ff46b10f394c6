/*
 * Turns CubePlayer chart and table configuration into IPresentationSetting objects. FillSetting
 * dispatches on the last segment of a slash-separated node path and passes a key/value CData
 * string to one of the private Fill…Settings extension methods. FillComplexSetting instead
 * dispatches on a requested setting type and reads individual nodes of an XmlNode through
 * CompatibilityHelper. Each filler builds a new setting object and copies only the keys or nodes
 * it finds, converting them with CubePlayerParsingHelper or TryParse, so unparsable numbers leave
 * properties unchanged. Both entry points return null for an unrecognized path or type, and the
 * exception and measure fillers also return null when their source holds no data.
 */
using System;
using System.Linq;
using Microsoft.AnalysisServices.AdomdClient;
using Calrivex.Meta.Presentation;
using System.Collections.Generic;
using Calrivex.Lib.Olap.Data;
using System.Xml;

namespace Calrivex.Lib.Compatibility.CubePlayer
{
    /// <summary>
    /// Holds no state. Every method builds or fills a setting object from its arguments alone, so
    /// calls can be made in any order.
    /// </summary>
    public static class SettingsLoader
    {
        /// <summary>
        /// Loads CubePlayer settings from simple values in "MooSetting" node
        /// </summary>
        /// <param name="cdata">A string representation of a Cdata node</param>
        /// <param name="path">path to setting containing cdata</param>
        public static IPresentationSetting FillSetting(string cdata, string path)
        {
            // Only the final path segment selects the setting type. For example,
            // "Root/CPGraph2DPlotArea/CPGraph2DPlotAreaPie" yields "CPGraph2DPlotAreaPie".
            // String.Split always returns at least one element, so a path without slashes is
            // compared whole.
            string chartPart = path.Split('/').LastOrDefault();
            // Stays null when the segment matches none of the names below, and that null is what
            // callers receive for unsupported nodes.
            IPresentationSetting setting = null;

            // pie settings
            if (string.Compare(chartPart, "CPGraph2DPlotAreaPie", true) == 0)
            {
                // Names are compared case-insensitively, because the third argument of
                // string.Compare is ignoreCase; "cpgraph2dplotareapie" therefore matches too. Each
                // branch creates the setting type for its node and fills it through that type's
                // private extension method.
                setting = new PieSettings();
                ((PieSettings)setting).FillPieSettings(cdata);                       
            }
            // bar settings
            else if (string.Compare(chartPart, "CPGraph2DPlotAreaBar", true) == 0)
            {
                setting = new BarSettings();
                ((BarSettings)setting).FillBarSettings(cdata);              
            }
            // 3D effects settings
            else if (string.Compare(chartPart, "CPGraph2DPlotAreaView3D", true) == 0)
            {
                setting = new Effect3DSettings();
                                                       
                ((Effect3DSettings)setting).FillEffect3DSettings(cdata);                        
            }
            // legend settings
            else if (string.Compare(chartPart, "CPGraph2DLegendProperty", true) == 0)
            {
                setting = new LegendSettings();
               
                ((LegendSettings)setting).FillLegendSettings(cdata);               
            }
            // data labels settings
            else if (string.Compare(chartPart, "CPGraph2DLabelProperty", true) == 0)
            {
                setting = new DataLabelSettings();
              
                ((DataLabelSettings)setting).FillLabelSettings(cdata);              
            }
            // x axis settings
            else if (string.Compare(chartPart, "CPGraph2DChartAreaAxisX", true) == 0)
            {
                // Both axis nodes create an AxesSettings. The letter passed along is what later
                // selects the compass mapping in FillAxesSettings.
                setting = new AxesSettings();

                ((AxesSettings)setting).FillAxesSettings(cdata, "X");                
            }
            // y axis settings
            else if (string.Compare(chartPart, "CPGraph2DChartAreaAxisY", true) == 0)
            {
                setting = new AxesSettings();

                ((AxesSettings)setting).FillAxesSettings(cdata, "Y");                
            }
            // visual effect settings
            else if (string.Compare(chartPart, "CPGraph2DVisualEffects", true) == 0)
            {
                setting = new VisualEffectsSettings();

                ((VisualEffectsSettings)setting).FillVisualEffectsSettings(cdata);               
            }
            // header/footer settings
            else if (string.Compare(chartPart, "CPGraph2DTitle", true) == 0)
            {
                setting = new HeaderFooterSettings();
                // Header and footer titles share the node name CPGraph2DTitle, so an earlier path
                // segment decides which one this is. That segment must match exactly, case
                // included, because Array.Contains uses ordinary string equality. Footer is
                // checked first. If neither segment appears, the setting is returned with
                // HeaderOrFooter unset and none of the CData applied.
                if (path.Split('/').Contains("CPGraph2DFooter"))
                    ((HeaderFooterSettings)setting).FillHeaderFooterSettings(cdata, "Footer");
                else if (path.Split('/').Contains("CPGraph2DHeader"))
                    ((HeaderFooterSettings)setting).FillHeaderFooterSettings(cdata, "Header");                
            }
            return setting;
        }

        /// <summary>
        /// Loads CubePlayer settings from complex nodes outside "MooSetting" node
        /// </summary>
        /// <param name="xNode">XmlNode representations of a Cdata node</param>
        /// <param name="t">type to be filled</param>
        public static IPresentationSetting FillComplexSetting(XmlNode xNode, Type t)
        {
            // measure settings
            if (t == typeof(MeasureSettings)) return FillMeasureSettings(xNode);
            // exception settings
            else if (t == typeof(ExceptionSettings)) return FillExceptionSettings(xNode);           
            // chart settings
            else if (t == typeof(OtherChartSettings)) return FillOtherChartSettings(xNode);
            // table settings
            else if (t == typeof(OtherTableSettings)) return FillOtherTableSettings(xNode);
            // cell propreties settings
            else if (t == typeof(CellPropertiesSettings)) return FillCellPropertiesSettings(xNode);           
            else return null;
        }

        /// <summary>
        /// Reads one flag per cell property, each from its own node's value attribute rather than
        /// from a key/value CData string.
        /// </summary>
        private static IPresentationSetting FillCellPropertiesSettings(XmlNode xNode)
        {
            CellPropertiesSettings setting = new CellPropertiesSettings();

            // The master switch is read outside the try block, so a failure while reading or
            // parsing it propagates to the caller.
            setting.EnableCellProperties = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CellProperties/@value"));
            // Any exception from a flag below is swallowed. Flags assigned before the failing one
            // keep their parsed values, the rest keep CellPropertiesSettings defaults, and the
            // partly filled setting is still returned.
            try
            {
                setting.BackColor = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_BACK_COLOR/@value"));
                setting.ForeColor = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_FORE_COLOR/@value"));
                setting.FontSize = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_FONT_SIZE/@value"));
                setting.FontFlag = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_FONT_FLAG/@value"));
                setting.Value = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_VALUE/@value"));
                setting.FormattedValue = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_FORMATTED_VALUE/@value"));
                setting.Ordinal = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_ORDINAL/@value"));
                setting.FormatString = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_FORMAT_STRING/@value"));
                setting.EvaluationList = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_EVALUATION_LIST/@value"));
                setting.NonEmptyBehavior = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_NON_EMPTY_BEHAVIOR/@value"));
                setting.SolveOrder = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "CELL_SOLVE_ORDER/@value"));
            }
            catch { }
            return setting;
        }

        /// <summary>
        /// Never returns null. Missing or unparsable header lengths simply leave RowHeaderLength
        /// and ColumnHeaderLength as the new object initialized them.
        /// </summary>
        private static IPresentationSetting FillOtherTableSettings(XmlNode xNode)
        {
            OtherTableSettings setting = new OtherTableSettings();

            // The two enum values are read with StringFromNode, while the header lengths below are
            // read with StringFromCData.
            setting.DisplayMode = CubePlayerParsingHelper.SetEnum<TableDisplayModeEnum>(CompatibilityHelper.StringFromNode(xNode, "TableDisplayMode/@value"));
            setting.ResultsDisplay = CubePlayerParsingHelper.SetEnum<AggregateTypeEnum>(CompatibilityHelper.StringFromNode(xNode, "TableResultsDisplay/@value"));

            int parsedInt; // try to parse Int value into reusable container
            if (Int32.TryParse(CompatibilityHelper.StringFromCData(xNode, "TableRowHeaderLength/@value"), out parsedInt))
                setting.RowHeaderLength = parsedInt;
            if (Int32.TryParse(CompatibilityHelper.StringFromCData(xNode, "TableColumnHeaderLength/@value"), out parsedInt))
                setting.ColumnHeaderLength = parsedInt;

            // Visible is forced on regardless of the source data.
            setting.Visible = true;
            return setting;          
        }

        /// <summary>
        /// Combines two sources: a key/value CData block for the plot-area fill (Alpha and Boxed),
        /// and individual Graph… nodes for everything else.
        /// </summary>
        private static IPresentationSetting FillOtherChartSettings(XmlNode xNode)
        {
            OtherChartSettings setting = new OtherChartSettings();
                              
            // The fill style sits three levels deep. Its CData is turned into a dictionary the
            // same way FillSetting's CData strings are.
            Dictionary<string, string> caller = CubePlayerParsingHelper.GetData(CompatibilityHelper.StringFromCData(xNode, "CPGraph2DSetting/CPGraph2DPlotArea/CPGraph2DPlotAreaFillStyle"));
            int parsedInt;
            if (caller.ContainsKey("Alpha"))
                if (Int32.TryParse(caller["Alpha"], out parsedInt)) setting.Alpha = parsedInt;
            if (caller.ContainsKey("Boxed"))
                setting.Boxed = CubePlayerParsingHelper.ParseBool(caller["Boxed"]);
            // Each integer node is parsed independently into the shared parsedInt. A failed parse
            // skips only that one property, because TryParse's false result guards the assignment.
            if (Int32.TryParse(CompatibilityHelper.StringFromCData(xNode, "GraphClusterOverlap/@value"), out parsedInt))
                setting.ClusterOverlap = parsedInt;
            if (Int32.TryParse(CompatibilityHelper.StringFromCData(xNode, "GraphClusterWidth/@value"), out parsedInt))
                setting.ClusterWidth = parsedInt;
            setting.GraphType = CubePlayerParsingHelper.SetEnum<GraphTypeEnum>(CompatibilityHelper.StringFromCData(xNode, "GraphType/@value"));
            // LastMeasure and SchemaName are read without the /@value step, so they take the
            // node's own content instead of a value attribute. They are stored as strings without
            // conversion.
            setting.LastMeasure = CompatibilityHelper.StringFromCData(xNode, "GraphLastMeasure");
            if (Int32.TryParse(CompatibilityHelper.StringFromCData(xNode, "GraphOffset/@value"), out parsedInt))
                setting.Offset = parsedInt;
            setting.SchemaName = CompatibilityHelper.StringFromCData(xNode, "GraphSchemaName");
            // The node name ShowCurrentmemberGraph is looked up exactly as spelled here.
            setting.ShowCurrentMemberGraph = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "ShowCurrentmemberGraph/@value"));
            setting.ShowInverted = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "GraphShowInverted/@value"));
            setting.ShowOutline = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "GraphShowOutline/@value"));
            setting.ShowStacked = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "GraphShowStacked/@value"));
            // Unlike the table settings, chart visibility comes from the Show2DGraph node instead
            // of being forced on.
            setting.Visible = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "Show2DGraph/@value"));                   
          
            return setting;
        }

        /// <summary>
        /// Builds one exception setting from the QueryExceptionsStyles block: the member it applies
        /// to, its over and under thresholds, and their number formats.
        /// </summary>
        private static IPresentationSetting FillExceptionSettings(XmlNode xNode)
        {
            ExceptionSettings setting = new ExceptionSettings();

            Dictionary<string, string> parentData = CubePlayerParsingHelper.GetData(CompatibilityHelper.StringFromNode(xNode, "QueryExceptionsStyles"));

            // The min and max style blocks are key/value CData strings. Their Format entries
            // become the under and over number formats respectively.
            Dictionary<string, string> minExceptionData = CubePlayerParsingHelper.GetData(CompatibilityHelper.StringFromCData(xNode, "QueryExceptionsStyles/QueryAxisMember/QueryExceptionMinStyle"));
            Dictionary<string, string> maxExceptionData = CubePlayerParsingHelper.GetData(CompatibilityHelper.StringFromCData(xNode, "QueryExceptionsStyles/QueryAxisMember/QueryExceptionMaxStyle"));

            // When both style blocks come back null, or both yield no entries, no setting is
            // returned, so callers must handle null.
            if ((minExceptionData == null && maxExceptionData == null) || ((minExceptionData.Count == 0) && (maxExceptionData.Count == 0))) return null;
            else
            {
                setting.Caption = CompatibilityHelper.StringFromCData(xNode, "QueryExceptionsStyles/QueryAxisMember/MemberCaption");
                setting.UniqueName = CompatibilityHelper.StringFromCData(xNode, "QueryExceptionsStyles/QueryAxisMember/MemberUniqueName");
                setting.EmptyCells = CubePlayerParsingHelper.ParseBool(CompatibilityHelper.StringFromCData(xNode, "QueryExceptionsStyles/QueryAxisMember/QueryExceptionEmptyCells"));
                double parsedDouble;

                // QueryExceptionMaxValue sets OverValue and QueryExceptionMinValue sets
                // UnderValue. Double.TryParse uses the current culture here. Text that fails to
                // parse leaves the threshold at its default while the rest of the setting is still
                // filled.
                if (Double.TryParse(CompatibilityHelper.StringFromCData(xNode, "QueryExceptionsStyles/QueryAxisMember/QueryExceptionMaxValue"), out parsedDouble))
                    setting.OverValue = parsedDouble;
                if (Double.TryParse(CompatibilityHelper.StringFromCData(xNode, "QueryExceptionsStyles/QueryAxisMember/QueryExceptionMinValue"), out parsedDouble))
                    setting.UnderValue = parsedDouble;

                if (maxExceptionData.ContainsKey("Format")) setting.OverNumberFormat = maxExceptionData["Format"];
                if (minExceptionData.ContainsKey("Format")) setting.UnderNumberFormat = minExceptionData["Format"];

                return setting;
            }            
        }

        /// <summary>
        /// Returns null only when all three lookups give null. If any one yields a string, even an
        /// empty one, the setting is returned.
        /// </summary>
        private static IPresentationSetting FillMeasureSettings(XmlNode xNode)
        {
            MeasureSettings setting = new MeasureSettings();

            setting.UniqueName = CompatibilityHelper.StringFromCData(xNode, "QueryMeasuresStyles/QueryAxisMember/MemberUniqueName");
            setting.MeasureCaption = CompatibilityHelper.StringFromCData(xNode, "QueryMeasuresStyles/QueryAxisMember/MemberCaption");
            setting.DisplayType = CompatibilityHelper.StringFromCData(xNode, "QueryMeasuresStyles/QueryAxisMember/DisplayType");

            if ((setting.UniqueName == null) && (setting.MeasureCaption == null) && (setting.DisplayType == null)) return null;
            else return setting;
        }      

        /// <summary>
        /// Assigns AxesSetting property values based on CubePlayer Axes Setting values
        /// </summary>
        /// <param name="axesSet">axes setting containing control setting objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing axis settings</param>
        /// <param name="whichAxis">indicating which axis the axesSet represents</param>
        private static void FillAxesSettings(this AxesSettings axesSet, string cdata, string whichAxis)
        {
            // whichAxis is stored as given, but the compass mapping below compares it upper-cased,
            // so "x" and "X" behave alike.
            Dictionary<string, string> axesSettingValues = CubePlayerParsingHelper.GetData(cdata);
            axesSet.WhichAxis = whichAxis;
            // Enabled and Visible both drive Visible. When both keys exist, Visible wins because
            // it is applied second.
            if (axesSettingValues.ContainsKey("Enabled"))
                axesSet.Visible = CubePlayerParsingHelper.ParseBool(axesSettingValues["Enabled"]);
            if (axesSettingValues.ContainsKey("Visible"))
                axesSet.Visible = CubePlayerParsingHelper.ParseBool(axesSettingValues["Visible"]);
            if (axesSettingValues.ContainsKey("Reversed"))
                axesSet.Reversed = CubePlayerParsingHelper.ParseBool(axesSettingValues["Reversed"]);

            if (axesSettingValues.ContainsKey("AnnotationRotation"))
            {
                int parsedInt;
                // A rotation that is not an integer, such as "45.0", leaves AnnotationRotation
                // unchanged.
                if (Int32.TryParse(axesSettingValues["AnnotationRotation"], out parsedInt))
                    axesSet.AnnotationRotation = parsedInt;
            }

            if (axesSettingValues.ContainsKey("GridMajor"))
                axesSet.GridMajor = CubePlayerParsingHelper.ParseBool(axesSettingValues["GridMajor"]);
            if (axesSettingValues.ContainsKey("GridMinor"))
                axesSet.GridMinor = CubePlayerParsingHelper.ParseBool(axesSettingValues["GridMinor"]);
            if (axesSettingValues.ContainsKey("Scrollbar"))
                axesSet.Scrollbar = CubePlayerParsingHelper.ParseBool(axesSettingValues["Scrollbar"]);
            if (axesSettingValues.ContainsKey("Compass"))
            {
                // The meaning of the compass code depends on the axis. "0" means North for X and
                // East for Y; "1" means South for X and West for Y. Any other code, or an axis
                // other than X or Y, leaves Compass unchanged.
                if ((axesSettingValues["Compass"] == "0") && (whichAxis.ToUpper() == "X"))
                    axesSet.Compass = CompassEnum.North;
                if ((axesSettingValues["Compass"] == "0") && (whichAxis.ToUpper() == "Y"))
                    axesSet.Compass = CompassEnum.East;
                if ((axesSettingValues["Compass"] == "1") && (whichAxis.ToUpper() == "X"))
                    axesSet.Compass = CompassEnum.South;
                if ((axesSettingValues["Compass"] == "1") && (whichAxis.ToUpper() == "Y"))
                    axesSet.Compass = CompassEnum.West;
            }
        }

        /// <summary>
        /// Assigns HeaderFooterSetting property values based on CubePlayer Header/Footer Setting values
        /// </summary>
        /// <param name="hfs">header/footer setting containing control setting objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing header/footer settings</param>
        /// <param name="headerOrFooter">indicating whether the hfs represents a header or a footer</param>
        private static void FillHeaderFooterSettings(this HeaderFooterSettings hfs, string cdata, string headerOrFooter)
        {
            // Unlike the axis and legend fillers, this filler converts the compass with the
            // generic enum parser instead of a fixed code table.
            Dictionary<string, string> hfSettingValues = CubePlayerParsingHelper.GetData(cdata);
            hfs.HeaderOrFooter = headerOrFooter;
            // When both Enabled and Visible are present, the later Visible key decides.
            if (hfSettingValues.ContainsKey("Enabled"))
                hfs.Visible = CubePlayerParsingHelper.ParseBool(hfSettingValues["Enabled"]);
            if (hfSettingValues.ContainsKey("Visible"))
                hfs.Visible = CubePlayerParsingHelper.ParseBool(hfSettingValues["Visible"]);
            if (hfSettingValues.ContainsKey("Compass"))
                hfs.Compass = CubePlayerParsingHelper.SetEnum<CompassEnum>(hfSettingValues["Compass"]);
            // The title text is copied verbatim into DescriptionText.
            if (hfSettingValues.ContainsKey("Title"))
                hfs.DescriptionText = hfSettingValues["Title"];
        }

        /// <summary>
        /// Assigns BarSetting property values based on CubePlayer Bar Setting values
        /// </summary>
        /// <param name="bs">bar setting containing control setting objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing bar settings</param>
        private  static void FillBarSettings(this BarSettings bs, string cdata)
        {
            // Only keys present in the CData are applied. ClusterOverlap and ClusterWidth must
            // parse as integers, or they are skipped.
            Dictionary<string, string> barSettingValues = CubePlayerParsingHelper.GetData(cdata);
            if (barSettingValues.ContainsKey("Appearance"))
                bs.Appearance = CubePlayerParsingHelper.SetEnum<BarAppearanceEnum>(barSettingValues["Appearance"]);

            int parsedInt;
            if (barSettingValues.ContainsKey("ClusterOverlap"))
                if (Int32.TryParse(barSettingValues["ClusterOverlap"], out parsedInt)) bs.ClusterOverlap = parsedInt;
            if (barSettingValues.ContainsKey("ClusterWidth"))
                if (Int32.TryParse(barSettingValues["ClusterWidth"], out parsedInt)) bs.ClusterWidth = parsedInt;
            if (barSettingValues.ContainsKey("Multirow"))
                bs.Multirow = CubePlayerParsingHelper.ParseBool(barSettingValues["Multirow"]);

            if (barSettingValues.ContainsKey("Is100Percent"))
                bs.Is100Percent = CubePlayerParsingHelper.ParseBool(barSettingValues["Is100Percent"]);
        }

        /// <summary>
        /// Assigns PieSetting property values based on CubePlayer Pie Setting values
        /// </summary>
        /// <param name="ps">pie setting containing control setting objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing pie settings</param>
        private static void FillPieSettings(this PieSettings ps, string cdata)
        {
            // The three pie values must each parse as integers. A non-integer such as "12.5" is
            // skipped and leaves its property as it was.
            Dictionary<string, string> pieSettingValues = CubePlayerParsingHelper.GetData(cdata);
            int parsedInt;
            if (pieSettingValues.ContainsKey("InnerRadius"))
                if (Int32.TryParse(pieSettingValues["InnerRadius"], out parsedInt)) ps.InnerRadius = parsedInt;
            if (pieSettingValues.ContainsKey("Offset"))
                if (Int32.TryParse(pieSettingValues["Offset"], out parsedInt)) ps.Offset = parsedInt;
            if (pieSettingValues.ContainsKey("Start"))
                if (Int32.TryParse(pieSettingValues["Start"], out parsedInt)) ps.Start = parsedInt;
        }

        /// <summary>
        /// Assigns ThreeDEffectSettings property values based on CubePlayer Three D Effect Setting values
        /// </summary>
        /// <param name="e3ds">three d effects settings containing control setting objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing three d settings</param>
        private static void FillEffect3DSettings(this Effect3DSettings e3ds, string cdata)
        {
            // Visible follows Enabled unless a Visible key is also present; that key is applied
            // afterwards and wins.
            Dictionary<string, string> efSettingValues = CubePlayerParsingHelper.GetData(cdata);
            if (efSettingValues.ContainsKey("Enabled"))
                e3ds.Visible = CubePlayerParsingHelper.ParseBool(efSettingValues["Enabled"]);
            if (efSettingValues.ContainsKey("Visible"))
                e3ds.Visible = CubePlayerParsingHelper.ParseBool(efSettingValues["Visible"]);
            int parsedInt;
            if (efSettingValues.ContainsKey("Depth"))
                if (Int32.TryParse(efSettingValues["Depth"], out parsedInt)) e3ds.Depth = parsedInt;
            if (efSettingValues.ContainsKey("Elevation"))
                if (Int32.TryParse(efSettingValues["Elevation"], out parsedInt)) e3ds.Elevation = parsedInt;
            if (efSettingValues.ContainsKey("Rotation"))
                if (Int32.TryParse(efSettingValues["Rotation"], out parsedInt)) e3ds.Rotation = parsedInt;
            // Shading is the only non-numeric value here and goes through SetEnum.
            if (efSettingValues.ContainsKey("Shading"))
                e3ds.Shading = CubePlayerParsingHelper.SetEnum<ShadingTypeEnum>(efSettingValues["Shading"]);
        }

        /// <summary>
        /// Assigns LegendSetting property values based on CubePlayer Legend Setting values
        /// </summary>
        /// <param name="ls">legend setting containing control setting objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing legend settings</param>
        private static void FillLegendSettings(this LegendSettings ls, string cdata)
        {
            Dictionary<string, string> lsSettingValues = CubePlayerParsingHelper.GetData(cdata);
            if (lsSettingValues.ContainsKey("Enabled"))
                ls.Visible = CubePlayerParsingHelper.ParseBool(lsSettingValues["Enabled"]);
            if (lsSettingValues.ContainsKey("Visible"))
                ls.Visible = CubePlayerParsingHelper.ParseBool(lsSettingValues["Visible"]);
            // Orientation is converted by SetEnum, and Reversed by the helper's bool parser.
            if (lsSettingValues.ContainsKey("Orientation"))
                ls.Orientation = CubePlayerParsingHelper.SetEnum<OrientationEnum>(lsSettingValues["Orientation"]);
            if (lsSettingValues.ContainsKey("Reversed"))
                ls.Reversed = CubePlayerParsingHelper.ParseBool(lsSettingValues["Reversed"]);

            // Legend not supported by CubePlayer but may work in the future
            if (lsSettingValues.ContainsKey("Compass"))
            {
                // Legend compass codes use their own table, independent of axis: "0" North, "1"
                // South, "2" East, "3" West. Any other code leaves Compass unchanged.
                if (lsSettingValues["Compass"] == "0") ls.Compass = CompassEnum.North;
                if (lsSettingValues["Compass"] == "1") ls.Compass = CompassEnum.South;
                if (lsSettingValues["Compass"] == "2") ls.Compass = CompassEnum.East;
                if (lsSettingValues["Compass"] == "3") ls.Compass = CompassEnum.West;
            }
        }

        /// <summary>
        /// Assigns DataLabelSettings property values based on CubePlayer Data Label Setting values
        /// </summary>
        /// <param name="dls">data label setting containing control setting objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing data label settings</param>
        private static void FillLabelSettings(this DataLabelSettings dls, string cdata)
        {
            // As in the other fillers, a Visible key overrides Enabled when both appear.
            Dictionary<string, string> lblSettingValues = CubePlayerParsingHelper.GetData(cdata);
            if (lblSettingValues.ContainsKey("Enabled"))
                dls.Visible = CubePlayerParsingHelper.ParseBool(lblSettingValues["Enabled"]);
            if (lblSettingValues.ContainsKey("Visible"))
                dls.Visible = CubePlayerParsingHelper.ParseBool(lblSettingValues["Visible"]);

            // To cover the compass setting in CubePlayer
            if (lblSettingValues.ContainsKey("Compass"))
                dls.Compass = CubePlayerParsingHelper.SetEnum<CompassEnum>(lblSettingValues["Compass"]);

            // Offset is stored only when it parses as an integer.
            if (lblSettingValues.ContainsKey("Offset"))
            {
                int parsedInt;
                if (Int32.TryParse(lblSettingValues["Offset"], out parsedInt))
                    dls.Offset = parsedInt;
            }
            if (lblSettingValues.ContainsKey("Connected"))
                dls.Connected = CubePlayerParsingHelper.ParseBool(lblSettingValues["Connected"]);
        }

        /// <summary>
        /// Assigns VisualEffectSettings property values based on CubePlayer Visual Effect Setting values
        /// </summary>
        /// <param name="ves">visual effect setting containing control setting objects</param>
        /// <param name="cdata">string representation of Cdata from CubePlayer file describing visual effect settings</param>
        private static void FillVisualEffectsSettings(this VisualEffectsSettings ves, string cdata)
        {
            // Mixes integer and float values. Brightness, Saturation, HueShift, Angle, Rounding
            // and Transparency must be whole numbers, while Width, Offset, Focus, Intensity,
            // Scale, Shift and Size accept decimals.
            Dictionary<string, string> vfSettingValues = CubePlayerParsingHelper.GetData(cdata);
            if (vfSettingValues.ContainsKey("Enabled"))
                ves.Visible = CubePlayerParsingHelper.ParseBool(vfSettingValues["Enabled"]);
            if (vfSettingValues.ContainsKey("Visible"))
                ves.Visible = CubePlayerParsingHelper.ParseBool(vfSettingValues["Visible"]);
            int parsedInt;
            if (vfSettingValues.ContainsKey("Brightness"))
                if (Int32.TryParse(vfSettingValues["Brightness"], out parsedInt)) ves.Brightness = parsedInt;
            if (vfSettingValues.ContainsKey("Saturation"))
                if (Int32.TryParse(vfSettingValues["Saturation"], out parsedInt)) ves.Saturation = parsedInt;
            if (vfSettingValues.ContainsKey("HueShift"))
                if (Int32.TryParse(vfSettingValues["HueShift"], out parsedInt)) ves.HueShift = parsedInt;
            if (vfSettingValues.ContainsKey("Angle"))
                if (Int32.TryParse(vfSettingValues["Angle"], out parsedInt)) ves.Angle = parsedInt;
            if (vfSettingValues.ContainsKey("Rounding"))
                if (Int32.TryParse(vfSettingValues["Rounding"], out parsedInt)) ves.Rounding = parsedInt;

            // float.TryParse without a culture argument uses the current culture, so how a decimal
            // such as "0.5" is read depends on that culture's separators.
            float parsedFloat;
            if (vfSettingValues.ContainsKey("Width"))
                if (float.TryParse(vfSettingValues["Width"], out parsedFloat)) ves.Width = parsedFloat;
            if (vfSettingValues.ContainsKey("Offset"))
                if (float.TryParse(vfSettingValues["Offset"], out parsedFloat)) ves.Offset = parsedFloat;
            if (vfSettingValues.ContainsKey("Soft"))
                ves.Soft = CubePlayerParsingHelper.ParseBool(vfSettingValues["Soft"]);
            if (vfSettingValues.ContainsKey("Transparency"))
                if (Int32.TryParse(vfSettingValues["Transparency"], out parsedInt)) ves.Transparency = parsedInt;
            if (vfSettingValues.ContainsKey("Focus"))
                if (float.TryParse(vfSettingValues["Focus"], out parsedFloat)) ves.Focus = parsedFloat;
            // Gradient and Shape are converted to their light enums through SetEnum.
            if (vfSettingValues.ContainsKey("Gradient"))
                ves.Gradient = CubePlayerParsingHelper.SetEnum<LightGradientTypeEnum>(vfSettingValues["Gradient"]);
            if (vfSettingValues.ContainsKey("Intensity"))
                if (float.TryParse(vfSettingValues["Intensity"], out parsedFloat)) ves.Intensity = parsedFloat;
            if (vfSettingValues.ContainsKey("Scale"))
                if (float.TryParse(vfSettingValues["Scale"], out parsedFloat)) ves.Scale = parsedFloat;
            if (vfSettingValues.ContainsKey("Shape"))
                ves.Shape = CubePlayerParsingHelper.SetEnum<LightShapeTypeEnum>(vfSettingValues["Shape"]);
            if (vfSettingValues.ContainsKey("Shift"))
                if (float.TryParse(vfSettingValues["Shift"], out parsedFloat)) ves.Shift = parsedFloat;
            if (vfSettingValues.ContainsKey("Size"))
                if (float.TryParse(vfSettingValues["Size"], out parsedFloat)) ves.Size = parsedFloat;
        }
    }
}
