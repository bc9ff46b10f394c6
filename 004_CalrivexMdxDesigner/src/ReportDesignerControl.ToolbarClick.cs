/*
 * Routes toolbar, ribbon and menu clicks of the designer to their actions through one handler,
 * which identifies the clicked control by comparing the sender's reference against the designer's
 * fields. Dispatch runs through two if-chains in order. The first handles repository, editor, map,
 * bubble and table-merge commands, and any of its branches that finish without returning continue
 * into the second. The second covers files, dashboards, parameters and the remaining commands. Any
 * sender not named in the second chain, including those already handled by the first, reaches
 * ConfigureReport unless it is a ToolStripSplitButton. Layout changes and map requeries are queued
 * on RENDARA, and any exception escaping a branch is passed to Utility.E.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Command;
using Calrivex.Lib;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Map;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Lib.WinControls.Maps;
using Calrivex.Lib.WinControls.Parameters;
using Calrivex.Lib.WinControls.Parameters.LinkedParameters;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Meta.Document;
using Calrivex.i18n;
using MessageBox = System.Windows.Forms.MessageBox;
using ToolStripButton = System.Windows.Forms.ToolStripButton;

namespace Calrivex.MdxDesigner
{
    public partial class ReportDesignerControl : UserControl, ITranslatable
    {
        /// <summary>
        /// Shared Click handler. A new control must either be added to one of the branches or it
        /// falls to the last else, where ConfigureReport receives it cast to ToolStripItem. Only a
        /// return inside a branch stops the second chain from also running for the same sender.
        /// </summary>
        private void tb_Click(object sender, EventArgs e)
        {
            // Everything below runs inside one try block, so a failed cast or an exception from a
            // dialog or command is passed to Utility.E with true instead of leaving the event
            // handler.
            try
            {
                // The toolbar and menu versions of the repository command behave the same, and the
                // return keeps the second chain from handling the sender again.
                if ((sender == tbRepository || sender == mitbRepository))
                {
                    Repository();
                    return;
                }
                else if (sender == rtMdxEditor || sender == rtMdxEditorDocuments || sender == rtMdxEditorDashBoard)
                {
                    // The editor has its own try block. A failure here is shown as an error
                    // message box with the exception text, and then the return runs, so Utility.E
                    // in the outer handler is not reached.
                    try
                    {
                        analysisCenterControl.Tab_EditMdx(null);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Cannot start editor.\r\n" + ex.Message, "Business Insights",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return;
                }
                else if (sender == tsbLayers)
                {
                    // The target report is resolved here. An active Report is used as is, and an
                    // active DashBoard supplies its SelectedReport. Any other analysis type leaves
                    // report null, and the click then does nothing.
                    Report report = null;
                    if (analysisCenterControl.ActiveAnalysis == null) return;
                    if (analysisCenterControl.ActiveAnalysis is Report)
                        report = analysisCenterControl.ActiveAnalysis as Report;
                    else if (analysisCenterControl.ActiveAnalysis is DashBoard)
                        report =((DashBoard)analysisCenterControl.ActiveAnalysis).SelectedReport;
                    if (report == null) return;
                    // The polygon form is centered twice, through StartPosition and through a
                    // location computed relative to this control. It receives the report through
                    // Rep before the modal ShowDialog owned by this control.
                    FrmPolygons frm = new FrmPolygons();
                    frm.StartPosition = FormStartPosition.CenterParent;
                    frm.Location = Utility.GetCenterLocation(this, frm);
                    frm.Rep = report;
                    frm.ShowDialog(this);
                    return;
                }
                else if (sender == misDisplayMap)
                {
                    if (analysisCenterControl.ActiveAnalysis == null) return;
                    // Only a direct Report is taken here. For a DashBoard the as cast yields null,
                    // and that null is what FrmMapToTable receives.
                    var rep = analysisCenterControl.ActiveAnalysis as Report;
                    var frm = new FrmMapToTable(rep, true);
                    // With the true flag the dialog produces a document, and frm.Document is
                    // opened through ShowAnalysis only when the user confirms with OK.
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        analysisCenterControl.ShowAnalysis(frm.Document);
                    }
                    return;
                }
                else if (sender == misMapMembers)
                {
                    // The false flag opens the same dialog for member mapping. This branch has no
                    // return, so after the dialog it continues into the second chain.
                    var frm = new FrmMapToTable(analysisCenterControl.ActiveAnalysis as Report, false);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // The requery is queued on RENDARA rather than run inline, and it targets the
                        // viewer that was selected when the dialog closed.
                        IExecutableCommand executable = new RequeryCommand(analysisCenterControl.ActiveAnalysis,
                            analysisCenterControl.SelectedViewer);
                        executable.Target = analysisCenterControl.SelectedViewer;
                        RENDARA.Enqueue(executable);
                    }
                }
                else if (sender == btnPoligons)
                {
                    Report report = null;
                    if (analysisCenterControl.ActiveAnalysis == null) return;
                    if (analysisCenterControl.ActiveAnalysis is Report)
                        report = analysisCenterControl.ActiveAnalysis as Report;
                    else if (analysisCenterControl.ActiveAnalysis is DashBoard)
                        report =
                            ((DashBoard) analysisCenterControl.ActiveAnalysis).SelectedReport;
                    if (report == null) return;
                    // The path "map" together with the three flags selects what
                    // ChangeReportConfigurationCommand edits. Execute runs the command at once
                    // instead of queuing it on RENDARA.
                    string xpath = "map";
                    var cmd = new ChangeReportConfigurationCommand(this, analysisCenterControl.ActiveAnalysis,
                        xpath, false, false, true);
                    cmd.Execute();
                    // Colorize runs only when the configuration actually changed. The flag is
                    // reset afterwards in either case, so the next change is detected on its own.
                    if (report.GeoQuery.IsConfigChanged)
                        report.GeoQuery.Colorize();
                    report.GeoQuery.IsConfigChanged = false;
                    return;
                }
                else if (sender == rtTableMerge)
                {
                    // This toggles the setting on the selected analysis. A table.merge value of
                    // "auto" becomes "none", and any other value, including one that was never
                    // set, becomes "auto".
                    IAnalysis rep = analysisCenterControl.SelectedAnalysis;
                    if (rep.Settings.GetValue<string>("table.merge") == "auto")
                    {
                        rep.Settings.SetValue("table.merge", "none");
                    }
                    else
                    {
                        rep.Settings.SetValue("table.merge", "auto");
                    }
                    rep.EndInit();
                }
                else if (sender == misSelectAll)
                {
                    Report report = null;
                    if (analysisCenterControl.ActiveAnalysis == null) return;
                    if (analysisCenterControl.ActiveAnalysis is Report)
                        report = analysisCenterControl.ActiveAnalysis as Report;
                    else if (analysisCenterControl.ActiveAnalysis is DashBoard)
                        report =
                            ((DashBoard)analysisCenterControl.ActiveAnalysis).SelectedReport;
                    if (report == null) return;
                    // SelectAll acts on the resolved report's GeoQuery. With no return, the click
                    // then continues into the second chain.
                    report.GeoQuery.SelectAll();
                }
                else if (sender == misOverlapBubbles)
                {
                    Report report = null;
                    if (analysisCenterControl.ActiveAnalysis == null) return;
                    if (analysisCenterControl.ActiveAnalysis is Report)
                        report = analysisCenterControl.ActiveAnalysis as Report;
                    else if (analysisCenterControl.ActiveAnalysis is DashBoard)
                        report =
                            ((DashBoard)analysisCenterControl.ActiveAnalysis).SelectedReport;
                    if (report == null) return;
                    // The new value is computed once and written to both the menu check mark and
                    // the GeoQuery, so the two stay in step. For example, a false OverlapBubbles
                    // becomes true and the item shows checked.
                    var v = !report.GeoQuery.OverlapBubbles;
                    misOverlapBubbles.Checked = v;
                    report.GeoQuery.OverlapBubbles = v;
                }
                else if (sender == misScaleByMeasure)
                {
                    Report report = null;
                    if (analysisCenterControl.ActiveAnalysis == null) return;
                    if (analysisCenterControl.ActiveAnalysis is Report)
                        report = analysisCenterControl.ActiveAnalysis as Report;
                    else if (analysisCenterControl.ActiveAnalysis is DashBoard)
                        report =
                            ((DashBoard)analysisCenterControl.ActiveAnalysis).SelectedReport;
                    if (report == null) return;
                    // Only RelativeToAll switches to RelativeWithinMeasureGroups. Every other scale
                    // type switches to RelativeToAll, and the check mark follows.
                    if (report.GeoQuery.ScaleType == ScaleType.RelativeToAll)
                    {
                        misScaleByMeasure.Checked = true;
                        report.GeoQuery.ScaleType = ScaleType.RelativeWithinMeasureGroups;
                    }
                    else
                    {
                        misScaleByMeasure.Checked = false;
                        report.GeoQuery.ScaleType = ScaleType.RelativeToAll;
                    }
                }
                else if (sender is ToolStripMenuItem)
                {
                    // Any ToolStripMenuItem not matched above lands here, including menu items
                    // that belong to the second chain. Their names match none of the checks below,
                    // so they pass through untouched.
                    ToolStripMenuItem source = sender as ToolStripMenuItem;
                    // Names starting with BubbleMeasure toggle bubble measures, while
                    // BubblesDiameter and BubbleColorSchema need an exact name match.
                    if (source.Name.StartsWith("BubbleMeasure"))
                    {
                        // The check mark is flipped before the report is resolved, so it changes
                        // even when the method returns because there is no report.
                        var v = !source.Checked;
                        source.Checked = v;

                        // For single-measure items the Tag holds the measure unique name. The item
                        // whose Tag is the int 1 stands for all measures, and for that item
                        // umeasure is null because the as cast fails.
                        var umeasure = source.Tag as string;
                        Report report = null;
                        if (analysisCenterControl.ActiveAnalysis == null) return;
                        if (analysisCenterControl.ActiveAnalysis is Report)
                            report = analysisCenterControl.ActiveAnalysis as Report;
                        else if (analysisCenterControl.ActiveAnalysis is DashBoard)
                            report =
                                ((DashBoard)analysisCenterControl.ActiveAnalysis).SelectedReport;
                        if (report == null) return;
                        // Only members marked IsSelected are changed. Each uses the first view
                        // whose exact runtime type is MapBubbleView, so subclasses of
                        // MapBubbleView are not matched by this comparison.
                        foreach (var member in report.GeoQuery)
                        {
                            if (member.IsSelected)
                            {
                                var bubbleView =
                                    member.Views.FirstOrDefault(x => x.GetType() == typeof(MapBubbleView)) as
                                        MapBubbleView;

                                // This handles the all-measures item. When it is checked, each
                                // selected member's bubble view is reset to the report's full
                                // measure list and every menu item in the measures drop-down is
                                // checked. When it is unchecked, the method returns at the first
                                // selected member without changing anything or raising the change
                                // event.
                                if ((source.Tag is int) && (int)source.Tag == 1)
                                {
                                    if (v)
                                    {
                                        if (bubbleView == null)
                                        {
                                            bubbleView = new MapBubbleView();
                                            member.Views.Add(bubbleView);
                                        }
                                        bubbleView.SelectedMeasures.Clear();
                                        bubbleView.SelectedMeasures.AddRange(report.AllMeasureUniqueNames);
                                        foreach (ToolStripItem msItem in misBubblesMeasures.DropDownItems)
                                            if (msItem is ToolStripMenuItem)
                                                ((ToolStripMenuItem)msItem).Checked = true;
                                    }
                                    else
                                        return;
                                }
                                else
                                {
                                    // A bubble view is created on demand for single measures too,
                                    // so a member without one gains it even when the click only
                                    // unchecks a measure.
                                    if (bubbleView == null)
                                    {
                                        bubbleView = new MapBubbleView();
                                        member.Views.Add(bubbleView);
                                    }

                                    // For example, unchecking a measure M that the view lists
                                    // removes it and, if the drop-down has more than one item,
                                    // clears the check on the first drop-down item. Checking M
                                    // adds it. Unchecking a measure the view does not list changes
                                    // nothing.
                                    if (bubbleView.SelectedMeasures.Contains(umeasure) && !v)
                                    {
                                        bubbleView.SelectedMeasures.Remove(umeasure);
                                        if (misBubblesMeasures.DropDownItems.Count > 1)
                                        {
                                            ((ToolStripMenuItem)misBubblesMeasures.DropDownItems[0]).Checked = false;
                                        }
                                    }
                                    else if (v)
                                    {
                                        bubbleView.SelectedMeasures.Add(umeasure);
                                    }
                                }
                            }
                        }

                        // A single change notification is raised after every selected member has
                        // been updated, not one per member.
                        report.GeoQuery.RaiseMeasureSelectionChanged();
                    }
                    else if (source.Name == "BubblesDiameter")
                    {
                        // The diameter items act like radio buttons: all are unchecked, then the
                        // clicked one is checked. Every entry in misDiameter must be a
                        // ToolStripMenuItem, since the foreach casts each one.
                        foreach (ToolStripMenuItem item in misDiameter.DropDownItems)
                        {
                            item.Checked = false;
                        }
                        source.Checked = true;

                        // The diameter is applied to the active Report, or to the selected report
                        // of an active DashBoard. When there is no such report, nothing is applied.
                        var report = analysisCenterControl.ActiveAnalysis as Report;
                        if (analysisCenterControl.ActiveAnalysis is DashBoard)
                            report = ((DashBoard)analysisCenterControl.ActiveAnalysis).SelectedReport;
                        if (report == null) return;
                        // The Tag must be a boxed int. Any other value makes the cast throw, and
                        // the outer catch handles it.
                        report.GeoQuery.BubblesDiameter = (int)source.Tag;
                    }
                    else if (source.Name == "BubbleColorSchema")
                    {
                        // Color schemes use the same radio-style check handling. The Tag holds the
                        // scheme name, and a non-string Tag yields null through the as cast.
                        foreach (ToolStripMenuItem item in misBubblesColors.DropDownItems)
                        {
                            item.Checked = false;
                        }
                        source.Checked = true;

                        var report = analysisCenterControl.ActiveAnalysis as Report;
                        if (analysisCenterControl.ActiveAnalysis is DashBoard)
                            report = ((DashBoard)analysisCenterControl.ActiveAnalysis).SelectedReport;
                        if (report == null) return;
                        report.GeoQuery.BubbleSchemaName = source.Tag as string;
                    }
                }


                // The second chain is reached by senders that the first chain handled without
                // returning, as well as by all others, so the final else can see them too.
                if (sender == tsApplicationConfiguration)
                {
                    // The report-settings text from Language is passed in the position where the
                    // map command passes an xpath, with the flags true, true, false. The command
                    // runs at once on the selected analysis.
                    var command = new ChangeReportConfigurationCommand(this,
                        analysisCenterControl.SelectedAnalysis,
                        Language.AC_ACApp_RprtSettings, true, true, false);
                    command.Execute();
                }
                else if (sender == tsiAddParameter)
                {
                    if (analysisCenterControl.ActiveAnalysis == null) return;
                    FrmDefineParameter frm = null;
                    // For a Report the form works with the whole analysis center control. For a
                    // DashBoard it gets the viewer selected inside the dashboard's canvas, which
                    // requires SelectedViewer to be an AnalysisCanvasControl.
                    if (analysisCenterControl.ActiveAnalysis is Report)
                        frm = new FrmDefineParameter(analysisCenterControl);
                    else if (analysisCenterControl.ActiveAnalysis is DashBoard)
                        frm = new FrmDefineParameter(((AnalysisCanvasControl)analysisCenterControl.SelectedViewer).SelectedViewer);
                    frm.ShowDialog();
                }
                else if (sender == tsiAddLinkedParameter)
                {
                    // Linking parameters requires an active DashBoard. Otherwise an information
                    // box is shown and nothing else runs.
                    var isActiveDb = analysisCenterControl.ActiveAnalysis as DashBoard != null;
                    if (!isActiveDb)
                    {
                        MessageBox.Show("To use this command you need active Dashboard.", "Business Insights",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    var activeViewer = ((AnalysisCanvasControl)analysisCenterControl.SelectedViewer).SelectedViewer;

                    // The context is built from the viewer selected inside the canvas. It serves
                    // both as the dialog's constructor argument and as its DataContext.
                    var context = new ParameterLinkingContext(activeViewer);
                    var dlg = new LinkedParameterDialog(context) { DataContext = context };
                    dlg.ShowDialog();
                    // ConfigureReport runs after the dialog closes, whatever the user chose, with
                    // the clicked item as its argument.
                    ConfigureReport((ToolStripItem)sender);
                }
                else if (sender == tbHelp)
                {
                    Help();
                }
                else if (sender == tbAbout)
                {
                    About();
                }
                else if (sender == tbDesktop)
                {
                    ShowDesktop();
                }
                else if (sender == tbNewOnDefault || sender == mitbNewOnDefault || sender == mitsDesigner)
                {
                    // NewAnalysis receives true for these three items and false for tbNew and
                    // mitbNew.
                    NewAnalysis(true);
                }
                else if (sender == tbNew || sender == mitbNew)
                {
                    NewAnalysis(false);
                }
                else if (sender == tbOpen || sender == mitbOpen || sender == tsFileAndPrint)
                {
                    Open();
                }
                else if (sender == tbSave || sender == mitbSave)
                {
                    // With ForTesting set, saving opens FrmSaveToDialog without blocking, and Save
                    // is attached to OnSaveToDiskFromPluginDelegate so the form can call it later.
                    // Otherwise Save runs directly.
                    if (ForTesting)
                    {
                        IAnalysis a = AnalysisCenterControl.ActiveAnalysis;
                        
                        var form = new FrmSaveToDialog(repoForm, a);
                        form.OnSaveToDiskFromPluginDelegate += Save;
                        
                        form.Show();
                    }
                    else
                        Save();
                }
                else if (sender == saveToDiskToolStripMenuItem)
                {
                    Save();
                }
                else if (sender == saveToExcel)
                {
                    SaveAsExcell();
                }
                else if (sender == saveToRepositoryToolStripMenuItem)
                {
                    // The repository explorer is taken from the first control of repoForm when it
                    // has any, and the as cast gives null if that control is of another type. Null
                    // is also passed when repoForm is missing or has no controls.
                    if (repoForm != null && repoForm.Controls.Count > 0)
                    {
                        var frm = new FrmSaveToRepository(repoForm.Controls[0] as RepositoryExplorerControl,
                            analysisCenterControl.ActiveAnalysis);

                        frm.ShowDialog();
                    }
                    else
                    {
                        var frm = new FrmSaveToRepository(null, analysisCenterControl.ActiveAnalysis);

                        frm.ShowDialog();
                    }
                }

                else if (sender == tbPrint || sender == mitbPrint)
                {
                    Print();
                }
                else if (sender == misbDash_AddGroup)
                {
                    // Each dashboard layout command needs an active DashBoard. It is queued on
                    // RENDARA as a ChangeLayoutCommand for the selected viewer with an empty
                    // string argument, and the branches differ only in the ChangeLayoutEnum value.
                    var isActiveDb = analysisCenterControl.ActiveAnalysis as DashBoard != null;
                    if (!isActiveDb)
                    {
                        MessageBox.Show("To use this command you need active Dashboard.", "Business Insights",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.AddGroup, "", 
                        analysisCenterControl.SelectedViewer));
                }
                else if (sender == misbDash_AddPanel)
                {
                    var isActiveDb = analysisCenterControl.ActiveAnalysis as DashBoard != null;
                    if (!isActiveDb)
                    {
                        MessageBox.Show("To use this command you need active Dashboard.", "Business Insights",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.AddPanel, "", 
                        analysisCenterControl.SelectedViewer));
                }
                else if (sender == misbDash_RemoveGroup)
                {
                    var isActiveDb = analysisCenterControl.ActiveAnalysis as DashBoard != null;
                    if (!isActiveDb)
                    {
                        MessageBox.Show("To use this command you need active Dashboard.", "Business Insights",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.DelGroup, "", 
                        analysisCenterControl.SelectedViewer));
                }
                else if (sender == misbDash_RemovePanel)
                {
                    var isActiveDb = analysisCenterControl.ActiveAnalysis as DashBoard != null;
                    if (!isActiveDb)
                    {
                        MessageBox.Show("To use this command you need active Dashboard.", "Business Insights",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.DelPanel, "", 
                        analysisCenterControl.SelectedViewer));
                }
                else if (sender == misbDash_ChangeOrientation)
                {
                    var isActiveDb = analysisCenterControl.ActiveAnalysis as DashBoard != null;
                    if (!isActiveDb)
                    {
                        MessageBox.Show("To use this command you need active Dashboard.", "Business Insights",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.ChangeOrientation, "",
                        analysisCenterControl.SelectedViewer));
                }
                else if (sender == misbDash_Vertical || sender == misDisplayInDashboardVertical)
                {
                    // The dashboard items and the display-in-dashboard items both create a new
                    // dashboard. Only the orientation differs between this branch and the next.
                    NewDashboard(LayoutOrientationEnum.Vertical);
                }
                else if (sender == misbDash_Horizontal || sender == misDisplayInDashboardHorizontal)
                {
                    NewDashboard(LayoutOrientationEnum.Horizontal);
                }
                else if (sender == tbConnection || sender == mitbConnection)
                {
                    EditConnection();
                }
                else if (sender == tbExecute)
                {
                    // The tbExecute button requeries directly through Requery, unlike the
                    // map-members branch, which queues a RequeryCommand on RENDARA.
                    Requery();
                }
                else if (sender == tbDuplicate)
                {
                    Duplicate();
                }
                else if (sender == tbNewWindow)
                {
                    ExecuteInNewWindow();
                }
                else if (sender == tbDesign || sender == mitbDesign)
                {
                    Design();
                }
                else if (sender == tbConfigureAnalysis || sender == mitbConfigureAnalysis)
                {
                    ConfigureAnalysis();
                }
                else if (sender == tbAC)
                {
                    StartAC();
                }
                else if (sender == sbFormat)
                {
                    // These buttons open their drop-down when clicked, as the generic
                    // ToolStripSplitButton branch further down does for the others.
                    sbFormat.ShowDropDown();
                }
                else if (sender == tsTableZaSve)
                {
                    tsTableZaSve.ShowDropDown();
                }
                else if (sender == sbTable)
                {
                    sbTable.ShowDropDown();
                }
                else if (sender == saveAsStaticToDisk)
                {
                    SaveAsStaticCmd();
                }
                else if (sender == saveAsStaticToRepository)
                {
                    // The object returned by Poly.Clone for the selected analysis is marked Static
                    // before saving. The cast to Report throws for other analysis types, and the
                    // outer catch handles that. The repository explorer is chosen the same way as
                    // for an ordinary repository save.
                    IAnalysis clone = Poly.Clone(analysisCenterControl.SelectedAnalysis) as IAnalysis;
                    ((Report)clone).ReportType = ReportTypeEnum.Static;
                    if (repoForm != null && repoForm.Controls.Count > 0)
                    {
                        var frm = new FrmSaveToRepository(repoForm.Controls[0] as RepositoryExplorerControl, clone);

                        frm.ShowDialog();
                    }
                    else
                    {
                        var frm = new FrmSaveToRepository(null, clone);

                        frm.ShowDialog();
                    }
                }
                else if (sender is ToolStripSplitButton)
                {
                    ((ToolStripSplitButton)sender).ShowDropDown();
                }
                else
                    ConfigureReport((ToolStripItem)sender);

            }catch(Exception ex)
            {
                // Any exception from the branches ends here and goes to Utility.E with true. The
                // catch block itself does not rethrow.
                Utility.E(ex, true);
            }
        }
    }
}
