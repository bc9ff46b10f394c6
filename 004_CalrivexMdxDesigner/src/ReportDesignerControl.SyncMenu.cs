/*
 * Keeps the report designer's toolbar buttons and their menu-strip counterparts in step with
 * whichever analysis the analysisCenterControl currently holds. SyncMenu first enables the
 * commands that need no report and rebuilds the table-style, chart-colour and chart-style
 * dropdowns. It then enables report commands by whether a selection exists, reads the selected
 * report's table and chart settings to choose icons and check marks, and ends by calling
 * SyncMenu_MiniGraph and SyncMenu_Map. Every generated dropdown item sends its clicks to tb_Click
 * and carries a Name and a Tag. The other handlers forward menu clicks to tb_Click, run undo and
 * redo, commit trend periods, or switch the UI language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.CommandBars;
using Calrivex.Lib;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Core;
using Calrivex.Lib.Map;
using Calrivex.Lib.Storage;
using Calrivex.Lib.Configuration;
using Calrivex.Meta.Document;
using Msg = Calrivex.i18n.Language;

namespace Calrivex.MdxDesigner
{
	public partial class ReportDesignerControl : UserControl, Calrivex.i18n.ITranslatable
	{

		#region - Synchronization for menu items

		/// <summary>
		/// Later assignments win, so the order of the regions matters: broad defaults come first
		/// and are then narrowed for the selected report. For example, tbUndo is first set from
		/// isReportSelected and then reset from Query.CanUndo. Everything after the dropdown
		/// rebuilds runs inside one try block. An exception there stops the rest of the sync,
		/// leaves the states already set in place, and is passed to RENDARA.DispatchException
		/// instead of reaching the caller.
		/// </summary>
		void SyncMenu()
		{
			
			// New
			tbNew.Enabled = true; // NEW MICROSOFT WAY
			tbNewOnDefault.Enabled = true;
			tbOpen.Enabled = true;
			tbConnection.Enabled = true;
			// The mitb and misb items mirror the tb and sb toolbar items, and this method gives
			// each pair the same state.
			mitbNew.Enabled = true; // NEW MICROSOFT WAY
			mitbNewOnDefault.Enabled = true;
			mitbOpen.Enabled = true;
			mitbConnection.Enabled = true;
			tbAbout.Enabled = true;
			// Both repository save items depend on repoForm existing and holding at least one
			// control. The short-circuit && means a null repoForm disables them without being
			// dereferenced.
			saveAsStaticToRepository.Enabled = (repoForm != null && repoForm.Controls.Count > 0);
            saveToRepositoryToolStripMenuItem.Enabled = (repoForm != null && repoForm.Controls.Count > 0);

			// The current thread's culture supplies the group and decimal separators substituted
			// into the local number-format labels below.
			string separator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator;
			string decimalPoint = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			// Replace writes the result back into Text, so the placeholders are gone after the
			// first sync and later calls change nothing. For example, a label "1{T}000{D}00" under
			// a culture with '.' grouping and ',' decimals becomes "1.000,00".
			tbFormatLocalShort.Text = tbFormatLocalShort.Text.Replace("{D}", decimalPoint);
			tbFormatLocalShort.Text = tbFormatLocalShort.Text.Replace("{T}", separator);
			tbFormatLocalShortDecimal.Text = tbFormatLocalShortDecimal.Text.Replace("{D}", decimalPoint);
			tbFormatLocalShortDecimal.Text = tbFormatLocalShortDecimal.Text.Replace("{T}", separator);

			
			// Table settings
			#region - Table this report

			sbTableStyle.DropDown.Items.Clear();
			// Both table-style dropdowns are emptied so repeated syncs do not pile up duplicates,
			// and the rebuilt items go into misbTableStyle.
			misbTableStyle.DropDown.Items.Clear();
			// The empty catch means a failure while building the list leaves whatever items were
			// already added and lets the sync continue.
			try
			{
				// Names and profiles are parallel arrays indexed together. The loop runs over the
				// profiles' length, so each profile at index i is shown under the name at the same
				// index.
				string[] tableStyleNames = Calrivex.Lib.CP3.TableSettings.EmbededSettingNames;
				string[] tableStyleProfiles = Calrivex.Lib.CP3.TableSettings.EmbededSettings;

				for (int i = 0; i < tableStyleProfiles.Length; i++)
				{
					ToolStripMenuItem reportPresetSubMenuItem = new ToolStripMenuItem(tableStyleNames[i], sbTableStyle.Image);
					reportPresetSubMenuItem.BackColor = System.Drawing.Color.White;
					reportPresetSubMenuItem.Name = "tbTableStyle_" + tableStyleNames[i];
					// The Tag holds the embedded profile itself, and the Name is "tbTableStyle_"
					// plus the display name, e.g. "tbTableStyle_Classic" for a style named
					// Classic.
					reportPresetSubMenuItem.Tag = tableStyleProfiles[i];
					reportPresetSubMenuItem.Click += new EventHandler(this.tb_Click);
					this.misbTableStyle.DropDown.Items.Add(reportPresetSubMenuItem);
				}
			}
			catch { }
			#endregion

			// Chart settings
			#region - Chart color for this report
			sbChartColors.DropDown.Items.Clear();
			misbChartColors.DropDown.Items.Clear();

			try
			{
				ColorSchemaManager csm = new ColorSchemaManager();
				// The scheme names are sorted with the default string comparer before the items
				// are built, so the colour menu lists them in sorted order.
				csm.AvailableSchemes.Sort();
				foreach (string colorSchemaName in csm.AvailableSchemes)
				{
					ToolStripMenuItem reportPresetSubMenuItem = new ToolStripMenuItem(colorSchemaName, misbChartColors.Image);
					reportPresetSubMenuItem.Name = "tbChartColorHardcoded_" + colorSchemaName;
					reportPresetSubMenuItem.BackColor = System.Drawing.Color.White;
					// Unlike the style items, whose Tag is a profile, a colour item's Tag is just
					// the scheme name, with the "tbChartColorHardcoded_" prefix on its Name.
					reportPresetSubMenuItem.Tag = colorSchemaName;
					reportPresetSubMenuItem.Click += new EventHandler(this.tb_Click);
					this.misbChartColors.DropDown.Items.Add(reportPresetSubMenuItem);
				}
			}
			catch { }
			#endregion

			#region - Chart style for this report
			misbChartStyle.DropDown.Items.Clear();
			sbChartStyle.DropDown.Items.Clear();
			try
			{
				// The same parallel-array pattern as the table styles, with chart-style profiles
				// as Tags and a "tbChartStyle_" Name prefix.
				string[] chartStyleNames = Calrivex.Lib.CP3.GraphSettings.EmbededSettingNames;
				string[] chartStyleProfiles = Calrivex.Lib.CP3.GraphSettings.EmbededSettings;

				for (int i = 0; i < chartStyleProfiles.Length; i++)
				{
					ToolStripMenuItem reportPresetSubMenuItem = new ToolStripMenuItem(chartStyleNames[i], misbChartStyle.Image);
					reportPresetSubMenuItem.Name = "tbChartStyle_" + chartStyleNames[i];
					reportPresetSubMenuItem.BackColor = System.Drawing.Color.White;
					reportPresetSubMenuItem.Tag = chartStyleProfiles[i];
					reportPresetSubMenuItem.Click += new EventHandler(this.tb_Click);
					this.misbChartStyle.DropDown.Items.Add(reportPresetSubMenuItem);
				}
			}
			catch { }
			#endregion

			try
			{
                // With no selected analysis, this one flag disables every report-bound command
                // below. The if-block that follows can only narrow or re-enable individual items
                // when a report is selected.
                bool isReportSelected = analysisCenterControl.SelectedAnalysis != null;
				SaveTo.Enabled = isReportSelected;
				SaveAsStatic.Enabled = isReportSelected;
				tbSave.Enabled = isReportSelected;
				tbPrint.Enabled = isReportSelected;
				mitbSave.Enabled = isReportSelected;
				mitbPrint.Enabled = isReportSelected;
				// tbExecute, tbNewWindow, tbUndo and tbRedo get only a provisional value here; for
				// a selected report they are recomputed from the query and report type.
				tbExecute.Enabled = isReportSelected;
				tbDesign.Enabled = isReportSelected;
				mitbDesign.Enabled = isReportSelected;
				tbDuplicate.Enabled = isReportSelected;
				tbNewWindow.Enabled = isReportSelected;
				tbUndo.Enabled = isReportSelected;
				tbRedo.Enabled = isReportSelected;

				tbConfigureAnalysis.Enabled = isReportSelected;
				mitbConfigureAnalysis.Enabled = isReportSelected;

				sbFormat.Enabled = isReportSelected;
				misbFormat.Enabled = isReportSelected;

				tsTableZaSve.Enabled = isReportSelected;
				tsTableZaSve.Enabled = isReportSelected;
				// Miscroft way
				sbTable.Enabled = isReportSelected;
				misbTable.Enabled = isReportSelected;
				
				sbTableStyle.Enabled = isReportSelected;
				misbTableStyle.Enabled = isReportSelected;
				tbTableMax.Enabled = isReportSelected;
				tbTableMin.Enabled = isReportSelected;
				tbTableHotSpot.Enabled = isReportSelected;
				misbTableMax.Enabled = isReportSelected;
				misbTableMin.Enabled = isReportSelected;
				misbTableHotSpot.Enabled = isReportSelected;

				sbChart.Enabled = isReportSelected;
				misbChart.Enabled = isReportSelected;
				tsChartZaSve.Enabled = isReportSelected;
                sbChartColors.Enabled = isReportSelected;
				misbChartColors.Enabled = isReportSelected;
				sbChartStyle.Enabled = isReportSelected;
				misbChartStyle.Enabled = isReportSelected;
				sbChartLegend.Enabled = isReportSelected;
				misbChartLegend.Enabled = isReportSelected;
				tbChartStacked.Enabled = isReportSelected;
				mitbChartStacked.Enabled = isReportSelected;
				tbChartValues.Enabled = isReportSelected;
				tbChartMin.Enabled = isReportSelected;
				tbChartAvg.Enabled = isReportSelected;
				tbChartMax.Enabled = isReportSelected;
				tbChartColumnAsPoint.Enabled = isReportSelected;
				mitbChartStacked.Enabled = isReportSelected;
				mitbChartMin.Enabled = isReportSelected;
				mitbChartAvg.Enabled = isReportSelected;
				mitbChartMax.Enabled = isReportSelected;
				mitbChartColumnAsPoint.Enabled = isReportSelected;
				sbChartTrend.Enabled = isReportSelected;
				misbChartTrend.Enabled = isReportSelected;
				txtChartTrendPeriods.Enabled = isReportSelected;
				tbChartLegendOff.Enabled = isReportSelected;

				if (isReportSelected)
				{
                    // A hard cast: a selected analysis that is not a Report throws here and the
                    // outer catch handles it.
                    Calrivex.Lib.CP3.Report selectedReport = (Calrivex.Lib.CP3.Report)analysisCenterControl.SelectedAnalysis;
					// **************************** - UNDO - REDO
					tbUndo.Enabled = selectedReport.Query.CanUndo;
                    tbRedo.Enabled = selectedReport.Query.CanRedo;

					// Dashboards cannot be executed, and tbNewWindow follows tbExecute, so both
					// are off for a Dashboard report type.
					tbExecute.Enabled = (selectedReport.ReportType != ReportTypeEnum.Dashboard);
					tbNewWindow.Enabled = tbExecute.Enabled;
					// **************************** - TABLE Format selector

					System.Drawing.Image tableGravSlika = sbTable.Image;
					// The stored show_min and show_max flags feed the table min and max check
					// marks further down unless the display mode overrides them.
					bool settingShowMin = (selectedReport as PlayerReport).Settings.GetValue<bool>("table.values.show_min");
					bool settingShowMax = (selectedReport as PlayerReport).Settings.GetValue<bool>("table.values.show_max");
					bool settingShowAvg = (selectedReport as PlayerReport).Settings.GetValue<bool>("table.values.show_avg");

					// The table mode icon only follows ResultDisplayMode while the table is shown.
					// Otherwise the current sbTable image is kept.
					if (selectedReport.Mode == VisualizationModeEnum.Table || selectedReport.Mode == VisualizationModeEnum.TableAndGraph)
					{
						// For example, SumsBottom with show_max false shows tbTableSumColumns'
						// icon and leaves tbTableMax unchecked. Modes without their own case fall
						// back to the Normal icon without forcing min and max on.
						switch (selectedReport.ResultDisplayMode)
						{
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.Normal:
								tableGravSlika = tbTableNormal.Image;
								// In Normal display mode both min and max check marks are forced
								// on, whatever the stored settings say.
								settingShowMin = true;
								settingShowMax = true;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.SumsBottom:
								tableGravSlika = tbTableSumColumns.Image;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.SumsRight:
								tableGravSlika = tbTableSumRows.Image;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.SumsBoth:
								tableGravSlika = tbTableSum.Image;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.Average:
								tableGravSlika = tbTableAvearge.Image;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.PercentInSeries:
								tableGravSlika = tbTablePercentInSeries.Image;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.PercentInSet:
								tableGravSlika = tbTablePercentInSet.Image;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.Difference:
								tableGravSlika = tbTableDifference.Image;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.Rank:
								tableGravSlika = tbTableRank.Image;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.DissipationInSet:
								tableGravSlika = tbTableDissipation.Image;
								break;
							case Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.NormalSubTotal:
								tableGravSlika = tbTableSubTotals.Image;
								break;
							default:
								tableGravSlika = tbTableNormal.Image;
								break;
						}
					}
					// The chosen icon is applied to both the toolbar split button and its menu
					// mirror so they always agree.
					sbTable.Image = tableGravSlika;
					misbTable.Image = tableGravSlika;

                    // Subtotals are only offered when measures are not on rows (the subtotal
                    // transformation does nothing then). Without a data structure they are disabled.
                    tbTableSubTotals.Enabled = (selectedReport.DataStructure != null) ? (((Calrivex.Lib.Olap.Structure.QueryStructure)selectedReport.DataStructure).MeasuresLocation != Calrivex.Lib.Olap.Structure.MeasureLocationEnum.Rows) : false;
					// Hiding the table is offered only in Graph or TableAndGraph mode; in Table
					// mode and any other mode tbTableNone is disabled.
					tbTableNone.Enabled = selectedReport.Mode == VisualizationModeEnum.Graph || selectedReport.Mode == VisualizationModeEnum.TableAndGraph;

					tbTableMax.Checked = settingShowMax;
					tbTableMin.Checked = settingShowMin;

					// The stored format key picks which format item's image becomes the sbFormat
					// icon. For example, "client_short" shows tbFormatLocalShort's image, while a
					// null or unknown key falls back to the server format.
					string property = selectedReport.Settings.GetValue<string>("table.values.format");
                    ToolStripMenuItem format;
                        switch (property)
						{
							case "server": format = tbFormatServer; break;
							case "client_short": format = tbFormatLocalShort; break;
							case "client_short_decimal": format = tbFormatLocalShortDecimal; break;
							case "client": format = tbFormatLocal; break;
						default: format = tbFormatServer; break;
					}
					sbFormat.Image = format.Image;
					// The server-side format can be chosen only while the result is shown in
					// Normal display mode.
					tbFormatServer.Enabled = (selectedReport.ResultDisplayMode == Calrivex.Lib.Olap.Data.ResultDisplayModeEnum.Normal);

					#region - SYNC TOOL STRIP MENUS FOR REPORT

					// **************************** - CHART Settings
					// type
					// colors
					// style
					// legend
					// show min-max-avg
                    IGenericConfiguration chartSettings = selectedReport.Settings.GetValue<IGenericConfiguration>("GraphSettings");

                    // ShowStacked counts only while TrendStacked is off. For example, TrendStacked
                    // true with ShowStacked true gives chartShowStacked false, so bar charts get
                    // the unstacked icon.
                    bool trendStacked = chartSettings.GetValue<bool>("TrendStacked", false);
                    bool chartShowStacked = !trendStacked && chartSettings.GetValue<bool>("ShowStacked", false);
                    bool chatLegendEnabled = chartSettings.GetValue<GraphLegend>("Legend").Enabled;

                    // For a selected report the chart group is switched on unconditionally,
                    // including in non-graph modes; only its sub-options depend on the mode.
                    sbChart.Enabled = true;
                    misbChart.Enabled = true;
                    tsChartZaSve.Enabled = true;

                    if (selectedReport.Mode == VisualizationModeEnum.Graph || selectedReport.Mode == VisualizationModeEnum.TableAndGraph)
                    {
                        tbChartValues.Enabled = true;
                        sbChartLegend.Enabled = true;
                        misbChartLegend.Enabled = true;
                        // GraphType values 0 to 5 each map to an icon, with case 2 picking the
                        // stacked or plain bar icon. Any other value shows tbChartNone's icon.
                        switch (chartSettings.GetValue<int>("GraphType"))
                        {
                            case 0: sbChart.Image = tbChartLine.Image; break;
                            case 1: sbChart.Image = tbChartPie.Image; break;
                            case 2: sbChart.Image = (chartShowStacked) ? tbChartBarStacked.Image : tbChartBar.Image; break;
                            case 3: sbChart.Image = tbChartArea.Image; break;
                            case 4: sbChart.Image = tbChartPolar.Image; break;
                            case 5: sbChart.Image = tbChartRadar.Image; break;
                            default: sbChart.Image = tbChartNone.Image; break;
                        }
                        misbChart.Image = sbChart.Image;
                        tbChartMin.Checked = chartSettings.GetValue<bool>("ShowMin");
                        tbChartAvg.Checked = chartSettings.GetValue<bool>("ShowAverage");
                        tbChartMax.Checked = chartSettings.GetValue<bool>("ShowMax");
                        // These menu mirrors are set again below from the toolbar's minimum,
                        // average and maximum; that later value is the one that sticks.
                        mitbChartMin.Checked = tbChartStacked.Checked;
                        mitbChartMax.Checked = tbChartStacked.Checked;
                        mitbChartAvg.Checked = tbChartStacked.Checked;
                        // The column-as-point button reflects the TrendStacked setting directly.
                        tbChartColumnAsPoint.Checked = trendStacked;

                        if (chartSettings.GetValue<bool>("ShowTrend"))
                        {
                            // A missing TrendPeriods (read as -1) is written back into the
                            // report's graph settings as 3, so this sync can change the stored
                            // configuration. The text box then shows "3".
                            if (chartSettings.GetValue<int>("TrendPeriods", -1) == -1)
                                chartSettings.SetValue("TrendPeriods", 3);
                            txtChartTrendPeriods.Enabled = true;
                            txtChartTrendPeriods.Text = chartSettings.GetValue<int>("TrendPeriods", 3).ToString();
                            // With the trend on, the trend dropdown is captioned with the stored
                            // forecast type. With it off, it takes tbChartTrendNone's caption and
                            // the periods box is cleared and disabled.
                            sbChartTrend.Text = chartSettings.GetValue<string>("TrendForecastType");
                        }
                        else
                        {
                            txtChartTrendPeriods.Enabled = false;
                            txtChartTrendPeriods.Text = string.Empty;
                            sbChartTrend.Text = tbChartTrendNone.Text;
                        }

                        // When trendStacked is true, chartShowStacked is already false, so this
                        // always equals chartShowStacked. The ternary keeps the TrendStacked
                        // precedence explicit.
                        tbChartStacked.Checked = (trendStacked) ? false : chartShowStacked;
                        mitbChartStacked.Checked = (trendStacked) ? false : chartShowStacked;
                        tbChartValues.Checked = chartSettings.GetValue<GraphLabel>("Label").Enabled;

                        // Stacking cannot be combined with min, max, average, trend or
                        // trend-stacked overlays. If any is on, both stacked items are disabled;
                        // for example, ShowMin true disables them.
                        if (tbChartMin.Checked || tbChartMax.Checked || tbChartAvg.Checked || chartSettings.GetValue<bool>("ShowTrend") || chartSettings.GetValue<bool>("TrendStacked"))
                            tbChartStacked.Enabled = false;
                        else
                            tbChartStacked.Enabled = true;
                        if (tbChartMin.Checked || tbChartMax.Checked || tbChartAvg.Checked || chartSettings.GetValue<bool>("ShowTrend") || chartSettings.GetValue<bool>("TrendStacked"))
                            mitbChartStacked.Enabled = false;
                        else
                            mitbChartStacked.Enabled = true;

                        // The reverse constraint: while the chart is stacked, the min, max and
                        // average items are disabled. For example, ShowStacked true with no
                        // overlays leaves stacked enabled and min/max/avg disabled.
                        tbChartMin.Enabled = !tbChartStacked.Checked;
                        tbChartMax.Enabled = !tbChartStacked.Checked;
                        tbChartAvg.Enabled = !tbChartStacked.Checked;
                        tbChartColumnAsPoint.Enabled = true;
                        sbChartTrend.Enabled = true;
                        misbChartTrend.Enabled = true;

                        mitbChartStacked.Checked = (trendStacked) ? false : chartShowStacked;
                        mitbChartMin.Enabled = !tbChartStacked.Checked;
                        mitbChartMax.Enabled = !tbChartStacked.Checked;
                        mitbChartAvg.Enabled = !tbChartStacked.Checked;
                        mitbChartColumnAsPoint.Enabled = true;

                        misbChartTrend.Enabled = true;
                        misbChartTrend.Enabled = true;

                        // The final copy of the toolbar min, max and average checks onto the menu
                        // mirrors. These are the values that remain after the sync.
                        mitbChartMin.Checked = tbChartMin.Checked;
                        mitbChartMax.Checked = tbChartMax.Checked;
                        mitbChartAvg.Checked = tbChartAvg.Checked;
                    }
                    else
                    {
                        // In non-graph modes every chart sub-option is disabled and the trend text
                        // cleared, while sbChart itself stays enabled from above.
                        tbChartStacked.Enabled = false;
                        tbChartValues.Enabled = false;
                        sbChartLegend.Enabled = false;
                        misbChartLegend.Enabled = false;
                        tbChartMin.Enabled = false;
                        tbChartMax.Enabled = false;
                        tbChartAvg.Enabled = false;
                        tbChartColumnAsPoint.Enabled = false;
                        sbChartTrend.Enabled = false;
                        misbChartTrend.Enabled = false;
                        txtChartTrendPeriods.Enabled = false;
                        txtChartTrendPeriods.Text = string.Empty;
                        tbChartLegendOff.Enabled = false;
                    }

				}
				#endregion
                
				#region - Dashboard - selected report is dashboard

                // The dashboard editing commands depend on ActiveAnalysis being a DashBoard, not
                // on SelectedAnalysis. The display-in-dashboard items and tsiAddLinkedParameter
                // set here can be overwritten by the MDX editor region and by SyncMenu_Map, which
                // run later.
                if (!(analysisCenterControl.ActiveAnalysis is DashBoard))
				{
					misbDash_AddGroup.Enabled = false;
					misbDash_AddPanel.Enabled = false;
					misbDash_RemoveGroup.Enabled = false;
					misbDash_RemovePanel.Enabled = false;
					misbDash_ChangeOrientation.Enabled = false;
					
					misDisplayInDashboardVertical.Enabled = false;
					misDisplayInDashboardHorizontal.Enabled = false;
					tsiAddLinkedParameter.Enabled = false;
                }
                else
                {
                    misbDash_AddGroup.Enabled = true;
                    misbDash_AddPanel.Enabled = true;
                    misbDash_RemoveGroup.Enabled = true;
                    misbDash_RemovePanel.Enabled = true;
                    misbDash_ChangeOrientation.Enabled = true;
                    
                    misDisplayInDashboardVertical.Enabled = true;
                    misDisplayInDashboardHorizontal.Enabled = true;
                    tsiAddLinkedParameter.Enabled = true;
                }
				#endregion

                #region - UserPreferences
                // The merge toggle is checked only when the selected analysis stores exactly
                // "auto" under table.merge. It stays unchecked when there is no selection.
                rtTableMerge.Checked = (analysisCenterControl.SelectedAnalysis != null) ? analysisCenterControl.SelectedAnalysis.Settings.GetValue<string>("table.merge") == "auto" : false;
                #endregion

                #region MDX Editor (Report Customization)
                // With no selected analysis, the MDX editor, parameter, export, dashboard-display
                // and map-display items are all switched off, and mitbDesign too.
                IAnalysis selectedAnalysis = this.analysisCenterControl.SelectedAnalysis;
                if (selectedAnalysis == null)
                {
                    rtMdxEditor.Enabled = false;
                    rtMdxEditorDocuments.Enabled = false;
                    rtMdxEditorDashBoard.Enabled = false;
                    this.tsiAddParameter.Enabled = false;
                    this.tsiAddLinkedParameter.Enabled = false;
                    this.saveToExcel.Enabled = false;
					this.misDisplayInDashboardVertical.Enabled = false;
					this.misDisplayInDashboardHorizontal.Enabled = false;
					this.misDisplayMap.Enabled = false;
                    mitbDesign.Enabled = false;
                }
                else
                {
                    rtMdxEditor.Enabled = true;
                    rtMdxEditorDocuments.Enabled = true;
                    rtMdxEditorDashBoard.Enabled = true;
                    this.tsiAddParameter.Enabled = true;
                    mitbDesign.Enabled = true;

                    // A Report flagged IsDashboardReport can take linked parameters but cannot be
                    // opened in the designer. Other analyses keep whatever tsiAddLinkedParameter
                    // state the dashboard region set.
                    if ((selectedAnalysis is Report) && ((Report)selectedAnalysis).IsDashboardReport )
                    {
                        this.tsiAddLinkedParameter.Enabled = true;
                        mitbDesign.Enabled = false;
                    }
                    this.saveToExcel.Enabled = true;
					this.misDisplayInDashboardVertical.Enabled = true;
					this.misDisplayInDashboardHorizontal.Enabled = true;
					this.misDisplayMap.Enabled = true;
                }
                #endregion

                #region - VisualizationControl
                // The merge toggle's image is cleared on every sync, so only its check state shows
                // the setting.
                rtTableMerge.Image = null;

                #endregion

				// These run last and inside the same try, so the states they set override those
				// above, and their exceptions also reach DispatchException.
				SyncMenu_MiniGraph();
				SyncMenu_Map();
			}
			catch (Exception err)
			{
				RENDARA.DispatchException(err, true);
			}
		}

		/// <summary>
		/// Targets ActiveAnalysis for the map content but SelectedAnalysis for enabling the bubble
		/// options. A non-map or non-Report analysis disables every map item and leaves the bubble
		/// submenus untouched. A map report gets its measure, colour and diameter submenus rebuilt
		/// on every call.
		/// </summary>
		void SyncMenu_Map()
		{
			if (!(analysisCenterControl.ActiveAnalysis is Report) || ((Report)analysisCenterControl.ActiveAnalysis).Mode != VisualizationModeEnum.Map )
			{
				btnPoligons.Enabled = false;
                misMapMembers.Enabled = false;
                misSelectAll.Enabled = false;
				misDisplayInDashboardVertical.Enabled = false;
				misDisplayInDashboardHorizontal.Enabled = false;

				misDiameter.Enabled = false;
				misBubblesColors.Enabled = false;
				misBubblesMeasures.Enabled = false;
				misScaleByMeasure.Enabled = false;
				misOverlapBubbles.Enabled = false;
                tsbLayers.Enabled = false;
			}
			else
			{
				Report r = analysisCenterControl.ActiveAnalysis as Report;
			
				misMapMembers.Enabled = true;
				misSelectAll.Enabled = true;
                tsbLayers.Enabled = true;

				// Clearing first keeps repeated syncs from duplicating measure entries.
				if (misBubblesMeasures.DropDownItems.Count > 0)
					misBubblesMeasures.DropDownItems.Clear();

				ToolStripMenuItem allMeasure = new ToolStripMenuItem();
				allMeasure.Text = "All measures";
				allMeasure.Name = "BubbleMeasure";
				allMeasure.BackColor = System.Drawing.Color.White;
				// The "All measures" entry has an int Tag of 1, while single measures carry their
				// unique-name strings. It and its separator are added only when there are at least
				// two measures; with one measure only that measure is listed.
				allMeasure.Tag = 1;
				allMeasure.Click += new EventHandler(this.tb_Click);
				if (r.AllMeasureNames.Count > 1)
				{
					misBubblesMeasures.DropDownItems.Add(allMeasure);
					misBubblesMeasures.DropDownItems.Add(new ToolStripSeparator());
				}

				// AllMeasureNames and AllMeasureUniqueNames are read as parallel lists: the
				// caption comes from one and the Tag from the other at the same index.
				for (int i = 0; i < r.AllMeasureNames.Count; i++)
				{
					ToolStripMenuItem mItem = new ToolStripMenuItem();
					mItem.Name = "BubbleMeasure";
					mItem.Text = r.AllMeasureNames[i];
					mItem.Tag = r.AllMeasureUniqueNames[i];
					mItem.BackColor = System.Drawing.Color.White;
					mItem.Click += new EventHandler(this.tb_Click);
					misBubblesMeasures.DropDownItems.Add(mItem);
				}

				// Builds the union of the measures selected in every member's bubble view, without
				// repeats and in first-seen order. For example, members with {A,B} and {B,C} give
				// [A,B,C].
				List<string> selectedMes = new List<string>();

				foreach (GeoMember m in r.GeoQuery.SelectedMembers)
				{
					// The view must be exactly MapBubbleView, since GetType() is compared for
					// equality. Members without such a view are skipped.
					if (!(m.Views.FirstOrDefault(x => x.GetType() == typeof(MapBubbleView)) is MapBubbleView bubbles))
						continue;
					foreach (string mes in bubbles.SelectedMeasures)
					{
						if (!selectedMes.Contains(mes))
							selectedMes.Add(mes);
					}
				}

				foreach (ToolStripItem mes in misBubblesMeasures.DropDownItems)
				{
					// Items are matched by Tag string. The All measures item's int Tag becomes
					// null under `as string`, so it is checked only if null is among the selected
					// measures.
					if (mes is ToolStripMenuItem && selectedMes.Contains((mes as ToolStripMenuItem).Tag as string))
						(mes as ToolStripMenuItem).Checked = true;
				}

				misBubblesColors.DropDownItems.Clear();

				ColorSchemaManager ssm = new ColorSchemaManager();
				var colors = GraphColorSchema.EmbededColorNames;
				var cvalues = GraphColorSchema.EmbededColors;

				// Schemes are listed in AvailableSchemes order, unsorted here, and the one equal
				// to the stored BubbleSchemaName is checked.
				foreach (string scheme in ssm.AvailableSchemes)
				{
					ToolStripMenuItem mItem = new ToolStripMenuItem(scheme);
					misBubblesColors.DropDownItems.Add(mItem);
					mItem.Name = "BubbleColorSchema";
					mItem.BackColor = System.Drawing.Color.White;
					mItem.Tag = scheme;
					mItem.Click += new EventHandler(this.tb_Click);
					if(r.GeoQuery.BubbleSchemaName == scheme)
						mItem.Checked = true;
				}

				// With no stored scheme name, the first listed scheme is shown as the checked one.
				if (string.IsNullOrEmpty(r.GeoQuery.BubbleSchemaName))
					(misBubblesColors.DropDownItems[0] as ToolStripMenuItem).Checked = true;

				misDiameter.DropDownItems.Clear();

				// Offers nine diameters, 20, 30 and so on up to 100. A stored diameter that is not
				// one of them, such as 35, leaves none checked. Each item's Tag is the int value.
				for (int i = 20; i <= 100; i += 10)
				{
					ToolStripMenuItem mItem = new ToolStripMenuItem(i.ToString());
					if (i == r.GeoQuery.BubblesDiameter) mItem.Checked = true;
					mItem.Name = "BubblesDiameter";
					mItem.BackColor = System.Drawing.Color.White;
					mItem.Tag = i;
					mItem.Click += new EventHandler(this.tb_Click);
					misDiameter.DropDownItems.Add(mItem);
				}

				// Scale-by-measure is checked only for the RelativeWithinMeasureGroups scale type.
				misScaleByMeasure.Checked = (r.GeoQuery.ScaleType == ScaleType.RelativeWithinMeasureGroups);

				// Even for a map report, the bubble and polygon options stay off when nothing is
				// selected.
				if (analysisCenterControl.SelectedAnalysis == null)
				{
					misDisplayInDashboardVertical.Enabled = false;
					misDisplayInDashboardHorizontal.Enabled = false;

					misDiameter.Enabled = false;
					misBubblesColors.Enabled = false;
					misBubblesMeasures.Enabled = false;
					misScaleByMeasure.Enabled = false;
					misOverlapBubbles.Enabled = false;
					btnPoligons.Enabled = false;
				}
				else
				{
					btnPoligons.Enabled = true;
					misDisplayInDashboardVertical.Enabled = true;
					misDisplayInDashboardHorizontal.Enabled = true;

					misDiameter.Enabled = true;
					misBubblesColors.Enabled = true;
					misBubblesMeasures.Enabled = true;
					misScaleByMeasure.Enabled = true;
					misOverlapBubbles.Enabled = true;
				}
			}
		}



		/// <summary>
		/// Leaving the box commits the value the same way as pressing Enter, by calling the KeyDown
		/// handler with a synthetic Return.
		/// </summary>
		private void txtChartTrendPeriods_Leave(object sender, EventArgs e)
		{
			this.txtChartTrendPeriods_KeyDown(txtChartTrendPeriods, new KeyEventArgs(Keys.Return));
		}

		/// <summary>
		/// Only Return commits. The new trend period count goes through an AnalysisConfigurator
		/// between Begin and End, and any failure, including a selected analysis that is not a
		/// Report, is passed to DispatchException.
		/// </summary>
		private void txtChartTrendPeriods_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				try
				{
					AnalysisConfigurator ctor = new AnalysisConfigurator((Report)this.analysisCenterControl.SelectedAnalysis);
                    ctor.Begin();
                    ctor.ChartTrendPeriods = GetTrendPeriods();
                    ctor.End();
				}
				catch (Exception err)
				{
					RENDARA.DispatchException(err, true);
				}
			}
		}

		private void tbLegend_Click(object sender, EventArgs e)
		{

		}

		private void ReportDesignerControl_Load(object sender, EventArgs e)
		{
			int a = 0;
		}

		private void ReportDesignerControl_MouseEnter(object sender, EventArgs e)
		{
			int a = 0;
		}

		private void ReportDesignerControl_MouseLeave(object sender, EventArgs e)
		{
			int a = 0;
		}

		private void ReportDesignerControl_MouseEnter_1(object sender, EventArgs e)
		{
			MessageBox.Show("usel mis");
		}


		/// <summary>
		/// Steps back one query change, refreshes the undo and redo buttons, and rebuilds the
		/// selected-element list from the changed analysis. It then re-executes the analysis so the
		/// view matches the restored query.
		/// </summary>
		private void tbUndo_Click(object sender, EventArgs e)
		{
			if (analysisCenterControl.SelectedAnalysis is Report)
                ((Report)analysisCenterControl.SelectedAnalysis).Query.Undo();
            tbUndo.Enabled = ((Report)analysisCenterControl.SelectedAnalysis).Query.CanUndo;
            tbRedo.Enabled = ((Report)analysisCenterControl.SelectedAnalysis).Query.CanRedo;
			analysisCenterControl.SelectedElementList.Clear();
            analysisCenterControl.SelectedElementList.Initialize(analysisCenterControl.SelectedAnalysis);
            tbUndo.Enabled = ((Report)analysisCenterControl.SelectedAnalysis).Query.CanUndo;
            tbRedo.Enabled = ((Report)analysisCenterControl.SelectedAnalysis).Query.CanRedo;
			analysisCenterControl.SelectedAnalysis.Execute();
		}

		/// <summary>
		/// The same sequence as undo, in the other direction: redo, refresh buttons, rebuild the
		/// element list, re-execute.
		/// </summary>
		private void tbRedo_Click(object sender, EventArgs e)
		{
            if (analysisCenterControl.SelectedAnalysis is Report)
                ((Report)analysisCenterControl.SelectedAnalysis).Query.Redo();
            tbUndo.Enabled = ((Report)analysisCenterControl.SelectedAnalysis).Query.CanUndo;
            tbRedo.Enabled = ((Report)analysisCenterControl.SelectedAnalysis).Query.CanRedo;
			analysisCenterControl.SelectedElementList.Clear();
			analysisCenterControl.SelectedElementList.Initialize(analysisCenterControl.SelectedAnalysis);
			analysisCenterControl.SelectedAnalysis.Execute();
		}

		private void saveAsStaticToDisk_Click(object sender, EventArgs e)
		{

		}

		#endregion

		/// <summary>
		/// Closes every open page before translating, so no open analysis keeps the old texts. The
		/// culture code is found by exact match of the chosen TranslationName, applied to the UI,
		/// and saved in the app settings. Choosing No leaves everything unchanged.
		/// </summary>
		private void tsCbxLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show(Msg.AC_FrmAnalCent_ChgLngMsg, Msg.AC_FrmAnalCent_ChgLngTtl, MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				this.analysisCenterControl.CloseAllPages();

				string selected = tsCbxLanguage.SelectedItem.ToString();
				string languageCode = Calrivex.i18n.LanguageCollection.Cultures.Where(x => x.TranslationName == selected).FirstOrDefault().CultureCode;
				this.ApplyTranslations(languageCode);
				((RENDARA.Instance.ActiveConfiguration.AppSettings) as Calrivex.Lib.Configuration.MDXDesignerSettings).LanguageCode = languageCode;
				RENDARA.Instance.ActiveConfiguration.AppSettings.Save();
			}
		}

		private void tbRepository_MouseEnter(object sender, EventArgs e)
		{
			int a = 0;
		}

		/// <summary>
		/// Passes the original sender through, so tb_Click receives this menu item rather than the
		/// toolbar button.
		/// </summary>
		private void mAxValuesHighlightToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.tb_Click(sender, e);
		}

		/// <summary>
		/// Forwards to tb_Click with this menu item as the sender.
		/// </summary>
		private void minValuesHighlightToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.tb_Click(sender, e);
		}

		/// <summary>
		/// Forwards to tb_Click with this menu item as the sender.
		/// </summary>
		private void hotSpotAnalysisToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.tb_Click(sender, e);
		}

		private void tsTableZaSve_ButtonClick(object sender, EventArgs e)
		{

		}

		private void misbTable_Click(object sender, EventArgs e)
		{

		}

		private void tsChartZaSve_ButtonClick(object sender, EventArgs e)
		{

		}

		private void ReportDesignerControl_Load_1(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Forwards to tb_Click with the stacked menu item as the sender.
		/// </summary>
		private void mitbChartStacked_Click(object sender, EventArgs e)
		{
			this.tb_Click(sender, e);
		}

		/// <summary>
		/// Forwards to tb_Click with the max menu item as the sender.
		/// </summary>
		private void mitbChartMax_Click(object sender, EventArgs e)
		{
			this.tb_Click(sender, e);
		}
	}
}
