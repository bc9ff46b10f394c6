/*
 * Reads chart appearance settings from XML into a GraphSettings object, and defines GraphStyle,
 * the styling record that the loader fills for each chart part. Load takes a report's root node.
 * It reads value attributes for graph type and the stacked, 3D and inverted flags, then reads the
 * CPGraph2DSetting block through LoadSetting. LoadPartial and LoadPartialFromXml read only that
 * block, from a file or an XML string. LoadSetting fetches one string per chart part, and each
 * StringTo method splits it on ';' into "Name:Value" tokens that a matching Load method applies by
 * name to the target object. When the loader was built from a Report,
 * CP2FormatLoader.Convert_ChartSettings is run on that report in each load path.
 */
using System;

namespace Calrivex.Lib.CP3
{
	public class GraphSettingsLoader
	{
		/// <summary>
		/// The object every load writes into; it is set by either constructor and never replaced
		/// afterwards.
		/// </summary>
		private GraphSettings settings;
        /// <summary>
        /// Only the Report constructor sets this; while it is null, the loaders skip the
        /// Convert_ChartSettings call.
        /// </summary>
        private Report report;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings">GraphSettings for loading
		/// </param>
		public GraphSettingsLoader (GraphSettings settings)
		{
			// Built this way, report stays null, so no conversion step runs after loading.
			this.settings = settings;
		}

        /// <summary>
        /// Settings are taken from the report once, here. Later loads write to the object that
        /// r.GraphSettings returned at this point, and the report is kept for the conversion step.
        /// </summary>
        public GraphSettingsLoader(Report r)
        {
            this.report = r;
            this.settings = r.GraphSettings;
        }

        /// <summary>
        /// Reads the top-level graph attributes, then the CPGraph2DSetting block, both relative to
        /// reportRoot. An element that is missing leaves the matching setting unchanged.
        /// </summary>
        public void Load(System.Xml.XmlNode reportRoot)
        {
            String data = "";
            // Any parse error in this block is swallowed, for example GraphType "abc" or
            // GraphShowStacked "yes". The error also skips the remaining attribute reads and the
            // conversion call, but LoadSetting below still runs because it sits outside the try.
            try
            {
                // Graph Types
                System.Xml.XmlNode graphType = reportRoot.SelectSingleNode("GraphType/@value");
                if (graphType != null)
                {
                    data = graphType.Value;
                    // Int32.Parse throws on non-numeric or out-of-range text such as "3000000000",
                    // which lands in the empty catch.
                    settings.GraphType = Int32.Parse(data);
                }

                // Show Stacked
                System.Xml.XmlNode graphShowStacked = reportRoot.SelectSingleNode("GraphShowStacked/@value");
                if (graphShowStacked != null)
                {
                    data = graphShowStacked.Value;
                    // Boolean.Parse accepts "True" or "False" in any letter case, so "true" works
                    // but "1" throws into the empty catch.
                    settings.ShowStacked = Boolean.Parse(data);
                }

                // Show 3D
                System.Xml.XmlNode graphShow3D = reportRoot.SelectSingleNode("GraphShow3D/@value");
                if (graphShow3D != null)
                {
                    data = graphShow3D.Value;
                    settings.Show3D = Boolean.Parse(data);
                }
                
                // Show Inverted
                System.Xml.XmlNode graphShowInverted = reportRoot.SelectSingleNode("GraphShowInverted/@value");
                if (graphShowInverted != null)
                {
                    data = graphShowInverted.Value;
                    settings.ShowInverted = Boolean.Parse(data);
                }

                // Here the conversion runs before the CPGraph2DSetting block is read, whereas
                // LoadPartial and LoadPartialFromXml run it after.
                if (report != null) Calrivex.Lib.CP3.CP2FormatLoader.Convert_ChartSettings(report);

            }
            catch { }

            // The prefix has no leading '/', so the setting paths are looked up below reportRoot.
            // Exceptions thrown here are not caught by Load. The returned string is stored in data
            // but not read again.
            data = this.LoadSetting (reportRoot, data, "CPGraph2DSetting/");
		}

