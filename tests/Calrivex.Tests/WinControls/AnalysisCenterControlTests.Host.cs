using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Maps;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Viewers;
using GMap.NET.WindowsForms;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    public partial class AnalysisCenterControlTests
    {
        /// <summary>
        /// Display on map: the map members dialog, confirmed on the geography hierarchy, puts the
        /// report in Map mode, and its viewer shows the map with a marker on each of its countries.
        /// The Map tab then acts on that map: Bars/Bubbles set the GeoQuery's PinViewType as the
        /// ribbon does, and the markers are drawn as bars or bubbles; the table toggle's
        /// TableVisible shows the report's table below the map and hides it again.
        /// </summary>
        [Test]
        public void MapModeShowsTheReportsCountriesOnAMap()
        {
            Report report = WinControlsFixture.Report(Mdx);
            using (Form form = new Form() { Width = 800, Height = 600 })
            using (System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer() { Interval = 100 })
            {
                AnalysisCenterControl center = Host(form);
                center.ShowAnalysis(report);
                WaitForRun(report, 1);
                using (FrmMapToTable dialog = new FrmMapToTable(report, false))
                {
                    ok.Tick += (s, e) =>
                    {
                        ok.Stop();
                        WinControlsFixture.Find<ListView>(dialog).Items.Cast<ListViewItem>().Single(i => ((HierarchyItem)i.Tag).UniqueName == "[Geography].[Geography]").Selected = true;
                        WinControlsFixture.FindAll<Button>(dialog).Single(b => b.Text == Language.GLBL_Ok).PerformClick();
                    };
                    ok.Start();
                    Assert.That(dialog.ShowDialog(form), Is.EqualTo(DialogResult.OK));
                }

                MapViewerControl map = null;
                Stopwatch sw = Stopwatch.StartNew();
                while (map == null && sw.Elapsed.TotalSeconds < 30)
                {
                    System.Windows.Forms.Application.DoEvents();
                    map = WinControlsFixture.Find<MapViewerControl>(center);
                    Thread.Sleep(20);
                }
                Assert.That(map, Is.Not.Null);
                Assert.That(map.Parent.Visible, Is.True);
                GMapOverlay markers = WinControlsFixture.Find<GMapControl>(map).Overlays.First(o => o.Id == "Markers");
                Assert.That(markers.Markers.Select(m => ((GeoMember)m.Tag).Caption), Is.EquivalentTo(WinControlsFixture.KeysWithFacts("Geography", 0)));

                // The Map tab's handlers set the GeoQuery of the host's active analysis.
                GeoQuery geo = ((PlayerReport)center.ActiveAnalysis).GeoQuery;
                int count = markers.Markers.Count;
                geo.PinViewType = PinViewType.Bars;
                Assert.That(markers.Markers.Select(m => (m as GeoMemberMarker)?.ViewType), Is.EqualTo(Enumerable.Repeat<PinViewType?>(PinViewType.Bars, count)));
                geo.PinViewType = PinViewType.Bubbles;
                Assert.That(markers.Markers.Select(m => (m as GeoMemberMarker)?.ViewType), Is.EqualTo(Enumerable.Repeat<PinViewType?>(PinViewType.Bubbles, count)));

                OlapTableControl table = WinControlsFixture.Find<ReportViewerControl>(center).Table;
                geo.TableVisible = true;
                Assert.That(table.Visible && map.Contains(table), Is.True);
                Assert.That(ShownRows(table), Is.EquivalentTo(WinControlsFixture.KeysWithFacts("Geography", 0)));
                geo.TableVisible = false;
                Assert.That(table.Visible, Is.False);
                Assert.That(map.Parent.Visible, Is.True);
            }
        }
    }
}
