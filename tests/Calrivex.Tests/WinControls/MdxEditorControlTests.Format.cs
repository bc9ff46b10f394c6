using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls.Editors.Mdx;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    public partial class MdxEditorControlTests
    {
        /// <summary>
        /// Format (F12) on a query that opens with a comment line, with a Windows (CRLF) or a bare
        /// LF line end: the comment goes, the query itself is kept whole, and the formatted text
        /// still runs and gives one row per country.
        /// </summary>
        [TestCase("\r\n")]
        [TestCase("\n")]
        public void FormatDropsALeadingCommentAndKeepsTheQuery(string lineEnd)
        {
            using (Form form = new Form())
            {
                MdxEditorControl editor = new MdxEditorControl() { Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                form.Show();
                editor.Text = "-- amount from sales" + lineEnd + Mdx;
                editor.structurize();

                Assert.That(editor.Text, Does.Not.Contain("--").And.Not.Contain("amount"));
                Assert.That(editor.Text.TrimStart(), Does.StartWith("SELECT"));

                Report report = WinControlsFixture.Report(editor.Text);
                report.Query.Execute();
                OlapTable table = (OlapTable)report.Query.DataSource.Data;
                Assert.That(table.DataRowCount, Is.EqualTo(WinControlsFixture.KeysWithFacts("Geography", 0).Count));
            }
        }
    }
}
