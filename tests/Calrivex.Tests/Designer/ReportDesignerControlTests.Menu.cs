using System.Windows.Forms;
using Calrivex.Lib.CP3;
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
    }
}
