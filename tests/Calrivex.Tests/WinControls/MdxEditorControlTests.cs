using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using ActiproSoftware.SyntaxEditor;
using Calrivex.Lib.WinControls.Editors.Mdx;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    /// <summary>
    /// The MDX editor bound to a report on the sample cube: it shows the report's MDX with the
    /// keywords coloured by its MDX definition, and running an edited text changes the report's
    /// query, whose result then follows the edit.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public partial class MdxEditorControlTests
    {
        private const string Mdx = "SELECT {[Measures].[Amount]} ON 0, NON EMPTY {[Geography].[Geography].[Country].Members} ON 1 FROM [Sales]";

        [Test]
        public void ShowsTheReportMdxColouredAndRunsItsEdit()
        {
            Report report = WinControlsFixture.Report(Mdx);
            using (Form form = new Form())
            {
                MdxEditorControl editor = ShowEditor(form, report);

                Assert.That(editor.Text, Is.EqualTo(Mdx));
                RichTextBox box = WinControlsFixture.Find<RichTextBox>(editor);
                box.Select(Mdx.IndexOf("SELECT"), "SELECT".Length);
                Assert.That(box.SelectionColor.ToArgb(), Is.EqualTo(Color.Blue.ToArgb()), "keyword");
                box.Select(Mdx.IndexOf("[Sales]"), "[Sales]".Length);
                Assert.That(box.SelectionColor.ToArgb(), Is.Not.EqualTo(Color.Blue.ToArgb()), "identifier");

                string cities = Mdx.Replace("[Country].Members", "[City].Members");
                editor.Text = cities;
                editor.Execute();
                Assert.That(report.QueryCommand.Code, Is.EqualTo(cities));

                report.Query.Execute();
                OlapTable table = (OlapTable)report.Query.DataSource.Data;
                Assert.That(table.DataRowCount, Is.EqualTo(WinControlsFixture.KeysWithFacts("Geography", 1).Count));
            }
        }

        /// <summary>
        /// The member list a dot opens: Enter puts the chosen function after the dot, also for an
        /// entry that has no template text of its own.
        /// </summary>
        [Test]
        public void EnterTakesTheMemberListEntry()
        {
            using (Form form = new Form())
            {
                MdxEditorControl editor = new MdxEditorControl() { Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                form.Show();
                editor.Text = "[Geography]";
                RichTextBox box = WinControlsFixture.Find<RichTextBox>(editor);
                box.Select(box.TextLength, 0);
                MethodInfo keyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (char c in ".Chi")
                    keyPress.Invoke(box, new object[] { new KeyPressEventArgs(c) });
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });

                Assert.That(editor.Text, Is.EqualTo("[Geography].Children"));
            }
        }

        /// <summary>
        /// Find as the editor opens it (Ctrl+F in the program): one form for the editor's lifetime,
        /// finding each match in the MDX in turn.
        /// </summary>
        [Test]
        public void FindsInTheMdx()
        {
            Report report = WinControlsFixture.Report(Mdx);
            using (Form form = new Form())
            {
                MdxEditorControl editor = ShowEditor(form, report);

                RichTextBox box = WinControlsFixture.Find<RichTextBox>(editor);
                box.Select(0, 0);
                editor.FindReplace();
                editor.FindReplace();
                FindReplaceForm find = System.Windows.Forms.Application.OpenForms.OfType<FindReplaceForm>().Single();
                try
                {
                    find.Controls.OfType<TableLayoutPanel>().SelectMany(l => l.Controls.OfType<TextBox>()).First().Text = "Geography";
                    Assert.That(find.FindNext(), Is.True);
                    Assert.That(box.SelectionStart, Is.EqualTo(Mdx.IndexOf("Geography")));
                    Assert.That(find.FindNext(), Is.True);
                    Assert.That(box.SelectionStart, Is.EqualTo(Mdx.LastIndexOf("Geography")));
                    Assert.That(box.SelectedText, Is.EqualTo("Geography"));
                }
                finally
                {
                    find.Dispose();
                }
            }
        }

        /// <summary>
        /// The MDX editor filling the form, shown on the report.
        /// </summary>
        private static MdxEditorControl ShowEditor(Form form, Report report)
        {
            MdxEditorControl editor = new MdxEditorControl() { Dock = DockStyle.Fill };
            form.Controls.Add(editor);
            form.Show();
            editor.Executable = report;
            System.Windows.Forms.Application.DoEvents();
            return editor;
        }
    }
}
