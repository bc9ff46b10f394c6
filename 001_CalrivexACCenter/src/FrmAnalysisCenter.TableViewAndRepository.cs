/*
 * Handles the ribbon buttons that change how the selected Report shows its table, and the
 * repository explorer's requests to show documents and look up their nodes. The table-view and
 * table-format handlers each change the Report between BeginInit and EndInit, with a wait cursor
 * on the ribbon. Showing from the repository has two steps. The show request stores the report it
 * displays in shownFromRepository. The node request that follows then files that report in
 * OpenedDocuments under its node. The two lookup handlers then read OpenedDocuments in both
 * directions: from node to document, and from active analysis to node.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using C1.Win.C1Ribbon;

using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.i18n;

using OEM = Calrivex.Merlin;

#endregion

namespace Calrivex.AC.Center
{
    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        #region Instance Fields

        /// <summary>
        /// Static, so every instance of the form shares this one list.
        /// </summary>
        protected static List<FrmAnalysisCenter> s_openWindows = new List<FrmAnalysisCenter>();

        #endregion

        #region Event Handling

        private void rbTableView_Click(object sender, EventArgs e)
        {
            // Nothing happens while the ribbon's Tag holds any value, or when the selected
            // analysis is not a Report.
            if (this.ribbon.Tag != null) return;
            if (!(this.analysisCenterControl1.SelectedAnalysis is Report)) return;

            RibbonButton rbtSender = (RibbonButton)sender;
            Report rep = (Report)this.analysisCenterControl1.SelectedAnalysis;

            ribbon.UseWaitCursor = true;
            // Mode, display mode and format below are all changed inside this BeginInit/EndInit
            // bracket.
            rep.BeginInit();
            
            // "None" takes tables out of the view: TableAndGraph, like any other mode, becomes
            // Graph.
            if (rbtSender == this.rbTableViewNone)
            {
                if (rep.Mode == VisualizationModeEnum.TableAndGraph)
                    rep.Mode = VisualizationModeEnum.Graph;
                else
                    rep.Mode = VisualizationModeEnum.Graph;

            }
            else
            {
                // Any other button shows tables: Table, Graph and any other mode become
                // TableAndGraph, and TableAndGraph is left as is.
                if (rep.Mode == VisualizationModeEnum.Table)
                    rep.Mode = VisualizationModeEnum.TableAndGraph;
                else if (rep.Mode != VisualizationModeEnum.TableAndGraph)
                    rep.Mode = VisualizationModeEnum.TableAndGraph;

            }

            // Exchanging Result Display Mode
            if (rbtSender == rbTableViewSum)
                rep.ResultDisplayMode = ResultDisplayModeEnum.SumsBoth;
            else if (rbtSender == rbTableViewSumRow)
                rep.ResultDisplayMode = ResultDisplayModeEnum.SumsRight;
            else if (rbtSender == rbTableViewSumColumn)
                rep.ResultDisplayMode = ResultDisplayModeEnum.SumsBottom;

            else if (rbtSender == this.rbTableViewAvearge)
                rep.ResultDisplayMode = ResultDisplayModeEnum.Average;
            else if (rbtSender == rbTableViewDifference)
                rep.ResultDisplayMode = ResultDisplayModeEnum.Difference;
            else if (rbtSender == rbTableViewDissipation)
                rep.ResultDisplayMode = ResultDisplayModeEnum.DissipationInSet;
            else if (rbtSender == this.rbTableViewNormal)
                rep.ResultDisplayMode = ResultDisplayModeEnum.Normal;
            else if (rbtSender == this.rbTableViewSubtotals)
                rep.ResultDisplayMode = ResultDisplayModeEnum.NormalSubTotal;
            else if (rbtSender == rbTableViewPercentInSeries)
                rep.ResultDisplayMode = ResultDisplayModeEnum.PercentInSeries;
            else if (rbtSender == rbTableViewPercentInSet)
                rep.ResultDisplayMode = ResultDisplayModeEnum.PercentInSet;
            else if (rbtSender == this.rbTableViewRank)
                rep.ResultDisplayMode = ResultDisplayModeEnum.Rank;

            // The "server" value format is kept only for Normal; any other display mode set
            // above switches it to "client".
            if(rep.Settings.GetValue<string>("table.values.format") == "server")
            {
                // Example: with format "server", the Sum button sets SumsBoth, so the format
                // becomes "client". The None button sets no display mode, so "server" is kept only
                // if the mode already was Normal.
                if(rep.ResultDisplayMode != ResultDisplayModeEnum.Normal)
                {
                    rep.Settings.SetValue("table.values.format", "client");
                }
            }

            rep.EndInit();
            ribbon.UseWaitCursor = false;
        }

        private void rbTableFormat_Click(object sender, EventArgs e)
        {
            // Same guards as the table-view handler: a non-null ribbon Tag or a non-Report
            // selection leaves everything unchanged.
            if (this.ribbon.Tag != null) return;
            if (!(this.analysisCenterControl1.SelectedAnalysis is Report)) return;

            RibbonButton rbtSender = (RibbonButton)sender;
            Report rep = (Report)this.analysisCenterControl1.SelectedAnalysis;

            ribbon.UseWaitCursor = true;
            rep.BeginInit();

            // Any button not matched below, including the plain client one, stores "client".
            string tableFormat = "client";
            if (rbtSender == this.rbTableFormatServer)
                tableFormat = "server";
            else if (rbtSender == this.rbTableFormatShort)
                tableFormat = "client_short";
            else if (rbtSender == this.rbTableFormatShortDecimal)
                tableFormat = "client_short_decimal";

            rep.Settings.SetValue("table.values.format", tableFormat);

            rep.EndInit();

            // After the settings change, the split button copies the clicked button's small image.
            this.rsbTableFormat.SmallImage = rbtSender.SmallImage;
            ribbon.UseWaitCursor = false;
        }


        #endregion

        #region Other's to Review

        private delegate void SyncMenuDelegate();

        /// <summary>
        /// Dispatches on the document's type. A ControlPanel is shown and the menu synced, and a
        /// repository Object is handed to NavigateACC. Neither of these sets shownFromRepository,
        /// so a following node request records nothing for them.
        /// </summary>
        public void repositoryExplorer_OnShowAnalysisRequest(object sender, IAnalysisDocumentAC analysisDocument)
        {
            // Control Panel
            if (analysisDocument is ControlPanel)
            {
                this.ShowControlPanel((ControlPanel)analysisDocument);
                SyncMenu_ControlPanel();
                return;
            }

            // Repository Items
            if (analysisDocument is Calrivex.Lib.WinControls.Repository.Classes.Object)
            {
                Calrivex.Lib.WinControls.Repository.Application.NavigateACC(analysisCenterControl1, (Lib.WinControls.Repository.Classes.Object)analysisDocument);
                return;
            }

            // Reports
            shownFromRepository = analysisDocument;
            // Stored before ShowAnalysis so the node request that follows can pair this report
            // with its node.
            this.analysisCenterControl1.ShowAnalysis(analysisDocument);
        }

        /// <summary>
        /// The report last shown from the repository, until its node is known.
        /// </summary>
        private IAnalysisDocumentAC shownFromRepository;

        /// <summary>
        /// Follows repositoryExplorer_OnShowAnalysisRequest: the report just shown is recorded as
        /// opened from the node, so that saving it writes over that node and opening the node again
        /// finds it.
        /// </summary>
        public void repositoryExplorer_OnShowAnalysisWithNodeRequest(object sender, OEM.ShowAnalysisEventArgs e)
        {
            // If no report is pending or the event carries no node, nothing is recorded. An
            // existing entry for the same node is replaced by the indexer.
            if (shownFromRepository != null && e.Node != null)
                this.OpenedDocuments[e.Node] = shownFromRepository;
            // Cleared in every case, so a later node request cannot attach an older report.
            shownFromRepository = null;
        }

        private object repositoryExplorer_OnGetNodeContentRequest(object sender, OEM.ShowAnalysisEventArgs e)
        {
            OEM.Node node = e.Node;
            object node_s = null;
            // When the node has no entry, node_s stays null and null is returned.
            this.OpenedDocuments.TryGetValue(node, out node_s);
            return node_s;
        }

        private OEM.Node repositoryExplorer_OnGetAnalysisNodeRequest(object sender, EventArgs e)
        {
            OEM.Node node = null;
            IAnalysis val = this.analysisCenterControl1.ActiveAnalysis;

            // Returns null when the active analysis was not recorded against any node.
            if (OpenedDocuments.ContainsValue(val))
            {
                // The loop does not stop at the first match, so if one analysis is stored under
                // several nodes, the last one enumerated is returned.
                foreach (KeyValuePair<Calrivex.Merlin.Node, object> item in OpenedDocuments)
                {
                    if (item.Value == val)
                    {
                        node = item.Key;
                    }
                }

            }

            return node;
        }

        #endregion

        #region Delegates
        internal delegate void ShowNotificationMethodDelegate(ISubParticle note);
        #endregion
    }
}
