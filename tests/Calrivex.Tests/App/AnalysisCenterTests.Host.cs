using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Controls;
using TreeNode = System.Windows.Forms.TreeNode;
using Calrivex.Merlin;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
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