        /// <summary>
        /// Loads only the CPGraph2DSetting block from a file; GraphType and the three flag settings
        /// are left untouched.
        /// </summary>
        public void LoadPartial(String fileName)
        {
            try
            {

                // Common Load Routine
                string data = string.Empty;
                System.Xml.XmlDocument reportXmlDocument = new System.Xml.XmlDocument();
                // XmlDocument.Load throws on a missing file or malformed XML; the catch below
                // passes the exception to Utility.E and no setting changes.
                reportXmlDocument.Load(fileName);
                // "//CPGraph2DSetting" picks the first such element anywhere in the document. The
                // prefix passed on also starts with "//", so each lookup inside LoadSetting
                // searches from the document root rather than below the selected node.
                this.LoadSetting(reportXmlDocument.SelectSingleNode("//CPGraph2DSetting"), data, "//CPGraph2DSetting/");

                // Conversion follows the load here, so it sees the styles just read.
                if (report != null) Calrivex.Lib.CP3.CP2FormatLoader.Convert_ChartSettings(report);

            }
            catch (Exception e)
            {
                Utility.E(e, true);
            }
        }


        /// <summary>
        /// Works like LoadPartial but parses XML held in a string; a malformed string throws in
        /// LoadXml and is reported through Utility.E.
        /// </summary>
        public void LoadPartialFromXml(String xml)
        {
            try
            {

                // Common Load Routine
                string data = string.Empty;
                System.Xml.XmlDocument reportXmlDocument = new System.Xml.XmlDocument();
                reportXmlDocument.LoadXml (xml);
                this.LoadSetting(reportXmlDocument.SelectSingleNode("//CPGraph2DSetting"), data, "//CPGraph2DSetting/");

                if (report != null) Calrivex.Lib.CP3.CP2FormatLoader.Convert_ChartSettings(report);

            }
            catch (Exception e)
            {
                Utility.E(e, true);
            }
        }

		/// <summary>
		/// Load the setting from file
		/// 
		/// Common Load Routine
		/// </summary>
		/// <param name="reportRoot">Root note of the xml Document to be load</param>
		/// <param name="data"></param>
		/// <param name="rootNodeXpath"></param>
		/// <returns></returns>
		private String LoadSetting (System.Xml.XmlNode reportRoot, String data, String rootNodeXpath)
		{
			// Each pair reads one string through StringFromCData and applies it only when it is
			// non-null, so parts absent from the XML keep their current values. The path is
			// rootNodeXpath plus the part name, e.g.
			// "CPGraph2DSetting/CPGraph2DChart/CPGraph2DStyle" when called from Load.
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DChart/CPGraph2DStyle");
			if (data != null) StringToGraphStyle (settings.GraphStyle, data);

			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DChartArea/CPGraph2DStyle");
			if (data != null) StringToGraphStyle (settings.ChartArea.Style, data);
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DChartArea/CPGraph2DChartAreaAxisX");
			if (data != null) StringToChartAxis (settings.ChartArea.AxisX, data);
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DChartArea/CPGraph2DChartAreaAxisY");
			if (data != null) StringToChartAxis (settings.ChartArea.AxisY, data);

			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DHeader/CPGraph2DTitle");
			// The title string sets Compass, Enabled and Text, while the next string fills the
			// title's separate Style object, so the order of these two calls does not change the
			// result.
			if (data != null) StringToGraphTitle (settings.HeaderTitle, data);
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DHeader/CPGraph2DStyle");
			if (data != null) StringToGraphStyle (settings.HeaderTitle.Style, data);

			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DFooter/CPGraph2DTitle");
			if (data != null) StringToGraphTitle (settings.FooterTitle, data);
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DFooter/CPGraph2DStyle");
			if (data != null) StringToGraphStyle (settings.FooterTitle.Style, data);

			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DLegend/CPGraph2DLegendProperty");
			if (data != null) StringToLegend (settings.Legend, data);
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DLegend/CPGraph2DStyle");
			if (data != null) StringToGraphStyle (settings.Legend.Style, data);

			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DPlotArea/CPGraph2DStyle");
			if (data != null) StringToGraphStyle (settings.PlotArea.Style, data);
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DPlotArea/CPGraph2DPlotAreaView3D");
			// View3D, AreaBar and AreaPie each have their own token names, parsed by
			// LoadPlotAreaView3D, LoadPlotAreaBar and LoadPlotAreaPie.
			if (data != null) StringToPlotAreaView3D (settings.PlotArea.View3D, data);
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DPlotArea/CPGraph2DPlotAreaBar");
			if (data != null) StringToPlotAreaBar (settings.PlotArea.AreaBar, data);
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DPlotArea/CPGraph2DPlotAreaPie");
			if (data != null) StringToPlotAreaPie (settings.PlotArea.AreaPie, data);

			// Visual effects sit directly under the root, with no child element between.
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DVisualEffects");
			if (data != null) StringToVisualEffects (settings.VisualEffects, data);

			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DChartLabel/CPGraph2DLabelProperty");
			// Label properties go through StringToLabel, which also resets Compass when the label
			// ends up disabled.
			if (data != null) StringToLabel (settings.Label, data);
			data = Calrivex.Lib.Compatibility.CompatibilityHelper.StringFromCData(reportRoot, rootNodeXpath + "CPGraph2DChartLabel/CPGraph2DStyle");
			if (data != null) StringToGraphStyle (settings.Label.Style, data);

			// Returns the last string read, the label style, or null if that part is missing;
			// earlier strings are not kept.
			return data;
		}

