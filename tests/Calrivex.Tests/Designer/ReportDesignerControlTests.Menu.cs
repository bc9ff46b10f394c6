using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.MdxDesigner;
using Calrivex.MdxDesigner.XodIntegrationElements;
using NUnit.Framework;

namespace Calrivex.Tests.Designer
{
    public partial class ReportDesignerControlTests
    {
        /// <summary>
        /// A report with a step to undo, then closed: Undo and Redo are disabled with no report
        /// selected, so they can't be clicked (their handlers need the selected report).
        /// </summary>
        [Test]
        public void UndoAndRedoAreDisabledOnceTheReportIsClosed()
        {
            Report report = NewAnalysis();
            // Two states of the query in its history, as a duplicated report keeps them.
            report.Query.Buffer();
            report.Query.Buffer();
            Item("tbChartLine").PerformClick();
            Assume.That(Item("tbUndo").Enabled, Is.True);

            designer.AnalysisCenterControl.CloseAllPages();

            Assert.That(Item("tbUndo").Enabled, Is.False);
            Assert.That(Item("tbRedo").Enabled, Is.False);
        }

        /// <summary>
        /// A chart with its minimum line shown: the chart menu's Stacked item is disabled, since
        /// stacking does not go with the minimum, average and maximum lines.
        /// </summary>
        [Test]
        public void StackedMenuItemIsDisabledWhileTheMinimumLineIsShown()
        {
            NewAnalysis();
            Item("tbChartLine").PerformClick();

            Item("mitbChartMin").PerformClick();

            Assert.That(((ToolStripMenuItem)Item("mitbChartMin")).Checked, Is.True);
            Assert.That(Item("mitbChartStacked").Enabled, Is.False);
        }

        /// <summary>
        /// The XOD variant set up while a members element, no table or graph, is selected in the
        /// MDX editor: the toolbar is set up with no table item checked, and the execution-time
        /// line is shown.
        /// </summary>
        [Test]
        public void SetupWithAMembersElementSelectedSetsUpTheToolbar()
        {
            SelectInXodEditor(new MembersElement("members1"));
            designer.DefaultConnectionData = SampleRow();

            designer.SetupControl(ReportDesignerTypeEnum.RD_TABLE, new ModuleWinForms(), null);

            Assert.That(((ToolStripMenuItem)Item("tbTableNormal")).Checked, Is.False);
            Assert.That(designer.Controls.OfType<TextBox>().Count(), Is.EqualTo(1));
        }
    }
}
