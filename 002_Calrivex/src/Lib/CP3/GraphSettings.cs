using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Calrivex.Lib.Olap.Data;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// Chart settings of a report: the chart parts with their styles, the chart type and display
	/// flags, the measure pair, the trend and the colour schema.
	/// Marked Serializable, so every field must stay serializable.
	/// </summary>
	[Serializable]
	public class GraphSettings
	{
		#region Define fields

		private GraphStyle graphStyle;
		private ChartArea chartArea;
		private PlotArea plotArea;
		private GraphTitle headerTitle;
		private GraphTitle footerTitle;
		private GraphLegend legend;
		private GraphLabel label;
		private GraphVisualEffects visualEffects;

		private int graphType;
		private bool show3D;
		private bool showStacked;
		private bool showInverted;
		private bool showLabels;

		private bool showMin;
		private bool showMax;
		private bool showAverage;
		private bool showTrend;
		private int trendPeriods;
		private string trendForecastType;
		private bool trendStacked;

		private bool showMeasurePair;
		/// <summary>
		/// Unique names of the measure pair; kept as text so the settings stay serializable.
		/// </summary>
		private string measurePair1;
		private string measurePair2;
		private string measurePair1Format;
		private string measurePair2Format;

		private int clusterWidth;
		private int clusterOverlap;
		private int offset;
		private string lastMeasure;

		private string schemaName;
		private GraphColorSchema colorSchema;

		#endregion Define fields

		#region Database/settings meta

		/// <summary>
		/// Display names for the embedded styles, made the same way as
		/// TableSettings.EmbededSettingNames: "Calrivex.Lib.Resources.Styles.cubeplayer.xml" becomes
		/// "Cubeplayer".
		/// </summary>
		public static string[] EmbededSettingNames
		{
			get
			{
				List<string> settings = new List<string>();
				string settingName;
				foreach (string s in EmbededSettings)
				{
					settingName = s.Replace("Calrivex.Lib.Resources.Styles.", "").Replace(".xml", "");
					settingName = settingName.Substring(0, 1).ToUpper() + settingName.Substring(1);
					settings.Add(settingName);
				}
				return settings.ToArray();
			}
		}

		/// <summary>
		/// Full names of the embedded style resources (".graphstyle-cfg" or ".xml").
		/// </summary>
		public static string[] EmbededSettings
		{
			get
			{
				Assembly _assembly = Assembly.GetExecutingAssembly();
				List<string> embededGraphStyleSettings = new List<string>();
				foreach (string r in _assembly.GetManifestResourceNames())
				{
					if (r.ToLower().EndsWith(".graphstyle-cfg") || r.ToLower().EndsWith(".xml")) embededGraphStyleSettings.Add(r);
				}
				return embededGraphStyleSettings.ToArray();
			}
		}

		/// <summary>
		/// Loads a built-in style resource, by full name or by short name ("cubeplayer"). A null
		/// name selects the built-in default resource.
		/// </summary>
		public static GraphSettings LoadFromAssembly(string resourceName)
		{
			if (resourceName == null) resourceName = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";

			Assembly _assembly = Assembly.GetExecutingAssembly();
			XmlDocument doc = new XmlDocument();
			using (System.IO.StreamReader sr = new System.IO.StreamReader(_assembly.GetManifestResourceStream(resourceName.StartsWith("Calrivex.Lib.Resources.Styles.") ? resourceName : "Calrivex.Lib.Resources.Styles." + resourceName + ".xml")))
			{
				doc.LoadXml(sr.ReadToEnd());
			}

			GraphSettings x = new GraphSettings();
			new GraphSettingsLoader(x).Load(doc.SelectSingleNode("//root"));
			return x;
		}

		#endregion Database/settings meta

		#region Constructors

		public GraphSettings()
		{
			graphStyle = new GraphStyle();
			chartArea = new ChartArea();
			plotArea = new PlotArea();
			headerTitle = new GraphTitle();
			footerTitle = new GraphTitle();
			legend = new GraphLegend();
			label = new GraphLabel();
			visualEffects = new GraphVisualEffects();
		}

		/// <summary>
		/// Copy constructor: the chart parts are rebuilt through their copy constructors. When the
		/// settings are loaded into a report (fromLoad with the report), only the look is taken
		/// from them: the report keeps its colour schema, measure pair, trend and last measure.
		/// </summary>
		public GraphSettings(GraphSettings graphSettings, Report report, bool fromLoad)
		{
			GraphStyle = new GraphStyle(graphSettings.GraphStyle);
			ChartArea = new ChartArea(graphSettings.ChartArea);
			PlotArea = new PlotArea(graphSettings.PlotArea);
			HeaderTitle = new GraphTitle(graphSettings.HeaderTitle);
			FooterTitle = new GraphTitle(graphSettings.FooterTitle);
			Legend = new GraphLegend(graphSettings.Legend);
			Label = new GraphLabel(graphSettings.Label);
			VisualEffects = new GraphVisualEffects(graphSettings.VisualEffects);

			GraphType = graphSettings.GraphType;
			Show3D = graphSettings.Show3D;
			ShowStacked = graphSettings.ShowStacked;
			ShowInverted = graphSettings.ShowInverted;
			ShowLabels = graphSettings.ShowLabels;
			ClusterWidth = graphSettings.ClusterWidth;
			ClusterOverlap = graphSettings.ClusterOverlap;
			Offset = graphSettings.Offset;

			GraphSettings data = (fromLoad && report != null && report.GraphSettings != null) ? report.GraphSettings : graphSettings;

			ShowMin = data.ShowMin;
			ShowMax = data.ShowMax;
			ShowAverage = data.ShowAverage;
			ShowTrend = data.ShowTrend;
			TrendPeriods = data.TrendPeriods;
			TrendForecastType = data.TrendForecastType;
			TrendStacked = data.TrendStacked;
			ShowMeasurePair = data.ShowMeasurePair;
			MeasurePair1 = data.MeasurePair1;
			MeasurePair2 = data.MeasurePair2;
			MeasurePair1Format = data.MeasurePair1Format;
			MeasurePair2format = data.MeasurePair2format;
			LastMeasure = data.LastMeasure;
			SchemaName = data.SchemaName;
			ColorSchema = data.ColorSchema;
		}

		#endregion Constructors

		#region Properties

		public GraphStyle GraphStyle
		{
			get { return graphStyle; }
			set { graphStyle = value; }
		}

		public ChartArea ChartArea
		{
			get { return chartArea; }
			set { chartArea = value; }
		}

		public PlotArea PlotArea
		{
			get { return plotArea; }
			set { plotArea = value; }
		}

		public GraphTitle HeaderTitle
		{
			get { return headerTitle; }
			set { headerTitle = value; }
		}

		public GraphTitle FooterTitle
		{
			get { return footerTitle; }
			set { footerTitle = value; }
		}

		public GraphLegend Legend
		{
			get { return legend; }
			set { legend = value; }
		}

		public GraphLabel Label
		{
			get { return label; }
			set { label = value; }
		}

		public GraphVisualEffects VisualEffects
		{
			get { return visualEffects; }
			set { visualEffects = value; }
		}

		/// <summary>
		/// Chart type number, the value of GraphTypeEnum.
		/// </summary>
		public int GraphType
		{
			get { return graphType; }
			set { graphType = value; }
		}

		public bool Show3D
		{
			get { return show3D; }
			set { show3D = value; }
		}

		public bool ShowStacked
		{
			get { return showStacked; }
			set { showStacked = value; }
		}

		public bool ShowInverted
		{
			get { return showInverted; }
			set { showInverted = value; }
		}

		public bool ShowLabels
		{
			get { return showLabels; }
			set { showLabels = value; }
		}

		public bool ShowMin
		{
			get { return showMin; }
			set { showMin = value; }
		}

		public bool ShowMax
		{
			get { return showMax; }
			set { showMax = value; }
		}

		public bool ShowAverage
		{
			get { return showAverage; }
			set { showAverage = value; }
		}

		public bool ShowTrend
		{
			get { return showTrend; }
			set { showTrend = value; }
		}

		public int TrendPeriods
		{
			get { return trendPeriods; }
			set { trendPeriods = value; }
		}

		public string TrendForecastType
		{
			get { return trendForecastType; }
			set { trendForecastType = value; }
		}

		public bool TrendStacked
		{
			get { return trendStacked; }
			set { trendStacked = value; }
		}

		public bool ShowMeasurePair
		{
			get { return showMeasurePair; }
			set { showMeasurePair = value; }
		}

		public MeasureItem MeasurePair1
		{
			get { return measurePair1 == null ? null : (MeasureItem)measurePair1; }
			set { measurePair1 = (object)value == null ? null : (string)value; }
		}

		public MeasureItem MeasurePair2
		{
			get { return measurePair2 == null ? null : (MeasureItem)measurePair2; }
			set { measurePair2 = (object)value == null ? null : (string)value; }
		}

		public string MeasurePair1Format
		{
			get { return measurePair1Format; }
			set { measurePair1Format = value; }
		}

		public string MeasurePair2format
		{
			get { return measurePair2Format; }
			set { measurePair2Format = value; }
		}

		public int ClusterWidth
		{
			get { return clusterWidth; }
			set { clusterWidth = value; }
		}

		public int ClusterOverlap
		{
			get { return clusterOverlap; }
			set { clusterOverlap = value; }
		}

		public int Offset
		{
			get { return offset; }
			set { offset = value; }
		}

		public string LastMeasure
		{
			get { return lastMeasure; }
			set { lastMeasure = value; }
		}

		/// <summary>
		/// Name of the colour schema (see ColorSchemaManager).
		/// </summary>
		public string SchemaName
		{
			get { return schemaName; }
			set { schemaName = value; }
		}

		public GraphColorSchema ColorSchema
		{
			get { return colorSchema; }
			set { colorSchema = value; }
		}

		#endregion Properties
	}
}