		/// <summary>
		/// Convert the string to GraphStyle
		/// </summary>
		/// <param name="style"></param>
		/// <param name="data"></param>
		private void StringToGraphStyle (GraphStyle style, String data)
		{
			if (data != null) 
			{
				// Data has the form "Name:Value;Name:Value". A trailing ';' yields an empty token,
				// which LoadGraphStyleInfo ignores. Tokens apply left to right, so a repeated name
				// keeps its last value.
				string[] splitArray = data.Split (';');
				foreach (string s in splitArray)
				{
					LoadGraphStyleInfo (style, s);
				}
			}
		}


		/// <summary>
		/// Convert the string to ChartAxis
		/// </summary>
		/// <param name="axis"></param>
		/// <param name="data"></param>
		private void StringToChartAxis (ChartAxis axis, String data)
		{
			// The X and Y axes are filled by separate calls from LoadSetting, each with its own
			// string in the same token format.
			if (data != null) 
			{
				string[] splitArray = data.Split (';');
				foreach (string s in splitArray) 
				{
					LoadChartAxisInfo (axis, s);
				}
			}
		}


		/// <summary>
		/// Convert the string to GraphTitle
		/// </summary>
		/// <param name="title"></param>
		/// <param name="data"></param>
		private void StringToGraphTitle (GraphTitle title, String data)
		{
			// Data must not be null here, since Split is called directly; LoadSetting only calls
			// this after its null check.
			string[] splitArray = data.Split (';');
			foreach (string s in splitArray) 
			{
				LoadGraphTitle (title, s);
			}
		}
        

		/// <summary>
		/// Convert the string to GraphLegend
		/// </summary>
		/// <param name="legend"></param>
		/// <param name="data"></param>
		private void StringToLegend (GraphLegend legend, String data)
		{
			string[] splitArray = data.Split (';');
			foreach (string s in splitArray) 
			{
				LoadLegend (legend, s);
			}
		}


		/// <summary>
		/// Convert the string to PlotAreaView3D
		/// </summary>
		/// <param name="view3D"></param>
		/// <param name="data"></param>
		private void StringToPlotAreaView3D (PlotAreaView3D view3D, String data)
		{
			string[] splitArray = data.Split (';');
			foreach (string s in splitArray) 
			{
				LoadPlotAreaView3D (view3D, s);
			}
		}


		/// <summary>
		/// Convert the string to PlotAreaBar
		/// </summary>
		/// <param name="plotAreaBar"></param>
		/// <param name="data"></param>
		private void StringToPlotAreaBar (PlotAreaBar plotAreaBar, String data)
		{
			string[] splitArray = data.Split (';');
			foreach (string s in splitArray) 
			{
				LoadPlotAreaBar (plotAreaBar, s);
			}
		}


		/// <summary>
		/// Convert the string to PlotAreaPie
		/// </summary>
		/// <param name="plotAreaPie"></param>
		/// <param name="data"></param>
		private void StringToPlotAreaPie (PlotAreaPie plotAreaPie, String data)
		{
			string[] splitArray = data.Split (';');
			foreach (string s in splitArray)
			{
				LoadPlotAreaPie (plotAreaPie, s);
			}
		}


		/// <summary>
		/// Convert the string to PlotAreaFillStyle.
		/// 
		/// NOT USED!
		/// </summary>
		/// <param name="plotFillStyle"></param>
		/// <param name="data"></param>
		private void StringToPlotAreaFillStyle(PlotAreaFillStyle plotFillStyle, String data)
		{
			string[] splitArray = data.Split(';');
			foreach (string s in splitArray)
			{
				LoadPlotAreaFillStyle(plotFillStyle, s);
			}
		}


