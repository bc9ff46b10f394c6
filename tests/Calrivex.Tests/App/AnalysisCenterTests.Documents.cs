using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Merlin;
using Calrivex.Meta.Document;
using Calrivex.Tests.Olap;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// Save › Static to repository writes a static copy of the shown report; reopened, it shows
        /// the cube's figures it was saved with, without being executed.
        /// </summary>
        [Test, Timeout(120000)]
        public void StaticSaveToTheRepositoryReopensWithItsFigures()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            RootNode root = explorer.NeoRepository.Settings.Single();
            explorer.OpenNode(((Node)explorer.NeoRepository.Open(root)).Single(n => n.Caption == "Sales by country"));
            WaitForResult(center, null);
            Report live = (Report)center.ActiveAnalysis;

            Answer<FrmSaveToRepository>(() => Click("rbSaveStatic_Repository"), form =>
            {
                form.Folder = root;
                form.Caption = "Static sales";
                form.Save();
            });

            Assert.That(live.ReportType, Is.Not.EqualTo(ReportTypeEnum.Static));
            Node saved = ((Node)explorer.NeoRepository.Open(root)).SingleOrDefault(n => n.Caption == "Static sales");
            Assert.That(saved, Is.Not.Null, "nothing was saved");
            Answer<Form>(() => explorer.OpenNode(saved));
            Report report = null;
            WaitFor(() => (report = center.ActiveAnalysis as Report) != null && report != live);
            Assert.That(report.ReportType, Is.EqualTo(ReportTypeEnum.Static));
            AssertAmountByCountry((OlapTable)report.Query.DataSource.Data);
        }

        /// <summary>
        /// The table holds the cube's Amount per country, one row each.
        /// </summary>
        private static void AssertAmountByCountry(OlapTable table)
        {
            Dictionary<string, double> sums = OlapServerFixture.Sums("Amount", "Geography", "Geography")
                .Where(p => p.Key.Item1 == p.Key.Item2).ToDictionary(p => p.Key.Item1, p => p.Value);
            Assert.That(table.DataRowCount, Is.EqualTo(sums.Count));
            for (int r = 0; r < table.DataRowCount; r++)
            {
                string country = OlapServerFixture.Key(((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName);
                Assert.That(table.GetValueAt(r, 0).DoubleValue, Is.EqualTo(sums[country]).Within(1e-6), country);
            }
        }

        /// <summary>
        /// Runs the action while a timer answers the modal form of type T it shows; a message box
        /// it shows is closed and fails the test with its text.
        /// </summary>
        private void Answer<T>(Action action, Action<T> answer = null) where T : Form
        {
            string box = null;
            bool answered = false;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                    if (form is T && form != window && answer != null && !answered)
                    {
                        answered = true;
                        answer((T)form);
                    }
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        box = box ?? (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        form.Close();
                    }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.That(box, Is.Null, "error box");
        }
    }
}
