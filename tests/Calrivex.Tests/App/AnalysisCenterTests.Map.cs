using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Maps;
using Calrivex.Lib.WinControls.Table.Controls;
using Calrivex.Lib.WinControls.Viewers;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// On a report shown on the map, Map › Show chart shows the report's chart below the map,
        /// and Show mini chart its table with the mini charts chosen on the MiniGraph tab.
        /// </summary>
        [Test, Timeout(120000)]
        public void MapShowChartAndShowMiniChartShowThemBelowTheMap()
        {
            OlapTable table = (OlapTable)OpenReport("Sales by country", null).Query.DataSource.Data;
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            Answer<FrmMapToTable>(() => Click("DisplayOnMap"), dialog =>
            {
                WinControls.WinControlsFixture.Find<ListView>(dialog).Items.Cast<ListViewItem>().Single(i => ((HierarchyItem)i.Tag).UniqueName == "[Geography].[Geography]").Selected = true;
                WinControls.WinControlsFixture.FindAll<Button>(dialog).Single(b => b.Text == Calrivex.i18n.Language.GLBL_Ok).PerformClick();
            });
            // OK runs the report again.
            Settled(center, table);
            MapViewerControl map = WinControls.WinControlsFixture.Find<MapViewerControl>(center);
            ReportViewerControl viewer = WinControls.WinControlsFixture.Find<ReportViewerControl>(center);
            Click("SelectAllMapItems");

            Click("Map_ShowChartToggle");
            Assert.That(viewer.Chart.Visible && map.Contains(viewer.Chart), Is.True);
            Assert.That(viewer.Chart.ChartGroups[0].ChartData.SeriesList.Count, Is.GreaterThan(0));

            Views(window).Single(v => v.Tag is WrappedRibbonButton && ((WrappedRibbonButton)v.Tag).Name == "rbBar").PerformClick();
            Click("Map_ShowMiniChartToggle");
            WaitFor(() => viewer.Table.MiniGraph != null);
            Assert.That(viewer.Table.Visible && map.Contains(viewer.Table), Is.True);
            Assert.That(viewer.Table.MiniGraph[viewer.Table.RowsDataFirst, viewer.Table.ColumnsDataFirst], Is.Not.Null);
        }
    }
}