		/// <summary>
		/// Convert the string to VisualEffects
		/// </summary>
		/// <param name="visualEffects"></param>
		/// <param name="data"></param>
		private void StringToVisualEffects(GraphVisualEffects visualEffects, String data)
		{
			string[] splitArray = data.Split(';');
			foreach (string s in splitArray)
			{
				LoadVisualEffects (visualEffects, s);
			}
		}


        /// <summary>
		/// Convert the string to GraphLabel
		/// </summary>
		/// <param name="label"></param>
		/// <param name="data"></param>
		private void StringToLabel (GraphLabel label, String data)
		{
			if (data != null) 
			{
				string[] splitArray = data.Split (';');
				foreach (string s in splitArray) 
				{
					LoadLabel (label, s);
				}
				// Runs after every token is applied, so a disabled label ends with Compass 0
				// wherever the Compass token stood. For example, "Compass:3;Enabled:False" and
				// "Enabled:False;Compass:3" both leave Compass at 0.
				if (label.Enabled == false) label.Compass = 0;
			}
		}


		/// <summary>
		/// Load the GraphStyle info 
		/// </summary>
		/// <param name="style">GraphStyle</param>
		/// <param name="info">String</param>
		private void LoadGraphStyleInfo (GraphStyle style, String info)
		{
			// An empty token returns early. A non-empty token without ':' makes Split return one
			// element, so indexing [1] throws IndexOutOfRangeException to the caller. With more
			// than one ':', only the text between the first and second is used.
			if (String.IsNullOrEmpty(info)) return;
			String name = info.Split (':')[0];
			String tmp = info.Split (':')[1];
			int n = 0;

			switch (name) 
			{
				// Colors are stored as OLE color integers with red in the low byte, so
				// FromOle(255) gives red.
				case "BackColor1" :
					n = Int32.Parse (tmp);
					style.BackColor1 = System.Drawing.ColorTranslator.FromOle (n);
					break;

				case "BackColor2" :
					n = Int32.Parse (tmp);
					style.BackColor2 = System.Drawing.ColorTranslator.FromOle (n);
					break;

				// Each font token builds a new Font from the current one and changes one attribute
				// only. "FontFamily:Arial;FontSize:10" therefore ends with Arial at size 10, in
				// either token order.
				case "FontFamily" :
					style.Font = new System.Drawing.Font (tmp, style.Font.Size, style.Font.Style, style.Font.Unit);
					break;

				// Size is parsed with the invariant culture, so "8.25" reads the same in every
				// locale; a size of zero or less makes the Font constructor throw.
				case "FontSize" :
					style.Font = new System.Drawing.Font (style.Font.FontFamily, 
						Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat), style.Font.Style, style.Font.Unit);
					break;

				// Enum.Parse takes a member name such as "Bold", a comma list such as "Bold,
				// Italic", or a number. Names are matched case-sensitively here.
				case "FontStyle" :
					style.Font = new System.Drawing.Font (style.Font.FontFamily, style.Font.Size, 
						(System.Drawing.FontStyle) Enum.Parse(typeof(System.Drawing.FontStyle), tmp), style.Font.Unit);
					break;

				case "GraphicsUnit" :
					style.Font = new System.Drawing.Font (style.Font.FontFamily, style.Font.Size, style.Font.Style, 
						(System.Drawing.GraphicsUnit) Enum.Parse(typeof(System.Drawing.GraphicsUnit), tmp));
					break;

				case "ForeColor" :
					n = Int32.Parse (tmp);
					style.ForeColor = System.Drawing.ColorTranslator.FromOle (n);
					break;

				case "BorderColor" :
					n = Int32.Parse (tmp);
					style.BorderColor = System.Drawing.ColorTranslator.FromOle (n);
					break;

				case "BorderWidth" :
					style.BorderWidth = Int32.Parse (tmp);
					break;

				case "Gradient" :
					style.Gradient = Int32.Parse (tmp);
					break;

				case "Hatch" :
					style.Hatch = Int32.Parse (tmp);
					break;

				case "Horizontal" :
					style.Horizontal = Int32.Parse (tmp);
					break;

				case "Vertical" :
					style.Vertical = Int32.Parse (tmp);
					break;

				case "Rotation" :
					style.Rotation = Int32.Parse (tmp);
					break;

				case "BorderStyle" :
					style.BorderStyle = Int32.Parse (tmp);
					break;

				// Unknown names are ignored, so a token meant for another object causes no error.
				default :
					break;

			}
		}


