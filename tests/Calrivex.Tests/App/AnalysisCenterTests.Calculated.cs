using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// A report whose MDX defines a calculated measure shows it beside Amount, with no error box
        /// and the window still open.
        /// </summary>
        [Test, Timeout(120000)]
        public void CalculatedMeasureIsShownWithoutAnErrorBox()
        {
            OlapTable table = null;
            Answer<Form>(() =>
            {
                OpenReport("Double", "WITH MEMBER [Measures].[Double] AS '[Measures].[Amount]*2' SELECT {[Measures].[Amount],[Measures].[Double]} ON 0, "
                    + "{[Geography].[Geography].[Country].&[Germany],[Geography].[Geography].[Country].&[France]} ON 1 FROM [Sales]");
                table = Settled(Field<AnalysisCenterControl>("analysisCenterControl1"), null);
            }, null);
            Assert.That(box, Is.Null, "error box");
            Assert.That(window.Visible, Is.True, "the window closed");
            Assert.That(Enumerable.Range(0, table.DataRowCount).Select(r => ((MemberItem)table.Rows[table.HeaderRowCount + r][0]).Caption + " "
                + table.GetValueAt(r, 0).DoubleValue.ToString("#,0.00", CultureInfo.InvariantCulture) + " " + table.GetValueAt(r, 1).DoubleValue.ToString("#,0.00", CultureInfo.InvariantCulture)),
                Is.EqualTo(new[] { "Germany 15,745.62 31,491.24", "France 19,143.66 38,287.32" }));
        }
    }
}
