using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Transformations;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Maps
{
    /// <summary>
    /// The map of a report's geo members: the country polygons of the world map, coloured for the
    /// members the report shows, with a marker on each member's country. Layers (overlays) and
    /// polygon files are listed on the right, the report below.
    /// </summary>
    public partial class MapViewerControl
    {
        /// <summary>
        /// Layer key of the world map the member polygons come from.
        /// </summary>
        private const string WorldMap = "worldLow";

        private IAnalysisDocumentAC document;

        /// <summary>
        /// The report's GeoQuery, whose changes (from the Map tab) are heard here.
        /// </summary>
        private GeoQuery geoQuery;

        /// <summary>
        /// Polygon layer names with their number of polygons.
        /// </summary>
        private Dictionary<string, int> polygonList = new Dictionary<string, int>();

        private GMapOverlay Polygons = new GMapOverlay("Polygons");
        private GMapOverlay Markers = new GMapOverlay("Markers");

        /// <summary>
        /// Geometry of the last SVG map read: its extent in drawing units and in degrees, and the
        /// drawing offsets, from which drawing units turn into latitude and longitude.
        /// </summary>
        private double mapWidth, mapHeight;
        private double mapLonLeft, mapLonRight, mapLonDelta;
        private double mapLatTop, mapLatBottom, mapLatBottomRadian;
        private double xOffset, yOffset;

        private GMapMarker LastClickedMarker;
        private bool ignoreLvChecked;

        public MapViewerControl()
        {
            InitializeComponent();
            MapControl.Overlays.Add(Polygons);
            MapControl.Overlays.Add(Markers);
            MapControl.MouseClick += MapControl_MouseClick;
            NotFound.Visible = false;
            ConfigPanel.Visible = false;
            splitContainer3.Panel2Collapsed = true;
            ApplyTranslations();
        }

        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new CultureInfo(regionCode);
        }

        /// <summary>
        /// The report shown; setting it draws its geo members.
        /// </summary>
        public IAnalysisDocumentAC Document
        {
            get { return document; }
            set
            {
                if (geoQuery != null)
                    geoQuery.PropertyChanged -= GeoQuery_PropertyChanged;
                document = value;
                geoQuery = document is PlayerReport ? ((PlayerReport)document).GeoQuery : null;
                if (geoQuery != null)
                    geoQuery.PropertyChanged += GeoQuery_PropertyChanged;
                ShowDocument();
            }
        }

        /// <summary>
        /// The Map tab's settings (Bars/Bubbles, their size, the table, chart and mini chart
        /// toggles, the selection, the layers and polygons dialog, Colorize) draw the map again.
        /// </summary>
        private void GeoQuery_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (new[] { "PinViewType", "BubblesDiameter", GeoQuery.TableViewProperty, GeoQuery.ChartViewProperty, GeoQuery.MiniChartViewProperty, "Selection", "LayersAndPolygons", "Colorize" }.Contains(e.PropertyName))
                ShowDocument();
        }

        /// <summary>
        /// Reads the world map and the polygon sets chosen for the report once, then marks (in
        /// the GeoQuery's PinViewType) and colours the countries of the report's geo members, the
        /// report's table below the map while TableVisible or MiniChartVisible, its chart while
        /// ChartVisible.
        /// </summary>
        private void ShowDocument()
        {
            Markers.Markers.Clear();
            PlayerReport report = document as PlayerReport;
            if (report == null || report.GeoQuery == null)
                return;
            foreach (string set in new[] { WorldMap }.Union(report.GeoQuery.Polygons ?? new List<string>()))
                if (!polygonList.ContainsKey(set) && Calrivex.Lib.Map.Resources.SvgPolygons.ResourceManager.GetObject(set) is byte[] data)
                    TestPolys(set, true, data);
            List<string> notFound = new List<string>();
            foreach (GeoMember gm in report.GeoQuery)
            {
                GMapPolygon polygon = PolygonOf(gm);
                if (polygon == null)
                {
                    notFound.Add(gm.Caption);
                    continue;
                }
                GMapMarker marker = report.GeoQuery.PinViewType == PinViewType.Undefined ? (GMapMarker)new GMarkerGoogle(Centre(polygon.Points), GMarkerGoogleType.blue) : new GeoMemberMarker(Centre(polygon.Points), report.GeoQuery.PinViewType, report.GeoQuery.BubblesDiameter);
                marker.Tag = gm;
                marker.ToolTipText = gm.Caption;
                Markers.Markers.Add(marker);
            }
            NotFound.Visible = notFound.Count > 0;
            ColorPolys();
            CenterAll_Click(this, EventArgs.Empty);
            UpdateLayers();
            ShowTable(report.GeoQuery.TableVisible || report.GeoQuery.MiniChartVisible, report.GeoQuery.ChartVisible);
        }

        /// <summary>
        /// Shows the table of the report viewer this map sits in (kept set up in Map mode, with
        /// the mini charts of the report's settings) and its chart below the map, or hides them;
        /// with both shown the table takes the upper half, the chart the rest.
        /// </summary>
        private void ShowTable(bool visible, bool chart)
        {
            Control c = Parent;
            while (c != null && !(c is ReportViewerControl))
                c = c.Parent;
            ReportViewerControl viewer = (ReportViewerControl)c;
            if (visible && viewer != null)
                TablePanel.Controls.Add(viewer.Table);
            if (chart && viewer != null)
            {
                BottomPanel.Controls.Add(viewer.Chart);
                viewer.Chart.BringToFront();
            }
            else if (viewer != null)
                BottomPanel.Controls.Remove(viewer.Chart);
            TablePanel.Visible = visible;
            TablePanel.Dock = chart ? DockStyle.Top : DockStyle.Fill;
            TablePanel.Height = BottomPanel.Height / 2;
            splitContainer3.Panel2Collapsed = !visible && !chart;
        }

        private GMapPolygon PolygonOf(GeoMember gm)
        {
            string key = string.IsNullOrEmpty(gm.ElementQuery) ? gm.Caption : gm.ElementQuery;
            foreach (GMapPolygon p in Polygons.Polygons)
                if (string.Equals(p.Name, key, StringComparison.OrdinalIgnoreCase) || string.Equals(p.Name, gm.Caption, StringComparison.OrdinalIgnoreCase))
                    return p;
            return null;
        }

        private static PointLatLng Centre(List<PointLatLng> points)
        {
            return new PointLatLng(points.Average(p => p.Lat), points.Average(p => p.Lng));
        }

        /// <summary>
        /// Numbers in the map files use a point as decimal separator.
        /// </summary>
        private static double parsed(string text)
        {
            return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adds the polygons of KML or GDT coordinates ("lng,lat[,alt]" pairs separated by
        /// spaces or ';', polygons separated by '|') to the layer.
        /// </summary>
        private void AddPoly(string coordinates, GMapOverlay routes)
        {
            if (string.IsNullOrEmpty(coordinates) || routes == null)
                return;
            foreach (string ring in coordinates.Split('|'))
            {
                List<PointLatLng> points = new List<PointLatLng>();
                foreach (string pair in ring.Split(new[] { ' ', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] c = pair.Split(',');
                    if (c.Length >= 2)
                        points.Add(new PointLatLng(parsed(c[1]), parsed(c[0])));
                }
                if (points.Count > 2)
                    routes.Polygons.Add(new GMapPolygon(points, routes.Id) { Tag = routes.Id, Stroke = new Pen(Color.MidnightBlue, 1) });
            }
        }

        /// <summary>
        /// Fills the polygons of the report's members: selected members stronger, the others
        /// lighter, every other polygon plain.
        /// </summary>
        private void ColorPolys()
        {
            PlayerReport report = document as PlayerReport;
            Dictionary<GMapPolygon, bool> members = new Dictionary<GMapPolygon, bool>();
            if (report != null && report.GeoQuery != null)
                foreach (GeoMember gm in report.GeoQuery)
                {
                    GMapPolygon p = PolygonOf(gm);
                    if (p != null)
                        members[p] = gm.IsSelected;
                }
            foreach (GMapPolygon p in Polygons.Polygons)
            {
                bool selected;
                if (!members.TryGetValue(p, out selected))
                    p.Fill = new SolidBrush(Color.FromArgb(alpha / 4, Color.WhiteSmoke));
                else
                    p.Fill = new SolidBrush(Color.FromArgb(selected ? alpha : alpha / 2, Color.SteelBlue));
            }
            if (report != null)
                mapLegend1.SetEntries(new[] { new KeyValuePair<string, Color>(report.Caption, Color.SteelBlue) });
            MapControl.Invalidate();
        }

        /// <summary>
        /// Lists the map's layers, checked while they are shown.
        /// </summary>
        private void UpdateLayers()
        {
            LayersList.Items.Clear();
            foreach (GMapOverlay o in MapControl.Overlays)
                LayersList.Items.Add(new LayerInfo(o.Id, true), true);
        }

        /// <summary>
        /// The document window (the analysis viewer) this map sits in.
        /// </summary>
        private IDocumentWindow GetViewer()
        {
            Control c = Parent;
            while (c != null && !(c is IDocumentWindow))
                c = c.Parent;
            return c as IDocumentWindow;
        }

        /// <summary>
        /// Shows the report itself below the map in the given mode.
        /// </summary>
        private void ShowReport(VisualizationModeEnum mode)
        {
            Report report = document as Report;
            if (report == null)
                return;
            report.Mode = mode;
            splitContainer3.Panel2Collapsed = false;
        }

        #region Markers

        private void MapControl_MouseClick(object sender, MouseEventArgs e)
        {
            LastClickedMarker = null;
            foreach (GMapMarker m in Markers.Markers)
                if (m.LocalArea.Contains(e.Location))
                    LastClickedMarker = m;
            if (e.Button == MouseButtons.Right)
                GetContextMenu(LastClickedMarker).Show(MapControl, e.Location);
        }

        /// <summary>
        /// Moves the clicked marker to the centre of the map.
        /// </summary>
        private void changeLocation_Click(object sender, EventArgs e)
        {
            if (LastClickedMarker != null)
            {
                LastClickedMarker.Position = MapControl.Position;
                MapControl.Invalidate();
            }
        }

        private void CenterOnMarker_Click(object sender, EventArgs e)
        {
            GMapMarker m = LastClickedMarker ?? Markers.Markers.FirstOrDefault();
            if (m != null)
                MapControl.Position = m.Position;
        }

        private void CenterAll_Click(object sender, EventArgs e)
        {
            if (Markers.Markers.Count > 0)
                MapControl.Position = Centre(Markers.Markers.Select(m => m.Position).ToList());
        }

        private void Drill_Click(object sender, EventArgs e)
        {
            Drill((Lib.Olap.Structure.Level)((MenuItem)sender).Tag, MdxElementTransformationType.DrillDownLevel);
        }

        private void miDrillMember_Click(object sender, EventArgs e)
        {
            Drill((Lib.Olap.Structure.Level)((MenuItem)sender).Tag, MdxElementTransformationType.DrillDownMember);
        }

        /// <summary>
        /// Drills from the clicked marker's member down to the level, as miDrillSet_Click does for
        /// the drill on the set.
        /// </summary>
        private void Drill(Lib.Olap.Structure.Level level, MdxElementTransformationType type)
        {
            GeoMember gm = LastClickedMarker.Tag as GeoMember;
            PlayerReport rep = (PlayerReport)Document;
            int axisIndex = ((OlapTable)rep.Data).RowHierarchies.Any(x => x.UniqueName == rep.GeoQuery.GeoHierchyUniqueName) ? 1 : 0;
            Coords targets = new Coords();
            targets.Add(new Coord { AxisIndex = axisIndex, Caption = gm.Caption, Hierarchy = level.Hierarchy.UniqueName, ElementType = CoordType.Level, Level = level.UniqueName, LevelNumber = level.Ordinal, UniqueName = level.UniqueName });
            Coord initiator = new Coord { AxisIndex = axisIndex, Caption = gm.Caption, Hierarchy = level.Hierarchy.UniqueName, ElementType = CoordType.Member, Level = level.UniqueName, LevelNumber = level.Ordinal, UniqueName = gm.UniqueName };
            Commands.Mdx.MdxElementOperationCommand c = new Commands.Mdx.MdxElementOperationCommand((IAnalysis)rep, type, initiator, targets, gm.Caption, rep.DataStructure as Lib.Olap.Structure.IOlapStructure);
            c.Target = GetViewer();
            if (c.Target != null)
                RENDARA.Enqueue(c);
        }

        #endregion

        #region Designer event handlers

        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            MapControl.Invalidate();
        }

        /// <summary>
        /// Names the members whose country is on no polygon.
        /// </summary>
        private void NotFound_Click(object sender, EventArgs e)
        {
            PlayerReport report = document as PlayerReport;
            if (report == null || report.GeoQuery == null)
                return;
            string missing = string.Join("\r\n", report.GeoQuery.Where(gm => PolygonOf(gm) == null).Select(gm => gm.Caption));
            MessageBox.Show(this, missing, NotFound.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void MapControl_OnPositionChanged(PointLatLng point)
        {
            MapControl.Invalidate();
        }

        private void CollapseBottom_Click(object sender, EventArgs e)
        {
            splitContainer3.Panel2Collapsed = !splitContainer3.Panel2Collapsed;
        }

        private void CollapseRight_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel2Collapsed = !splitContainer1.Panel2Collapsed;
        }

        private void CenterAll_MouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = Color.LightSteelBlue;
        }

        private void CenterAll_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = Color.Transparent;
        }

        private void Close_MouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).ForeColor = Color.Red;
        }

        private void Close_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).ForeColor = Color.Black;
        }

        private void ShowTableButton_Click(object sender, EventArgs e)
        {
            ShowReport(VisualizationModeEnum.Table);
        }

        private void CloseConfigButton_Click(object sender, EventArgs e)
        {
            ConfigPanel.Visible = false;
        }

        /// <summary>
        /// Reads a polygon file (SVG, KML, GDT or POLY) into a new layer.
        /// </summary>
        private void AddToNewLayer_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;
                TestPolys(ofd.FileName, true);
            }
            UpdateLayers();
        }

        private void labelLayers_Click(object sender, EventArgs e)
        {
            panelLayers.Visible = !panelLayers.Visible;
        }

        private void labelPoligons_Click(object sender, EventArgs e)
        {
            panelPoligons.Visible = !panelPoligons.Visible;
        }

        /// <summary>
        /// An unchecked layer is taken off the map and put back when checked again.
        /// </summary>
        private void LayersList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            LayerInfo li = (LayerInfo)LayersList.Items[e.Index];
            li.Visible = e.NewValue == CheckState.Checked;
            if (li.Visible && li.Overlay != null && !MapControl.Overlays.Contains(li.Overlay))
                MapControl.Overlays.Add(li.Overlay);
            else if (!li.Visible)
            {
                li.Overlay = MapControl.Overlays.FirstOrDefault(x => x.Id == li.Name);
                if (li.Overlay != null)
                    MapControl.Overlays.Remove(li.Overlay);
            }
            MapControl.Invalidate();
        }

        /// <summary>
        /// An unchecked polygon file hides its polygons (they lose fill and outline).
        /// </summary>
        private void lvPolis_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (ignoreLvChecked)
                return;
            PolisInfo pi = (PolisInfo)e.Item.Tag;
            pi.Visible = e.Item.Checked;
            foreach (GMapPolygon p in Polygons.Polygons.Where(x => (x.Tag as string) == pi.Name))
                p.Stroke = pi.Visible ? new Pen(Color.MidnightBlue, 1) : null;
            ColorPolys();
            foreach (GMapPolygon p in Polygons.Polygons.Where(x => (x.Tag as string) == pi.Name && !pi.Visible))
                p.Fill = null;
            MapControl.Invalidate();
        }

        private void lvPolis_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemovePolygon.Enabled = lvPolis.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Takes the selected layer off the map.
        /// </summary>
        private void btnRemoveTile_Click(object sender, EventArgs e)
        {
            if (LayersList.SelectedItem == null)
                return;
            GMapOverlay o = MapControl.Overlays.FirstOrDefault(fu);
            if (o != null && o != Polygons && o != Markers)
                MapControl.Overlays.Remove(o);
            UpdateLayers();
        }

        /// <summary>
        /// Removes the selected polygon file and its polygons.
        /// </summary>
        private void btnRemovePolygon_Click_1(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvPolis.SelectedItems.Cast<ListViewItem>().ToList())
            {
                PolisInfo pi = (PolisInfo)item.Tag;
                foreach (GMapPolygon p in Polygons.Polygons.Where(x => (x.Tag as string) == pi.Name).ToList())
                    Polygons.Polygons.Remove(p);
                polygonList.Remove(pi.Name);
                lvPolis.Items.Remove(item);
            }
            MapControl.Invalidate();
        }

        #endregion
    }
}