		/// <summary>
		/// Load the ChartAxis info 
		/// </summary>
		/// <param name="axis"></param>
		/// <param name="info"></param>
		private void LoadChartAxisInfo (ChartAxis axis, String info)
		{
            // Same "Name:Value" handling as LoadGraphStyleInfo; the flags use Boolean.Parse, so
            // "True" or "false" work but "1" throws.
            if (String.IsNullOrEmpty(info)) return;
            String name = info.Split(':')[0];
			String tmp = info.Split (':')[1];
			switch (name) 
			{
				case "AnnotationRotation":
                    axis.AnnotationRotation = Int32.Parse (tmp);
					break;
				case "Compass":
                    axis.Compass = Int32.Parse (tmp);
					break;
				case "GridMajor":
                    axis.GridMajor = Boolean.Parse (tmp);
					break;
				case "GridMinor":
                    axis.GridMinor = Boolean.Parse (tmp);
					break;
				case "Reversed":
                    axis.Reversed = Boolean.Parse (tmp);
					break;
				case "Visible":
                    axis.Visible = Boolean.Parse (tmp);
					break;
				case "Scrollbar":
					axis.Scrollbar = Boolean.Parse (tmp);
					break;
				default :
					break;
			}
		}


		/// <summary>
		/// Load the GraphTitle info
		/// </summary>
		/// <param name="title">GraphTitle</param>
		/// <param name="info">String</param>
		private void LoadGraphTitle (GraphTitle title, String info)
		{
            if (String.IsNullOrEmpty(info)) return;
            String name = info.Split(':')[0];
			// Everything after the first ':' is kept, so a title such as "Sales: 2020" is
			// loaded in full.
			String tmp = info.Split (new char[] { ':' }, 2)[1];
			switch (name) 
			{
				case "Compass":
					title.Compass = Int32.Parse (tmp);
					break;

				case "Enabled":
					title.Enabled = Boolean.Parse (tmp);
					break;

				// A value may be empty: "Title:" splits into "Title" and "", so Text is set to an
				// empty string.
				case "Title":
					title.Text = tmp;
					break;

				default :
					break;
			}			
		}


		/// <summary>
		/// Load the GraphLegend info
		/// </summary> 
		/// <param name="legend"></param>
		/// <param name="info"></param>
		private void LoadLegend (GraphLegend legend, String info)
		{
            if (String.IsNullOrEmpty(info)) return;
            String name = info.Split(':')[0];
			String tmp = info.Split (':')[1];
			switch (name) 
			{
				case "Compass":
					legend.Compass = Int32.Parse (tmp);
					break;

				case "Orientation":
					legend.Orientation = Int32.Parse (tmp);
					break;

				case "Reversed":
					legend.Reversed = Boolean.Parse (tmp);
					break;

				case "Enabled":
					legend.Enabled = Boolean.Parse (tmp);
					break;

				default :
					break;
			}			
		}


		/// <summary>
		/// Load the PlotAreaView3D info
		/// </summary>
		/// <param name="view3D"></param>
		/// <param name="info"></param>
		private void LoadPlotAreaView3D (PlotAreaView3D view3D, String info)
		{
            if (String.IsNullOrEmpty(info)) return;
            String name = info.Split(':')[0];
			String tmp = info.Split (':')[1];
			switch (name) 
			{
				case "Enabled":
					view3D.Enabled = Boolean.Parse (tmp);
					break;

				case "Depth":
					view3D.Depth = Int32.Parse (tmp);
					break;

				case "Elevation":
					view3D.Elevation = Int32.Parse (tmp);
					break;

				case "Rotation":
					view3D.Rotation = Int32.Parse (tmp);
					break;

				case "Shading":
					view3D.Shading = Int32.Parse (tmp);
					break;

				default :
					break;
			}
	
		}


