/*
 * Ribbon event handlers and menu-sync routines of the analysis center form, for per-measure mini
 * graphs and for the table view and number format. Mini-graph chart configurations are kept as a
 * list in the target report's Settings under "MiniChart", one entry per MeasureIdentity. Toggle
 * and graph-type handlers change the configuration held by a measure's WrappedRibbonGroup and pass
 * it to NotifyConfigurationChanged, which replaces that measure's entry inside BeginInit/EndInit.
 * SyncMenu_MiniGraph rebuilds the mini-graph tab from the same list. The target report is the
 * dashboard's selected report, the report itself, or, in map mode, the report of the first
 * selected geo member.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Table.Controls;
using Calrivex.Lib.WinControls.Chart.Mini;

using C1.Win.C1Ribbon;
using C1.Win.C1Command;

namespace Calrivex.AC.Center {
	public partial class FrmAnalysisCenter : C1RibbonForm, Calrivex.i18n.ITranslatable {

		#region Event Handlers

		#region MiniGraph



		/// <summary>
		/// Walks the selection chain from the center control down to the report viewer's OLAP
		/// table, then returns the first mini-graph renderer whose "measure" configuration value
		/// equals the measure's unique name, or null when none matches. Each step uses an `as`
		/// cast, so a viewer of another type gives null and the next member access throws.
		/// </summary>
		private IChartRenderer GetRendererForMeasure(Calrivex.Lib.Configuration.MeasureIdentity refMes) {
			Calrivex.Lib.WinControls.Viewers.AnalysisCanvasControl canvasControl = analysisCenterControl1.SelectedViewer as Calrivex.Lib.WinControls.Viewers.AnalysisCanvasControl;
			Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl viewerControl = canvasControl.SelectedViewer;
			Calrivex.Lib.WinControls.Viewers.ReportViewerControl reportViewerControl = viewerControl.SelectedViewer as Calrivex.Lib.WinControls.Viewers.ReportViewerControl;
			OlapTableControl table = reportViewerControl.Table;

			// Renderers are matched by string equality on the unique measure name; if several
			// share one measure, the first in Renderers order wins.
			var matchingRenderers =
				from r in
					table.MiniGraph.Renderers
				where
					r.Configuration.GetValue<string>("measure") == refMes.UniqueMeasureName
				select r;

			IChartRenderer renderer = matchingRenderers.FirstOrDefault();

			return renderer;
		}

		/// <summary>
		/// Stores the changed configuration first, then hands the renderer for that measure back to
		/// the raiser through e.renderer; the lookup therefore runs after EndInit has been called
		/// on the report.
		/// </summary>
		private void mgc_OnGraphConfigurationChanged(object sender, MinigraphEventArgs e) {
			Calrivex.Lib.Configuration.C1ChartConfiguration cfg = e.Configuration;
			Calrivex.Lib.Configuration.MeasureIdentity measureIdentity = e.MeasureIdentity;

			this.NotifyConfigurationChanged(cfg, measureIdentity);
			e.renderer = this.GetRendererForMeasure(e.MeasureIdentity);
		}

		/// <summary>
		/// The toggle handlers share one pattern: the button's Tag holds the measure's
		/// WrappedRibbonGroup, whose ChartConfiguration is changed in place and then saved for the
		/// group's reference measure.
		/// </summary>
		private void rtbShowInverted_Click(object sender, EventArgs e) {
			RibbonToggleButton senderToggleButton = sender as RibbonToggleButton;
			WrappedRibbonGroup rg = senderToggleButton.Tag as WrappedRibbonGroup;

			Calrivex.Lib.Configuration.C1ChartConfiguration cfg = rg.ChartConfiguration;
			cfg.Inverted = senderToggleButton.Pressed;

			Calrivex.Lib.Configuration.MeasureIdentity refMesIdentity = rg.ReferenceMeasure;
			NotifyConfigurationChanged(cfg, refMesIdentity);
		}

		private void rtbShowStacked_Click(object sender, EventArgs e) {
			RibbonToggleButton senderToggleButton = sender as RibbonToggleButton;
			WrappedRibbonGroup rg = senderToggleButton.Tag as WrappedRibbonGroup;

			Calrivex.Lib.Configuration.C1ChartConfiguration cfg = rg.ChartConfiguration;
			cfg.Stacked = senderToggleButton.Pressed;

			Calrivex.Lib.Configuration.MeasureIdentity refMesIdentity = rg.ReferenceMeasure;
			NotifyConfigurationChanged(cfg, refMesIdentity);
		}

		private void rtbMergeColumns_Click(object sender, EventArgs e) {
			RibbonToggleButton senderToggleButton = sender as RibbonToggleButton;
			WrappedRibbonGroup rg = senderToggleButton.Tag as WrappedRibbonGroup;

			Calrivex.Lib.Configuration.C1ChartConfiguration cfg = rg.ChartConfiguration;
			cfg.MergeColumns = senderToggleButton.Pressed;

			Calrivex.Lib.Configuration.MeasureIdentity refMesIdentity = rg.ReferenceMeasure;
			NotifyConfigurationChanged(cfg, refMesIdentity);
		}

		private void rtbMergeRows_Click(object sender, EventArgs e) {
			RibbonToggleButton senderToggleButton = sender as RibbonToggleButton;
			WrappedRibbonGroup rg = senderToggleButton.Tag as WrappedRibbonGroup;

			Calrivex.Lib.Configuration.C1ChartConfiguration cfg = rg.ChartConfiguration;
			cfg.MergeRows = senderToggleButton.Pressed;

			Calrivex.Lib.Configuration.MeasureIdentity refMesIdentity = rg.ReferenceMeasure;
			NotifyConfigurationChanged(cfg, refMesIdentity);
		}

		/// <summary>
		/// Unlike the other toggles, this one writes the raw configuration key "min_max_y" instead
		/// of a typed property.
		/// </summary>
		private void rtbMinMaxY_Click(object sender, EventArgs e) {
			RibbonToggleButton senderToggleButton = sender as RibbonToggleButton;
			WrappedRibbonGroup rg = senderToggleButton.Tag as WrappedRibbonGroup;

			Calrivex.Lib.Configuration.C1ChartConfiguration cfg = rg.ChartConfiguration;
			cfg.SetValue("min_max_y", senderToggleButton.Pressed);

			Calrivex.Lib.Configuration.MeasureIdentity refMesIdentity = rg.ReferenceMeasure;
			NotifyConfigurationChanged(cfg, refMesIdentity);
		}

		/// <summary>
		/// Stamps the measure on config, picks the target report, and puts config into its
		/// "MiniChart" list in place of the entry with the same MeasureIdentity, always appending
		/// it last. Example: list [A, B] with a new B gives [A, B']; a new C gives [A, B, C].
		/// EndInit calls run in reverse order of the BeginInit calls.
		/// </summary>
		private void NotifyConfigurationChanged(Calrivex.Lib.Configuration.C1ChartConfiguration config, Calrivex.Lib.Configuration.MeasureIdentity measureIdentity) {
			List<Calrivex.Lib.Configuration.C1ChartConfiguration> miniChartConfig = null;
			Calrivex.Lib.CP3.PlayerReport selectedReport = null;
			config.MeasureIdentity = measureIdentity;

			analysisCenterControl1.ActiveAnalysis.BeginInit();
			if (analysisCenterControl1.ActiveAnalysis is Calrivex.Lib.CP3.Report) {
				if (((Calrivex.Lib.CP3.Report)analysisCenterControl1.ActiveAnalysis).Mode == Calrivex.Lib.Core.VisualizationModeEnum.Map) {
					Calrivex.Lib.CP3.Report geoReport = analysisCenterControl1.ActiveAnalysis as Calrivex.Lib.CP3.Report;
					// The first selected geo member decides which report is changed, as in
					// SyncMenu_MiniGraph.
					foreach (Calrivex.Lib.Map.GeoMember member in ((Calrivex.Lib.CP3.PlayerReport)geoReport).GeoQuery) {
						if (member.IsSelected) {
							selectedReport = member.Report;
							miniChartConfig = selectedReport.Settings.GetValue<List<Calrivex.Lib.Configuration.C1ChartConfiguration>>("MiniChart");
							break;
						}
					}
				} else {
					miniChartConfig = analysisCenterControl1.ActiveAnalysis.Settings.GetValue<List<Calrivex.Lib.Configuration.C1ChartConfiguration>>("MiniChart");
					selectedReport = analysisCenterControl1.ActiveAnalysis as Calrivex.Lib.CP3.PlayerReport;
				}
				// Paired with selectedReport.EndInit at the end of the method.
				selectedReport.BeginInit();
			} else if (analysisCenterControl1.ActiveAnalysis is Calrivex.Lib.CP3.DashBoard) {
				miniChartConfig = ((Calrivex.Lib.CP3.PlayerReport)((Calrivex.Lib.CP3.DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport).Settings.GetValue<List<Calrivex.Lib.Configuration.C1ChartConfiguration>>("MiniChart");
				selectedReport = ((Calrivex.Lib.CP3.DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
				selectedReport.BeginInit();
			}

			// A report with no stored "MiniChart" setting starts from an empty list.
			if (miniChartConfig == null)
			{
				miniChartConfig = new List<Calrivex.Lib.Configuration.C1ChartConfiguration>();
			}

			// Only the first matching entry is removed, so at most one old configuration is
			// replaced per call.
			if (miniChartConfig.Any(c => c.MeasureIdentity == config.MeasureIdentity))
			{
				var matchingConfigs =
					from c in
						miniChartConfig
					where
						c.MeasureIdentity == config.MeasureIdentity
					select c;

				Calrivex.Lib.Configuration.C1ChartConfiguration remove = matchingConfigs.FirstOrDefault();

				miniChartConfig.Remove(remove);
			}

			miniChartConfig.Add(config);
			// Written back with SetValue so that a newly created list is stored as well.
			selectedReport.Settings.SetValue("MiniChart", miniChartConfig);


			selectedReport.EndInit();
			analysisCenterControl1.ActiveAnalysis.EndInit();
		}

		/// <summary>
		/// Hides the mini-graph tab when there is no active analysis, no selected geo member in map
		/// mode, or an active analysis that is not a PlayerReport. Otherwise it clears the tab,
		/// puts the reset group first, and adds one control per measure of the target report with
		/// that measure's stored configuration, or null when none is stored.
		/// </summary>
		private void SyncMenu_MiniGraph() {
			List<Calrivex.Lib.Configuration.C1ChartConfiguration> miniChartConfig = null;
			Calrivex.Lib.CP3.PlayerReport playerReport = null;
			if (analysisCenterControl1.ActiveAnalysis == null) {
				rtMiniGraph.Visible = false;
				return;
			}
			if (analysisCenterControl1.ActiveAnalysis is Calrivex.Lib.CP3.DashBoard) {
				miniChartConfig = ((Calrivex.Lib.CP3.PlayerReport)(((Calrivex.Lib.CP3.DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport)).Settings.GetValue<List<Calrivex.Lib.Configuration.C1ChartConfiguration>>("MiniChart");
                playerReport = ((Calrivex.Lib.CP3.DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
			}
			if (analysisCenterControl1.ActiveAnalysis is Calrivex.Lib.CP3.Report) {
				if (((Calrivex.Lib.CP3.Report)analysisCenterControl1.ActiveAnalysis).Mode == Calrivex.Lib.Core.VisualizationModeEnum.Map) {
					Calrivex.Lib.CP3.Report geoReport = analysisCenterControl1.ActiveAnalysis as Calrivex.Lib.CP3.Report;
					// A missing GeoQuery is replaced by an empty one, so the loop finds no
					// selected member and the tab is hidden.
					if (((Calrivex.Lib.CP3.PlayerReport)geoReport).GeoQuery == null)
					{
						((Calrivex.Lib.CP3.PlayerReport)geoReport).GeoQuery = new Calrivex.Lib.Map.GeoQuery();
					}
					foreach (Calrivex.Lib.Map.GeoMember member in ((Calrivex.Lib.CP3.PlayerReport)geoReport).GeoQuery) {
						if (member.IsSelected) {
							miniChartConfig = member.Report.Settings.GetValue<List<Calrivex.Lib.Configuration.C1ChartConfiguration>>("MiniChart");
							playerReport = member.Report;
							break;
						}
					}
					if (playerReport == null) {
						rtMiniGraph.Visible = false;
						return;
					}
				} else {
					miniChartConfig = analysisCenterControl1.ActiveAnalysis.Settings.GetValue<List<Calrivex.Lib.Configuration.C1ChartConfiguration>>("MiniChart");
					playerReport = analysisCenterControl1.ActiveAnalysis as Calrivex.Lib.CP3.PlayerReport;
				}
			}
			// This test looks at the active analysis itself, not at the dashboard's selected
			// report, so a dashboard reaches the rebuild only if its type also derives from
			// PlayerReport.
			if (analysisCenterControl1.ActiveAnalysis == null || !(analysisCenterControl1.ActiveAnalysis is Calrivex.Lib.CP3.PlayerReport)) {
				this.rtMiniGraph.Visible = false;
				return;
			}

			if (miniChartConfig == null)
				miniChartConfig = new List<Calrivex.Lib.Configuration.C1ChartConfiguration>();
			rtMiniGraph.Visible = true;
			rtMiniGraph.Groups.Clear();
			rtMiniGraph.Groups.Add(this.rbngrpResetMiniGraphs);

			{
				// AllMeasureNames and AllMeasureUniqueNames are read with the same index, so the
				// two lists must stay aligned. A failure for one measure is dispatched and the
				// loop goes on, leaving that measure without a control.
				for (Int32 i = 0; i < playerReport.AllMeasureUniqueNames.Count; i++) {
					try {
						Calrivex.Lib.Configuration.C1ChartConfiguration item = null;
						// SingleOrDefault throws when two stored configurations share a unique
						// measure name; the lambda captures i but runs at once, so it sees the
						// current value.
						item = miniChartConfig.Where(c => {
							return c.MeasureIdentity.UniqueMeasureName == playerReport.AllMeasureUniqueNames[i];
						}).SingleOrDefault();
						GenerateMeasureMiniGraphControl(playerReport.AllMeasureNames[i], playerReport.AllMeasureUniqueNames[i], item);
					} catch (Exception ex) {
						Calrivex.Lib.RENDARA.DispatchException(ex, true);
					} 
				}
			}
		}

		/// <summary>
		/// The button's Tag is its RibbonMenu, and the menu's Tag is the WrappedRibbonGroup of the
		/// measure.
		/// </summary>
		private void ChangeGraphType_Click(object sender, EventArgs e) {
			WrappedRibbonButton senderButton = sender as WrappedRibbonButton;
			RibbonMenu parentMenu = senderButton.Tag as RibbonMenu;
			WrappedRibbonGroup wrg = parentMenu.Tag as WrappedRibbonGroup;

			this.SetGraphTypeFromButton(senderButton, wrg.ChartConfiguration);
		}

		/// <summary>
		/// Stores the chart type both as MiniGraphType and as text under "cp_graph_type";
		/// SetMiniGraphDefaults passes that text to CreateDefault. For any type other than None,
		/// the configuration becomes the object CreateDefault builds from the measure name, the
		/// type text and the measure's max and min. Earlier toggle values on the group's object are
		/// therefore not passed on. Choosing None stores the current object unchanged.
		/// </summary>
		private void SetGraphTypeFromButton(WrappedRibbonButton button, Calrivex.Lib.Configuration.C1ChartConfiguration c1ChartConfiguration) {
			c1ChartConfiguration.MiniGraphType = button.ChartType;
			c1ChartConfiguration.SetValue("cp_graph_type", button.ChartTypeText);
			RibbonMenu mnu = button.Tag as RibbonMenu;
			WrappedRibbonGroup wrg = mnu.Tag as WrappedRibbonGroup;
			Calrivex.Lib.Configuration.MeasureIdentity measure = wrg.ReferenceMeasure;

			if (c1ChartConfiguration.MiniGraphType != Calrivex.Lib.Configuration.MiniChartType.None) {
				c1ChartConfiguration = SetMiniGraphDefaults(measure, c1ChartConfiguration);
			}
			this.NotifyConfigurationChanged(c1ChartConfiguration, measure);
		}

		/// <summary>
		/// Reads the measure's max and min from the query statistics of the active report, or of
		/// the dashboard's selected report. Other analysis types keep 0 and 0. The incoming
		/// MeasureIdentity is saved before the default is built and set on the result, which is a
		/// new object, not the one passed in.
		/// </summary>
		private Calrivex.Lib.Configuration.C1ChartConfiguration SetMiniGraphDefaults(Calrivex.Lib.Configuration.MeasureIdentity measure, Calrivex.Lib.Configuration.C1ChartConfiguration c1ChartConfiguration) {
			Double dactiveAnalysisTableMax = 0, dactiveAnalysisTableMin = 0;
			Calrivex.Lib.Configuration.MeasureIdentity save_measureIdentity = c1ChartConfiguration.MeasureIdentity;



			Calrivex.Lib.WinControls.Chart.Mini.MiniGraphConfiguration config = new Calrivex.Lib.WinControls.Chart.Mini.MiniGraphConfiguration();
			if (this.analysisCenterControl1.ActiveAnalysis is Calrivex.Lib.CP3.Report) {
				Calrivex.Lib.CP3.Report report = this.analysisCenterControl1.ActiveAnalysis as Calrivex.Lib.CP3.Report;
				dactiveAnalysisTableMax = (Double)((Calrivex.Lib.Olap.Structure.QueryStructure)report.DataStructure).Statistics.MeasureMax[measure.UniqueMeasureName];
				dactiveAnalysisTableMin = (Double)((Calrivex.Lib.Olap.Structure.QueryStructure)report.DataStructure).Statistics.MeasureMin[measure.UniqueMeasureName];
			} else if (this.analysisCenterControl1.ActiveAnalysis is Calrivex.Lib.CP3.DashBoard) {
				Calrivex.Lib.CP3.PlayerReport report = (this.analysisCenterControl1.ActiveAnalysis as Calrivex.Lib.CP3.DashBoard).SelectedReport;
				dactiveAnalysisTableMax = (Double)((Calrivex.Lib.Olap.Structure.QueryStructure)report.DataStructure).Statistics.MeasureMax[measure.UniqueMeasureName];
				dactiveAnalysisTableMin = (Double)((Calrivex.Lib.Olap.Structure.QueryStructure)report.DataStructure).Statistics.MeasureMin[measure.UniqueMeasureName];
			}
			Calrivex.Lib.Configuration.IMiniChartConfiguration defaults = config.CreateDefault(measure.UniqueMeasureName, c1ChartConfiguration.GetValue<string>("cp_graph_type"), dactiveAnalysisTableMax, dactiveAnalysisTableMin);
			c1ChartConfiguration = (Calrivex.Lib.Configuration.C1ChartConfiguration)defaults;
			c1ChartConfiguration.MeasureIdentity = save_measureIdentity;
			return c1ChartConfiguration;
		}

		/// <summary>
		/// Gives every measure group an empty configuration and sets "MiniChart" to null. The next
		/// NotifyConfigurationChanged then starts from an empty list. Groups that are not
		/// WrappedRibbonGroup, such as the reset group, are skipped.
		/// </summary>
		private void rbtnResetMiniGraphs_Click(object sender, EventArgs e) {
			Calrivex.Lib.CP3.PlayerReport selectedLayer = null;
			if (this.analysisCenterControl1.ActiveAnalysis is Calrivex.Lib.CP3.DashBoard) {
				selectedLayer = (this.analysisCenterControl1.ActiveAnalysis as Calrivex.Lib.CP3.DashBoard).SelectedReport;
			} else if (this.analysisCenterControl1.ActiveAnalysis is Calrivex.Lib.CP3.Report) {
				selectedLayer = this.analysisCenterControl1.ActiveAnalysis as Calrivex.Lib.CP3.PlayerReport;
			}
			selectedLayer.BeginInit();
			foreach (Object itm in this.rtMiniGraph.Groups) {
				if (itm is WrappedRibbonGroup) {
					(itm as WrappedRibbonGroup).ChartConfiguration = new Calrivex.Lib.Configuration.C1ChartConfiguration();
				}
			}
			selectedLayer.Settings.SetValue("MiniChart", null);
			selectedLayer.EndInit();
		}
		#endregion

		/// <summary>
		/// Fills the table-style dropdown from the repository explorer's TableStyles, passing the
		/// "rbLoadTableStyle_" prefix and the book image to SyncMenu_PopulateDropDown.
		/// </summary>
		private void SyncMenu_TableStyle() {
			this.SyncMenu_PopulateDropDown(rsbTableStyle, this.repositoryExplorerControl1.TableStyles, "rbLoadTableStyle_", Calrivex.Lib.Resources.Media.book);
		}

		/// <summary>
		/// Parses the file, loads the first QueryTableStyle element into the selected report's
		/// TableSettings, and runs the conversion on the report. Any failure, including a selected
		/// analysis that is not a Report, goes to Utility.E instead of propagating.
		/// </summary>
		internal void LoadTableSettings(String fileName) {
			try {
				XmlDocument xdoc = new XmlDocument();
				// With a null resolver, XmlDocument resolves no external entities or DTDs while
				// loading.
				xdoc.XmlResolver = null;
				xdoc.Load(fileName);
				Calrivex.Lib.CP3.Report selectedReport = (Calrivex.Lib.CP3.Report)analysisCenterControl1.SelectedAnalysis;
				Calrivex.Lib.CP3.TableSettingsLoader.Load(xdoc.SelectSingleNode("//QueryTableStyle"), selectedReport.TableSettings);
				Calrivex.Lib.CP3.CP2FormatLoader.Convert_TableSettings(selectedReport);
				// Assigning the property to itself runs its setter, so code behind it sees the
				// updated settings.
				selectedReport.TableSettings = selectedReport.TableSettings;
			} catch (Exception ex) {
				Calrivex.Lib.Utility.E(ex, true);
			}
		}

		/// <summary>
		/// Resets the table ribbon: enables or disables both table groups, shows the normal view
		/// and local format images, and clears the min, max and merge toggles.
		/// </summary>
		private void SyncMenu_Default_Table(System.Boolean enabled) {
			this.rgTable.Enabled = enabled;
			this.rgTable_1.Enabled = enabled;

			this.rsbTableView.LargeImage = rsbTableView1.LargeImage = this.rbTableViewNormal1.LargeImage;
			this.rsbTableView.SmallImage = rsbTableView1.SmallImage = this.rbTableViewNormal1.SmallImage;
			this.rsbTableFormat.SmallImage = this.rbTableFormatLocal.SmallImage;


			// The short-format captions carry placeholders filled from the current culture. For
			// en-US, "{T}" becomes "," and "{D}" becomes ".". After the first call the
			// placeholders are gone, so a later culture change does not update the captions.
			String sGroupSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator;
			String sDecimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			this.rbTableFormatShort.Text = this.rbTableFormatShort.Text.Replace("{D}", sDecimalSeparator);
			this.rbTableFormatShort.Text = this.rbTableFormatShort.Text.Replace("{T}", sGroupSeparator);

			this.rbTableFormatShortDecimal.Text = this.rbTableFormatShortDecimal.Text.Replace("{D}", sDecimalSeparator);
			this.rbTableFormatShortDecimal.Text = this.rbTableFormatShortDecimal.Text.Replace("{T}", sGroupSeparator);

			this.rtTableMax.Pressed = this.rtTableMin.Pressed = this.rtTableMerge.Pressed = false;

			this.rbTableFormatServer.Visible = true;
		}

		/// <summary>
		/// Sets the table ribbon to match one report: view image, min and max toggles, subtotal
		/// availability, format dropdown, merge and tooltip toggles.
		/// </summary>
		private void SyncMenu_Table(Calrivex.Lib.CP3.Report selectedReport) {
			// Modes other than Table and TableAndGraph keep the "none" view image.
			Image activeImage = rbTableViewNone1.LargeImage;
			// Min, max and average flags come from the report settings; the switch below may
			// override min and max.
			Boolean showMin = selectedReport.Settings.GetValue<Boolean>("table.values.show_min");
			Boolean showMax = selectedReport.Settings.GetValue<Boolean>("table.values.show_max");
			Boolean showAverage = selectedReport.Settings.GetValue<Boolean>("table.values.show_avg");


			if (selectedReport.Mode == Calrivex.Lib.Core.VisualizationModeEnum.Table
				|| selectedReport.Mode == Calrivex.Lib.Core.VisualizationModeEnum.TableAndGraph) {
				switch (selectedReport.ResultDisplayMode) {
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.MaxMin:
						activeImage = this.rbTableViewNormal1.LargeImage;
						// In MaxMin display mode the min and max toggles show pressed, whatever the
						// settings hold.
						showMin = showMax = true;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.SumsBottom:
						activeImage = this.rbTableViewSumColumn1.LargeImage;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.SumsRight:
						activeImage = this.rbTableViewSumRow1.LargeImage;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.SumsBoth:
						activeImage = this.rbTableViewSum1.LargeImage;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.Average:
						activeImage = this.rbTableViewAvearge1.LargeImage;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.PercentInSeries:
						activeImage = this.rbTableViewPercentInSeries1.LargeImage;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.PercentInSet:
						activeImage = this.rbTableViewPercentInSet1.LargeImage;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.Difference:
						activeImage = this.rbTableViewDifference1.LargeImage;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.Rank:
						activeImage = this.rbTableViewRank1.LargeImage;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.DissipationInSet:
						activeImage = this.rbTableViewDissipation1.LargeImage;
						break;
					case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.NormalSubTotal:
						activeImage = this.rbTableViewSubtotals1.LargeImage;
						break;
					default:
						activeImage = this.rbTableViewNormal1.LargeImage;
						break;
				} //switch
			} //if

			this.rsbTableView.LargeImage = rsbTableView1.LargeImage = activeImage;
			// The subtotals view is enabled only when a data structure exists and the measures are
			// not placed on rows.
			this.rbTableViewSubtotals.Enabled = selectedReport.DataStructure == null ? false : !(((Calrivex.Lib.Olap.Structure.QueryStructure)selectedReport.DataStructure).MeasuresLocation == Calrivex.Lib.Olap.Structure.MeasureLocationEnum.Rows);
			// The server format button shows only in Normal display mode.
			this.rbTableFormatServer.Visible = (selectedReport.ResultDisplayMode == Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.Normal);


			this.rtTableMin.Pressed = showMin;
			this.rtTableMax.Pressed = showMax;

			RibbonButton activeButton = null;

			// Any format value other than the three keys, including a missing one, selects the
			// local format button. The dropdown's text and image are copied from the chosen
			// button.
			switch (selectedReport.Settings.GetValue<String>("table.values.format")) {
				case "server":
					activeButton = this.rbTableFormatServer;
					activeImage = this.rbTableFormatServer.SmallImage;
					break;
				case "client_short":
					activeButton = this.rbTableFormatShort;
					activeImage = this.rbTableFormatShort.SmallImage;
					break;
				case "client_short_decimal":
					activeButton = this.rbTableFormatShortDecimal;
					activeImage = this.rbTableFormatShortDecimal.SmallImage;
					break;
				default:
					activeButton = this.rbTableFormatLocal;
					break;
			}

			this.rsbTableFormat.Text = activeButton.Text;
			this.rsbTableFormat.SmallImage = activeButton.SmallImage;

			// Pressed only when "table.merge" is exactly "auto"; the double negation is the same
			// as an equality test.
			this.rtTableMerge.Pressed = (!(selectedReport.Settings.GetValue<String>("table.merge") != "auto"));

			// The "none" view can be chosen only in TableAndGraph and Graph modes.
			this.rbTableViewNone.Enabled = this.rbTableViewNone1.Enabled
				= (selectedReport.Mode == Calrivex.Lib.Core.VisualizationModeEnum.Graph || selectedReport.Mode == Calrivex.Lib.Core.VisualizationModeEnum.TableAndGraph);

			// The tooltip toggle uses false when the setting is absent.
			this.rtTableTooltip.Pressed = selectedReport.Settings.GetValue<Boolean>("table.tooltip", false);
		}
		#endregion
	}
}
