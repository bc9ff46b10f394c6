/*
 * Builds a Report from a saved report XML node. Load reads layout values, connection data, query
 * parameters and MDX from the node, picks an XMLA or ADOMD data provider by connection type,
 * creates the Report and sets its display modes, graph measures and lags. Load and LoadStatic both
 * end by running LoadExtendedConfiguration, which turns legacy flag keys in Report.Settings into
 * newer entries such as graph settings, "table.values.format" and several DataTables. Every step
 * reads and writes keys on the same Settings object, so later steps see what earlier ones wrote.
 */
using System;
using System.Linq;
using System.Xml;
using Calrivex.Lib.Olap;
using Calrivex.Meta.Document;
using System.Data;
using Calrivex.Meta.Presentation;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Compatibility;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// Holds no state: each call builds a new report from the node it is given.
	/// </summary>
	public class ReportLoader
	{

		/// <summary>
		/// Load has already built the query and run the extended configuration; this adds data from
		/// StaticDataLoader and marks the report static.
		/// </summary>
		public Report LoadStatic(XmlNode reportRoot)
		{
			Report report = Load(reportRoot);

			StaticDataLoader dataLoader = new StaticDataLoader();
			report.Data = dataLoader.Load(reportRoot);

			string name = reportRoot.StringFromNode("@name");
			report.Name = name;
			report.ReportType = ReportTypeEnum.Static;

			// Runs the conversion a second time over the same Settings, resetting "_cfg_state" to
			// "empty" and rebuilding the derived tables and graph entries.
			LoadExtendedConfiguration(report, reportRoot);

			return report;
		}

		/// <summary>
		/// Reads legacy keys from r.Settings and writes converted entries back into it and into
		/// r.GraphSettings, so it must run after the report and its settings exist.
		/// </summary>
		private void LoadExtendedConfiguration(Report r, XmlNode reportRoot)
		{
			var reportSettings = r.Settings;

			// Stays "empty" unless an ExtendedConfiguration node is found, which sets it to
			// "cp_converted".
			reportSettings.SetValue("_cfg_state", "empty");

			try
			{
				var upgrade = reportRoot.StringFromNode("ExtendedConfiguration");
				if (!string.IsNullOrEmpty(upgrade))
				{
					GenericConfiguration converted = null;
					try
					{
						var buffer = Convert.FromBase64String(upgrade);
						var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
						formatter.Binder = new Lib.Core.DocumentDeserializationBinder();
						var ms = new System.IO.MemoryStream(buffer);
						converted = (GenericConfiguration)formatter.Deserialize(ms);
					}
					catch (Exception e)
					{
						
					}

					// When the decode fails, an empty configuration is used in its place, so the
					// state still becomes "cp_converted".
					if (converted == null)
						converted = new GenericConfiguration();

					// Merges the decoded configuration with the report settings through CopyValues
					// before the flag keys below are read.
					converted.CopyValues(reportSettings);

					reportSettings.SetValue("_cfg_state", "cp_converted");
				}
			}
			catch (Exception e)
			{
				Utility.E(e, true);
			}

			/* Convert Graph settings */
			var graphSettings = reportSettings.GetValue<IGenericConfiguration>("GraphSettings");
			// Trend values are copied only when the flag is set. ForecastPeriods is read as a
			// decimal and cast to int, so 3.7 becomes 3.
			if (reportSettings.GetValue<bool>("DoWeHaveTrends"))
			{
				r.GraphSettings.ShowTrend = true;
				r.GraphSettings.TrendForecastType = reportSettings.GetValue<string>("ForecastType");
				r.GraphSettings.TrendPeriods = (int)reportSettings.GetValue<decimal>("ForecastPeriods");

				graphSettings.SetValue("ShowTrend", r.GraphSettings.ShowTrend);
				graphSettings.SetValue("TrendForecastType", r.GraphSettings.TrendForecastType);
				graphSettings.SetValue("TrendPeriods", r.GraphSettings.TrendPeriods);
			}
			// These four flags are copied every time, so a missing key takes the GetValue default.
			r.GraphSettings.TrendStacked = reportSettings.GetValue<bool>("IfStacked");
			r.GraphSettings.ShowAverage = reportSettings.GetValue<bool>("DoWeHaveAverage");
			r.GraphSettings.ShowMin = reportSettings.GetValue<bool>("DoWeHaveMin");
			r.GraphSettings.ShowMax = reportSettings.GetValue<bool>("DoWeHaveMax");

			graphSettings.SetValue("TrendStacked", r.GraphSettings.TrendStacked);
			graphSettings.SetValue("ShowAverage", r.GraphSettings.ShowAverage);
			graphSettings.SetValue("ShowMin", r.GraphSettings.ShowMin);
			graphSettings.SetValue("ShowMax", r.GraphSettings.ShowMax);

			// A measure pair replaces all graph measures with exactly the two pair measures, in
			// order.
			if (reportSettings.GetValue<bool>("DoWeHavePairs"))
			{
				r.GraphSettings.ShowMeasurePair = true;
				r.GraphSettings.MeasurePair1 = reportSettings.GetValue<string>("PairsM1UN");
				r.GraphSettings.MeasurePair2 = reportSettings.GetValue<string>("PairsM2UN");
				r.GraphSettings.MeasurePair1Format = reportSettings.GetValue<string>("PairsM1Format");
				r.GraphSettings.MeasurePair2format = reportSettings.GetValue<string>("PairsM2Format");
				r.GraphMeasures.Clear();
				r.GraphMeasures.Add(r.GraphSettings.MeasurePair1);
				r.GraphMeasures.Add(r.GraphSettings.MeasurePair2);

				graphSettings.SetValue("ShowMeasurePair", r.GraphSettings.ShowMeasurePair);
				graphSettings.SetValue("MeasurePair1", r.GraphSettings.MeasurePair1);
				graphSettings.SetValue("MeasurePair2", r.GraphSettings.MeasurePair2);
				graphSettings.SetValue("MeasurePair1Format", r.GraphSettings.MeasurePair1Format);
				graphSettings.SetValue("MeasurePair2format", r.GraphSettings.MeasurePair2format);
			}

			// Writes the graph configuration back, so values set on it above are stored under
			// "GraphSettings".
			reportSettings["GraphSettings"] = graphSettings;

			/* Convert Table settings */
			string use_non_formated_value = (reportSettings.Values.ContainsKey("CubePlayer_UseNonFormattedValue") ?
				reportSettings.GetValue<bool>("CubePlayer_UseNonFormattedValue") :
				true) ? "client" : "server";

			// The override keeps precedence over the default. With "sIsNonFormatedValuet" not
			// equal to "TRUE" the result is "server". With "TRUE", short-no-zeros wins over short,
			// and when neither flag is set the earlier value stays.
			if (reportSettings.GetValue<bool>("bIsOverrideCPSettings"))
			{
				string nfv = r.Settings.GetValue<string>("sIsNonFormatedValuet");
				if (nfv != "TRUE")
				{
					use_non_formated_value = "server";
				}
				else
				{
					if (reportSettings.GetValue<bool>("bIsFormatShortNoZeros"))
					{
						use_non_formated_value = "client_short";
					}
					else if (reportSettings.GetValue<bool>("bIsFormaShort"))
					{
						use_non_formated_value = "client_short_decimal";
					}
				}
			}

			// The default is "client" when the non-formatted-value key is missing or true, and
			// "server" when it is false.
			reportSettings["table.values.format"] = use_non_formated_value;

			DataTable valuesReplacement = new DataTable("replacementValues");
			valuesReplacement.Columns.Add("Type", typeof(string));
			valuesReplacement.Columns.Add("String", typeof(string));
			valuesReplacement.Columns.Add("Replacement", typeof(string));

			// Rows win when both the rows and columns flags are set. With neither flag the type
			// stays "both". The single row maps two {space} tokens to {new_line}.
			if (reportSettings.GetValue<bool>("bOverrideBlanks"))
			{
				var blanks_type = "both";
				if (reportSettings.GetValue<bool>("bIsBlanksRows")) blanks_type = "rows";
				else if (reportSettings.GetValue<bool>("bIsBlanksColumns")) blanks_type = "columns";

				var toAdd = valuesReplacement.NewRow();
				toAdd["Type"] = blanks_type;
				toAdd["String"] = "{space}{space}";
				toAdd["Replacement"] = "{new_line}";

				valuesReplacement.Rows.Add(toAdd);
			}

			// Stored even when empty, so the key always holds a table with these three columns.
			reportSettings["table.values.replacement"] = valuesReplacement;

			DataTable rowHeaderWidth = new DataTable("rowHeaderWidth");
			rowHeaderWidth.Columns.Add("Hierarchy", typeof(string));
			rowHeaderWidth.Columns.Add("Caption", typeof(string));
			rowHeaderWidth.Columns.Add("Column width", typeof(int));

			foreach (var key in reportSettings.Values.Keys)
			{
				if (!key.StartsWith("colum_width")) continue;
				// The prefix is 11 characters and 12 skips one more separator, so
				// "colum_width_[Geo]" gives "[Geo]", which serves as both hierarchy and caption.
				var hierarchyUN = key.Substring(12);

				var toAdd = rowHeaderWidth.NewRow();
				toAdd["Hierarchy"] = hierarchyUN;
				toAdd["Caption"] = hierarchyUN;
				toAdd["Column width"] = reportSettings.Values[key];

				rowHeaderWidth.Rows.Add(toAdd);
			}

			reportSettings["table.row_header.width"] = rowHeaderWidth;

			DataTable rowColors = new DataTable("rowColors");
			rowColors.Columns.Add("Hierarchy", typeof(string));
			rowColors.Columns.Add("Member", typeof(string));
			rowColors.Columns.Add("Caption", typeof(string));
			rowColors.Columns.Add("Fore color", typeof(int));
			rowColors.Columns.Add("Back color", typeof(int));
			rowColors.Columns.Add("Font", typeof(string));
			rowColors.Columns.Add("Condition function", typeof(string));
			rowColors.Columns.Add("Condition value", typeof(string));
			// Entries are separated by "||||" and fields by "||". The first six fields are
			// hierarchy, member, caption, fore colour, back colour and font, followed by an
			// optional function and value. An entry with too few fields or a non-numeric colour
			// ends parsing, but the rows added before it stay.
			if (reportSettings.GetValue<bool>("DoIHaveRowColors"))
			{
				try
				{
					var rowColosString = reportSettings.GetValue<string>("RowColors");
					var rowColorsArray = rowColosString.Split(new string[] { "||||" }, StringSplitOptions.RemoveEmptyEntries);
					foreach (var ct in rowColorsArray)
					{
						var _tmp = ct;
						var _items = _tmp.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);

						var toAdd = rowColors.NewRow();
						toAdd[0] = _items[0];
						toAdd[1] = _items[1];
						toAdd[2] = _items[2];
						toAdd[3] = Convert.ToInt32(_items[3]);
						toAdd[4] = Convert.ToInt32(_items[4]);
						toAdd[5] = _items[5];
						if (_items.Length > 6) toAdd[6] = _items[6]; // Function
						if (_items.Length > 7) toAdd[7] = _items[7]; // Value for function
						rowColors.Rows.Add(toAdd);
					}
				}
				catch { }
			}

			reportSettings["table.colors.rows"] = rowColors;

			DataTable columnColors = new DataTable("columnColors");
			columnColors.Columns.Add("Hierarchy", typeof(string));
			columnColors.Columns.Add("Member", typeof(string));
			columnColors.Columns.Add("Caption", typeof(string));
			columnColors.Columns.Add("Fore color", typeof(int));
			columnColors.Columns.Add("Back color", typeof(int));
			columnColors.Columns.Add("Font", typeof(string));
			columnColors.Columns.Add("Condition function", typeof(string));
			columnColors.Columns.Add("Condition value", typeof(string));
			// Parsed in the same format and with the same rules as the row colours above.
			if (reportSettings.GetValue<bool>("DoIHaveColumnColors"))
			{
				try
				{
					var columnColosString = reportSettings.GetValue<string>("ColumnColors");
					var columnColorsArray = columnColosString.Split(new string[] { "||||" }, StringSplitOptions.RemoveEmptyEntries);

					foreach (var ct in columnColorsArray)
					{
						var _tmp = ct;
						var _items = _tmp.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);

						var toAdd = columnColors.NewRow();
						toAdd[0] = _items[0];
						toAdd[1] = _items[1];
						toAdd[2] = _items[2];
						toAdd[3] = Convert.ToInt32(_items[3]);
						toAdd[4] = Convert.ToInt32(_items[4]);
						toAdd[5] = _items[5];
						if (_items.Length > 6) toAdd[6] = _items[6]; // Function
						if (_items.Length > 7) toAdd[7] = _items[7]; // Value for function
						columnColors.Rows.Add(toAdd);
					}
				}
				catch { }
			}

			reportSettings["table.colors.columns"] = columnColors;

			/* Next ones */
			reportSettings["bIsShortHierarchyName"] = true;
			reportSettings["bOverrideHierarchyName"] = true;
		}

		/// <summary>
		/// Reads every node value before the connection and query are created. The report is
		/// constructed only once the query exists, and the extended configuration and designer
		/// flags are applied last so they see the finished query.
		/// </summary>
		public Report Load(XmlNode reportRoot)
		{
			ConnectionDataLoader cdLoader = new ConnectionDataLoader();
			IConnectionData cd;
			TableSettings tableSettings = new TableSettings();
			GraphSettings graphSettings = new GraphSettings();
			GraphSettingsLoader graphSettingsLoader = new GraphSettingsLoader(graphSettings);

			string name = reportRoot.StringFromNode("@name");

			// Graph
			string graphSchemaName = reportRoot.StringFromCData("GraphSchemaName");
			graphSettings.SchemaName = graphSchemaName;

			// Table
			string panelDirection = reportRoot.StringFromNode("PanelDirection/@value");

			string lag = reportRoot.StringFromNode("@Lag");
			string panelLag = reportRoot.StringFromNode("PanelLag/@value");

			string Show2DGraph = reportRoot.StringFromNode("Show2DGraph/@value");
			string graphMeasure = reportRoot.StringFromCData("GraphLastMeasure");

			string measureInColumn = reportRoot.StringFromNode("MeasureInColumn/@value");

			TableSettingsLoader.Load(reportRoot, tableSettings);

			// Settings
			string tableDisplayMode = reportRoot.StringFromNode("TableDisplayMode/@value");
			string tableResultsDisplay = reportRoot.StringFromNode("TableResultsDisplay/@value");

			// "sums" in any case is read as Normal before the enum parse below.
			if (tableResultsDisplay.ToLower() == "sums") tableResultsDisplay = ResultDisplayModeEnum.Normal.ToString();
			
			cd = cdLoader.Load(reportRoot);

			IConnection con;
			// SOAP connection data gets a SoapConnection. Anything else gets an OlapConnection,
			// and the provider chosen at the switch follows from this.
			if (cd is SoapConnectionData)
			{
				con = new SoapConnection((SoapConnectionData)cd);
			}
			else
			{
				con = new OlapConnection(cd);
			}

			graphSettingsLoader.Load(reportRoot);

			QueryParameterLoader qparLoader = new QueryParameterLoader();
			QueryParameters qp = qparLoader.Load(reportRoot);

			MDXLoader mdx = new MDXLoader();
			IMDX source = null;
			if (qp.Count > 0)
			{
				// Each parameter's current caption is reset to its default value, and the default
				// caption then takes that same value, so saved selections are not carried into the
				// loaded query.
				foreach (QueryParameter param in qp)
				{
					if (param.CurrentCaption != param.DefaultValue)
						param.CurrentCaption = param.DefaultValue;

					param.DefaultCaption = param.CurrentCaption;
				}
				source = mdx.Load(reportRoot, qp);
			}
			else
			{
				source = mdx.Load(reportRoot);
			}
			

			Query query;
			switch (con.ConnectionType)
			{
				case ConnectionTypeEnum.SOAP:
					query = new Query(source, new XmlaDataProvider(con));
					break;
				default:
					query = new Query(source, new ADOMDDataProvider(con));
					break;
			}

			Report report = new Report(query, tableSettings, graphSettings);
			report.Name = name;

			// A report whose Group differs from its ReportID shows either graph or table.
			// Otherwise Show2DGraph "true" gives Both. bool.Parse expects "true" or "false" in any
			// case.
			if (report.Group != report.ReportID)
			{
				if (bool.Parse(Show2DGraph))
					report.DisplayMode = ReportDisplayMode.Graph;
				else
					report.DisplayMode = ReportDisplayMode.Table;
			}
			else
			{
				if (bool.Parse(Show2DGraph))
					report.DisplayMode = ReportDisplayMode.Both;
				else
					report.DisplayMode = ReportDisplayMode.Table;
			}

			// "Undefined" maps to Normal. The three parses run in order, so a failure in one
			// leaves it and those after it at the report's defaults.
			try
			{
				ResultDisplayModeEnum resultDisplayMode = (ResultDisplayModeEnum)Enum.Parse(typeof(ResultDisplayModeEnum), tableResultsDisplay == "Undefined" ? ResultDisplayModeEnum.Normal.ToString() : tableResultsDisplay);
				report.ResultDisplayMode = resultDisplayMode;

				TableDisplayModeEnum tableDisplayMode_enum = (TableDisplayModeEnum)Enum.Parse(typeof(TableDisplayModeEnum), tableDisplayMode);
				report.TableDisplayMode = tableDisplayMode_enum;

				DirectionEnum panelDirection_enum = (DirectionEnum)Enum.Parse(typeof(DirectionEnum), panelDirection);
				report.PanelDirection = panelDirection_enum;
			}
			catch { }

			// Each comma-separated name is wrapped as a measure: "Sales,Cost" adds
			// [Measures].[Sales] and [Measures].[Cost]. An empty name adds nothing.
			if (graphMeasure.Contains(','))
			{
				var _list = graphMeasure.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
				foreach (var _gm in _list)
					report.GraphMeasures.Add((MeasureItem)string.Format("[Measures].[{0}]", _gm));
			}
			else if (!string.IsNullOrEmpty(graphMeasure))
			{
				report.GraphMeasures.Add((MeasureItem)string.Format("[Measures].[{0}]", graphMeasure));
			}

			// Lag, panel lag and MeasureInColumn are set only when present, otherwise the report
			// keeps its own values.
			if (!string.IsNullOrEmpty(lag))
			{
				report.Lag = int.Parse(lag);
			}
			if (!string.IsNullOrEmpty(panelLag))
			{
				report.PanelLag = int.Parse(panelLag);
			}

			if (!string.IsNullOrEmpty(measureInColumn))
			{
				report.MeasureInColumn = bool.Parse(measureInColumn);
			}

			if (report.Parameters != null)
			{
				report.Parameters.Parent = report;
			}

			// Runs after the report exists, and the editor keys below are written after it so the
			// conversion cannot replace them.
			LoadExtendedConfiguration(report, reportRoot);
			report.Settings["viewer.editor.visible"] = true;
			report.Settings["design.editor.allow"] = true;
			report.Settings["design.editor.visiable"] = false;
			report.Settings["design.elements.allow"] = false;
			report.Settings["design.elements.visiable"] = false;
			// The designer and the editor both start from the query's current MDX, with the editor
			// chosen as the active source.
			report.Settings["mdx_source_designer"] = report.QueryCommand.Code;
			report.Settings["mdx_source_editor"] = report.QueryCommand.Code;
			report.Settings["mdx_source"] = "editor";
			
			return report;
		}
	}
}