		/// <summary>
		/// Load the PlotAreaBar info
		/// </summary>
		/// <param name="plotAreaBar"></param>
		/// <param name="info"></param>
		private void LoadPlotAreaBar (PlotAreaBar plotAreaBar, String info)
		{
            if (String.IsNullOrEmpty(info)) return;
            String name = info.Split(':')[0];
			String tmp = info.Split (':')[1];
			switch (name) 
			{
				case "Appearance":
					plotAreaBar.Appearance = Int32.Parse (tmp);
					break;

				case "ClusterOverlap":
					plotAreaBar.ClusterOverlap = Int32.Parse (tmp);
					break;

				case "ClusterWidth":
					plotAreaBar.ClusterWidth = Int32.Parse (tmp);
					break;

				case "Multirow":
					plotAreaBar.Multirow = Boolean.Parse (tmp);
					break;

				case "Is100Percent":
					plotAreaBar.Is100Percent = Boolean.Parse (tmp);
					break;

				default :
					break;
			}
		}


		/// <summary>
		/// Load the PlotAreaPie info
		/// </summary>
		/// <param name="plotAreaPie"></param> 
		/// <param name="info"></param>
		private void LoadPlotAreaPie (PlotAreaPie plotAreaPie, string info)
		{
            if (String.IsNullOrEmpty(info)) return;
            String name = info.Split(':')[0];
			String tmp = info.Split (':')[1];
			switch (name)
			{
				case "InnerRadius":
					plotAreaPie.InnerRadius = Int32.Parse (tmp);
					break;

				case "Offset" :
					plotAreaPie.Offset = Int32.Parse (tmp);
					break;

				case "Start" :
					plotAreaPie.Start = Int32.Parse (tmp);
					break;

				default :
					break;
			}
		}


		/// <summary>
		/// Load the PlotAreaFillStyle info
		/// </summary>
		/// <param name="plotFillStyle"></param>
		/// <param name="info"></param>
		private void LoadPlotAreaFillStyle(PlotAreaFillStyle plotFillStyle, string info)
		{
			{
                if (String.IsNullOrEmpty(info)) return;
                String name = info.Split(':')[0];
				String tmp = info.Split (':')[1];
				switch (name) 
				{
					case "Alpha" :
						plotFillStyle.Alpha = Int32.Parse (tmp);
						break;

					case "Boxed" :
						plotFillStyle.Boxed = Boolean.Parse (tmp);
						break;

					default :
						break;
				}
			}
		}


		/// <summary>
		/// Load the GraphVisualEffects info
		/// </summary>
		/// <param name="visualEffects"></param>
		/// <param name="info"></param>
		private void LoadVisualEffects(GraphVisualEffects visualEffects, string info)
		{
            // Fractional entries use the invariant culture, while integer entries use Int32.Parse
            // with the current culture; a value such as "1.5" for Brightness therefore throws.
            if (String.IsNullOrEmpty(info)) return;
            String name = info.Split(':')[0];
			String tmp = info.Split (':')[1];
			switch (name) 
			{
				case "Enabled" :
					visualEffects.Enabled = Boolean.Parse (tmp);
					break;
				case "Brightness" :
					visualEffects.Brightness = Int32.Parse (tmp);
					break;
				case "Saturation" :
					visualEffects.Saturation = Int32.Parse (tmp);
					break;
				case "HueShift" :
					visualEffects.HueShift = Int32.Parse (tmp);
					break;
				case "Angle" :
					visualEffects.Angle = Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					break;
				case "Rounding" :
					visualEffects.Rounding = Int32.Parse (tmp);
					break;
				case "Width" :
					visualEffects.Width = Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					break;
				case "Offset" :
					visualEffects.Offset = Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					break;
				case "Soft" :
					visualEffects.Soft = Boolean.Parse (tmp);
					break;
				case "Transparency" :
					visualEffects.Transparency = Int32.Parse (tmp);
					break;
				case "Focus" :
					visualEffects.Focus = Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					break;
				case "Gradient" :
					visualEffects.Gradient = Int32.Parse (tmp);
					break;
				case "Intensity" :
					visualEffects.Intensity = Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					break;
				case "Scale" :
					visualEffects.Scale = Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					break;
				case "Shape" :
					visualEffects.Shape = Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					break;
				case "Shift" :
					visualEffects.Shift = Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					break;
				case "Size" :
					visualEffects.Size = Single.Parse (tmp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					break;
				default :
					break;
			}
		}


        /// <summary>
		/// Load the GraphLabel info
		/// </summary>
		/// <param name="label"></param>
		/// <param name="info"></param>
		private void LoadLabel (GraphLabel label, string info)
		{
            if (String.IsNullOrEmpty(info)) return;
            String name = info.Split(':')[0];
			String tmp = info.Split (':')[1];
			switch  (name)
			{
				case "Compass" :
					// Exactly "10" is stored as 0 and any other value is parsed, e.g. "3" gives 3.
					// A padded value such as " 10" does not match the comparison, and Int32.Parse
					// accepts the leading space, so it is stored as 10.
					label.Compass = tmp == "10" ? 0 : Int32.Parse (tmp);
					break;
				case "Connected" :
					label.Connected = Boolean.Parse (tmp);
					break;
				case "Offset" :
					label.Offset = Int32.Parse (tmp);
					break;
				case "Enabled" :
					label.Enabled = Boolean.Parse (tmp);
					break;
				default :
					break;
			}
		}
	}

