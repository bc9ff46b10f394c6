using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Parameters;
using Calrivex.Lib.WinControls.Parameters.LinkedParameters;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Controls;
using TreeNode = System.Windows.Forms.TreeNode;
using Icon = Calrivex.Lib.WinControls.Repository.Controls.Icon;
using Calrivex.Merlin;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// Dashboard › Linked Parameters: a report's parameter set as master with the other
        /// report's parameter linked to it; Apply shows the dashboard again with the link, asking for
        /// the linked parameter's value, and the slave report runs on the new value.
        /// </summary>
        [Test, Timeout(120000)]
        public void LinkedParameterRunsTheSlaveReportOnANewMasterValue()
        {
            const string Bikes = "[Product].[Categories].[Category].&[Bikes]";
            const string Clothing = "[Product].[Categories].[Category].&[Clothing]";
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            Report master = Parameterized("Amount", Bikes);
            Report slave = Parameterized("Quantity", Bikes);
            DashBoard dashboard = new DashBoard("Linked", Lib.Layout.LayoutOrientationEnum.Vertical);
            foreach (Report r in new[] { master, slave })
            {
                r.Identification.Key = Guid.NewGuid().ToString();
                r.Lag = 100;
                ReportGroup group = new ReportGroup(r.Key, 50);
                group.Add(r);
                dashboard.ReportGroups.Add(group);
            }
            // Parameters need an ADOMD connection; its table factory reports each measure it
            // looks up in no cube with a box of its own, which is closed here.
            using (Timer closer = CloseMessageBoxes(new List<string>()))
            using (Timer answer = new Timer { Interval = 100 })
            {
                center.ShowAnalysis(dashboard);
                WaitFor(() => FirstRow(master) == "Bikes" && FirstRow(slave) == "Bikes");
                bool linked = false;
                answer.Tick += (sender, e) =>
                {
                    LinkedParameterDialog links = System.Windows.Forms.Application.OpenForms.OfType<LinkedParameterDialog>().FirstOrDefault();
                    FrmParameters values = System.Windows.Forms.Application.OpenForms.OfType<FrmParameters>().FirstOrDefault();
                    if (links != null && !linked)
                    {
                        linked = true;
                        ListView parameters = WinControls.WinControlsFixture.Find<ListView>(links);
                        List<Button> buttons = WinControls.WinControlsFixture.FindAll<Button>(links);
                        parameters.Items[0].Selected = true;
                        buttons.Single(b => b.Text == "Set as master").PerformClick();
                        parameters.Items[1].Selected = true;
                        buttons.Single(b => b.Text == "Link / unlink").PerformClick();
                        buttons.Single(b => b.Text == i18n.Language.GLBL_Apply).PerformClick();
                    }
                    else if (values != null)
                    {
                        // The dashboard shown again with the link asks for the linked value.
                        answer.Stop();
                        WinControls.WinControlsFixture.Find<DataGridView>(values).Rows[0].Cells[2].Value = Clothing;
                        values.AcceptButton.PerformClick();
                    }
                };
                answer.Start();
                Click("LinkParametersButton");
                WaitFor(() => FirstRow(slave) == "Clothing");
            }
            Assert.That(slave.QueryCommand.Code, Does.Contain(Clothing));
        }

        private static string FirstRow(Report report)
        {
            OlapTable table = report.Query.DataSource == null ? null : report.Query.DataSource.Data as OlapTable;
            return table != null && table.Rows.Count > table.HeaderRowCount ? ((MemberItem)table.Rows[table.HeaderRowCount][0]).Caption : null;
        }

        /// <summary>
        /// A report on the sample cube whose category on rows is a parameter.
        /// </summary>
        private static Report Parameterized(string measure, string category)
        {
            QueryParameter parameter = new QueryParameter() { Name = "Category", DefaultValue = category, CurrentValue = category, CurrentCaption = category, SubstitutionMode = SubstitutionMode.All };
            QueryParameters parameters = new QueryParameters() { parameter };
            string mdx = "SELECT {[Measures].[" + measure + "]} ON 0, {" + category + "} ON 1 FROM [Sales]";
            Query query = new Query((IQueryCommand)new ParameterizedMdx(mdx, parameters), new XmlaDataProvider(new Lib.Factory.ConnectionFactory().NewConnection("adomd", Olap.OlapServerFixture.AdomdData())));
            Report report = new Report(query) { Caption = measure };
            parameter.Parent = report;
            return report;
        }

        /// <summary>
        /// Adding a panel to a new dashboard, whose reports have no connection yet, shows no error:
        /// the new panel's cube browser stays empty.
        /// </summary>
        [Test, Timeout(60000)]
        public void AddingAPanelToANewDashboardShowsNoError()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            List<string> boxes = new List<string>();
            using (Timer closer = CloseMessageBoxes(boxes))
            {
                Click("rbDash_Vertical");
                WaitFor(() => center.ActiveAnalysis is DashBoard);
                DashBoard dashboard = (DashBoard)center.ActiveAnalysis;
                int panels = dashboard.Reports.Cast<object>().Count();
                Click("rbDash_AddPanel");
                WaitFor(() => dashboard.Reports.Cast<object>().Count() == panels + 1);
                for (int i = 0; i < 50; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
            }
            Assert.That(boxes, Is.Empty);
        }

        /// <summary>
        /// Closes every message box the window shows, keeping its caption.
        /// </summary>
        private static Timer CloseMessageBoxes(List<string> captions)
        {
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += (sender, e) =>
            {
                foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            closer.Start();
            return closer;
        }
        /// <summary>
        /// Home › Previous, Next and Home are enabled on the desktop tab and walk the desktop's
        /// history.
        /// </summary>
        [Test, Timeout(60000)]
        public void DesktopButtonsWalkTheDesktopsHistory()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            Click("rbDesktop");
            Desktop desktop = center.SelectedViewer as Desktop;
            Assert.That(desktop, Is.Not.Null);
            Container home = desktop.Object;
            Folder opened = new Folder(Path.Combine(folder, "data"));
            desktop.Object = opened;
            Click("rbDesktopPrev");
            Assert.That(desktop.Object, Is.SameAs(home));
            Click("rbDesktopNext");
            Assert.That(desktop.Object, Is.SameAs(opened));
            Click("rbDesktopHome");
            Assert.That(desktop.Object, Is.SameAs(home));
        }

        /// <summary>
        /// Desktop: right click on a file's icon › Delete › Yes deletes the file and its icon, and
        /// the window stays open.
        /// </summary>
        [Test, Timeout(60000)]
        public void DeletingADesktopIconDeletesItsFileAndTheWindowStays()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            Click("rbDesktop");
            Desktop desktop = (Desktop)center.SelectedViewer;
            string file = Path.Combine(folder, "data", "Doc C.txt");
            System.IO.File.WriteAllText(file, "C");
            desktop.Object = new Folder(Path.Combine(folder, "data"));
            Icon icon = desktop.Controls.OfType<Icon>().Single(i => i.Object.Name == "Doc C.txt");
            typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(icon, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0) });
            icon.ContextMenuStrip.Show(icon, System.Drawing.Point.Empty);
            ToolStripItem delete = icon.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == i18n.Language.GLBL_Delete);
            icon.ContextMenuStrip.Close();
            using (Timer yes = new Timer { Interval = 100 })
            {
                yes.Tick += (sender, e) =>
                {
                    foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        box.DialogResult = DialogResult.Yes;
                };
                yes.Start();
                delete.PerformClick();
            }
            for (int i = 0; i < 50; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.That(System.IO.File.Exists(file), Is.False);
            Assert.That(desktop.Controls.OfType<Icon>().Any(i => i.Object.Name == "Doc C.txt"), Is.False);
            Assert.That(window.Visible, Is.True, "the window closed");
        }

        /// <summary>
        /// Repository panel › Create New Folder opens the new folder's name for typing.
        /// </summary>
        [Test, Timeout(60000)]
        public void NewFolderOfTheRepositoryPanelOpensItsNameForTyping()
        {
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            TreeView tree = WinControls.WinControlsFixture.Find<TreeView>(explorer);
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag is RootNode);
            tree.ContextMenuStrip.Show(tree, System.Drawing.Point.Empty);
            tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == i18n.Language.WINCTRL_RepExpCtrl_CrtNwFld).PerformClick();
            System.Windows.Forms.Application.DoEvents();
            Assert.That(tree.SelectedNode.Text, Is.EqualTo(i18n.Language.WINCTRL_Dsktp_NwFldr));
            Assert.That(((Node)tree.SelectedNode.Tag).Identifier, Is.EqualTo(Node.LastCreated.Identifier));
            Assert.That(tree.SelectedNode.IsEditing, Is.True);
        }
    }
}
