// Stand-in for ComponentOne C1.Win.C1Chart.C1Chart: a chart control holding the chart model
// and drawing it with ZedGraph (bars, lines, areas, pies, polar and radar charts, stacked or
// not, inverted or not; axes, legend, header/footer, point styles, trend lines, alarm zones and
// label tooltips). The layout is saved and read back in the stand-in's own text form (see
// ChartText).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ZedGraph;

namespace C1.Win.C1Chart
{
    /// <summary>The chart control. Changes to the model show at the next paint (Invalidate).</summary>
    public class C1Chart : Control, ISupportInitialize
    {
        Area chartArea;
        ChartGroupsCollection chartGroups;
        Title header, footer;
        Legend legend;
        Style style;
        ChartLabels chartLabels;
        VisualEffects visualEffects;
        readonly ChartToolTip toolTip = new ChartToolTip();
        System.Windows.Forms.ToolTip tip;
        GraphPane lastPane;
        string lastTip;

        public C1Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Reset();
        }

        /// <summary>Puts every part of the model back to its defaults.</summary>
        public void Reset()
        {
            chartArea = new Area();
            chartArea.AxisX.chart = chartArea.AxisY.chart = this;
            chartGroups = new ChartGroupsCollection();
            header = new Title { Visible = true, Compass = CompassEnum.North };
            header.Style.Font = new Font("Tahoma", 10f, FontStyle.Bold);
            footer = new Title { Compass = CompassEnum.South };
            legend = new Legend();
            style = new Style { BackColor = SystemColors.Control, BackColor2 = SystemColors.Control };
            chartLabels = new ChartLabels();
            visualEffects = new VisualEffects();
            Invalidate();
        }

        #region Model

        public Area ChartArea
        {
            get { return chartArea; }
        }

        public ChartGroupsCollection ChartGroups
        {
            get { return chartGroups; }
        }

        public Title Header
        {
            get { return header; }
        }

        public Title Footer
        {
            get { return footer; }
        }

        public Legend Legend
        {
            get { return legend; }
        }

        /// <summary>Style of the whole chart (background and border).</summary>
        public Style Style
        {
            get { return style; }
        }

        public ChartLabels ChartLabels
        {
            get { return chartLabels; }
        }

        public VisualEffects VisualEffects
        {
            get { return visualEffects; }
        }

        /// <summary>Tooltips of the labels attached to data points.</summary>
        public ChartToolTip ToolTip
        {
            get { return toolTip; }
        }

