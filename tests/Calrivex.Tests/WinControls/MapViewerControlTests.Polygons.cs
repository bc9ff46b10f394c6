using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Map;
using Calrivex.Lib.WinControls.Maps;
using GMap.NET.WindowsForms;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    public partial class MapViewerControlTests
    {
        /// <summary>
        /// The shipped world map draws each country's outline once: a path closed by z is one
        /// polygon, not one per piece of the path.
        /// </summary>
        [Test]
        public void DrawsEachCountryPolygonOnce()
        {
            Report report = WinControlsFixture.Report(Mdx);
            report.Execute(report.QueryCommand);
            report.GeoQuery = new GeoQuery(report, "[Geography].[Geography]", null);
            using (Form form = new Form())
            {
                MapViewerControl map = new MapViewerControl() { Dock = DockStyle.Fill };
                form.Controls.Add(map);
                form.Show();
                map.Document = report;
                System.Windows.Forms.Application.DoEvents();

                GMapOverlay polygons = WinControlsFixture.Find<GMapControl>(map).Overlays.First(o => o.Id == "Polygons");
                foreach (string country in WinControlsFixture.KeysWithFacts("Geography", 0))
                    Assert.That(polygons.Polygons.Count(p => p.Name == country), Is.EqualTo(1), country);
            }
        }
    }
}