	/// <summary>
	/// Holds the fill, text, border and placement values for one chart part; LoadGraphStyleInfo
	/// sets it from "Name:Value" tokens.
	/// </summary>
	[Serializable]
	public class GraphStyle
	{
		private System.Drawing.Color backColor1;
		private System.Drawing.Color backColor2;
		private System.Drawing.Font font;
		private System.Drawing.Color foreColor;
		private System.Drawing.Color borderColor;
		private int borderWidth;
		private int gradient;
		private int hatch;
		private int horizontal;
		private int vertical;
		private int rotation;
		private int borderStyle;

		/// <summary>
		/// Constructor
		/// </summary>
		public GraphStyle()
		{
			// Defaults are white for both background colors, Tahoma 8 point regular, black text
			// and border, Hatch -1 and every other integer 0. Parts whose style string is missing
			// keep these values.
			backColor1 = System.Drawing.Color.White;
			backColor2 = System.Drawing.Color.White;
			font = new System.Drawing.Font ("Tahoma", (Single) 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			foreColor = System.Drawing.Color.Black;
			borderColor = System.Drawing.Color.Black;
			borderWidth = 0;
			gradient = 0; 
			hatch = -1;
			horizontal = 0;
			vertical = 0;
			rotation = 0;
			borderStyle = 0;
		}


		/// <summary>
		/// Clone a new GraphStyle from another GraphStyle
		/// </summary>
		/// <param name="graphStyle"></param>
		public GraphStyle (GraphStyle graphStyle)
		{
			// Colors are structs and are copied by value. Font is a reference type and is
			// assigned, so both styles share one Font object until one of them is given a new
			// Font, as LoadGraphStyleInfo does for each font token.
			this.BackColor1 = graphStyle.BackColor1;
			this.BackColor2 = graphStyle.BackColor2;
			this.Font = graphStyle.Font;
			this.ForeColor = graphStyle.ForeColor;
			this.BorderColor = graphStyle.BorderColor;
			this.BorderWidth = graphStyle.BorderWidth;
			// Writes the field rather than the property; the Gradient setter stores to the same
			// field, so the effect is the same.
			this.gradient = graphStyle.Gradient;
			this.Hatch = graphStyle.Hatch;
			this.Horizontal = graphStyle.Horizontal;
			this.Vertical = graphStyle.Vertical;
			this.Rotation = graphStyle.Rotation;
			this.BorderStyle = graphStyle.BorderStyle;
		}

		public System.Drawing.Color BackColor1 
		{
			get {return backColor1;}
			set {backColor1 = value;}
		}

		public System.Drawing.Color BackColor2 
		{
			get {return backColor2;}
			set {backColor2 = value;}
		}

		/// <summary>
		/// LoadGraphStyleInfo replaces this whole Font rather than changing it, since a Font's
		/// size, family and style cannot be changed once it is created.
		/// </summary>
		public System.Drawing.Font Font 
		{
			get {return font;}
			set {font = value;}
		}

		public System.Drawing.Color ForeColor 
		{
			get {return foreColor;}
			set {foreColor = value;}
		}

		public System.Drawing.Color BorderColor 
		{
			get {return borderColor;}
			set {borderColor = value;}
		}

		public int BorderWidth 
		{
			get {return borderWidth;}
			set {borderWidth = value;}
		}

		public int Gradient 
		{
			get {return gradient;}
			set {gradient = value;}
		}

		public int Hatch 
		{
			get {return hatch;}
			set {hatch = value;}
		}

		public int Horizontal 
		{
			get {return horizontal;}
			set {horizontal = value;}
		}

		public int Vertical 
		{
			get {return vertical;}
			set {vertical = value;}
		}

		public int Rotation 
		{
			get {return rotation;}
			set {rotation = value;}
		}

		public int BorderStyle 
		{
			get {return borderStyle;}
			set {borderStyle = value;}
		}
	}
}
