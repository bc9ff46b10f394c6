using System;
using System.IO;
using System.Linq;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Layout;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    public partial class ReportSerializationTests
    {
        /// <summary>
        /// The legacy dashboard sample with one piece of its text replaced, loaded as the program
        /// loads a dashboard file.
        /// </summary>
        static DashBoard LoadLegacyDashboard(string oldText, string newText)
        {
            string text = File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "Services", "Data", "Legacy dashboard.dashboard-cfg"));
            Assert.That(text, Does.Contain(oldText));
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".dashboard-cfg");
            File.WriteAllText(path, text.Replace(oldText, newText));
            try
            {
                return (DashBoard)new CP2FormatLoader().Convert(path).Single();
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A legacy dashboard keeps the direction its Direction attribute names.
        /// </summary>
        [TestCase(LayoutOrientationEnum.Horizontal)]
        [TestCase(LayoutOrientationEnum.Vertical)]
        public void LegacyDashboardKeepsItsDirection(LayoutOrientationEnum direction)
        {
            DashBoard board = LoadLegacyDashboard("Direction=\"Horizontal\"", "Direction=\"" + direction + "\"");

            Assert.That(board.Orientation, Is.EqualTo(direction));
        }

        /// <summary>
        /// A legacy dashboard without a LinkedParameters element loads with its panels and no
        /// linked parameters.
        /// </summary>
        [Test]
        public void LegacyDashboardWithoutLinkedParametersLoads()
        {
            DashBoard board = LoadLegacyDashboard("<LinkedParameters />", "");

            Assert.That(board.Reports.Cast<Report>().Select(r => r.Name), Is.EqualTo(new[] { "Amount panel", "Quantity panel" }));
            Assert.That(board.LinkedParameters, Is.Empty);
        }
    }
}
