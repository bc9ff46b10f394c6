using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls.Maps;
using GMap.NET.WindowsForms;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    /// <summary>
    /// The map viewer given a report whose rows are the sample cube's countries: one marker per
    /// country, on that country's polygon of the shipped world map, at its place on the globe.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public partial class MapViewerControlTests
    {
        private const string Mdx = "SELECT {[Measures].[Amount]} ON 0, NON EMPTY {[Geography].[Geography].[Country].Members} ON 1 FROM [Sales]";

        [Test]
        public void MarksTheReportCountriesOnTheirPolygons()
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

                GMapControl gmap = WinControlsFixture.Find<GMapControl>(map);
                GMapOverlay markers = gmap.Overlays.First(o => o.Id == "Markers");
                GMapOverlay polygons = gmap.Overlays.First(o => o.Id == "Polygons");
                List<string> countries = WinControlsFixture.KeysWithFacts("Geography", 0);
                Assert.That(markers.Markers.Select(m => ((GeoMember)m.Tag).Caption), Is.EquivalentTo(countries));
                foreach (GMapMarker m in markers.Markers)
                {
                    string country = ((GeoMember)m.Tag).Caption;
                    GMapPolygon p = polygons.Polygons.First(x => x.Name == country);
                    Assert.That(m.Position.Lat, Is.InRange(p.Points.Min(x => x.Lat), p.Points.Max(x => x.Lat)), country);
                    Assert.That(m.Position.Lng, Is.InRange(p.Points.Min(x => x.Lng), p.Points.Max(x => x.Lng)), country);
                }
                GMapMarker germany = markers.Markers.First(m => ((GeoMember)m.Tag).Caption == "Germany");
                Assert.That(germany.Position.Lat, Is.InRange(47.0, 55.0));
                Assert.That(germany.Position.Lng, Is.InRange(6.0, 15.0));
            }
        }

        [Test]
        public void MapsTheCountriesWhenTheGeoHierarchyIsNotTheFirstOnRows()
        {
            Report report = WinControlsFixture.Report("SELECT {[Measures].[Amount]} ON 0, NON EMPTY {[Product].[Categories].[Category].Members} * {[Geography].[Geography].[Country].Members} ON 1 FROM [Sales]");
            report.Execute(report.QueryCommand);
            GeoQuery geo = new GeoQuery(report, "[Geography].[Geography]", null);
            Assert.That(geo.Select(m => m.Caption), Is.EquivalentTo(WinControlsFixture.KeysWithFacts("Geography", 0)));
        }

        /// <summary>
        /// The map members dialog offers the table's geography hierarchy and none of a regular
        /// dimension.
        /// </summary>
        [Test]
        public void TheMapMembersDialogOffersTheGeographyHierarchy()
        {
            Report report = WinControlsFixture.Report("SELECT {[Measures].[Amount]} ON 0, NON EMPTY {[Product].[Categories].[Category].Members} * {[Geography].[Geography].[Country].Members} ON 1 FROM [Sales]");
            report.Execute(report.QueryCommand);
            using (FrmMapToTable frm = new FrmMapToTable(report, false))
            {
                ListView hierarchies = WinControlsFixture.Find<ListView>(frm);
                List<string> offered = hierarchies.Items.Cast<ListViewItem>().Select(i => ((HierarchyItem)i.Tag).UniqueName).ToList();
                Assert.That(offered, Does.Contain("[Geography].[Geography]"));
                Assert.That(offered, Does.Not.Contain("[Product].[Categories]"));
            }
        }
    }
}
