/*
 * Applies one layout change, chosen by the enum value given at construction, to a dashboard shown
 * in a document window. Execute reads the window's executable and does nothing unless it is a
 * DashBoard. Structural changes then edit the groups or panels, redistribute their size shares and
 * rebuild the window layout from dash.Layout. They flag every report with SkipExecution before
 * queueing one ExecuteCommand for the dashboard through RENDARA. Size shares (Lag) are split out
 * of 100, and the last item takes the rounding remainder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Win = Calrivex.Lib.WinControls;
using Lib = Calrivex.Lib.WinControls.Editors;
using Calrivex.Lib.Extensions;
using CP = Calrivex.Lib.Core;
using Core = Calrivex.Lib.Core;
using Asd = Calrivex.Lib.CP3;
using Layout = Calrivex.Lib.Layout;
using System.Linq;

namespace Calrivex.Lib.WinControls.Commands {
	public class ChangeLayoutCommand : CommandBase {
		private ChangeLayoutEnum changeCommand;
		/// <summary>
		/// containerTarget is read only by SelectPanel, which tests it for emptiness.
		/// </summary>
		private string containerTarget;

		public ChangeLayoutCommand(ChangeLayoutEnum cmd, string containerTarget, object viewer) {
			this.target = viewer;
			this.containerTarget = containerTarget;
			this.changeCommand = cmd;
		}

		#region CommandBase Members
		public override object Execute(object args) {
			// These are direct casts, so a target that is not an IDocumentWindow throws
			// InvalidCastException.
			Calrivex.Orion.Documents.IDocumentWindow viewer = (Calrivex.Orion.Documents.IDocumentWindow)base.Target;
			Core.IAnalysis adv = (Core.IAnalysis)viewer.Executable;

			Asd.DashBoard dash;
			if (adv is Asd.DashBoard) dash = (Asd.DashBoard)adv;
			else return null;

			string prefix = null;
			Core.ReportGroup group = null;
			Asd.Report report = null;
			switch (changeCommand) {
			//##########################################################
			case ChangeLayoutEnum.AddGroup:
				// The 100 given here is overwritten when RecalculateGroupLag spreads the shares.
				group = new Core.ReportGroup("Group 1", 100);

				report = new Asd.Report();
				report.Caption = "New group";
				// A new report starts with an XMLA provider and a SimpleMdx query, and gets a
				// fresh GUID as its identification key.
				report.Query.Provider = new Core.XmlaDataProvider();
				report.Query.QueryCommand = new Calrivex.Lib.Olap.Mdx.SimpleMdx();
				report.Key = dash.SelectedReport.Group;
				report.Identification.Key = Guid.NewGuid().ToString();

				group.Add(report);

				dash.ReportGroups.Add(group);

				this.RecalculateGroupLag(dash);

				viewer.CreateLayout(dash.Layout);

				// On a canvas, drag-and-drop is enabled on the canvas, on its primary viewer and
				// on each report viewer inside it.
				if (viewer is Win.Viewers.AnalysisCanvasControl) {
					Win.Viewers.AnalysisCanvasControl cnv = viewer as Win.Viewers.AnalysisCanvasControl;
					cnv.AllowDrop = true;

					Win.Viewers.AnalysisViewerControl asdViewer = cnv.PrimaryViewer;
					asdViewer.AllowDrop = true;
					foreach (var c in asdViewer.ReportControls) {
						if (c.Value is Win.Viewers.ReportViewerControl) {
							Win.Viewers.ReportViewerControl repViewer = (c.Value as Win.Viewers.ReportViewerControl);
							repViewer.AllowDrop = true;
						}
					}
				}

				// Reports are flagged after the layout is rebuilt and just before the dashboard
				// execute is queued.
				foreach (Asd.Report r in dash.Reports) {
					r.SkipExecution = true; // hindari twice execution
				}

				RENDARA.Enqueue(new ExecuteCommand(dash) { Target = this.target });
				break;
			//##########################################################
			case ChangeLayoutEnum.DelGroup:
				// Removes the selected group, rebuilds the layout, then selects the first group.
				group = dash.ReportGroups[dash.SelectedGroup];
				if (group == null) return null;
				dash.ReportGroups.Remove(group);
				this.RecalculateGroupLag(dash);
				viewer.CreateLayout(dash.Layout);
				dash.SelectedGroup = 0;
				foreach (Asd.Report r in dash.Reports) {
					r.SkipExecution = true; // hindari twice execution
				}
				RENDARA.Enqueue(new ExecuteCommand(dash) { Target = this.target });
				break;
			//##########################################################
			case ChangeLayoutEnum.AddPanel:
				group = dash.ReportGroups[dash.SelectedGroup];
				if (group == null) return null;

				report = new Asd.Report();
				report.Caption = "New panel";
				report.Query.Provider = new Core.XmlaDataProvider();
				report.Query.QueryCommand = new Calrivex.Lib.Olap.Mdx.SimpleMdx();
				report.Group = dash.SelectedReport.Group;
				report.ReportID = Guid.NewGuid().ToString();
				group.Add(report);
				this.RecalculatePanelLag(group);
				viewer.CreateLayout(dash.Layout);
				foreach (Asd.Report r in dash.Reports) {
					r.SkipExecution = true; // hindari twice execution
				}
				RENDARA.Enqueue(new ExecuteCommand(dash) { Target = this.target });
				break;
			//##########################################################
			case ChangeLayoutEnum.DelPanel:
				group = dash.ReportGroups[dash.SelectedGroup];
				if (group == null) return null;
				// After removal, the last remaining panel is selected; an empty group gives index
				// -1.
				group.Remove(dash.SelectedReport);
				this.RecalculatePanelLag(group);
				viewer.CreateLayout(dash.Layout);
				dash.SelectedPanel = group.Count - 1;
				foreach (Asd.Report r in dash.Reports) {
					r.SkipExecution = true; // hindari twice execution
				}
				RENDARA.Enqueue(new ExecuteCommand(dash) { Target = this.target });
				break;
			//##########################################################
			case ChangeLayoutEnum.ChangeOrientation:
				// Orientation flips inside BeginInit/EndInit, and any value other than Horizontal
				// becomes Horizontal.
				dash.BeginInit();
				switch (dash.Orientation) {
				case Layout.LayoutOrientationEnum.Horizontal:
					dash.Orientation = Layout.LayoutOrientationEnum.Vertical;
					break;
				default:
					dash.Orientation = Layout.LayoutOrientationEnum.Horizontal;
					break;
				}
				dash.EndInit();
				viewer.CreateLayout(dash.Layout);
				foreach (Asd.Report r in dash.Reports) {
					r.SkipExecution = true; // hindari twice execution
				}
				RENDARA.Enqueue(new ExecuteCommand(dash) { Target = this.target });
				break;
			//##########################################################
			case ChangeLayoutEnum.InitalizeDashboard:
				// Defers to a SelectPanel command with an empty container target, queued for the
				// same target.
				RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutEnum.SelectPanel, "", Target));
				break;
			//##########################################################
			case ChangeLayoutEnum.ChangeDashboardLayout:
				// A dashboard just shown lays its groups and panels out over its window.
				viewer.CreateLayout(dash.Layout);
				break;
			//##########################################################
			case ChangeLayoutEnum.SelectPanel:
				if (String.IsNullOrEmpty(this.containerTarget)) { // begin init, select pertama saat kosong
				}
				break;
			}

			return null;
		}

		void ChangeLayoutCommand_DragEnter(object sender, DragEventArgs e) {
			
		}

		/// <summary>
		/// Splits 100 over the groups: 3 groups get 33 each by floor, and the last takes 100 - 66 =
		/// 34. With no groups nothing changes.
		/// </summary>
		void RecalculateGroupLag(Asd.DashBoard dash) {
			if (dash.ReportGroups.Count == 0) return;
			int lag = (int)(System.Math.Floor(100 / (decimal)dash.ReportGroups.Count));
			for (int i = 0; i < dash.ReportGroups.Count; i++) {
				if (i == dash.ReportGroups.Count - 1) // last
					dash.ReportGroups[i].Lag = 100 - (lag * (dash.ReportGroups.Count - 1));
				else dash.ReportGroups[i].Lag = lag;
			}
		}

		void RecalculatePanelLag(Core.ReportGroup group) {
			if (group.Count == 0) return;
			int lag = (int)(Math.Floor(100 / (decimal)group.Count));
			// Items that are not a Report get no Lag of their own; their share is carried in
			// filler and added to the next report. For example, with one non-report followed by
			// three reports, lag is 25, the first report gets 50, the second 25 and the last 100 -
			// 75 = 25.
			decimal filler = 0;

			foreach (Core.IAnalysis a in group) {
				if (a is Asd.Report == false) {
					filler += lag; continue;
				}
				Asd.Report r = a as Asd.Report;
				// The last item is found by reference through Last() and takes the remainder of
				// 100 instead of the carried filler.
				if (a == group.Last())
					r.Lag = 100 - (lag * (group.Count - 1));
				else r.Lag = lag + (int)filler;
				filler = 0;
			}
		}
		#endregion

		#region Definitions and enumerations

		public enum ChangeLayoutEnum {
			AddPanel, DelPanel, AddGroup, DelGroup, ChangeOrientation,
			InitalizeDashboard, SelectPanel, ChangeDashboardLayout
		}
		#endregion
	}
}
