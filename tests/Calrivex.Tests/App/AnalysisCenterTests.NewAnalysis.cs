using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Lib.WinControls.Parameters;
using Calrivex.Tests.Olap;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// Home › New: its New button makes an OLAP connection to the stand-in, which is kept in
        /// the repository, and the new analysis on it opens the designer on its cube.
        /// </summary>
        [Test, Timeout(120000)]
        public void NewConnectionIsKeptAndTheNewAnalysisOnItShowsTheCube()
        {
            bool asked = false, made = false;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                FrmConnectionProperties connection = System.Windows.Forms.Application.OpenForms.OfType<FrmConnectionProperties>().FirstOrDefault();
                FrmAnalysisProperties properties = System.Windows.Forms.Application.OpenForms.OfType<FrmAnalysisProperties>().FirstOrDefault();
                if (connection != null)
                {
                    // The server, catalog and cube of the stand-in, as typed into the grid.
                    OlapConnectionData data = WinControls.WinControlsFixture.Find<PropertyGrid>(connection).SelectedObject as OlapConnectionData;
                    if (data != null)
                    {
                        data.Caption = "Sample sales";
                        data.Server = OlapServerFixture.Url;
                        data.Database = "Sample";
                        data.Cube = "Sales";
                    }
                    connection.AcceptButton.PerformClick();
                    made = true;
                }
                else if (properties != null && !asked)
                {
                    asked = true;
                    properties.BeginInvoke(new System.Action(() => ((Button)properties.Controls["btnNew"]).PerformClick()));
                }
                else if (properties != null && made)
                {
                    answer.Stop();
                    (properties.ConnectionData != null ? properties.AcceptButton : properties.CancelButton).PerformClick();
                }
            };
            try
            {
                answer.Start();
                // The button part of the split button, as a click on its face.
                Views(window).OfType<ToolStripSplitButton>().First(v => v.Tag == Field<object>("rsbNew")).PerformButtonClick();
            }
            finally
            {
                answer.Dispose();
            }
            // Kept on disk, as a restarted program reads it.
            OlapConnectionData kept = new RendaraRepository().GetAll<OlapConnectionData>().Single(c => c.Caption == "Sample sales");
            try
            {
                Assert.That(kept.ToString(), Is.EqualTo(OlapServerFixture.Url + "/Sample/Sales"));
                AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
                WaitFor(() => WinControls.WinControlsFixture.Find<TreeView>(center.SelectedCubeBrowser).Nodes.Cast<TreeNode>().Any(n => n.Text == "Measures"));
            }
            finally
            {
                RENDARA.Repository.Delete(kept);
            }
        }

        /// <summary>
        /// Analysis › Connection properties › OK on a report over SQL Server keeps its connection:
        /// Home › New then lists it as it was kept, with no error box.
        /// </summary>
        [Test, Timeout(120000)]
        public void KeptSqlConnectionIsListedByNewWithoutAnErrorBox()
        {
            // A report on SQL Server, without one here: the opened report's connection is one.
            OpenReport("Sales by country", null).Connection = new MicrosoftSqlConnection("Data Source=sql.example;Initial Catalog=Sales");
            string box = null;
            string[] listed = null;
            IConnectionData kept = null;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                Form shown = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (shown is FrmConnectionProperties)
                {
                    (kept = ((FrmConnectionProperties)shown).ConnectionData).Caption = "Sales on SQL";
                    shown.AcceptButton.PerformClick();
                }
                else if (shown is FrmAnalysisProperties)
                {
                    listed = ((ComboBox)shown.Controls["cmbConnections"]).Items.Cast<object>().Select(i => i.ToString()).ToArray();
                    shown.CancelButton.PerformClick();
                }
                else if (shown != null)
                {
                    box = box ?? shown.Text;
                    shown.Close();
                }
            };
            answer.Start();
            try
            {
                Click("rbConnectionProperties");
                Views(window).OfType<ToolStripSplitButton>().First(v => v.Tag == Field<object>("rsbNew")).PerformButtonClick();
                WaitFor(() => listed != null);
            }
            finally
            {
                answer.Dispose();
                RENDARA.Repository.Delete(kept);
            }
            Assert.That(box, Is.Null);
            Assert.That(listed, Has.Member("Sales on SQL"));
            // The menu of New too, with the connection read back.
            Assert.That(Field<C1.Win.C1Ribbon.RibbonSplitButton>("rsbNew").Items.Cast<C1.Win.C1Ribbon.RibbonItem>().Single(i => i.Text == "Sales on SQL").Tag.ToString(), Is.EqualTo("sql.example/Sales"));
        }

        /// <summary>
        /// Analysis › Add Parameter on a report with a plain MDX query: the report gets the
        /// parameter, the parameter bar shows it, and a new value given there runs the report
        /// again with it.
        /// </summary>
        [Test, Timeout(120000)]
        public void ParameterAddedToAPlainReportChangesItsResult()
        {
            const string countries = "[Geography].[Geography].[Country].Members";
            const string cities = "[Geography].[Geography].[City].Members";
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            Report report = WinControls.WinControlsFixture.Report(Mdx);
            center.ShowAnalysis(report);
            Lib.Olap.Data.OlapTable byCountry = WaitForResult(center, null);

            // The parameter is defined on the rows' set; later its value is changed to the
            // cities. Any other dialog (an error box) is noted and closed.
            string box = null;
            bool defined = false, changed = false;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                Form shown = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (shown is FrmDefineParameter && !defined)
                {
                    defined = true;
                    QueryParameter parameter = (QueryParameter)WinControls.WinControlsFixture.Find<PropertyGrid>(shown).SelectedObject;
                    parameter.Name = parameter.DefaultCaption = "Rows";
                    parameter.DefaultValue = parameter.CurrentValue = countries;
                    parameter.SubstitutionMode = SubstitutionMode.All;
                    shown.BeginInvoke(new System.Action(() => shown.AcceptButton.PerformClick()));
                }
                else if (shown is FrmParameters && !changed)
                {
                    changed = true;
                    WinControls.WinControlsFixture.Find<DataGridView>(shown).Rows[0].Cells[2].Value = cities;
                    shown.BeginInvoke(new System.Action(() => shown.AcceptButton.PerformClick()));
                }
                else if (shown != null)
                {
                    box = box ?? shown.Text;
                    shown.Close();
                }
            };
            answer.Start();
            try
            {
                Click("rbAddParameter");
                Assert.That(box, Is.Null);
                PGrid bar = null;
                WaitFor(() => (bar = WinControls.WinControlsFixture.Find<PGrid>(center)) != null && bar.Visible);
                Control cell = bar.Controls[0].Controls.Cast<Control>().Single();
                Assert.That(cell.Text, Does.EndWith(": " + countries));

                // A click on the parameter's cell asks for its new value.
                typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(cell, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Lib.Olap.Data.OlapTable byCity = WaitForResult(center, byCountry);
                Assert.That(box, Is.Null);
                Assert.That(byCity.DataRowCount, Is.EqualTo(WinControls.WinControlsFixture.KeysWithFacts("Geography", 1).Count));
            }
            finally
            {
                answer.Dispose();
            }
        }

        /// <summary>
        /// A report over an ADOMD connection to the stand-in runs without an error box and logs no
        /// error: the measures of its result are looked up in the cube of its connection.
        /// </summary>
        [Test, Timeout(120000)]
        public void AdomdReportRunsWithoutAnError()
        {
            string log = RENDARA.BaseFolder + "logs\\Errors.log";
            long logged = System.IO.File.Exists(log) ? new System.IO.FileInfo(log).Length : 0;
            // An error box is noted and closed.
            string box = null;
            Timer close = new Timer { Interval = 100 };
            close.Tick += (sender, e) =>
            {
                Form shown = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (shown != null)
                {
                    box = shown.Text;
                    shown.Close();
                }
            };
            close.Start();
            try
            {
                Report report = new Report(new Query(new Lib.Olap.Mdx.SimpleMdx(Mdx), new ADOMDDataProvider(new OlapConnection(OlapServerFixture.AdomdData()))));
                AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
                center.ShowAnalysis(report);
                Lib.Olap.Data.OlapTable table = WaitForResult(center, null);
                Assert.That(table.DataRowCount, Is.EqualTo(WinControls.WinControlsFixture.KeysWithFacts("Geography", 0).Count));
            }
            finally
            {
                close.Dispose();
            }
            Assert.That(box, Is.Null);
            Assert.That(System.IO.File.Exists(log) ? System.IO.File.ReadAllText(log).Substring((int)logged) : "", Is.Empty);
        }
    }
}
