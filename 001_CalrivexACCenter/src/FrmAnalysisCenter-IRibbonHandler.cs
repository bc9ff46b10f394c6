/*
 * Turns each ribbon click on the analysis center form into an action on the open analysis, its
 * viewers or the form. Handle_RibbonButton checks the clicked item against ribbon fields, exact
 * names or name prefixes, in a fixed order; most branches return once handled, so the first match
 * wins. Map branches first resolve one Report: the active Report itself, or the selected report of
 * an active DashBoard. Longer work is wrapped in command objects and passed to RENDARA.Enqueue
 * with the selected viewer as target, while settings toggles write keys into the analysis
 * configuration and call EndInit. Branches placed before the selectedAnalysis check still run with
 * no analysis selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using C1.Win.C1Command;

using Calrivex.i18n;
using Calrivex.Orion.Documents;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Layout;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Commands.Mdx;
using Calrivex.Lib.WinControls.Designer;
using Calrivex.Lib.WinControls.Maps;
using Calrivex.Lib.WinControls.Parameters.LinkedParameters;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Orion;
using Calrivex.Lib.Configuration;
using System.Configuration;
using Calrivex.Lib.WinControls.Parameters;
using Background = System.Windows.Media.Color;
using System.Linq;


namespace Calrivex.AC.Center
{
    partial class FrmAnalysisCenter
    {

        /// <summary>
        /// Item matching uses three forms: reference equality with a ribbon field, an exact Name,
        /// or a Name prefix or lowercase substring. With a prefix, an item added later with a
        /// matching name, such as "rbNew_…" or "bubbleSchema…", is picked up without new code here.
        /// Because the checks run top to bottom, a new branch has to be placed after any earlier
        /// branch whose name test would also match its item.
        /// </summary>
        private void Handle_RibbonButton(RibbonItem rb)
        {
            // The whole dispatch sits in one try block, so an exception from any branch is passed
            // to Utility.E at the end instead of leaving the click handler. This includes the
            // unboxing casts of rb.Tag and the viewer casts below.
            try
            {
                #region Carte
                #region DisplayOnMap
                // The target is resolved by analysis type: the selected report of a DashBoard, the
                // Report itself, or, for any other analysis type, nothing, in which case the click
                // is ignored.
                if (rb == DisplayOnMap)
                {
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    Report rep;
                    if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                    {
                        // A dashboard with no selected panel has no report to map, so the click
                        // returns before the dialog opens.
                        if (((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport == null)
                            return;
                        rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is Report)
                        {
                            rep = analysisCenterControl1.ActiveAnalysis as Report;
                        }
                        else
                        {
                            return;
                        }

                    // FrmMapToTable opens modally on the resolved report, with false as its second
                    // argument. A requery is queued only when the dialog returns OK, so cancelling
                    // leaves the current result as it is.
                    FrmMapToTable frm = new FrmMapToTable(rep, false);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // The RequeryCommand is built on the whole active analysis, which is the
                        // dashboard itself when one is active, while its Target is the selected
                        // viewer. The cast to ISubParticle is what RENDARA.Enqueue takes; it
                        // throws if the command does not implement that interface.
                        ICommandTarget cmd = new RequeryCommand(analysisCenterControl1.ActiveAnalysis, analysisCenterControl1.SelectedViewer);
                        cmd.Target = analysisCenterControl1.SelectedViewer;
                        RENDARA.Enqueue((ISubParticle)cmd);
                    }
                    return;
                }
                #endregion
                #region rbLayersAndPolygons
                // This branch checks Report before DashBoard, the reverse of DisplayOnMap, with
                // the same result. Any other analysis type leaves report null and ends at the null
                // check.
                if (rb == rbLayersAndPolygons)
                {
                    Report report = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                        return;

                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        report = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            report = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (report == null)
                        return;

                    // FrmPolygons is shown modally with this form as owner. Its Location is
                    // computed by Utility.GetCenterLocation from both forms, in addition to
                    // setting CenterParent. The report is handed over through Rep before
                    // ShowDialog, so the dialog opens on that report.
                    Calrivex.Lib.WinControls.Forms.FrmPolygons frm = new Calrivex.Lib.WinControls.Forms.FrmPolygons();
                    frm.StartPosition = FormStartPosition.CenterParent;
                    frm.Location = Utility.GetCenterLocation(this, frm);
                    frm.Rep = report;
                    frm.ShowDialog(this);
                    return;
                }
                #endregion
                #region SelectAllMapItems
                // This branch and the map branches that follow repeat the same report resolution.
                // Each then casts the report to PlayerReport, so the report must be a PlayerReport
                // at run time; any other Report subtype throws an InvalidCastException, which the
                // outer catch handles.
                if (rb == SelectAllMapItems)
                {
                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    // Once a report is found, every item of its GeoQuery is selected through
                    // SelectAll, and no requery is queued.
                    if (rep == null)
                        return;
                    ((PlayerReport)rep).GeoQuery.SelectAll();
                    return;
                }
                #endregion
                #region Polygon
                // This branch compares Name rather than the reference, so any ribbon item that
                // shares btnPoligons's Name takes this path.
                if (rb.Name == btnPoligons.Name)
                {
                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }

                    // The resolved report is used only for this null check and for its GeoQuery
                    // after the dialog. The configuration command itself receives the active
                    // analysis, which is the dashboard when one is active, with three trailing
                    // flags set to false, false, true.
                    if (rep == null)
                        return;

                    /*** Configurations ***/
                    /*** Show the Generic Configuration control for editing the configurations. ***/
                    (new ChangeReportConfigurationCommand(this, analysisCenterControl1.ActiveAnalysis, i18n.Language.AC_ACApp_RprtSettings, false, false, true)).Execute();

                    // After Execute returns, the map is recolored only when the configuration was
                    // marked as changed. The flag is then cleared whether or not it was set, so a
                    // later click does not recolor again for a change already applied.
                    if (rep.GeoQuery.IsConfigChanged)
                        rep.GeoQuery.Colorize();
                    rep.GeoQuery.IsConfigChanged = false;
                    return;
                }
                #endregion
                #region rb_MapMembers
                // This branch uses the same dialog and requery flow as DisplayOnMap, but the form
                // receives the active analysis through an as-cast to Report instead of a resolved
                // report.
                if (rb == rb_MapMembers)
                {
                    FrmMapToTable frm = new FrmMapToTable(analysisCenterControl1.ActiveAnalysis as Report, false);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        ICommandTarget cmd = new RequeryCommand(analysisCenterControl1.ActiveAnalysis, analysisCenterControl1.SelectedViewer);
                        cmd.Target = analysisCenterControl1.SelectedViewer;
                        RENDARA.Enqueue((ISubParticle)cmd);
                    }
                    return;
                }
                #endregion
                #region rbc_OverlapBubbles
                // The current Checked state of the rbc_OverlapBubbles item is copied into
                // GeoQuery.OverlapBubbles of the resolved PlayerReport.
                if (rb == rbc_OverlapBubbles)
                {
                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (rep == null)
                        return;

                    ((PlayerReport)rep).GeoQuery.OverlapBubbles = rbc_OverlapBubbles.Checked;
                    return;
                }
                #endregion
                #region DisplayLowValues
                // Copies DisplayLowValues.Checked into the GeoQuery of the resolved report. This
                // is the same pattern as the overlap toggle.
                if (rb == DisplayLowValues)
                {
                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (rep == null)
                        return;

                    ((PlayerReport)rep).GeoQuery.DisplayLowValues = DisplayLowValues.Checked;
                }
                #endregion
                #region Bubble Schemas
                // Every item whose name starts with "bubbleSchema" selects a bubble schema. The
                // schema name is the item name with "bubbleSchema" removed, so an item named
                // "bubbleSchemaHeat" sets BubbleSchemaName to "Heat". Replace removes every
                // occurrence of that text, not only the prefix. SyncMenu_Map runs afterwards to
                // update the map ribbon for the new schema.
                if (rb.Name.StartsWith("bubbleSchema"))
                {
                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (rep == null)
                        return;

                    ((PlayerReport)rep).GeoQuery.BubbleSchemaName = rb.Name.Replace("bubbleSchema", "");
                    SyncMenu_Map();
                    return;
                }
                #endregion
                #region Bubbles Size
                // Every item whose name starts with "rsb_BubblesDiameter" carries its size in Tag.
                // The value must be a boxed int, because (int)rb.Tag throws on null or on any
                // other type. That value becomes GeoQuery.BubblesDiameter without further checks.
                if (rb.Name.StartsWith("rsb_BubblesDiameter"))
                {
                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (rep == null)
                        return;

                    ((PlayerReport)rep).GeoQuery.BubblesDiameter = (int)rb.Tag;

                    return;
                }
                #endregion


                // The ribbon is switched to the bar layout before any report is looked up, so
                // these button changes happen even with no analysis open. The overlap toggle is
                // hidden, the size button is relabelled "Height" with a new image, and the
                // low-values toggle is shown. PinViewType.Bars is set only when a report resolves.
                if (rb.Name == "ViewBars")
                {
                    rbc_OverlapBubbles.Visible = false;
                    rsb_BubbleDiameter.LargeImage = Calrivex.AC.Properties.Resources.BarHeight;
                    rsb_BubbleDiameter.Text = "Height";
                    MapViewType.LargeImage = Calrivex.AC.Properties.Resources.BarView;
                    DisplayLowValues.Visible = true;

                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (rep == null)
                        return;


                    ((PlayerReport)rep).GeoQuery.PinViewType = Calrivex.Lib.Map.PinViewType.Bars;
                }

                // This is the reverse of the bars branch. The overlap toggle is shown again, the
                // size button goes back to "Diameter", and the low-values toggle is hidden. Only
                // then is the report resolved, and its PinViewType is set to Bubbles.
                if (rb.Name == "ViewBubbles")
                {
                    rbc_OverlapBubbles.Visible = true;
                    rsb_BubbleDiameter.LargeImage = Calrivex.AC.Properties.Resources.dimdia_32;
                    rsb_BubbleDiameter.Text = "Diameter";
                    MapViewType.LargeImage = Calrivex.AC.Properties.Resources.BubblesView;
                    DisplayLowValues.Visible = false;

                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (rep == null)
                        return;


                    ((PlayerReport)rep).GeoQuery.PinViewType = Calrivex.Lib.Map.PinViewType.Bubbles;
                }

                // Unlike the earlier map branches, the three panel toggles check GeoQuery for null
                // before writing. The table and chart toggles copy Pressed into TableVisible or
                // ChartVisible, then call SyncMenu so the rest of the ribbon follows the new
                // layout.
                if (rb == Map_ShowTableToggle)
                {
                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (rep == null)
                        return;

                    if (rep.GeoQuery != null)
                    {
                        rep.GeoQuery.TableVisible = Map_ShowTableToggle.Pressed;
                        SyncMenu();
                    }
                    return;
                }
                if (rb == Map_ShowChartToggle)
                {
                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (rep == null)
                        return;

                    if (rep.GeoQuery != null)
                    {
                        rep.GeoQuery.ChartVisible = Map_ShowChartToggle.Pressed;
                        SyncMenu();
                    }
                    return;
                }
                // The mini-chart toggle writes MiniChartVisible but does not call SyncMenu
                // afterwards.
                if (rb == Map_ShowMiniChartToggle)
                {
                    Report rep = null;
                    if (analysisCenterControl1.ActiveAnalysis == null)
                    {
                        return;
                    }
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        rep = analysisCenterControl1.ActiveAnalysis as Report;
                    }
                    else
                        if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                        {
                            rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                        }
                    if (rep == null)
                        return;

                    if (rep.GeoQuery != null)
                    {
                        rep.GeoQuery.MiniChartVisible = Map_ShowMiniChartToggle.Pressed;
                        // This keeps at least one of the mini chart and the table visible. For
                        // example, turning off the mini chart while the table is hidden sets
                        // TableVisible back to true, so the panel is never left empty.
                        if (rep.GeoQuery.MiniChartVisible == false && rep.GeoQuery.TableVisible == false) rep.GeoQuery.TableVisible = true;
                    }
                    return;
                }
                #endregion
                #region Layout
                // Every item whose name starts with "rTBOffice" selects an application style.
                if (rb.Name.StartsWith("rTBOffice"))
                {
                    // Dropping the first three characters removes the "rTB" prefix, so the item
                    // "rTBOffice2010Black" yields the style name "Office2010Black". That name is
                    // stored in ApplicationStyle and passed to VisualStyleChange before the switch
                    // below.
                    string office = rb.Name.Substring(3, rb.Name.Length - 3);
                    ApplicationStyle = office;
                    // BeginUpdate here is paired with EndUpdate at the end of the branch, so the
                    // ribbon takes all the style, toggle and colour changes as one update.
                    ribbon.BeginUpdate();
                    analysisCenterControl1.VisualStyleChange(office);
                    // The nav bar style is reset before the switch assigns a new one, so nothing
                    // from the previous style is carried into the next.
                    c1NavBar1.ResetVisualStyle();

                    // Each known style sets the nav bar style and the form style together. It also
                    // presses only its own toggle and releases the other six, so the seven style
                    // toggles act as one choice. OfficeWhite uses the Custom style for both
                    // controls. An unknown name falls back to Office2010Blue and leaves the toggle
                    // states as they were.
                    switch (office)
                    {
                        case "OfficeWhite":
                            c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
                            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Custom;
                            rTBOfficeWhite.Pressed = true;
                            rTBOffice2010Blue.Pressed = false;
                            rTBOffice2010Black.Pressed = false;
                            rTBOffice2010Silver.Pressed = false;
                            rTBOffice2007Blue.Pressed = false;
                            rTBOffice2007Black.Pressed = false;
                            rTBOffice2007Silver.Pressed = false;
                            break;

                        case "Office2010Blue":
                            c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
                            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
                            rTBOfficeWhite.Pressed = false;
                            rTBOffice2010Blue.Pressed = true;
                            rTBOffice2010Black.Pressed = false;
                            rTBOffice2010Silver.Pressed = false;
                            rTBOffice2007Blue.Pressed = false;
                            rTBOffice2007Black.Pressed = false;
                            rTBOffice2007Silver.Pressed = false;
                            rTBOffice2007Black.Pressed = false;
                            break;

                        case "Office2010Black":
                            c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Black;
                            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Black;
                            rTBOfficeWhite.Pressed = false;
                            rTBOffice2010Blue.Pressed = false;
                            rTBOffice2010Black.Pressed = true;
                            rTBOffice2010Silver.Pressed = false;
                            rTBOffice2007Blue.Pressed = false;
                            rTBOffice2007Black.Pressed = false;
                            rTBOffice2007Silver.Pressed = false;
                            break;

                        case "Office2010Silver":
                            c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Silver;
                            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
                            rTBOfficeWhite.Pressed = false;
                            rTBOffice2010Blue.Pressed = false;
                            rTBOffice2010Black.Pressed = false;
                            rTBOffice2010Silver.Pressed = true;
                            rTBOffice2007Blue.Pressed = false;
                            rTBOffice2007Black.Pressed = false;
                            rTBOffice2007Silver.Pressed = false;
                            break;

                        case "Office2007Blue":
                            c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
                            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Blue;
                            rTBOfficeWhite.Pressed = false;
                            rTBOffice2010Blue.Pressed = false;
                            rTBOffice2010Black.Pressed = false;
                            rTBOffice2010Silver.Pressed = false;
                            rTBOffice2007Blue.Pressed = true;
                            rTBOffice2007Black.Pressed = false;
                            rTBOffice2007Silver.Pressed = false;
                            break;

                        case "Office2007Black":
                            c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Black;
                            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Black;
                            rTBOfficeWhite.Pressed = false;
                            rTBOffice2010Blue.Pressed = false;
                            rTBOffice2010Black.Pressed = false;
                            rTBOffice2010Silver.Pressed = false;
                            rTBOffice2007Blue.Pressed = false;
                            rTBOffice2007Black.Pressed = true;
                            rTBOffice2007Silver.Pressed = false;
                            break;

                        case "Office2007Silver":
                            c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Silver;
                            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Silver;
                            rTBOfficeWhite.Pressed = false;
                            rTBOffice2010Blue.Pressed = false;
                            rTBOffice2010Black.Pressed = false;
                            rTBOffice2010Silver.Pressed = false;
                            rTBOffice2007Blue.Pressed = false;
                            rTBOffice2007Black.Pressed = false;
                            rTBOffice2007Silver.Pressed = true;
                            break;

                        default:
                            c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
                            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
                            break;

                    }


                    // pColor starts with the same value as Office2010Blue. Office2010Black and
                    // Office2007Black get the same gray, and only OfficeWhite also sets a black
                    // ForeColor. Office2007Blue, Office2007Silver and unknown names set doit to
                    // false, so the nav bar keeps the colours left by the style reset.
                    Color pColor = Color.FromArgb(207, 221, 238);
                    bool doit = true;
                    if (office == "Office2010Blue")
                        c1NavBar1.BackColor = pColor = Color.FromArgb(207, 221, 238);
                    else if (office == "Office2010Black")
                        c1NavBar1.BackColor = pColor = Color.FromArgb(139, 139, 139);
                    else if (office == "Office2007Black")
                        c1NavBar1.BackColor = pColor = Color.FromArgb(139, 139, 139);
                    else if (office == "Office2010Silver")
                        c1NavBar1.BackColor = pColor = Color.FromArgb(230, 230, 230);
                    else if (office == "OfficeWhite")
                    {
                        c1NavBar1.BackColor = pColor = Color.FromArgb(246, 246, 246);
                        c1NavBar1.ForeColor = Color.Black;
                    }
                    else
                    {
                        doit = false;
                    }
                    if (doit == true)
                    {
                        // Each nav bar panel gets the colour chosen above, so the panels match the
                        // bar behind them.
                        foreach (C1NavBarPanel panel in c1NavBar1.Panels)
                            panel.BackColor = pColor;
                    }

                    // The chosen style is saved by SaveApplicationStyle before the ribbon update
                    // ends.
                    SaveApplicationStyle();
                    ribbon.EndUpdate();
                    return;
                }
                #endregion
                #region New Window From Dashboard Button
                // This branch matches only a Report whose ReportType is Dashboard; the DashBoard
                // class does not match here. That report is cloned with false as the second
                // argument, and the copy is retyped as Analysis and opened as a separate analysis.
                // For any other case, rbNewWindow passes on to the DuplicateCommand branch further
                // down.
                if (rb == this.rbNewWindow
                    && this.analysisCenterControl1.ActiveAnalysis != null
                    && this.analysisCenterControl1.ActiveAnalysis is Report
                    && ((Report)this.analysisCenterControl1.ActiveAnalysis).ReportType == Calrivex.Meta.Document.ReportTypeEnum.Dashboard)
                {
                    Report rep = DocumentFactory.CloneReport(this.analysisCenterControl1.ActiveAnalysis, false) as Report;
                    rep.ReportType = Calrivex.Meta.Document.ReportTypeEnum.Analysis;
                    analysisCenterControl1.ShowAnalysis(rep);
                    return;
                }
                #endregion
                #region Parameter
                // The parameter dialog is built differently by analysis type. A Report opens it on
                // the whole center control. A DashBoard opens it on the canvas's selected viewer,
                // which needs SelectedViewer to be an AnalysisCanvasControl.
                if (rb == rbAddParameter)
                {
                    if (analysisCenterControl1.ActiveAnalysis == null)
                        return;
                    FrmDefineParameter frm = null;
                    if (analysisCenterControl1.ActiveAnalysis is Report)
                    {
                        frm = new FrmDefineParameter(this.analysisCenterControl1);

                    }
                    else if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                    {
                        frm = new FrmDefineParameter(((AnalysisCanvasControl)analysisCenterControl1.SelectedViewer).SelectedViewer);
                    }
                    frm.ShowDialog();
                    return;
                }

                if (rb == LinkParametersButton)
                {
                    // There is no analysis check in this branch. SelectedViewer must be an
                    // AnalysisCanvasControl, or the cast throws into the outer catch. The linking
                    // context is built from that canvas's selected viewer and handed to the dialog
                    // through DataContext.
                    AnalysisViewerControl viewer = ((AnalysisCanvasControl)analysisCenterControl1.SelectedViewer).SelectedViewer;
                    ParameterLinkingContext context = new ParameterLinkingContext(viewer);

                    LinkedParameterDialog dialog = new LinkedParameterDialog();
                    dialog.DataContext = context;

                    // This line of code shows the UI as modal.
                    dialog.ShowDialog();
                }
                #endregion
                #region Scenario
                if (rb == rbScenarioNew)
                {
                    // The scenario dialog opens modally with this form as owner. Nothing is read
                    // back from it here.
                    FrmConfigureScenario frm = new FrmConfigureScenario();
                    frm.ShowDialog(this);
                    return;
                }
                #endregion
                #region Configuration
                // Both report-configuration items open the generic configuration on the selected
                // analysis with the three-argument form of the command. This differs from the
                // polygon branch, which passes the active analysis.
                if (rb == rbReportConfiguration || rb == rbReportConfigurationTable)
                {
                    /*** Show the Generic Configuration control for editing the configurations. ***/
                    (new ChangeReportConfigurationCommand(this, analysisCenterControl1.SelectedAnalysis, i18n.Language.AC_ACApp_RprtSettings)).Execute();
                    return;
                }
                // The graph configuration passes true as a fourth argument and returns early when
                // no analysis is selected. The application configuration passes true, true, false
                // without any null check.
                if (rb == rbReportConfigurationGraph)
                {
                    if (analysisCenterControl1.SelectedAnalysis == null)
                        return;
                    if (analysisCenterControl1.SelectedAnalysis == null)
                        return;

                    /*** Show the Generic Configuration control for editing the configurations. ***/
                    (new ChangeReportConfigurationCommand(this, analysisCenterControl1.SelectedAnalysis, i18n.Language.AC_ACApp_RprtSettings, true)).Execute();
                    return;
                }
                if (rb == rbApplicationConfiguration)
                {
                    (new ChangeReportConfigurationCommand(this, analysisCenterControl1.SelectedAnalysis, i18n.Language.AC_ACApp_RprtSettings, true, true, false)).Execute();
                    return;
                }
                #endregion

                #region Save
                // Clicking the main part of the Save To split button only opens its drop-down. The
                // actual save items are handled in the Save Button section further down.
                if (rb == rbSaveTo)
                {
                    ((RibbonSplitButton)rb).DroppedDown = true;
                    return;
                }
                #endregion
                #region New DashBoard
                if (rb == rbDashboard)
                {

                    // A new dashboard is built in memory: a horizontal DashBoard named "New
                    // Dashboard" with two groups. Each group holds one empty horizontal Report
                    // with a fresh Query, and both groups are created with 0 as their second
                    // argument. The dashboard is then opened through ShowAnalysis.
                    DashBoard dash = new DashBoard("New Dashboard", LayoutOrientationEnum.Horizontal);
                    Report analysis1 = new Report() { Orientation = LayoutOrientationEnum.Horizontal, Query = new Query() };
                    Report analysis2 = new Report() { Orientation = LayoutOrientationEnum.Horizontal, Query = new Query() };

                    ReportGroup group1 = new ReportGroup("Group 1", 0);
                    ReportGroup group2 = new ReportGroup("Group 2", 0);
                    group1.Add(analysis1);
                    group2.Add(analysis2);
                    dash.ReportGroups.Add(group1);
                    dash.ReportGroups.Add(group2);

                    try
                    {
                        analysisCenterControl1.ShowAnalysis(dash);
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }
                #endregion

                #region Plan
                if (rb == rbPlan)
                {
                    // This walks three levels of viewer nesting: the selected canvas, then its
                    // selected viewer, then that viewer's selected viewer as a
                    // ReportViewerControl. Plan runs on that control's OlapTableControl. Every
                    // cast must hold, or the exception goes to the outer catch.
                    OlapTableControl navtable = ((ReportViewerControl)((AnalysisCanvasControl)analysisCenterControl1.SelectedViewer).SelectedViewer.SelectedViewer).Table;
                    navtable.Plan();
                    return;
                }
                #endregion
                #region Search
                // ribbonButton1 is matched and returns at once, so its clicks never reach the
                // later name-based branches.
                if (rb == ribbonButton1)
                {
                    return;
                }
                #endregion

                #region Desktop
                if (rb == rbDesktop)
                {
                    // LoadDefaultDesktop is called with no arguments and no check on what is
                    // currently open.
                    LoadDefaultDesktop();
                    return;
                }
                if (rb == rbDesktopPrev)
                {
                    // The Back, Forward and Home items act only when the selected viewer is a
                    // Desktop. With any other viewer, or none, the click does nothing.
                    object oDesk = this.analysisCenterControl1.SelectedViewer;
                    if (oDesk != null && oDesk is Calrivex.Lib.WinControls.Repository.Controls.Desktop)
                    {
                        ((Calrivex.Lib.WinControls.Repository.Controls.Desktop)this.analysisCenterControl1.SelectedViewer).Back();
                    }
                    return;
                }
                if (rb == rbDesktopNext)
                {
                    object oDesk = this.analysisCenterControl1.SelectedViewer;
                    if (oDesk != null && oDesk is Calrivex.Lib.WinControls.Repository.Controls.Desktop)
                    {
                        ((Calrivex.Lib.WinControls.Repository.Controls.Desktop)this.analysisCenterControl1.SelectedViewer).Forward();
                    }
                    return;
                }
                if (rb == rbDesktopHome)
                {
                    object oDesk = this.analysisCenterControl1.SelectedViewer;
                    if (oDesk != null && oDesk is Calrivex.Lib.WinControls.Repository.Controls.Desktop)
                    {
                        ((Calrivex.Lib.WinControls.Repository.Controls.Desktop)this.analysisCenterControl1.SelectedViewer).Home();
                    }
                    return;
                }
                #endregion

                #region Sidebar
                if (rb == rtSidebar)
                {
                    // The splitter and the nav bar always take their visibility from the sidebar
                    // toggle's Pressed state, so the two appear and disappear together.
                    splitter1.Visible = c1NavBar1.Visible = rtSidebar.Pressed;
                    return;
                }
                #endregion
                #region New Button
                if (rb == rsbNew || rb == ramNew)
                {
                    // rsbNew and ramNew call NewAnalysis with no connection. Items named "rbNew_…"
                    // are handled below.
                    NewAnalysis();
                    return;
                }
                if (rb.Name.StartsWith("rbNew_"))
                {
                    // Each "rbNew_…" item carries an IConnectionData in Tag, which is passed to
                    // NewAnalysis. Afterwards the sidebar is collapsed by releasing its toggle and
                    // applying the same visibility rule as the Sidebar branch.
                    NewAnalysis((IConnectionData)rb.Tag);
                    rtSidebar.Pressed = false;
                    splitter1.Visible = c1NavBar1.Visible = rtSidebar.Pressed;
                    return;
                }
                #endregion
                #region Open Button
                if (rb == rbOpen || rb == ramOpen)
                {
                    // rbOpen and ramOpen both call LoadFromFile.
                    LoadFromFile();
                    return;
                }
                #endregion
                #region Save Button
                if (rb == ramSplitSave)
                {
                    // ramSplitSave is matched and returns with no action; its save options are
                    // separate items handled in the Save Button section below.
                    return;
                }
                #endregion
                #region Print
                if (rb == rbPrint || rb == ramPrint)
                {
                    // Here only a Report in Map mode is printed, through a queued
                    // PrintPreviewCommand. Any other print continues to the Print Button branch
                    // further down, which also needs a selected analysis.
                    if (analysisCenterControl1.ActiveAnalysis is Report && ((Report)this.analysisCenterControl1.ActiveAnalysis).Mode == Lib.Core.VisualizationModeEnum.Map)
                    {
                        ICommandTarget r = new PrintPreviewCommand(analysisCenterControl1.SelectedViewer);
                        RENDARA.Enqueue((ISubParticle)r);
                        return;
                    }
                }

                #endregion
                #region Exit
                if (rb == rbExit)
                {
                    // Environment.Exit ends the whole process with exit code 0. The About and
                    // later branches are an else-if chain that starts here.
                    Environment.Exit(0);
                }
                #endregion

                #region About
                else if (rb == rbInfo)
                {
                    // The About form is shown modally, owned by this form.
                    FrmAbout about = new FrmAbout();
                    about.ShowDialog(this);
                    return;
                }
                #endregion

                #region LoadControl Button
                else if (rb.Name.StartsWith("rbLoadControlPanel_"))
                {
                    // Each "rbLoadControlPanel_…" item carries an IExecutableCommand in Tag, which
                    // is handed to ShowDocument.
                    ShowDocument((IExecutableCommand)rb.Tag);
                    return;
                }
                #endregion
                #region LoadTableStyle Button
                else if (rb.Name.StartsWith("rbLoadTableStyle_"))
                {
                    // LoadTableStyle receives the full item name, including its
                    // "rbLoadTableStyle_" prefix.
                    LoadTableStyle(rb.Name);
                    return;
                }
                #endregion
                #region LoadChartColors Button
                else if (rb.Name.StartsWith("rbLoadChartColors_"))
                {
                    // Each "rbLoadChartColors_…" item carries a string in Tag, which is passed to
                    // LoadChartColors.
                    LoadChartColors((string)rb.Tag);
                    return;
                }
                #endregion
                #region LoadChartStyle Button
                else if (rb.Name.StartsWith("rbLoadChartStyle_"))
                {

                    // The selected analysis must be a Report. kept is read before LoadChartStyle
                    // runs, and chartSettings is looked up again after it. The graph type, stacked
                    // flag and legend taken from kept are then written into chartSettings, so
                    // these three follow what the settings held before the style was loaded.
                    Report analysis = (Report)analysisCenterControl1.SelectedAnalysis;
                    string mode = String.Empty;
                    // Maps the graph type the settings hold to a mode key: 0 line, 1 pie, 2 bar
                    // (stacked or not), 3 area, 4 polar, 5 radar. Any other value leaves mode
                    // empty, so GraphType is not rewritten below.
                    IGenericConfiguration kept = analysis.Settings.GetValue<IGenericConfiguration>("GraphSettings");
                    int gt = kept.GetValue<int>("GraphType");
                    switch (gt)
                    {
                        case 0:
                            mode = "rbchartline";
                            break;
                        case 1:
                            mode = "rbchartpie";
                            break;
                        case 2:
                            mode = kept.GetValue<bool>("ShowStacked") ? "rbchartbarstacked" : "rbchartbar";
                            break;
                        case 3:
                            mode = "rbchartarea";
                            break;
                        case 4:
                            mode = "rbchartpolar";
                            break;
                        case 5:
                            mode = "rbchartradar";
                            break;
                    }

                    LoadChartStyle(rb.Name);


                    bool isStacked = false;
                    ribbon.UseWaitCursor = true;

                    // BeginInit here is paired with the EndInit call on the PlayerReport at the
                    // end of this branch. That EndInit runs after the mode, graph settings, lag
                    // and colours have all been written.
                    analysis.BeginInit();


                    // A dashboard panel always ends in TableAndGraph here. A standalone report in
                    // Table mode moves to Graph, one already in Graph stays, and any other mode,
                    // such as Map, becomes TableAndGraph.
                    if (analysis.IsDashboardReport)
                    {
                        if (mode == "rbchartnone")
                            analysis.Mode = Lib.Core.VisualizationModeEnum.Table;
                        else
                            analysis.Mode = Lib.Core.VisualizationModeEnum.TableAndGraph;
                    }
                    else
                    {
                        if (mode == "rbchartnone")
                            analysis.Mode = Lib.Core.VisualizationModeEnum.Table;
                        else if (analysis.Mode == Lib.Core.VisualizationModeEnum.Table)
                            analysis.Mode = Lib.Core.VisualizationModeEnum.Graph;
                        else if (analysis.Mode != Lib.Core.VisualizationModeEnum.Graph)
                            analysis.Mode = Lib.Core.VisualizationModeEnum.TableAndGraph;
                    }

                    IGenericConfiguration chartSettings = (((PlayerReport)analysis).Settings.GetValue<IGenericConfiguration>("GraphSettings"));
                    // The legend stays as the settings held it.
                    chartSettings.SetValue("Legend", kept.GetValue<GraphLegend>("Legend"));


                    switch (mode)
                    {
                        case "rbchartarea":
                            chartSettings.SetValue("GraphType", 3);
                            break;
                        case "rbchartbar":
                            chartSettings.SetValue("GraphType", 2);
                            break;
                        // The stacked bar is type 2 with ShowStacked written true; every other
                        // type writes it false.
                        case "rbchartbarstacked":
                            chartSettings.SetValue("GraphType", 2);
                            isStacked = true;
                            break;
                        case "rbchartline":
                            chartSettings.SetValue("GraphType", 0);
                            break;
                        case "rbchartpie":
                            chartSettings.SetValue("GraphType", 1);
                            break;
                        case "rbchartpolar":
                            chartSettings.SetValue("GraphType", 4);
                            break;
                        case "rbchartradar":
                            chartSettings.SetValue("GraphType", 5);
                            break;
                    }

                    // When a graph is shown and either the report's Lag or its PanelLag is below
                    // 1, both are set to 50. For example, Lag 0 with PanelLag 30 becomes 50 for
                    // both, while Lag 20 with PanelLag 30 is left as it is.
                    if (analysis.Mode == Lib.Core.VisualizationModeEnum.TableAndGraph || analysis.Mode == Lib.Core.VisualizationModeEnum.Graph)
                    {
                        if (((PlayerReport)analysis).Lag < 1 || analysis.PanelLag < 1)
                        {
                            analysis.PanelLag = ((PlayerReport)analysis).Lag = 50;
                        }
                    }
                    chartSettings.SetValue("ShowStacked", isStacked);

                    // Chart colours are loaded only when the report has no colour schema and
                    // RENDARA.Product is AC. The colours come from the active configuration's
                    // AppSettings, which must be an ACSettings for the cast to succeed.
                    if (analysis.GraphSettings.ColorSchema == null && Lib.RENDARA.Product == Lib.RENDARA.ProductEnum.AC)
                    {
                        this.LoadChartColors(((Calrivex.Lib.Configuration.ACSettings)Lib.RENDARA.Instance.ActiveConfiguration.AppSettings).ChartColors);
                    }


                    ((PlayerReport)analysis).EndInit();
                    ribbon.UseWaitCursor = false;
                    return;
                }
                #endregion

                #region ICommandTargets
                // From here on, the selected analysis is read once into a local and the remaining
                // branches work on it.
                IAnalysis selectedAnalysis = analysisCenterControl1.SelectedAnalysis;

                #region New Dashboard without an analysis
                // Dashboard items run this branch when no analysis is selected. The vertical and
                // horizontal items, including the Map variants, create a plain empty dashboard,
                // because no map report exists to build from. ramNewDashboard always creates a
                // vertical dashboard, even when an analysis is selected. Any other "rbDash_…" item
                // with nothing selected returns without action.
                if ((rb.Name.StartsWith("rbDash_") && selectedAnalysis == null) || rb == ramNewDashboard)
                {
                    if (rb == rbDash_Vertical || rb == rbDash_Vertical_Map || rb == ramNewDashboard)
                    {
                        NewDashboard(LayoutOrientationEnum.Vertical);
                    }
                    else if (rb == rbDash_Horizontal || rb == rbDash_Horizontal_Map)
                    {
                        NewDashboard(LayoutOrientationEnum.Horizontal);
                    }
                    return;
                }
                #endregion

                // Every branch below needs a selected analysis, so nothing further happens when
                // none is selected.
                if (selectedAnalysis == null)
                    return;

                // The selected analysis must implement ISettingsProvider. graphSettings can be
                // null, which is why each chart branch below tests it before use.
                IGenericConfiguration graphSettings = ((ISettingsProvider)selectedAnalysis).Settings.GetValue<IGenericConfiguration>("GraphSettings");

                #region Table Format, Table View and Chart View
                // These three checks lowercase the item name before matching. Any name containing
                // "tableformat" goes to rbTableFormat_Click with empty event args. Names
                // containing "tableview" or "rbchart" go to their helper methods, but only for a
                // Report. The chart-style and chart-colour items are handled earlier, so they
                // never reach these substring tests.
                if (rb.Name.ToLower().Contains("tableformat"))
                {
                    rbTableFormat_Click(rb, EventArgs.Empty);
                    return;
                }
                if (rb.Name.ToLower().Contains("tableview") && selectedAnalysis is Report)
                {
                    HandleButton_TableView(rb, selectedAnalysis);
                    return;
                }
                if (rb.Name.ToLower().Contains("rbchart") && selectedAnalysis is Report)
                {
                    HandleButton_ChartView(rb, selectedAnalysis, graphSettings);
                    return;
                }
                #endregion

                #region Save Button
                // Each of the four save targets has a ribbon item and an application-menu item.
                // All four save ActiveCenter.ActiveAnalysis. The first flag is true for the two
                // ToDisk choices, and the second flag is true for the two Static choices.
                if (rb == rbSave_ToDisk || rb == this.ramSaveToDisk)
                {
                    repositoryExplorerControl1.SaveAnalysis(ActiveCenter.ActiveAnalysis, true, false);
                    return;
                }
                else if (rb == rbSave_ToRepository || rb == this.ramSaveToRepository)
                {
                    repositoryExplorerControl1.SaveAnalysis(ActiveCenter.ActiveAnalysis, false, false);
                    return;
                }
                else if (rb == rbSaveStatic_ToDisk || rb == this.ramSaveToDiskStatic)
                {
                    repositoryExplorerControl1.SaveAnalysis(ActiveCenter.ActiveAnalysis, true, true);
                    return;
                }
                else if (rb == rbSaveStatic_Repository || rb == this.ramSaveToRepositoryStatic)
                {
                    repositoryExplorerControl1.SaveAnalysis(ActiveCenter.ActiveAnalysis, false, true);
                    return;
                }
                #endregion

                #region Dashboard Button
                // Every "rbDash_…" item returns at the end of this block, whether or not it
                // matched a branch. Group and panel changes and the orientation change are queued
                // as ChangeLayoutCommand objects on the selected viewer, with an empty string as
                // the second argument.
                if (rb.Name.StartsWith("rbDash_"))
                {
                    if (rb == rbDash_AddGroup)
                    {
                        RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.AddGroup, "", analysisCenterControl1.SelectedViewer));
                    }
                    else if (rb == rbDash_AddPanel)
                    {
                        RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.AddPanel, "", analysisCenterControl1.SelectedViewer));
                    }
                    else if (rb == rbDash_RemoveGroup)
                    {
                        RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.DelGroup, "", analysisCenterControl1.SelectedViewer));
                    }
                    else if (rb == rbDash_RemovePanel)
                    {
                        RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.DelPanel, "", analysisCenterControl1.SelectedViewer));
                    }
                    else if (rb == rbDash_ChangeOrientation)
                    {
                        RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.ChangeOrientation, "", analysisCenterControl1.SelectedViewer));
                    }
                    else if (rb == rbDash_Vertical_Map)
                    {
                        Report rep = null;
                        if (analysisCenterControl1.ActiveAnalysis == null)
                        {
                            return;
                        }
                        if (analysisCenterControl1.ActiveAnalysis is Report)
                        {
                            rep = analysisCenterControl1.ActiveAnalysis as Report;
                        }
                        else
                            if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                            {
                                rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                            }
                        if (rep == null)
                            return;
                        if (((PlayerReport)rep).GeoQuery == null)
                            return;
                        // With map members selected, a regular dashboard is created; otherwise the
                        // dashboard is built from the map. For example, three selected members
                        // give NewDashboard(Vertical), and none gives
                        // NewDashboardFromMap(Vertical). The horizontal Map item below follows the
                        // same rule.
                        if (((PlayerReport)rep).GeoQuery.SelectedMembers.Count > 0)
                            NewDashboard(LayoutOrientationEnum.Vertical);
                        else
                            NewDashboardFromMap(LayoutOrientationEnum.Vertical);
                    }
                    else if (rb == rbDash_Horizontal_Map)
                    {
                        Report rep = null;
                        if (analysisCenterControl1.ActiveAnalysis == null)
                        {
                            return;
                        }
                        if (analysisCenterControl1.ActiveAnalysis is Report)
                        {
                            rep = analysisCenterControl1.ActiveAnalysis as Report;
                        }
                        else
                            if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                            {
                                rep = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                            }
                        if (rep == null)
                            return;
                        if (((PlayerReport)rep).GeoQuery == null)
                            return;
                        if (((PlayerReport)rep).GeoQuery.SelectedMembers.Count > 0)
                            NewDashboard(LayoutOrientationEnum.Horizontal);
                        else
                            NewDashboardFromMap(LayoutOrientationEnum.Horizontal);
                    }
                    else if (rb == rbDash_Vertical)
                    {
                        // The plain orientation items create an empty dashboard even when an
                        // analysis is open.
                        NewDashboard(LayoutOrientationEnum.Vertical);
                    }
                    else if (rb == rbDash_Horizontal)
                    {
                        NewDashboard(LayoutOrientationEnum.Horizontal);
                    }
                    return;

                }
                #endregion

                #region Executables
                // Each branch in this chain only picks a command. The one queue call after the
                // chain sets its Target to the selected viewer and enqueues it. A branch that
                // enqueues on its own, such as the MDX editor, returns before that point.
                ICommandTarget command = null;
                /*** Export Button ****/
                if (rb == rbExport || rb == rbSaveExcel || rb == this.ramExportToExcel)
                {
                    // Excel export sets ExportType to Excel on the SaveCommand held by
                    // SelectedAnalysisCommands, then uses that same command.
                    analysisCenterControl1.SelectedAnalysisCommands.SaveCommand.ExportType = Calrivex.Lib.WinControls.Commands.ExportCommand.ExportTypeEnum.Excel;
                    command = analysisCenterControl1.SelectedAnalysisCommands.SaveCommand;
                }
                #region Print Button
                else if (rb == rbPrint || rb == ramPrint)
                {
                    #region VisType 
                    // A Report in Map mode prints through a preview command on the selected
                    // viewer. Everything else uses the analysis's PrintCommand.
                    if (analysisCenterControl1.ActiveAnalysis is Report && ((Report)analysisCenterControl1.ActiveAnalysis).Mode == Lib.Core.VisualizationModeEnum.Map)
                    {
                        command = new PrintPreviewCommand(analysisCenterControl1.SelectedViewer);
                    }
                    else
                    {
                        command = analysisCenterControl1.SelectedAnalysisCommands.PrintCommand;
                    }
                    #endregion
                }
                #endregion
                /* Designer Button */
                else if (rb == rtDesigner)
                {
                    // The toggle is set to the opposite of the report's "design.elements.visiable"
                    // setting, read before the queued design command has run. The command's
                    // Analysis must be a Report for the cast to succeed.
                    command = analysisCenterControl1.SelectedAnalysisCommands.MdxDesignCommand;
                    rtDesigner.Pressed = !((Report)((DesignCommand)command).Analysis).Settings.GetValue<bool>("design.elements.visiable");
                }
                #region Edit Button

                else if (rb == rtMdxEditor)
                {
                    // The MDX editor opens through a DuplicateCommand with EditorShow. It is
                    // queued directly, with the selected viewer passed to its constructor, and the
                    // branch returns.
                    DuplicateCommand duplicateQuery = new DuplicateCommand(analysisCenterControl1.ActiveAnalysis, this.analysisCenterControl1.SelectedViewer, DesignerAndEditorEnum.EditorShow);
                    RENDARA.Enqueue(duplicateQuery);
                    return;
                }
                #endregion
                /* Execute Button */
                else if (rb == rbExecute)
                {
                    // Execute re-runs the active analysis by queueing a requery on the selected
                    // viewer.
                    command = new RequeryCommand(analysisCenterControl1.ActiveAnalysis, analysisCenterControl1.SelectedViewer);
                }
                else if (rb == rbEditor)
                {
                    command = analysisCenterControl1.SelectedAnalysisCommands.MdxEditCommand;
                }
                else if (rb == rtDesigner)
                {
                    command = analysisCenterControl1.SelectedAnalysisCommands.MdxDesignCommand;
                }
                #region Undo and Redo Buttons
                else if (rb == rsbUndo || rb == rsbUndoSingle)
                {
                    Report r = analysisCenterControl1.ActiveAnalysis as Report;
                    // The report is either the active Report or, failing that, the selected report
                    // of the active DashBoard. Any other analysis type makes the DashBoard cast
                    // throw.
                    if (r == null)
                        r = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;

                    r.Undo();
                    // When an element list is shown, it is rebuilt from the report after Undo so
                    // it matches the restored state. A requery is then queued so the viewer shows
                    // it too.
                    if (ActiveCenter.SelectedElementList != null)
                        ((MdxElementListControl)ActiveCenter.SelectedElementList).Initialize(r);

                    command = new RequeryCommand(analysisCenterControl1.ActiveAnalysis, analysisCenterControl1.SelectedViewer);
                    // Only the undo path marks a standalone Report as executing before the queued
                    // requery runs.
                    if (analysisCenterControl1.ActiveAnalysis != null && analysisCenterControl1.ActiveAnalysis is Report)
                        ((Report)analysisCenterControl1.ActiveAnalysis).IsExecuting = true;
                }
                else if (rb == rsbRedo || rb == rsbRedoSingle)
                {
                    Report r = analysisCenterControl1.ActiveAnalysis as Report;
                    if (r == null)
                        r = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;

                    // Redo follows the same steps as Undo: report resolution, element-list refresh
                    // and a queued requery.
                    r.Redo();

                    if (ActiveCenter.SelectedElementList != null)
                        ((MdxElementListControl)ActiveCenter.SelectedElementList).Initialize(r);

                    command = new RequeryCommand(analysisCenterControl1.ActiveAnalysis, analysisCenterControl1.SelectedViewer);
                }
                #endregion
                /* Duplicate Button */
                else if (rb == rbDuplicate)
                {
                    // Duplicate uses the DuplicateDocumentCommand held by
                    // SelectedAnalysisCommands.
                    command = analysisCenterControl1.SelectedAnalysisCommands.DuplicateDocumentCommand;
                }
                else if (rb == rbNewWindow)
                {
                    command = analysisCenterControl1.SelectedAnalysisCommands.DuplicateCommand;
                    // For a DashBoard, the command's Report is set to the dashboard's selected
                    // report before the command is queued.
                    if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                    {
                        ((DuplicateCommand)command).Report = ((DashBoard)analysisCenterControl1.ActiveAnalysis).SelectedReport;
                    }
                }

                if (command != null)
                {
                    // All commands picked in the chain above share this exit: the Target is set to
                    // the selected viewer, the command is enqueued and the method returns.
                    command.Target = analysisCenterControl1.SelectedViewer;
                    RENDARA.Enqueue((ISubParticle)command);
                    return;
                }
                #endregion

                #region Table Tooltip
                else if (rb == rtTableTooltip)
                {
                    // Each table toggle writes its Pressed state into one settings key of the
                    // selected analysis, then calls EndInit to apply it. The merge toggle stores
                    // "auto" when pressed and "none" otherwise.
                    analysisCenterControl1.SelectedAnalysis.Settings.SetValue("table.tooltip", rtTableTooltip.Pressed);
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Table Merge
                else if (rb == rtTableMerge)
                {
                    analysisCenterControl1.SelectedAnalysis.Settings.SetValue("table.merge", rtTableMerge.Pressed ? "auto" : "none");
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Table Min
                else if (rb == rtTableMin)
                {
                    analysisCenterControl1.SelectedAnalysis.Settings.SetValue("table.values.show_min", rtTableMin.Pressed);
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Table Max
                else if (rb == rtTableMax)
                {
                    analysisCenterControl1.SelectedAnalysis.Settings.SetValue("table.values.show_max", rtTableMax.Pressed);
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion

                #region Table Hotspot
                else if (rb == rbTableHotSpot)
                {
                    // The hotspot settings are configured for the selected analysis, and the
                    // branch returns without calling EndInit here.
                    ConfigureHotSpot(analysisCenterControl1.SelectedAnalysis);
                    return;
                }

                #endregion
                #region Chart Stacked
                else if (graphSettings != null && rb == rtStacked)
                {
                    // The stacked toggle writes ShowStacked directly. The min, average, maximum
                    // and trend branches below can later switch it off.
                    graphSettings.SetValue("ShowStacked", rtStacked.Pressed);
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Data Marks
                else if (graphSettings != null && rb == rtDataValues)
                {
                    // When the graph settings have no Label, the Label object from the active
                    // Report's GraphSettings is stored first, so Enabled can be set on it.
                    // ActiveAnalysis must be a Report here.
                    if (graphSettings.GetValue<GraphLabel>("Label") == null)
                    {
                        graphSettings.SetValue("Label", ((Report)analysisCenterControl1.ActiveAnalysis).GraphSettings.Label);
                    }
                    graphSettings.GetValue<GraphLabel>("Label").Enabled = rtDataValues.Pressed;
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Legend
                else if (graphSettings != null && rb == rtLegend)
                {
                    // Legend is read and changed directly, so the setting must already exist.
                    graphSettings.GetValue<GraphLegend>("Legend").Enabled = rtLegend.Pressed;
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Minimum
                else if (graphSettings != null && rb == rtMinimum)
                {
                    // Stacking is only ever switched off here. It stays on only while none of the
                    // minimum, average and maximum toggles is pressed. For example, with stacking
                    // on and Minimum pressed, ShowStacked becomes false. When stacking is already
                    // off, it is left off.
                    if (graphSettings.GetValue<Boolean>("ShowStacked"))
                    {
                        graphSettings.SetValue("ShowStacked", (!rtMinimum.Pressed && !rtAvearge.Pressed && !rtMaximum.Pressed) ? true : false);
                    }
                    graphSettings.SetValue("ShowMin", rtMinimum.Pressed);
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Average
                else if (graphSettings != null && rb == rtAvearge)
                {
                    if (graphSettings.GetValue<Boolean>("ShowStacked"))
                    {
                        graphSettings.SetValue("ShowStacked", (!rtMinimum.Pressed && !rtAvearge.Pressed && !rtMaximum.Pressed) ? true : false);
                    }
                    graphSettings.SetValue("ShowAverage", rtAvearge.Pressed);
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Maximum
                else if (graphSettings != null && rb == rtMaximum)
                {
                    if (graphSettings.GetValue<Boolean>("ShowStacked"))
                    {
                        graphSettings.SetValue("ShowStacked", (!rtMinimum.Pressed && !rtAvearge.Pressed && !rtMaximum.Pressed) ? true : false);
                    }
                    graphSettings.SetValue("ShowMax", rtMaximum.Pressed);
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Column as Point
                else if (graphSettings != null && rb == rtColumnAsPoint)
                {
                    // The column-as-point toggle is stored under the "TrendStacked" key.
                    graphSettings.SetValue("TrendStacked", rtColumnAsPoint.Pressed);
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region No Trend
                else if (graphSettings != null && rb == rbNoTrend)
                {
                    // No Trend turns the trend off and resets the forecast type to "Polynom" with
                    // 0 periods. It also zeroes and disables the periods box, so the next trend
                    // choice starts from 0 unless the user enters a value.
                    graphSettings.SetValue("ShowTrend", false);
                    graphSettings.SetValue("TrendForecastType", "Polynom");
                    graphSettings.SetValue("TrendPeriods", 0);
                    this.numPeriods.Value = 0;
                    this.numPeriods.Enabled = false;
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Polynom
                else if (graphSettings != null && rb == rbPolynom)
                {
                    // Every trend type turns stacking off and the trend on, and stores its
                    // forecast-type string. The period count is taken from the periods box, with
                    // an empty box counted as 0, and the box is enabled. For example, Fourier with
                    // the box at 4 stores TrendPeriods 4.
                    graphSettings.SetValue("ShowStacked", false);
                    graphSettings.SetValue("ShowTrend", true);
                    graphSettings.SetValue("TrendForecastType", "Polynom");
                    graphSettings.SetValue("TrendPeriods", numPeriods.ValueIsNull ? 0 : (int)numPeriods.Value);
                    this.numPeriods.Enabled = true;
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Logaritmic
                else if (graphSettings != null && rb == rbLogarithmic)
                {
                    // This branch follows the same steps as Polynom, with the "Logarithmic"
                    // forecast type.
                    graphSettings.SetValue("ShowStacked", false);
                    graphSettings.SetValue("ShowTrend", true);
                    graphSettings.SetValue("TrendForecastType", "Logarithmic");
                    graphSettings.SetValue("TrendPeriods", numPeriods.ValueIsNull ? 0 : (int)numPeriods.Value);
                    this.numPeriods.Enabled = true;
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Fourier
                else if (graphSettings != null && rb == rbFourier)
                {
                    // This branch follows the same steps as Polynom, with the "Fourier" forecast
                    // type.
                    graphSettings.SetValue("ShowStacked", false);
                    graphSettings.SetValue("ShowTrend", true);
                    graphSettings.SetValue("TrendForecastType", "Fourier");
                    graphSettings.SetValue("TrendPeriods", numPeriods.ValueIsNull ? 0 : (int)numPeriods.Value);
                    this.numPeriods.Enabled = true;
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }

                #endregion
                #region Exponent
                else if (graphSettings != null && rb == rbExponent)
                {
                    // This branch follows the same steps as Polynom, with the "Exponent" forecast
                    // type.
                    graphSettings.SetValue("ShowStacked", false);
                    graphSettings.SetValue("ShowTrend", true);
                    graphSettings.SetValue("TrendForecastType", "Exponent");
                    graphSettings.SetValue("TrendPeriods", numPeriods.ValueIsNull ? 0 : (int)numPeriods.Value);
                    this.numPeriods.Enabled = true;
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Moving Avarage
                else if (graphSettings != null && rb == rbMovingAverage)
                {
                    // This branch follows the same steps as Polynom, with the "MovingAverage"
                    // forecast type.
                    graphSettings.SetValue("ShowStacked", false);
                    graphSettings.SetValue("ShowTrend", true);
                    graphSettings.SetValue("TrendForecastType", "MovingAverage");
                    graphSettings.SetValue("TrendPeriods", numPeriods.ValueIsNull ? 0 : (int)numPeriods.Value);
                    this.numPeriods.Enabled = true;
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion
                #region Power
                else if (graphSettings != null && rb == rbPower)
                {
                    // This branch follows the same steps as Polynom, with the "Power" forecast
                    // type.
                    graphSettings.SetValue("ShowStacked", false);
                    graphSettings.SetValue("ShowTrend", true);
                    graphSettings.SetValue("TrendForecastType", "Power");
                    graphSettings.SetValue("TrendPeriods", numPeriods.ValueIsNull ? 0 : (int)numPeriods.Value);
                    this.numPeriods.Enabled = true;
                    analysisCenterControl1.SelectedAnalysis.EndInit();
                }
                #endregion

                #region Connection Properties
                else if (rb == rbConnectionProperties)
                {
                    // The connection properties shown are those of ActiveCenter.ActiveAnalysis,
                    // not of the selected analysis.
                    ShowConnectionProperties(ActiveCenter.ActiveAnalysis);

                    return;
                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // Every exception from any branch ends here and is passed to Utility.E with true
                // as its second argument.
                Utility.E(ex, true);
            }
        }
    }
}
