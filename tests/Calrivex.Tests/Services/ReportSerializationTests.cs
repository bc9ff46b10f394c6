using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.XmlSerialization;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    [TestFixture]
    public class ReportSerializationTests
    {
        [Test]
        public void ReportSurvivesSaveAndLoad()
        {
            Report r = new Report("Sales by country", "SELECT {[Measures].[Amount]} ON COLUMNS FROM [Sales]", "127.0.0.1", "Sales DW", "Sales");
            r.GraphSettings.GraphType = 2;
            r.TableSettings.DataStyle.ForeColor = Color.Navy;
            r.TableSettings.ExceptionStyles.Add(new QueryException("[Measures].[Amount]", 10, 1000.5, new TableStyle(), new TableStyle(), "Amount", false));
            // The report's settings carry the table settings, as after any edit in the program.
            CP2FormatLoader.ConvertSettings(r);
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".designer");
            try
            {
                new Serializer().Serialize(r, path);
                Report back = (Report)new DocumentFactory().LoadFromFile(new DocumentLocation(path, LocationTypeEnum.Disk));

                Assert.That(back.Name, Is.EqualTo("Sales by country"));
                Assert.That(back.QueryCommand.Code, Is.EqualTo(r.QueryCommand.Code));
                var cd = (OlapConnectionData)back.Query.Connection.ConnectionData;
                Assert.That(new[] { cd.Server, cd.Database, cd.Cube }, Is.EqualTo(new[] { "127.0.0.1", "Sales DW", "Sales" }));
                Assert.That(back.GraphSettings.GraphType, Is.EqualTo(2));
                Assert.That(back.TableSettings.DataStyle.ForeColor.ToArgb(), Is.EqualTo(Color.Navy.ToArgb()));
                QueryException qe = back.TableSettings.ExceptionStyles["[Measures].[Amount]"];
                Assert.That(new[] { qe.MinValue, qe.MaxValue }, Is.EqualTo(new[] { 10, 1000.5 }));
                Assert.That(qe.ExcludeEmptyCells, Is.False);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A report saved to disk as the program saves it (Poly.Save, the export and the file
        /// repository write the analysis project) opens again through the load command.
        /// </summary>
        [Test]
        public void ReportSavedAsAnalysisOpensThroughTheLoadCommand()
        {
            Report r = new Report("Sales by country", "SELECT {[Measures].[Amount]} ON COLUMNS FROM [Sales]", "127.0.0.1", "Sales DW", "Sales");

            Report back = SavedAsAnalysisAndOpened(r);
            Assert.That(back.Name, Is.EqualTo("Sales by country"));
            Assert.That(back.QueryCommand.Code, Is.EqualTo(r.QueryCommand.Code));
        }

        /// <summary>The report saved to disk with Poly.Save and opened again through the load command.</summary>
        static Report SavedAsAnalysisAndOpened(Report r)
        {
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".analysis");
            try
            {
                Poly.Save(r, path);
                LoadCommand lc = LoadCommand.NewLoadCommand(path);
                lc.Load();
                return (Report)lc.Documents.Single();
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A static report keeps its result in the file: a date the cube gave (an xsd:dateTime
        /// cell) opens again as that date.
        /// </summary>
        [Test]
        public void StaticReportKeepsADateOfItsResult()
        {
            Report r = new Report("Sales by country", "SELECT {[Measures].[Amount]} ON COLUMNS FROM [Sales]", "127.0.0.1", "Sales DW", "Sales");
            r.ReportType = Calrivex.Meta.Document.ReportTypeEnum.Static;
            r.Data = Calrivex.Tests.Olap.OlapTableTests.Table();
            ((OlapTable)r.Data).GetValueAt(2, 1).val = new DateTime(2024, 3, 5, 14, 30, 0);

            Report back = SavedAsAnalysisAndOpened(r);
            Assert.That(((OlapTable)back.Data).GetValueAt(2, 1).val, Is.EqualTo(new DateTime(2024, 3, 5, 14, 30, 0)));
        }

        /// <summary>
        /// The binary copy that "save as static to repository" saves (Poly.Clone) keeps the cell
        /// values: a cell whose format adds a percent sign keeps its number, an empty cell stays
        /// empty.
        /// </summary>
        [Test]
        public void ReportCopyKeepsFormattedAndEmptyCellValues()
        {
            Report r = new Report("Sales by country", "SELECT {[Measures].[Amount]} ON COLUMNS FROM [Sales]", "127.0.0.1", "Sales DW", "Sales");
            r.Data = Calrivex.Tests.Olap.OlapTableTests.Table();
            ((ValueItem)r.data.Rows[1][1]).FormatString = "Percent";

            Report copy = (Report)Poly.Clone(r);
            Assert.That(((ValueItem)copy.data.Rows[1][1]).Value.DoubleValue, Is.EqualTo(10.5));
            Assert.That(((ValueItem)copy.data.Rows[1][1]).ToString(), Is.EqualTo(((ValueItem)r.data.Rows[1][1]).ToString()));
            Assert.That(((ValueItem)copy.data.Rows[3][1]).Value.ObjectValue, Is.Null);
        }

        /// <summary>
        /// A dashboard saved to disk opens again with its groups, each report with a key of its own
        /// (the key its panel is found by) and the dashboard's key as its group; saving leaves the
        /// open reports' keys as they were.
        /// </summary>
        [Test]
        public void DashboardSavedAsAnalysisOpensWithItsPanels()
        {
            Report byCountry = new Report("By country", "SELECT {[Measures].[Amount]} ON COLUMNS FROM [Sales]", "127.0.0.1", "Sales DW", "Sales");
            Report byProduct = new Report("By product", "SELECT {[Measures].[Amount]} ON ROWS FROM [Sales]", "127.0.0.1", "Sales DW", "Sales");
            ReportGroup left = new ReportGroup("Left", 40) { byCountry };
            ReportGroup right = new ReportGroup("Right", 60) { byProduct };
            DashBoard board = new DashBoard("Board", Calrivex.Lib.Layout.LayoutOrientationEnum.Horizontal, new ReportGroupCollection { left, right });
            PlayerReport.GenerateKeys(board);
            string[] keys = { byCountry.ReportID, byProduct.ReportID };
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".analysis");
            try
            {
                Poly.Save(board, path);
                Assert.That(new[] { byCountry.ReportID, byProduct.ReportID }, Is.EqualTo(keys));
                LoadCommand lc = LoadCommand.NewLoadCommand(path);
                lc.Load();

                DashBoard back = (DashBoard)lc.Documents.Single();
                Assert.That(back.ReportGroups.Select(g => g.GroupName + g.Lag), Is.EqualTo(new[] { "Left40", "Right60" }));
                Report[] reports = back.Reports.Cast<Report>().ToArray();
                Assert.That(reports.Select(r => r.Name), Is.EqualTo(new[] { "By country", "By product" }));
                Assert.That(reports.Select(r => r.ReportID), Is.Unique.And.None.EqualTo(back.Group));
                Assert.That(reports.Select(r => r.Group), Is.All.EqualTo(back.Group));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
