using System.Linq;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Layout;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    public partial class LegacyFormatTests
    {
        /// <summary>
        /// The changed sample dashboard loaded as the program loads a dashboard file.
        /// </summary>
        static DashBoard LoadChangedDashboard(string oldText, string newText)
        {
            return LoadChangedSample("Legacy dashboard.dashboard-cfg", oldText, newText, path => (DashBoard)new CP2FormatLoader().Convert(path).Single());
        }

        /// <summary>
        /// A legacy dashboard keeps the direction its Direction attribute names.
        /// </summary>
        [TestCase(LayoutOrientationEnum.Horizontal)]
        [TestCase(LayoutOrientationEnum.Vertical)]
        public void LegacyDashboardKeepsItsDirection(LayoutOrientationEnum direction)
        {
            DashBoard board = LoadChangedDashboard("Direction=\"Horizontal\"", "Direction=\"" + direction + "\"");

            Assert.That(board.Orientation, Is.EqualTo(direction));
        }

        /// <summary>
        /// A legacy dashboard without a LinkedParameters element loads with its panels and no
        /// linked parameters.
        /// </summary>
        [Test]
        public void LegacyDashboardWithoutLinkedParametersLoads()
        {
            DashBoard board = LoadChangedDashboard("<LinkedParameters />", "");

            Assert.That(board.Reports.Cast<Report>().Select(r => r.Name), Is.EqualTo(new[] { "Amount panel", "Quantity panel" }));
            Assert.That(board.LinkedParameters, Is.Empty);
        }
    }
}
