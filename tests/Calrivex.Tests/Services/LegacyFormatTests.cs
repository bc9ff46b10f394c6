using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Calrivex.Lib;
using Calrivex.Lib.Compatibility.CubePlayer;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using Calrivex.Meta.Presentation;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    [TestFixture]
    public partial class LegacyFormatTests
    {
        static string DataFile(string name)
        {
            return Path.Combine(TestContext.CurrentContext.TestDirectory, "Services", "Data", name);
        }

        [Test]
        public void DynamicDocumentBecomesReport()
        {
            var docs = new CP2FormatLoader().Convert(DataFile("Sales.dyndoc-cfg"));

            Assert.That(docs.Count, Is.EqualTo(1));
            Report r = (Report)docs[0];
            Assert.That(r.Name, Is.EqualTo("Sales by country"));
            Assert.That(r.QueryCommand.Code, Does.StartWith("SELECT {[Measures].[Amount]} ON COLUMNS"));
            var cd = (OlapConnectionData)r.Query.Connection.ConnectionData;
            Assert.That(new[] { cd.Server, cd.Database, cd.Cube }, Is.EqualTo(new[] { "127.0.0.1", "Sales DW", "Sales" }));
            Assert.That(r.PanelLag, Is.EqualTo(40));
            Assert.That(r.TableSettings.DataStyle.ForeColor.ToArgb(), Is.EqualTo(Color.Navy.ToArgb()));
            QueryException qe = r.TableSettings.ExceptionStyles["[Measures].[Amount]"];
            Assert.That(new[] { qe.MinValue, qe.MaxValue }, Is.EqualTo(new[] { 10, 1000.5 }));
            Assert.That(qe.ExcludeEmptyCells, Is.False);
            Assert.That(r.GraphSettings.GraphType, Is.EqualTo(2));
            Assert.That(r.GraphSettings.ShowStacked, Is.True);
            Assert.That(r.GraphSettings.HeaderTitle.Text, Is.EqualTo("Sales by country"));
        }

        [Test]
        public void DynamicDocumentBecomesAnalysis()
        {
            AnalysisProject project = new CubePlayerReportLoader().LoadDocumentFromFile(DataFile("Sales.dyndoc-cfg"));

            Assert.That(project.Count, Is.EqualTo(1));
            AnalysisDocument a = (AnalysisDocument)project[0];
            Assert.That(a.Name, Is.EqualTo("Sales by country"));
            Assert.That(a.Meta.Settings.DocumentCube.CubeName, Is.EqualTo("Sales"));
            Assert.That(a.Query.MDX.Code, Does.StartWith("SELECT {[Measures].[Amount]} ON COLUMNS"));
            ExceptionSettings es = a.Meta.Presentation.Default.Settings.OfType<ExceptionSettings>().Single();
            Assert.That(new[] { es.UnderValue, es.OverValue }, Is.EqualTo(new[] { 10, 1000.5 }));
            Assert.That(a.Meta.Presentation.Default.StyleRules.Count(r => r.Conditions.OfType<RuleCondition>().Any(c =>
                c.ConditionFunction == ConditionFunctionEnum.TablePart && TablePartEnum.ExceptionOver.Equals((object)c.ConditionValue))), Is.EqualTo(1));
        }

        /// <summary>
        /// The XML path lister of the compatibility code gives a file whose root has no child
        /// elements the root's path and its attributes' paths.
        /// </summary>
        [Test]
        public void XPathsOfRootWithoutChildElements()
        {
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(path, "<Settings Name=\"Sales\" Version=\"2\" />");
            try
            {
                Type generator = typeof(CP2FormatLoader).Assembly.GetType("Calrivex.Lib.Compatibility.XmlParsing.XPathGenerator");
                object paths = generator.GetProperty("listOfXpath").GetValue(Activator.CreateInstance(generator, path));
                Assert.That(paths, Is.EqualTo(new[] { "/Settings", "/Settings/@Name", "/Settings/@Version" }));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