        /// <summary>The layout as text; setting it (when not empty) loads that layout.</summary>
        [DefaultValue(null)]
        public string PropBag
        {
            get { return SaveChartToString(); }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    LoadChartFromString(value);
            }
        }

        public bool UseDoubleBuffer
        {
            get { return DoubleBuffered; }
            set { DoubleBuffered = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        /// <summary>The whole layout (settings and data) as text.</summary>
        public string SaveChartToString()
        {
            return ChartText.Save(Roots());
        }

        /// <summary>Replaces the layout by one SaveChartToString wrote.</summary>
        public void LoadChartFromString(string layout)
        {
            Reset();
            Dictionary<string, object> roots = Roots().ToDictionary(kv => kv.Key, kv => kv.Value);
            ChartText.Load(layout, name =>
            {
                object o;
                return roots.TryGetValue(name, out o) ? o : null;
            });
            Invalidate();
        }

        IEnumerable<KeyValuePair<string, object>> Roots()
        {
            yield return new KeyValuePair<string, object>("ChartArea", chartArea);
            yield return new KeyValuePair<string, object>("ChartGroups", chartGroups);
            yield return new KeyValuePair<string, object>("Header", header);
            yield return new KeyValuePair<string, object>("Footer", footer);
            yield return new KeyValuePair<string, object>("Legend", legend);
            yield return new KeyValuePair<string, object>("Style", style);
            yield return new KeyValuePair<string, object>("ChartLabels", chartLabels);
            yield return new KeyValuePair<string, object>("VisualEffects", visualEffects);
        }

        /// <summary>Range of the data along X or Y (stacked groups add up; 100% stacking gives 0..100).</summary>
        internal Tuple<double, double> DataRange(bool isX)
        {
            double min = double.MaxValue, max = double.MinValue;
            foreach (ChartGroup g in chartGroups)
            {
                List<ChartDataSeries> series = g.ChartData.SeriesList.Where(s => s.Display).ToList();
                if (series.Count == 0)
                    continue;
                if (!isX && g.Stacked && g.ChartType != Chart2DTypeEnum.Pie)
                {
                    if (g.Is100Percent)
                    {
                        min = Math.Min(min, 0);
                        max = Math.Max(max, 100);
                        continue;
                    }
                    int n = series.Max(s => s.Y.Length);
                    for (int i = 0; i < n; i++)
                    {
                        double pos = 0, neg = 0;
                        foreach (ChartDataSeries s in series)
                        {
                            double v = i < s.Y.Length ? s.Y.values[i] : double.NaN;
                            if (IsHole(v)) continue;
                            if (v >= 0) pos += v; else neg += v;
                        }
                        min = Math.Min(min, neg);
                        max = Math.Max(max, pos);
                    }
                    continue;
                }
                foreach (ChartDataSeries s in series)
                    foreach (double v in (isX ? s.X : s.Y).values)
                        if (!IsHole(v))
                        {
                            min = Math.Min(min, v);
                            max = Math.Max(max, v);
                        }
            }
            if (min > max)
                return Tuple.Create(0.0, 0.0);
            return Tuple.Create(min, max);
        }

        internal static bool IsHole(double v)
        {
            return double.IsNaN(v) || double.IsInfinity(v) || v == double.MaxValue;
        }

        #endregion

        #region Properties dialog

        /// <summary>Opens a dialog where the chart's parts can be edited; the chart redraws on close.</summary>
        public void ShowProperties(DesignerDialogEnum pages)
        {
            using (Form f = new Form())
            {
                PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
                f.Text = "Chart";
                f.Size = new Size(520, 560);
                f.Controls.Add(grid);
                ListBox parts = new ListBox { Dock = DockStyle.Left, Width = 110 };
                object[] objs = { chartArea, chartArea.AxisX, chartArea.AxisY, chartArea.PlotArea, chartGroups.Group0, chartGroups.Group1, header, footer, legend, style };
                string[] names = { "Chart area", "X axis", "Y axis", "Plot area", "Group 0", "Group 1", "Header", "Footer", "Legend", "Chart style" };
                parts.Items.AddRange(names);
                parts.SelectedIndexChanged += delegate { grid.SelectedObject = objs[Math.Max(0, parts.SelectedIndex)]; };
                f.Controls.Add(parts);
                parts.SelectedIndex = 0;
                f.ShowDialog(FindForm());
            }
            Invalidate();
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        /// <summary>Draws the chart into a rectangle of any Graphics.</summary>
        public void Draw(Graphics g, Rectangle rect)
        {
            if (rect.Width < 2 || rect.Height < 2)
                return;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            FillRect(g, rect, style.BackColor, style.BackColor2, style.GradientStyle, style.HatchStyle);
            Rectangle r = rect;
            DrawTitle(g, header, ref r);
            DrawTitle(g, footer, ref r);
            if (chartArea.SizeDefault.Width > 0) r.Width = Math.Min(r.Width, chartArea.SizeDefault.Width);
            if (chartArea.SizeDefault.Height > 0) r.Height = Math.Min(r.Height, chartArea.SizeDefault.Height);
            if (chartArea.LocationDefault.X >= 0) r.X = rect.X + chartArea.LocationDefault.X;
            if (chartArea.LocationDefault.Y >= 0) r.Y = rect.Y + chartArea.LocationDefault.Y;
            if (r.Width > 4 && r.Height > 4)
            {
                GraphPane pane = BuildPane(r);
                pane.AxisChange(g);
                KeepRound(pane);
                AddAlarmZones(pane);
                pane.Draw(g);
                DrawPieHole(g, pane);
                lastPane = pane;
            }
            DrawBorder(g, rect, style.Border);
        }

        GraphPane BuildPane(Rectangle r)
        {
            GraphPane pane = new GraphPane(new RectangleF(r.X, r.Y, r.Width, r.Height), string.Empty, string.Empty, string.Empty);
            pane.IsFontsScaled = false;
            pane.IsPenWidthScaled = false;
            pane.Title.IsVisible = false;
            pane.Border.IsVisible = chartArea.Style.Border.BorderStyle != BorderStyleEnum.None;
            pane.Border.Color = chartArea.Style.Border.Color;
            pane.Fill = MakeFill(chartArea.Style.BackColor, chartArea.Style.BackColor2, chartArea.Style.GradientStyle, chartArea.Style.HatchStyle);
            PlotRegion plot = chartArea.PlotArea;
            pane.Chart.Fill = MakeFill(plot.BackColor, plot.BackColor2, plot.GradientStyle, plot.HatchStyle);
            pane.Chart.Border.IsVisible = plot.Boxed;
            pane.Chart.Border.Color = plot.ForeColor;
            pane.Margin.Left = chartArea.Margins.Left;
            pane.Margin.Right = chartArea.Margins.Right;
            pane.Margin.Top = chartArea.Margins.Top;
            pane.Margin.Bottom = chartArea.Margins.Bottom;
            SetupLegend(pane);

            bool inv = chartArea.Inverted;
            ChartGroup g0 = chartGroups.Group0;
            bool round = g0.ChartType == Chart2DTypeEnum.Pie || g0.ChartType == Chart2DTypeEnum.Polar || g0.ChartType == Chart2DTypeEnum.Radar;
            // The zed axes that stand for the chart's X and Y axes.
            bool x2 = !inv ? chartArea.AxisX.Compass == CompassEnum.North : chartArea.AxisY.Compass == CompassEnum.North;
            bool y2 = !inv ? chartArea.AxisY.Compass == CompassEnum.East : chartArea.AxisX.Compass == CompassEnum.East;
            ZedGraph.Axis zxh = x2 ? (ZedGraph.Axis)pane.X2Axis : pane.XAxis;
            ZedGraph.Axis zyv = y2 ? (ZedGraph.Axis)pane.Y2Axis : pane.YAxis;
            foreach (ZedGraph.Axis a in new ZedGraph.Axis[] { pane.XAxis, pane.X2Axis, pane.YAxis, pane.Y2Axis })
                a.IsVisible = false;
            ZedGraph.Axis zx = inv ? zyv : zxh, zy = inv ? zxh : zyv;
            if (!round)
            {
                SetupAxis(zx, chartArea.AxisX);
                SetupAxis(zy, chartArea.AxisY);
                if (!chartArea.AxisY.AutoOrigin) { zx.Cross = chartArea.AxisY.Origin; zx.CrossAuto = false; }
                if (!chartArea.AxisX.AutoOrigin) { zy.Cross = chartArea.AxisX.Origin; zy.CrossAuto = false; }
            }

            for (int gi = 0; gi < chartGroups.Count; gi++)
            {
                ChartGroup grp = chartGroups[gi];
                if (grp.ChartData.SeriesList.Count == 0)
                    continue;
                if (grp.ChartType == Chart2DTypeEnum.Pie)
                    AddPie(pane, grp, gi);
                else if (grp.ChartType == Chart2DTypeEnum.Polar || grp.ChartType == Chart2DTypeEnum.Radar)
                    AddRadar(pane, grp);
                else
                    AddSeries(pane, grp, gi, inv, x2, y2);
            }
            return pane;
        }

        void SetupLegend(GraphPane pane)
        {
            ZedGraph.Legend l = pane.Legend;
            l.IsVisible = legend.Visible;
            l.Position = legend.Compass == CompassEnum.North ? LegendPos.Top
                : legend.Compass == CompassEnum.South ? LegendPos.Bottom
                : legend.Compass == CompassEnum.West ? LegendPos.Left : LegendPos.Right;
            l.IsHStack = legend.Orientation == LegendOrientationEnum.Horizontal || legend.Orientation == LegendOrientationEnum.HorizontalVariableItemWidth
                || legend.Orientation == LegendOrientationEnum.Auto && (legend.Compass == CompassEnum.North || legend.Compass == CompassEnum.South);
            l.IsReverse = legend.Reversed;
            l.FontSpec = MakeFont(legend.Style.Font, legend.Style.ForeColor);
            l.Fill = MakeFill(legend.Style.BackColor, legend.Style.BackColor2, legend.Style.GradientStyle, legend.Style.HatchStyle);
            l.Border.IsVisible = legend.Style.Border.BorderStyle != BorderStyleEnum.None;
            l.Border.Color = legend.Style.Border.Color;
        }

        void SetupAxis(ZedGraph.Axis z, Axis a)
        {
            z.IsVisible = a.Visible;
            z.Color = a.ForeColor;
            z.Title.Text = a.Text ?? string.Empty;
            z.Title.IsVisible = !string.IsNullOrEmpty(a.Text);
            ApplyFont(z.Title.FontSpec, a.Font, a.ForeColor);
            z.Scale.IsReverse = a.Reversed;
            // Automatic limits are the data's own (as Min and Max report them); a category axis
            // of bars gets half a step more on each side so the outer bars show whole, and their
            // value axis reaches zero, where the bars stand, so the smallest bar shows too.
            double min = a.Min, max = a.Max;
            bool bars = chartGroups.Any(g => g.ChartType == Chart2DTypeEnum.Bar && g.ChartData.SeriesList.Count > 0);
            if (a.isX && bars)
            {
                double pad = 0.5 * XStep();
                if (a.AutoMin) min -= pad;
                if (a.AutoMax) max += pad;
            }
            else if (bars)
            {
                if (a.AutoMin) min = Math.Min(min, 0);
                if (a.AutoMax) max = Math.Max(max, 0);
            }
            if (min == max)
            {
                min -= 1;
                max += 1;
            }
            z.Scale.Min = min;
            z.Scale.Max = max;
            // The labels show the values themselves, not values scaled by a power of ten.
            z.Scale.MagAuto = false;
            if (a.UnitMajor > 0) z.Scale.MajorStep = a.UnitMajor;
            if (a.UnitMinor > 0) z.Scale.MinorStep = a.UnitMinor;
            ApplyFont(z.Scale.FontSpec, a.Font, a.ForeColor);
            z.Scale.FontSpec.Angle += a.AnnotationRotation;
            z.Scale.IsVisible = a.TickLabels != TickLabelsEnum.None;
            if (!string.IsNullOrEmpty(a.AnnoFormatString))
                z.Scale.Format = a.AnnoFormatString;
            SetTics(z.MajorTic, a.TickMajor, a.Thickness);
            SetTics(z.MinorTic, a.TickMinor, a.Thickness);
            z.MajorGrid.IsZeroLine = false;
            z.MajorGrid.IsVisible = a.GridMajor.Visible;
            z.MajorGrid.Color = a.GridMajor.Color;
            z.MinorGrid.IsVisible = a.GridMinor.Visible;
            z.MinorGrid.Color = a.GridMinor.Color;
            if (a.AnnoMethod == AnnotationMethodEnum.ValueLabels)
            {
                if (a.UnitMajor <= 0) z.Scale.MajorStep = 1;
                List<ValueLabel> labels = a.ValueLabels.ToList();
                z.ScaleFormatEvent += (pane, axis, val, index) =>
                {
                    ValueLabel v = labels.FirstOrDefault(l => Math.Abs(l.NumericValue - val) < 1e-9);
                    return v == null ? string.Empty : v.Text;
                };
            }
        }

        /// <summary>Smallest distance between neighbouring X values (1 when there are fewer than two).</summary>
        double XStep()
        {
            List<double> xs = chartGroups.SelectMany(g => g.ChartData.SeriesList).SelectMany(s => s.X.values)
                .Where(v => !IsHole(v)).Distinct().OrderBy(v => v).ToList();
            double step = double.MaxValue;
            for (int i = 1; i < xs.Count; i++)
                step = Math.Min(step, xs[i] - xs[i - 1]);
            return step == double.MaxValue ? 1 : step;
        }

        static void SetTics(MinorTic t, TickMarksEnum kind, int width)
        {
            t.IsOpposite = false;
            t.IsInside = kind == TickMarksEnum.Inside || kind == TickMarksEnum.Cross;
            t.IsOutside = kind == TickMarksEnum.Outside || kind == TickMarksEnum.Cross;
            t.PenWidth = Math.Max(1, width);
        }

        void AddSeries(GraphPane pane, ChartGroup grp, int groupIndex, bool inv, bool x2, bool y2)
        {
            List<ChartDataSeries> list = grp.ChartData.SeriesList.items;
            int visible = list.Count(s => s.Display);
            if (grp.ChartType == Chart2DTypeEnum.Bar)
            {
                pane.BarSettings.Type = grp.Stacked ? (grp.Is100Percent ? BarType.PercentStack : BarType.Stack) : BarType.Cluster;
                pane.BarSettings.Base = inv ? BarBase.Y : BarBase.X;
                int cw = Math.Max(1, Math.Min(100, grp.Bar.ClusterWidth));
                pane.BarSettings.MinBarGap = 0;
                pane.BarSettings.MinClusterGap = (grp.Stacked ? 1 : Math.Max(1, visible)) * (100f - cw) / cw;
            }
            else if (grp.Stacked)
                pane.LineType = LineType.Stack;
            for (int si = 0; si < list.Count; si++)
            {
                ChartDataSeries s = list[si];
                if (!s.Display)
                    continue;
                PointPairList pts = new PointPairList();
                for (int i = 0; i < s.Y.Length; i++)
                {
                    double x = i < s.X.Length ? s.X.values[i] : i, y = s.Y.values[i];
                    if (IsHole(x) || IsHole(y))
                    {
                        // Stacks keep their other layers where one series has a hole.
                        if (grp.Stacked && !IsHole(x))
                            y = 0;
                        else
                        {
                            pts.Add(PointPair.Missing, PointPair.Missing, i);
                            continue;
                        }
                    }
                    if (grp.Is100Percent && grp.ChartType != Chart2DTypeEnum.Bar)
                        y = Percent(list, si, i, y);
                    if (inv) pts.Add(y, x, i); else pts.Add(x, y, i);
                }
                Color[] pointColors = PointColors(grp, si, s);
                string label = s.LegendEntry ? s.Label : string.Empty;
                CurveItem curve;
                if (grp.ChartType == Chart2DTypeEnum.Bar)
                {
                    BarItem bar = pane.AddBar(label, pts, s.FillStyle.Color1);
                    bar.Bar.Fill = pointColors != null ? ByPoint(pointColors) : SeriesFill(s.FillStyle, inv);
                    bar.Bar.Border.IsVisible = grp.ShowOutline;
                    curve = bar;
                }
                else
                {
                    LineItem line = pane.AddCurve(label, pts, s.LineStyle.Color, SymbolType.None);
                    line.Line.Width = Math.Max(1, s.LineStyle.Thickness);
                    line.Line.Style = Dash(s.LineStyle.Pattern);
                    if (grp.ChartType == Chart2DTypeEnum.Area)
                        line.Line.Fill = SeriesFill(s.FillStyle, !inv);
                    else
                        SetSymbol(line.Symbol, s.SymbolStyle, pointColors);
                    curve = line;
                }
                curve.Label.IsVisible = s.LegendEntry && !string.IsNullOrEmpty(s.Label);
                curve.IsX2Axis = x2;
                curve.IsY2Axis = y2;
                curve.Tag = new int[] { groupIndex, si };
            }
            foreach (TrendLine t in grp.ChartData.TrendsList)
                AddTrend(pane, grp, t, inv, x2, y2);
            foreach (Label l in chartLabels.LabelsCollection)
                if (l.Visible && !string.IsNullOrEmpty(l.Text) && l.AttachMethod == AttachMethodEnum.DataIndex
                    && l.AttachMethodData.GroupIndex == groupIndex && l.AttachMethodData.SeriesIndex < list.Count)
                {
                    ChartDataSeries s = list[l.AttachMethodData.SeriesIndex];
                    int pi = l.AttachMethodData.PointIndex;
                    if (pi < 0 || pi >= s.Y.Length || IsHole(s.Y.values[pi]))
                        continue;
                    double x = pi < s.X.Length ? s.X.values[pi] : pi, y = s.Y.values[pi];
                    TextObj text = new TextObj(l.Text, inv ? y : x, inv ? x : y);
                    text.FontSpec = MakeFont(chartLabels.DefaultLabelStyle.Font, chartLabels.DefaultLabelStyle.ForeColor);
                    text.Location.AlignV = AlignV.Bottom;
                    pane.GraphObjList.Add(text);
                }
        }

        static double Percent(List<ChartDataSeries> list, int si, int i, double y)
        {
            double total = 0;
            foreach (ChartDataSeries s in list)
                if (s.Display && i < s.Y.Length && !IsHole(s.Y.values[i]))
                    total += Math.Abs(s.Y.values[i]);
            return total == 0 ? 0 : y * 100 / total;
        }

        /// <summary>Per-point colours where point styles apply to the series, else null.</summary>
        Color[] PointColors(ChartGroup grp, int si, ChartDataSeries s)
        {
            Color[] colors = null;
            bool fill = grp.ChartType == Chart2DTypeEnum.Bar || grp.ChartType == Chart2DTypeEnum.Pie;
            foreach (PointStyle ps in grp.ChartData.PointStylesList)
                foreach (int pi in SelectedPoints(grp, ps, si, s))
                {
                    if (colors == null)
                    {
                        colors = new Color[s.Y.Length];
                        Color baseColor = fill ? Alpha(s.FillStyle.Color1, s.FillStyle.Alpha) : s.SymbolStyle.Color;
                        for (int i = 0; i < colors.Length; i++)
                            colors[i] = baseColor;
                    }
                    colors[pi] = fill ? Alpha(ps.FillStyle.Color1, ps.FillStyle.Alpha) : ps.SymbolStyle.Color;
                }
            return colors;
        }

        IEnumerable<int> SelectedPoints(ChartGroup grp, PointStyle ps, int si, ChartDataSeries s)
        {
            List<double> y = s.Y.values;
            switch (ps.Selection)
            {
                case PointStyleSelectionEnum.SeriesMaxY:
                case PointStyleSelectionEnum.SeriesMinY:
                    if (ps.SeriesIndex >= 0 && ps.SeriesIndex != si)
                        yield break;
                    int best = -1;
                    for (int i = 0; i < y.Count; i++)
                        if (!IsHole(y[i]) && (best < 0 || (ps.Selection == PointStyleSelectionEnum.SeriesMaxY ? y[i] > y[best] : y[i] < y[best])))
                            best = i;
                    if (best >= 0)
                        yield return best;
                    break;
                case PointStyleSelectionEnum.ChartMaxY:
                case PointStyleSelectionEnum.ChartMinY:
                    double sign = ps.Selection == PointStyleSelectionEnum.ChartMaxY ? -1 : 1;
                    double min = double.MaxValue;
                    int minSeries = -1, minPoint = -1;
                    List<ChartDataSeries> all = grp.ChartData.SeriesList.items;
                    for (int k = 0; k < all.Count; k++)
                        for (int i = 0; i < all[k].Y.Length; i++)
                            if (!IsHole(all[k].Y.values[i]) && sign * all[k].Y.values[i] < min)
                            {
                                min = sign * all[k].Y.values[i];
                                minSeries = k;
                                minPoint = i;
                            }
                    if (minSeries == si)
                        yield return minPoint;
                    break;
                default:
                    if (ps.SeriesIndex != si)
                        yield break;
                    if (ps.PointIndex < 0)
                        for (int i = 0; i < y.Count; i++)
                            yield return i;
                    else if (ps.PointIndex < y.Count)
                        yield return ps.PointIndex;
                    break;
            }
        }

        /// <summary>A fill that takes the i-th colour for the point whose Z is i.</summary>
        static Fill ByPoint(Color[] colors)
        {
            if (colors.Length == 1)
                return new Fill(colors[0]);
            Fill f = new Fill(colors);
            f.Type = FillType.GradientByZ;
            f.SecondaryValueGradientColor = Color.Empty;
            f.RangeMin = 0;
            f.RangeMax = colors.Length - 1;
            return f;
        }

        static void SetSymbol(Symbol sym, SymbolStyle ss, Color[] pointColors)
        {
            sym.Type = ss.Shape == SymbolShapeEnum.Box ? SymbolType.Square
                : ss.Shape == SymbolShapeEnum.Circle || ss.Shape == SymbolShapeEnum.Dot ? SymbolType.Circle
                : ss.Shape == SymbolShapeEnum.Diamond ? SymbolType.Diamond
                : ss.Shape == SymbolShapeEnum.Cross ? SymbolType.Plus
                : ss.Shape == SymbolShapeEnum.Star ? SymbolType.Star
                : ss.Shape == SymbolShapeEnum.HorizontalLine ? SymbolType.HDash
                : ss.Shape == SymbolShapeEnum.VerticalLine ? SymbolType.VDash : SymbolType.None;
            sym.IsVisible = ss.Shape != SymbolShapeEnum.None;
            sym.Size = ss.Shape == SymbolShapeEnum.Dot ? Math.Min(ss.Size, 3) : ss.Size;
            sym.Fill = pointColors != null ? ByPoint(pointColors) : new Fill(ss.Color);
            sym.Border.Color = ss.OutlineColor;
            sym.Border.Width = Math.Max(1, ss.OutlineWidth);
            sym.Border.IsVisible = ss.OutlineWidth > 0;
        }

        /// <summary>
        /// A slice per point, in its point style's colour (else the series'), named by its X value
        /// label (after the series' name when there are more series), showing its value when a
        /// label is attached to the point.
        /// </summary>
        void AddPie(GraphPane pane, ChartGroup grp, int groupIndex)
        {
            List<ChartDataSeries> list = grp.ChartData.SeriesList.items;
            for (int si = 0; si < list.Count; si++)
            {
                ChartDataSeries s = list[si];
                if (!s.Display)
                    continue;
                Color[] colors = PointColors(grp, si, s);
                for (int i = 0; i < s.Y.Length; i++)
                {
                    if (IsHole(s.Y.values[i]))
                        continue;
                    ValueLabel v = chartArea.AxisX.ValueLabels.FirstOrDefault(l => i < s.X.Length && l.NumericValue == s.X.values[i]);
                    string name = v == null ? s.Label : list.Count > 1 ? s.Label + " - " + v.Text : v.Text;
                    PieItem slice = pane.AddPieSlice(s.Y.values[i], s.FillStyle.Color1, grp.Pie.OtherOffset / 100.0, s.LegendEntry ? name : string.Empty);
                    slice.Fill = colors != null ? new Fill(colors[i]) : SeriesFill(s.FillStyle, false);
                    slice.Border.IsVisible = grp.ShowOutline;
                    slice.LabelType = chartLabels.LabelsCollection.Any(l => l.Visible && l.AttachMethod == AttachMethodEnum.DataIndex
                        && l.AttachMethodData.GroupIndex == groupIndex && l.AttachMethodData.SeriesIndex == si && l.AttachMethodData.PointIndex == i)
                        ? PieLabelType.Value : PieLabelType.None;
                }
            }
        }

        /// <summary>
        /// A polar or radar chart: each series a closed line round the centre, its point i at i/n
        /// of the turn (from the top, clockwise) as far out as its value, over a round grid with
        /// a spoke per point named by the X value label at i.
        /// </summary>
        void AddRadar(GraphPane pane, ChartGroup grp)
        {
            List<ChartDataSeries> list = grp.ChartData.SeriesList.Where(s => s.Display).ToList();
            int n = list.Select(s => s.Y.Length).DefaultIfEmpty(0).Max();
            double r = list.SelectMany(s => s.Y.values).Where(v => !IsHole(v)).Select(Math.Abs).DefaultIfEmpty(0).Max();
            if (r == 0)
                r = 1;
            Func<int, double, PointPair> at = (i, v) => new PointPair(v * Math.Sin(2 * Math.PI * i / n), v * Math.Cos(2 * Math.PI * i / n));
            for (int k = 1; k <= 4; k++)
            {
                EllipseObj ring = new EllipseObj(-r * k / 4, r * k / 4, r * k / 2, r * k / 2, Color.LightGray, Color.Empty);
                ring.Fill.IsVisible = false;
                ring.ZOrder = ZOrder.E_BehindCurves;
                pane.GraphObjList.Add(ring);
            }
            for (int i = 0; i < n; i++)
            {
                PointPair end = at(i, r);
                pane.GraphObjList.Add(new LineObj(Color.LightGray, 0, 0, end.X, end.Y) { ZOrder = ZOrder.E_BehindCurves });
                ValueLabel v = chartArea.AxisX.ValueLabels.FirstOrDefault(l => l.NumericValue == i);
                if (v != null)
                    pane.GraphObjList.Add(new TextObj(v.Text, end.X * 1.12, end.Y * 1.12) { FontSpec = MakeFont(chartArea.AxisX.Font, chartArea.AxisX.ForeColor) });
            }
            foreach (ChartDataSeries s in list)
            {
                PointPairList pts = new PointPairList();
                for (int i = 0; i < s.Y.Length; i++)
                    pts.Add(IsHole(s.Y.values[i]) ? new PointPair(PointPair.Missing, PointPair.Missing) : at(i, s.Y.values[i]));
                if (pts.Count > 0)
                    pts.Add(pts[0].Clone());
                LineItem line = pane.AddCurve(s.LegendEntry ? s.Label : string.Empty, pts, s.LineStyle.Color, SymbolType.None);
                line.Line.Width = Math.Max(1, s.LineStyle.Thickness);
                line.Line.Style = Dash(s.LineStyle.Pattern);
                SetSymbol(line.Symbol, s.SymbolStyle, null);
                line.Label.IsVisible = s.LegendEntry && !string.IsNullOrEmpty(s.Label);
            }
            pane.XAxis.Scale.Min = pane.YAxis.Scale.Min = -1.25 * r;
            pane.XAxis.Scale.Max = pane.YAxis.Scale.Max = 1.25 * r;
        }

        /// <summary>Widens the X or the Y range of a polar or radar chart so that its rings are round.</summary>
        void KeepRound(GraphPane pane)
        {
            Chart2DTypeEnum type = chartGroups.Group0.ChartType;
            if (type != Chart2DTypeEnum.Polar && type != Chart2DTypeEnum.Radar)
                return;
            double k = pane.Chart.Rect.Width / pane.Chart.Rect.Height;
            ZedGraph.Scale scale = k > 1 ? pane.XAxis.Scale : pane.YAxis.Scale;
            scale.Min *= Math.Max(k, 1 / k);
            scale.Max *= Math.Max(k, 1 / k);
        }

        /// <summary>Adds a trend computed from one series (average, minimum, maximum, moving average, or logarithmic, polynomial, exponential, power or Fourier fit).</summary>
        void AddTrend(GraphPane pane, ChartGroup grp, TrendLine t, bool inv, bool x2, bool y2)
        {
            if (t.SeriesIndex < 0 || t.SeriesIndex >= grp.ChartData.SeriesList.Count)
                return;
            ChartDataSeries s = grp.ChartData.SeriesList[t.SeriesIndex];
            List<double> xs = new List<double>(), ys = new List<double>();
            for (int i = 0; i < s.Y.Length; i++)
            {
                double x = i < s.X.Length ? s.X.values[i] : i, y = s.Y.values[i];
                if (IsHole(x) || IsHole(y))
                    continue;
                xs.Add(x);
                ys.Add(y);
            }
            if (ys.Count == 0)
                return;
            double x0 = xs.Min(), x1 = xs.Max() + t.ForecastForward;
            PointPairList pts = new PointPairList();
            switch (t.TrendLineType)
            {
                case TrendLineTypeEnum.Average:
                case TrendLineTypeEnum.Minimum:
                case TrendLineTypeEnum.Maximum:
                    double level = t.TrendLineType == TrendLineTypeEnum.Average ? ys.Average()
                        : t.TrendLineType == TrendLineTypeEnum.Minimum ? ys.Min() : ys.Max();
                    pts.Add(x0, level);
                    pts.Add(x1, level);
                    break;
                case TrendLineTypeEnum.MovingAverage:
                    int period = Math.Max(1, t.Period);
                    for (int i = period - 1; i < ys.Count; i++)
                        pts.Add(xs[i], ys.Skip(i - period + 1).Take(period).Average());
                    break;
                case TrendLineTypeEnum.Polynom:
                case TrendLineTypeEnum.Exponent:
                case TrendLineTypeEnum.Power:
                case TrendLineTypeEnum.Fourier:
                case TrendLineTypeEnum.Log:
                    // Least squares fit of a polynomial of order 2, of y = a e^(bx) as ln y = ln a + b x
                    // (y > 0), of y = a x^b as ln y = ln a + b ln x (x, y > 0), of the Fourier series
                    // a0 + a1 cos x + b1 sin x, or of y = a + b ln x (x > 0).
                    bool exp = t.TrendLineType == TrendLineTypeEnum.Exponent, pow = t.TrendLineType == TrendLineTypeEnum.Power;
                    bool log = t.TrendLineType == TrendLineTypeEnum.Log;
                    List<int> fit = Enumerable.Range(0, xs.Count).Where(i => (!exp && !pow || ys[i] > 0) && (!pow && !log || xs[i] > 0)).ToList();
                    Func<double, double>[] basis = t.TrendLineType == TrendLineTypeEnum.Polynom ? new Func<double, double>[] { v => 1, v => v, v => v * v }
                        : t.TrendLineType == TrendLineTypeEnum.Fourier ? new Func<double, double>[] { v => 1, Math.Cos, Math.Sin }
                        : new Func<double, double>[] { v => 1, exp ? (Func<double, double>)(v => v) : Math.Log };
                    double[] c = Fit(fit.Select(i => xs[i]).ToList(), fit.Select(i => exp || pow ? Math.Log(ys[i]) : ys[i]).ToList(), basis);
                    if (c == null)
                        return;
                    double from = fit.Min(i => xs[i]);
                    for (int k = 0; k <= 20; k++)
                    {
                        double x = from + (x1 - from) * k / 20, y = Enumerable.Range(0, c.Length).Sum(j => c[j] * basis[j](x));
                        pts.Add(x, exp || pow ? Math.Exp(y) : y);
                    }
                    break;
            }
            if (inv)
                foreach (PointPair p in pts)
                {
                    double tmp = p.X;
                    p.X = p.Y;
                    p.Y = tmp;
                }
            string label = t.LegendEntry ? (string.IsNullOrEmpty(t.Text) ? t.TrendLineType.ToString() : t.Text) : string.Empty;
            LineItem line = pane.AddCurve(label, pts, t.LineStyle.Color, SymbolType.None);
            line.Line.Width = Math.Max(1, t.LineStyle.Thickness);
            line.Line.Style = Dash(t.LineStyle.Pattern);
            line.Label.IsVisible = t.LegendEntry;
            line.IsX2Axis = x2;
            line.IsY2Axis = y2;
        }

        /// <summary>Least squares coefficients of the basis functions over the points (normal equations
        /// solved by elimination); null where the points don't fix them.</summary>
        static double[] Fit(List<double> xs, List<double> ys, Func<double, double>[] basis)
        {
            int m = basis.Length;
            double[,] a = new double[m, m + 1];
            for (int p = 0; p < xs.Count; p++)
                for (int i = 0; i < m; i++)
                {
                    for (int j = 0; j < m; j++)
                        a[i, j] += basis[i](xs[p]) * basis[j](xs[p]);
                    a[i, m] += basis[i](xs[p]) * ys[p];
                }
            for (int i = 0; i < m; i++)
            {
                int pivot = Enumerable.Range(i, m - i).OrderByDescending(r => Math.Abs(a[r, i])).First();
                if (Math.Abs(a[pivot, i]) < 1e-9)
                    return null;
                for (int j = 0; j <= m; j++)
                {
                    double tmp = a[i, j];
                    a[i, j] = a[pivot, j];
                    a[pivot, j] = tmp;
                }
                for (int r = 0; r < m; r++)
                    for (int j = m; j >= i && r != i; j--)
                        a[r, j] -= a[r, i] / a[i, i] * a[i, j];
            }
            return Enumerable.Range(0, m).Select(i => a[i, m] / a[i, i]).ToArray();
        }

        void AddAlarmZones(GraphPane pane)
        {
            bool inv = chartArea.Inverted;
            foreach (AlarmZone z in chartArea.PlotArea.AlarmZones)
            {
                if (!z.Visible)
                    continue;
                double lo = Math.Min(z.LowerExtent, z.UpperExtent), hi = Math.Max(z.LowerExtent, z.UpperExtent);
                BoxObj box = inv ? new BoxObj(lo, 0, hi - lo, 1, z.ForeColor, z.BackColor) : new BoxObj(0, hi, 1, hi - lo, z.ForeColor, z.BackColor);
                box.Location.CoordinateFrame = inv ? CoordType.XScaleYChartFraction : CoordType.XChartFractionYScale;
                box.ZOrder = ZOrder.E_BehindCurves;
                box.IsClippedToChartRect = true;
                pane.GraphObjList.Add(box);
            }
        }

        /// <summary>Cuts the hole of a doughnut (Pie.InnerRadius percent of the radius) out of the pie.</summary>
        void DrawPieHole(Graphics g, GraphPane pane)
        {
            ChartGroup grp = chartGroups.Group0;
            if (grp.ChartType != Chart2DTypeEnum.Pie || grp.Pie.InnerRadius <= 0 || grp.ChartData.SeriesList.Count == 0)
                return;
            RectangleF pie = PieItem.CalcPieRect(g, pane, pane.CalcScaleFactor(), pane.Chart.Rect);
            float k = Math.Min(100, grp.Pie.InnerRadius) / 100f;
            RectangleF hole = RectangleF.Inflate(pie, -pie.Width * (1 - k) / 2, -pie.Height * (1 - k) / 2);
            PlotRegion plot = chartArea.PlotArea;
            Color back = plot.BackColor.A > 0 ? plot.BackColor : chartArea.Style.BackColor.A > 0 ? chartArea.Style.BackColor : style.BackColor;
            using (Brush b = new SolidBrush(back))
                g.FillEllipse(b, hole);
            if (grp.ShowOutline)
                g.DrawEllipse(Pens.Black, hole);
        }

        void DrawTitle(Graphics g, Title t, ref Rectangle r)
        {
            if (!t.Visible || string.IsNullOrEmpty(t.Text))
                return;
            SizeF size = g.MeasureString(t.Text, t.Style.Font, r.Width);
            int h = (int)Math.Ceiling(size.Height) + 4;
            bool top = t.Compass != CompassEnum.South;
            Rectangle tr = new Rectangle(r.X, top ? r.Y : r.Bottom - h, r.Width, h);
            FillRect(g, tr, t.Style.BackColor, t.Style.BackColor2, t.Style.GradientStyle, t.Style.HatchStyle);
            using (StringFormat sf = new StringFormat())
            using (Brush b = new SolidBrush(t.Style.ForeColor))
            {
                sf.Alignment = t.Style.HorizontalAlignment == AlignHorzEnum.Near ? StringAlignment.Near
                    : t.Style.HorizontalAlignment == AlignHorzEnum.Far ? StringAlignment.Far : StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                g.DrawString(t.Text, t.Style.Font, b, tr, sf);
            }
            DrawBorder(g, tr, t.Style.Border);
            if (top) r.Y += h;
            r.Height -= h;
        }

        static void FillRect(Graphics g, Rectangle r, Color c1, Color c2, GradientStyleEnum gs, HatchStyleEnum hs)
        {
            if (c1.A == 0 && (gs == GradientStyleEnum.None || c2.A == 0) && hs == HatchStyleEnum.None)
                return;
            using (Brush b = MakeBrush(r, c1, c2, gs, hs))
                g.FillRectangle(b, r);
        }

        static Brush MakeBrush(Rectangle r, Color c1, Color c2, GradientStyleEnum gs, HatchStyleEnum hs)
        {
            if (hs != HatchStyleEnum.None)
                return new HatchBrush((HatchStyle)HatchIndex(hs), c2, c1);
            if (gs != GradientStyleEnum.None && r.Width > 0 && r.Height > 0)
                return new LinearGradientBrush(r, c1, c2, GradientAngle(gs));
            return new SolidBrush(c1);
        }

        static void DrawBorder(Graphics g, Rectangle r, ChartBorder b)
        {
            if (b.BorderStyle == BorderStyleEnum.None || b.BorderStyle == BorderStyleEnum.Empty || b.Thickness <= 0)
                return;
            using (Pen p = new Pen(b.Color, b.Thickness))
            {
                if (b.BorderStyle == BorderStyleEnum.Dotted) p.DashStyle = DashStyle.Dot;
                if (b.BorderStyle == BorderStyleEnum.Dashed) p.DashStyle = DashStyle.Dash;
                g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }

        static Fill MakeFill(Color c1, Color c2, GradientStyleEnum gs, HatchStyleEnum hs)
        {
            if (c1.A == 0 && (gs == GradientStyleEnum.None || c2.A == 0) && hs == HatchStyleEnum.None)
                return new Fill { IsVisible = false, Type = FillType.None };
            if (hs != HatchStyleEnum.None)
                return new Fill(new HatchBrush((HatchStyle)HatchIndex(hs), c2, c1));
            if (gs != GradientStyleEnum.None)
                return new Fill(c1, c2, GradientAngle(gs));
            return new Fill(c1);
        }

        /// <summary>The fill of a series: hatch of Color1 over Color2, a gradient, or plain Color1.</summary>
        static Fill SeriesFill(FillStyle f, bool vertical)
        {
            Color c1 = Alpha(f.Color1, f.Alpha), c2 = Alpha(f.Color2, f.Alpha);
            if (f.HatchStyle != HatchStyleEnum.None)
                return new Fill(new HatchBrush((HatchStyle)HatchIndex(f.HatchStyle), c1, c2));
            if (f.FillType == FillTypeEnum.Gradient)
                return new Fill(c1, c2, vertical ? 0f : 90f);
            return new Fill(c1);
        }

        static Color Alpha(Color c, byte alpha)
        {
            return c.A == 0 ? c : Color.FromArgb(Math.Min(c.A, alpha), c);
        }

        /// <summary>The System.Drawing hatch of the same name.</summary>
        static int HatchIndex(HatchStyleEnum hs)
        {
            HatchStyle h;
            return Enum.TryParse(hs.ToString(), out h) ? (int)h : (int)HatchStyle.Cross;
        }

        static float GradientAngle(GradientStyleEnum gs)
        {
            switch (gs)
            {
                case GradientStyleEnum.Vertical:
                case GradientStyleEnum.VerticalCenter:
                    return 90f;
                case GradientStyleEnum.Diagonal:
                case GradientStyleEnum.DiagonalCenter:
                    return 45f;
                case GradientStyleEnum.DiagonalBack:
                case GradientStyleEnum.DiagonalBackCenter:
                    return 135f;
                default:
                    return 0f;
            }
        }

        static DashStyle Dash(LinePatternEnum p)
        {
            switch (p)
            {
                case LinePatternEnum.Dash: return DashStyle.Dash;
                case LinePatternEnum.Dot: return DashStyle.Dot;
                case LinePatternEnum.DashDot: return DashStyle.DashDot;
                case LinePatternEnum.DashDotDot: return DashStyle.DashDotDot;
                default: return DashStyle.Solid;
            }
        }

        static void ApplyFont(FontSpec fs, Font f, Color color)
        {
            fs.Family = f.OriginalFontName ?? f.FontFamily.Name;
            fs.Size = f.SizeInPoints;
            fs.FontColor = color;
            fs.IsBold = f.Bold;
            fs.IsItalic = f.Italic;
        }

        static FontSpec MakeFont(Font f, Color color)
        {
            FontSpec fs = new FontSpec(f.OriginalFontName ?? f.FontFamily.Name, f.SizeInPoints, color, f.Bold, f.Italic, f.Underline);
            fs.Border.IsVisible = false;
            fs.Fill.IsVisible = false;
            return fs;
        }

        #endregion

        #region Tooltips

        /// <summary>Shows the tooltip text of the label attached to the point under the mouse.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!toolTip.Enabled || lastPane == null)
                return;
            string text = null;
            CurveItem curve;
            int index;
            if (lastPane.FindNearestPoint(e.Location, out curve, out index) && curve != null && curve.Tag is int[])
            {
                int[] gs = (int[])curve.Tag;
                PointPair p = curve.Points[index];
                int pointIndex = (int)p.Z;
                Label l = chartLabels.LabelsCollection.FirstOrDefault(x => x.AttachMethod == AttachMethodEnum.DataIndex
                    && x.AttachMethodData.GroupIndex == gs[0] && x.AttachMethodData.SeriesIndex == gs[1] && x.AttachMethodData.PointIndex == pointIndex);
                if (l != null && !string.IsNullOrEmpty(l.TooltipText))
                    text = l.TooltipText;
            }
            if (text != lastTip)
            {
                lastTip = text;
                if (tip == null)
                    tip = new System.Windows.Forms.ToolTip();
                tip.InitialDelay = toolTip.InitialDelay;
                tip.SetToolTip(this, text ?? string.Empty);
            }
        }

        #endregion
    }
}
