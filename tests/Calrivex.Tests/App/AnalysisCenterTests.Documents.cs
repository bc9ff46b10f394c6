using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Merlin;
using Calrivex.Meta.Document;
using Calrivex.Tests.Olap;
using NPOI.SS.UserModel;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>The text of the first message box Answer closed, null while none.</summary>
        private string box;

        /// <summary>
        /// Save › Static to repository writes a static copy of the shown report, which stays live;
        /// reopened, the copy shows the cube's figures it was saved with, without being executed.
        /// </summary>
        [Test, Timeout(120000)]
        public void StaticSaveToTheRepositoryReopensWithItsFigures()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            RootNode root = explorer.NeoRepository.Settings.Single();
            Report live = OpenReport("Sales by country", null);

            Answer<FrmSaveToRepository>(() => Click("rbSaveStatic_Repository"), form =>
            {
                form.Folder = root;
                form.Caption = "Static sales";
                form.Save();
            });
            Assert.That(box, Is.Null, "error box");
            Assert.That(live.ReportType, Is.Not.EqualTo(ReportTypeEnum.Static));

            Node saved = ((Node)explorer.NeoRepository.Open(root)).SingleOrDefault(n => n.Caption == "Static sales");
            Assert.That(saved, Is.Not.Null, "nothing was saved");
            Answer<Form>(() => explorer.OpenNode(saved), null);
            Assert.That(box, Is.Null, "error box");
            Report report = null;
            WaitFor(() => (report = center.ActiveAnalysis as Report) != null && report != live);
            Assert.That(report.ReportType, Is.EqualTo(ReportTypeEnum.Static));
            Dictionary<string, double> sums = OlapServerFixture.Sums("Amount", "Geography", "Geography")
                .Where(p => p.Key.Item1 == p.Key.Item2).ToDictionary(p => p.Key.Item1, p => p.Value);
            OlapTable table = (OlapTable)report.Query.DataSource.Data;
            Assert.That(table.DataRowCount, Is.EqualTo(sums.Count));
            for (int r = 0; r < table.DataRowCount; r++)
            {
                string country = OlapServerFixture.Key(((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName);
                Assert.That(table.GetValueAt(r, 0).DoubleValue, Is.EqualTo(sums[country]).Within(1e-6), country);
            }
        }

        /// <summary>
        /// Export to Excel of a report whose measure is in WHERE (none on an axis) writes the
        /// workbook with the report's figures: Quantity per category and year.
        /// </summary>
        [Test, Timeout(120000)]
        public void ExcelExportOfAReportWithItsMeasureInWhereWritesItsFigures()
        {
            OpenReport("Quantity by Category x Year", "SELECT {[Date].[Calendar].[Year].Members} ON 0, NON EMPTY {[Product].[Categories].[Category].Members} ON 1 FROM [Sales] WHERE ([Measures].[Quantity])");
            string file = Path.Combine(folder, "quantity.xlsx");
            Export(file);

            Assert.That(File.Exists(file), Is.True, "no workbook; " + box);
            Dictionary<Tuple<string, string>, double> sums = OlapServerFixture.Sums("Quantity", "Product", "Date");
            using (FileStream stream = File.OpenRead(file))
            {
                ISheet sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                IRow years = sheet.GetRow(0);
                Assert.That(sheet.LastRowNum, Is.EqualTo(sums.Keys.Select(k => k.Item1).Distinct().Count()));
                for (int r = 1; r <= sheet.LastRowNum; r++)
                    for (int c = 1; c < years.LastCellNum; c++)
                    {
                        Tuple<string, string> key = Tuple.Create(sheet.GetRow(r).GetCell(0).StringCellValue, years.GetCell(c).StringCellValue);
                        Assert.That(sheet.GetRow(r).GetCell(c).NumericCellValue, Is.EqualTo(sums[key]).Within(1e-6), key.ToString());
                    }
            }
        }

        /// <summary>
        /// Each Export runs anew: after an export that failed (here every export fails at its last
        /// step, opening the written workbook, for no program opens it), the next one writes its
        /// workbook too.
        /// </summary>
        [Test, Timeout(120000)]
        public void ExportAfterAFailedExportRunsAgain()
        {
            OpenReport("Sales by country", null);
            string first = Path.Combine(folder, "first.xlsx"), second = Path.Combine(folder, "second.xlsx");
            Export(first);
            Assert.That(File.Exists(first), Is.True, "no workbook; " + box);
            Export(second);
            Assert.That(File.Exists(second), Is.True, "no workbook; " + box);
        }

        /// <summary>
        /// Opens the report of the repository's root named caption, first saving one of the MDX
        /// there when mdx is given, and waits for its result.
        /// </summary>
        private Report OpenReport(string caption, string mdx)
        {
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            RootNode root = explorer.NeoRepository.Settings.Single();
            if (mdx != null)
            {
                Report report = WinControls.WinControlsFixture.Report(mdx);
                report.Name = report.Caption = caption;
                Assert.That(explorer.NeoRepository.Create(caption, report, root), Is.True);
            }
            explorer.OpenNode(((Node)explorer.NeoRepository.Open(root)).Single(n => n.Caption == caption));
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            WaitForResult(center, null);
            return (Report)center.ActiveAnalysis;
        }

        /// <summary>
        /// Clicks Export, names the file in the save dialog and waits for the export's end: done,
        /// or failed with its error box shown.
        /// </summary>
        private void Export(string file)
        {
            ExportCommand export = Field<AnalysisCenterControl>("analysisCenterControl1").SelectedAnalysisCommands.SaveCommand;
            bool named = false;
            Answer<Form>(() =>
            {
                Click("rbExport");
                WaitFor(() => named && (export.CommandStatus == CommandStatusEnum.Executed || export.CommandStatus == CommandStatusEnum.Error && box != null));
            }, dialog =>
            {
                WinControls.WinControlsFixture.FindAll<ComboBox>(dialog).Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                WinControls.WinControlsFixture.FindAll<Button>(dialog).Single(b => b.Text == "Save").PerformClick();
                named = true;
            });
        }

        /// <summary>
        /// Runs the action while a timer answers the first modal form of type T shown and closes
        /// every message box shown, keeping the first one's text in box.
        /// </summary>
        private void Answer<T>(Action action, Action<T> answer) where T : Form
        {
            box = null;
            bool answered = false;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        box = box ?? (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        form.Close();
                    }
                    else if (form is T && form.Modal && answer != null && !answered)
                    {
                        answered = true;
                        answer((T)form);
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
        }
    }
}
