/*
 * Renders a small chart for a grid cell using one internal C1Chart whose first chart group holds
 * all series. PrepareGraph reads the value matrix and many keyed settings from the configuration,
 * then rebuilds that group's series, point styles and trend lines, and sets the axes, legend,
 * alarm zones and annotation text. Render draws the prepared chart into a cached bitmap and copies
 * the bitmap into the cell. GetGraphControl runs the same preparation and loads the saved chart
 * string into a new standalone control that can show tooltips. LoadGraphFromString restores a
 * saved layout, re-reads the chartData reference and clears the bitmap so that the next Render
 * prepares the chart again.
 */
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Chart.Mini
{
    /// <summary>
    /// The renderer holds one chart control, a reference to the data of that control's first chart
    /// group, a stored cell range and the bitmap cache declared in the base class. All preparation
    /// and drawing go through this shared state, so one instance serves one chart at a time. Its
    /// configuration must be assigned before PrepareGraph, Render or LoadGraphFromString run,
    /// because they all read it without a null check.
    /// </summary>
    class C1ChartRenderer : MiniChartRendererBase, IChartRenderer, IWizard, i18n.ITranslatable
    {

        #region c1chart
        /// <summary>
        /// Reference to the ChartData of c1Chart's first chart group. PrepareGraph clears and
        /// refills its series, point styles and trends through this field. It has to be re-read
        /// whenever the group's data object can change, so the constructor and LoadGraphFromString
        /// both assign it from ChartGroups[0].
        /// </summary>
        internal ChartData chartData;
        /// <summary>
        /// The chart is created together with the instance, so the default constructor can read its
        /// first chart group straight away.
        /// </summary>
        internal ChartControl c1Chart = new ChartControl();

        /// <summary>
        /// Exposes the grid cell range held in dr. Nothing in this class reads it while preparing
        /// or drawing.
        /// </summary>
        public C1.Win.C1FlexGrid.CellRange RelevantCellRange
        {
            get { return dr; }
            set { dr = value; }
        }

        /// <summary>
        /// Changes the shared i18n culture only when a region code is passed. The empty default
        /// leaves the current culture as it is. An unknown culture name makes the CultureInfo
        /// constructor throw before anything is assigned.
        /// </summary>
        public void ApplyTranslations(string regionCode = "")
        {
            if (!String.IsNullOrEmpty(regionCode))
                i18n.Language.Culture = new System.Globalization.CultureInfo(regionCode);
        }

        private C1.Win.C1FlexGrid.CellRange dr;


        /// <summary>
        /// Binds chartData to the data of the chart's first group. The configuration is not set
        /// here, so a caller must assign it before calling PrepareGraph or LoadGraphFromString.
        /// </summary>
        internal C1ChartRenderer()
        {
            chartData = c1Chart.ChartGroups[0].ChartData;
        }


        /// <summary>
        /// Chains to the default constructor first, so chartData is bound before the configuration
        /// is stored.
        /// </summary>
        internal C1ChartRenderer(IMiniChartConfiguration configuration) : this()
        {


            this.Configuration = configuration;
        }


        /// <summary>
        /// Replacing the control through this setter does not update chartData. That field keeps
        /// pointing at the previous control's group 0 data until LoadGraphFromString assigns it
        /// again.
        /// </summary>
        public ChartControl C1Chart
        {
            get { return c1Chart; }
            set { c1Chart = value; }
        }

        /// <summary>
        /// Gets or sets C1 data visualization chart type
        /// </summary>
        public Chart2DTypeEnum C1ChartType
        {
            get { return c1Chart.ChartGroups[0].ChartType; }
            set
            {
                // Every assignment also raises the settings-changed notification, including the
                // one SetC1ChartType makes while a saved layout is being loaded.
                c1Chart.ChartGroups[0].ChartType = value;
                RaiseGraphSettingsChanged();
            }
        }

        /// <summary>
        /// Restores a saved chart. The string is stored in configuration.SavedGraph first, then
        /// loaded into the chart, and chartData is re-bound to the loaded group 0 data. Stacking
        /// and chart type are then applied again from the configuration, so those two values
        /// override whatever the saved layout contained. Clearing bufferedImage makes the next
        /// Render build a new bitmap and call PrepareGraph.
        /// </summary>
        public override void LoadGraphFromString(string cfg)
        {


            configuration.SavedGraph = cfg;
            c1Chart.LoadChartFromString(cfg);
            chartData = c1Chart.ChartGroups[0].ChartData;
            c1Chart.ChartGroups[0].Stacked = configuration.Stacked;
            SetC1ChartType(configuration.MiniGraphType);
            bufferedImage = null;
        }

        /// <summary>
        /// Sets a c1 chart type based on graph type in the configuration
        /// </summary>
        /// <param name="T"></param>
        private void SetC1ChartType(MiniChartType T)
        {

            // Bar is the fallback, so any MiniChartType not listed, such as VMatrix, becomes a bar
            // chart. For example, Flow maps to Area and CP maps to XYPlot.
            Chart2DTypeEnum c1ChartType = Chart2DTypeEnum.Bar;

            switch (T)
            {
                case MiniChartType.Bar:
                    c1ChartType = Chart2DTypeEnum.Bar;
                    break;
                case MiniChartType.CP:
                    c1ChartType = Chart2DTypeEnum.XYPlot;
                    break;
                case MiniChartType.Flow:
                    c1ChartType = Chart2DTypeEnum.Area;
                    break;
            }

            // Assigning through the property rather than directly on the group also raises the
            // settings-changed event.
            this.C1ChartType = c1ChartType;
        }


        /// <summary>
        /// Shows a wizard for chart design
        /// </summary>
        public void ShowWizard()
        {
            // The settings-changed event is raised after the designer dialog closes, whatever the
            // user did in it, because the call result is not inspected.
            c1Chart.ShowWizard(DesignerDialogEnum.Complete);
            RaiseGraphSettingsChanged();
        }



        /// <summary>
        /// Returns one color per series, or one per point in the stacked single-series case and in
        /// the schema case when singleSerieAlgoritham is set. Without a schema, colors are derived
        /// step by step from a base color: the single_serie_color setting or LightSteelBlue. With a
        /// schema, colors are parsed from its key=value pairs. The stacked test reads chart group
        /// 0, not the configuration. The paths without a schema write colors[0] unconditionally, so
        /// a count of zero throws IndexOutOfRangeException.
        /// </summary>
        internal Color[] CreatePalette(String color_schema, bool singleSerieAlgoritham, int series, int points)
        {
            System.Drawing.Color[] colors = null;
            if (color_schema == null)
            {
                // An unstacked chart gets one color per series: the base color first, then a run
                // of shades, each computed from the one before it.
                if (!c1Chart.ChartGroups[0].Stacked)
                {
                    colors = new System.Drawing.Color[series];

                    if (configuration.GetValue<bool>("single_serie_color"))
                    {
                        colors[0] = ColorTranslator.FromOle(Convert.ToInt32(configuration.GetValue<int>("singleseriecolor")));

                    }
                    else
                        colors[0] = System.Drawing.Color.LightSteelBlue;

                    // Each step subtracts 37 percent of the previous color's packed 32-bit ARGB
                    // integer, keeping about 63 percent of that integer. Alpha and all three
                    // channels therefore shift together rather than one channel fading.
                    for (int ii = 1; ii < series; ii++)
                        colors[ii] = Color.FromArgb(colors[ii - 1].ToArgb() - (int)(colors[ii - 1].ToArgb() * 0.37));
                }
                else
                {
                    // Stacked charts using the single-series algorithm, which means one series
                    // drawn as area or horizontal bar, color each point rather than each series.
                    if (singleSerieAlgoritham)
                    {

                        int cc;
                        // Alpha for the following points starts at 230 and moves down until it
                        // reaches the floor of 40, then climbs back toward 230. The direction
                        // flips each time a bound is hit.
                        int startCC = 230;
                        int iCC = startCC;
                        bool upDown = false;



                        colors = new System.Drawing.Color[points];

                        if (configuration.GetValue<bool>("single_serie_color"))
                        {
                            colors[0] = ColorTranslator.FromOle(Convert.ToInt32(configuration.GetValue<int>("singleseriecolor")));

                        }
                        else
                            colors[0] = System.Drawing.Color.LightSteelBlue;

                        // Worked example for 4 points. At cc=1, 230/(4/2)=115 is subtracted,
                        // giving 115. At cc=2, 230/(4/3)=230 is subtracted, giving -115, which is
                        // clamped to 40 and turns the walk upward. At cc=3, 230/4-4/4=56 is added,
                        // giving 96. With integer division the divisor points/(cc+1) stays at 1 or
                        // more, because cc+1 never exceeds points.
                        for (cc = 1; cc < points; cc++)
                        {
                            if (upDown)
                                iCC += (startCC / points) - points / (cc + 1);
                            else
                                iCC -= (startCC / (points / (cc + 1)));

                            if (iCC < 40)
                            {
                                iCC = 40;
                                if (!upDown) upDown = true;
                            }
                            else if (iCC >= startCC)
                            {
                                iCC = startCC;
                                if (upDown) upDown = false;
                            }

                            // Only alpha varies. Each point copies the RGB of the previous color,
                            // and those all trace back to colors[0], so all points share one hue
                            // at different levels of transparency.
                            colors[cc] = Color.FromArgb(iCC, colors[cc - 1].R, colors[cc - 1].G, colors[cc - 1].B);
                        }
                    }
                    else
                    {
                        colors = new System.Drawing.Color[series];



                        if (configuration.GetValue<bool>("single_serie_color"))
                        {
                            colors[0] = ColorTranslator.FromOle(Convert.ToInt32(configuration.GetValue<int>("singleseriecolor")));

                        }
                        else
                            colors[0] = System.Drawing.Color.LightSteelBlue;

                        // Stacked charts with several series use one color per series, each
                        // keeping about 70 percent of the previous color's packed ARGB integer.
                        for (int ii = 1; ii < series; ii++)

                            colors[ii] = Color.FromArgb(colors[ii - 1].ToArgb() - (int)(colors[ii - 1].ToArgb() * 0.3));
                    }

                    if (configuration.GetValue<bool>("single_serie_color"))
                    {
                        colors[0] = ColorTranslator.FromOle(Convert.ToInt32(configuration.GetValue<int>("singleseriecolor")));
                    }
                }
            }
            else
            {
                // The schema is a semicolon-separated list of key=value pairs. PlotAreaColor and
                // BackgroundColor are skipped. Every other key is a 1-based slot number, and its
                // value is a signed ARGB integer, so an entry 2=n sets colors[1] to
                // Color.FromArgb(n). Slots the schema never names keep the default empty Color. A
                // key that is not numeric makes Convert.ToInt32 throw FormatException, and a slot
                // number beyond the array length throws IndexOutOfRangeException.
                var str = color_schema;

                Int32 count = 0;
                Int32 cc = 0;
                // The array is sized by point count when the single-series algorithm applies,
                // otherwise by series count.
                colors = new System.Drawing.Color[singleSerieAlgoritham ? points : series];
                String[] strlist = str.Split(';');

                foreach (var s in strlist)
                {
                    String[] strlistAA = s.Split('=');

                    // Fragments that do not split into exactly two parts are ignored, including
                    // the empty fragment a trailing ';' leaves.
                    if (strlistAA.Length == 2)
                    {
                        String isBGorPA = strlistAA[0];
                        String data = strlistAA[1];

                        if ((isBGorPA == "PlotAreaColor") || (isBGorPA == "BackgroundColor"))
                        {
                        }
                        else
                        {
                            colors[Convert.ToInt32(isBGorPA) - 1] = (Color.FromArgb(Convert.ToInt32(data)));
                        }
                    }

                    // The post-increment compares the count taken before the current fragment, so
                    // reading stops after colors.Length + 2 fragments. With 3 slots, the loop
                    // breaks after handling the fifth fragment.
                    if (count++ > colors.Length)
                    {
                        break;
                    }
                }
                // The configured single-series color, read as an OLE (BGR-ordered) value, replaces
                // whatever the schema placed in slot 0.
                if (configuration.GetValue<bool>("single_serie_color"))
                {
                    colors[0] = ColorTranslator.FromOle(Convert.ToInt32(configuration.GetValue<int>("singleseriecolor")));
                }
                // Slots from index 49 onward repeat the palette from its start. With 52 slots,
                // colors[49], [50] and [51] copy colors[0], [1] and [2]. The source index returns
                // to 0 only after it passes 49.
                if (colors.Length > 49)
                {
                    cc = 0;
                    for (int j= 49; j < colors.Length;j++)
                    {
                        colors[j] = colors[cc];

                        if(cc>49)
                            cc = 0;
                        else
                            cc = cc + 1;
                    }
                }
            }
            return colors;
        }
        /// <summary>
        /// Maps the PinShape setting by its leading digit and space, '1 ' to '8 ', onto Dot, Box,
        /// VerticalLine, Circle, Diamond, HorizontalLine, Cross and Star. A missing, empty or
        /// unmatched value gives Dot. For example, '4 big' gives Circle, while '4' with no trailing
        /// space stays Dot because every test needs the space.
        /// </summary>
        internal SymbolShapeEnum GetShape() 
        {
            SymbolShapeEnum ShapeType = SymbolShapeEnum.Dot;
            if (!String.IsNullOrEmpty(configuration.GetValue<string>("PinShape")))
            {
                String temp;
                temp = configuration.GetValue<string>("PinShape");
                
                if (temp.StartsWith("1 "))
                {

                    ShapeType = SymbolShapeEnum.Dot;
                }
                else
                {
                    if (temp.StartsWith("2 "))
                    {
                        ShapeType = SymbolShapeEnum.Box;
                    }
                    else
                    {
                        if (temp.StartsWith("3 "))
                        {
                            ShapeType = SymbolShapeEnum.VerticalLine;
                        }
                        else
                        {
                            if (temp.StartsWith("4 "))
                            {
                                ShapeType = SymbolShapeEnum.Circle;
                            }
                            else
                            {
                                if (temp.StartsWith("5 "))
                                {
                                    ShapeType = SymbolShapeEnum.Diamond;
                                }
                                else
                                {
                                    if (temp.StartsWith("6 "))
                                    {
                                        ShapeType = SymbolShapeEnum.HorizontalLine;
                                    }
                                    else
                                    {
                                        if (temp.StartsWith("7 "))
                                        {
                                            ShapeType = SymbolShapeEnum.Cross;
                                        }
                                        else
                                        {
                                            if (temp.StartsWith("8 "))
                                            {
                                                ShapeType = SymbolShapeEnum.Star;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ShapeType;
        }


        /// <summary>
        /// Rebuilds chart group 0 from the configuration. It clears the old series, point styles
        /// and trends, and adds series in one of three layouts: stacked with one series, stacked
        /// with several, or unstacked bar, line or pin. It then sets the X range, min/max markers,
        /// trends, axis origins and sizes, legend, alarm zones, annotation and Y range. Order
        /// matters: the Y section reads AxisY.Min and Max as they stand at that moment, and the
        /// force.* keys are applied last, so they override every auto flag set earlier.
        /// </summary>
        internal virtual void PrepareGraph(Rectangle cellBounds)
        {

            // Each row of ValuesY becomes one chart series, and the row's columns are the values
            // that series receives. GetLength(0) counts the rows and GetLength(1) counts the
            // values per row, whatever the local variable names suggest.
            double[,] Values = configuration.ValuesY;
            double[,] c = new double[0, 0];
            double[,] s = new double[0, 0];

            int points_per_serie = Values.GetLength(0);
            int n_of_points = Values.GetLength(1);
            int s_count = points_per_serie;

            int i = 0;
            int series_loop_index = 0;

            Color[] colors = null;
            bool zero_included = false;
            // These statistics are precomputed in the configuration. The abs_* extremes grade pin
            // sizes. The r_s_0_* values describe series 0 and feed both the min/max dot indices
            // and the unstacked annotation. r_g_min, r_g_avg and r_g_max describe all values and
            // feed the stacked annotation.
            double abs_min = configuration.GetValue<double>("abs_min");
            double abs_max = configuration.GetValue<double>("abs_max");
            double r_s_0_avg = configuration.GetValue<double>("r_s_0_avg");
            double r_s_0_sum = configuration.GetValue<double>("r_s_0_sum");
            double r_g_max = configuration.GetValue<double>("r_g_max");
            double r_g_max_Index = configuration.GetValue<int>("r_g_max_Index");
            double r_g_min = configuration.GetValue<double>("r_g_min");
            double r_g_min_Index = configuration.GetValue<int>("r_g_min_Index");
            double r_s_0_min = configuration.GetValue<double>("r_s_0_min");
            double r_s_0_max = configuration.GetValue<double>("r_s_0_max");
            int r_s_0_minIndex = configuration.GetValue<int>("r_s_0_minIndex");
            int r_s_0_maxIndex = configuration.GetValue<int>("r_s_0_maxIndex");

            string q_frm = configuration.GetValue<string>("number_format");
            string q_frm_c = configuration.GetValue<string>("Query_Measure_Format");
            string printFormat = "";
            Double r_g_avg = configuration.GetValue<double>("r_g_avg");

            // The annotation numbers use number_format when NumericVSF is set, otherwise
            // Query_Measure_Format. Either string is passed to double.ToString as a .NET numeric
            // format.
            if (configuration.GetValue<bool>("NumericVSF"))
            {
                printFormat = q_frm;

            }
            else
            {
                printFormat = q_frm_c;
            }





            double val_OneFourth = 0;
            double val_TwoFourth = 0;
            double val_ThreeFourth = 0;


            // Pin sizes are graded against the larger magnitude of the two extremes. When abs_min
            // is negative and deeper than abs_max is high, its magnitude is split into quarters.
            // Example: abs_min -40 with abs_max 20 gives thresholds 10, 20 and 30, while abs_min
            // -5 with abs_max 20 gives 5, 10 and 15.
            if (abs_min * -1.0 > abs_max)
            {
                val_OneFourth = (abs_min * -1.0) / 4.0;
                val_TwoFourth = (abs_min * -1.0) / 4.0 * 2.0;
                val_ThreeFourth = (abs_min * -1.0) / 4.0 * 3.0;

                zero_included = true;
            }
            else
            {
                val_OneFourth = abs_max / 4.0;
                val_TwoFourth = abs_max / 4.0 * 2.0;
                val_ThreeFourth = abs_max / 4.0 * 3.0;
            }


            // Resolves the single-series color. With single_serie_color_EXTRA, the stored integer
            // is read as ARGB. Otherwise it is read as an OLE color, and read as ARGB instead if
            // that conversion throws.
            System.Drawing.Color single_serie_color = System.Drawing.Color.LightSteelBlue;
            if (configuration.GetValue<bool>("single_serie_color"))
            {
                //fix for new color

                if (configuration.GetValue<bool>("single_serie_color_EXTRA"))
                {
                    single_serie_color = System.Drawing.Color.FromArgb(configuration.GetValue<int>("singleseriecolor"));
                }
                else
                {
                    try
                    {
                        single_serie_color = ColorTranslator.FromOle(Convert.ToInt32(configuration.GetValue<int>("singleseriecolor")));

                    }
                    catch (Exception efd)
                    {

                        single_serie_color = System.Drawing.Color.FromArgb(configuration.GetValue<int>("singleseriecolor"));
                    }
                }
            }
            // Negative values get their own color only when this setting is on and the chart is
            // not a Flow chart.
            bool single_serie_negative_points_in_red = configuration.GetValue<bool>("single_serie_negative_points_in_red") && configuration.MiniGraphType != MiniChartType.Flow;
            String color_schema = configuration.GetValue<string>("color_schema");
            String type = configuration.GetValue<string>("cp_graph_type");
            String trendSettings = configuration.GetValue<string>("trend");
            // The single-series algorithm applies only when there is exactly one series and
            // cp_graph_type is area or bar_horizontal. It makes the palette per point and sends
            // the stacked branch down its one-series, per-point-style path.
            bool singleSerieAlgoritham = points_per_serie == 1 && (type == "area" || type == "bar_horizontal");


            //min/max defaults
            System.Drawing.Color min_color = System.Drawing.Color.Blue;
            // Default marker colors. They are replaced by stored ARGB integers just below when
            // MinMaxDefinition or NegtaivePointsDefinition is set.
            System.Drawing.Color max_color = System.Drawing.Color.Red;
            System.Drawing.Color NegativePointsColor = System.Drawing.Color.Red;

            //flags
            bool softPointColor = false;
            bool series_min_max = false;

            #region c1chart font setting
            // Forces Tahoma while keeping the current size. The font is replaced only when its
            // name differs.
            if (c1Chart.Font.Name != "Tahoma")
            {
                c1Chart.Font = new Font("Tahoma", c1Chart.Font.Size);
            }

            #endregion
            #region c1chart background setting
            // A transparent chart background is replaced by white. The same check runs again at
            // the end of this method, together with BackColor2.
            if (c1Chart.Style.BackColor == System.Drawing.Color.Transparent) c1Chart.Style.BackColor = Color.White;
            #endregion

            #region "fix for new color"
            if (configuration.GetValue<bool>("NegtaivePointsDefinition"))
            {
                NegativePointsColor = System.Drawing.Color.FromArgb(configuration.GetValue<int>("Negative_color"));
            }
            if (configuration.GetValue<bool>("MinMaxDefinition"))
            {
                min_color = System.Drawing.Color.FromArgb(configuration.GetValue<int>("Min_color"));
                max_color = System.Drawing.Color.FromArgb(configuration.GetValue<int>("Max_color"));
            }
            #endregion
            #region general switches
            SymbolShapeEnum ShapeType = SymbolShapeEnum.Dot;

            // This one shape is shared by series symbols, pin heads, negative-point styles and
            // min/max markers.
            ShapeType = GetShape();

            if (type == "pin")
            {
                type = "pin";
            }
            #endregion
            #region labels preparation

            string[,] text_labels = null;
            string[] legend_labels = null;
            // text_labels is indexed [series, point] like ValuesY and feeds the X value labels.
            // legend_labels is indexed by series. Either may be null, in which case that kind of
            // labelling is skipped.
            text_labels = configuration.GetValue<string[,]>("labels");
            legend_labels = configuration.GetValue<string[]>("legend_labels");

            // Palette length follows the counts from ValuesY. Later code indexes colors[y] per
            // point in the single-series path and colors[series_loop_index] everywhere else, so
            // the lengths must cover those loops.
            colors = CreatePalette(color_schema, singleSerieAlgoritham, points_per_serie, n_of_points);

            #endregion
            #region declaring object  (symbol and point)
            ChartDataSeries series;
            PointStyle point;

            #endregion
            #region CleanStack
            // All series, point styles and trends in group 0 are removed first, so each call
            // rebuilds them from scratch instead of appending to the previous result.
            chartData.SeriesList.Clear();
            chartData.PointStylesList.Clear();
            chartData.TrendsList.Clear();
            #endregion
            #region CP FIX

            // A non-empty TYPE key overrides the graph type. PIN becomes an unstacked XYPlot drawn
            // as pins, BAR a bar chart, and LINE an XYPlot drawn as lines. Any other value leaves
            // the type alone, and the inverted and stacked keys are still copied into the
            // configuration properties. GetGraphControl runs the same block before it calls this
            // method.
            if (!String.IsNullOrEmpty(configuration.GetValue<string>("TYPE")))
            {
                if (configuration.GetValue<string>("TYPE") == "PIN")
                {
                    configuration.MiniGraphType = MiniChartType.CP;
                    C1Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;

                    type = "pin";
                    c1Chart.ChartGroups[0].Stacked = false;
                }
                else
                {
                    if (configuration.GetValue<string>("TYPE") == "BAR")
                    {
                        configuration.MiniGraphType = MiniChartType.Bar;
                        C1Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.Bar;
                        type = "bar";
                    }
                    else
                    {
                        if (configuration.GetValue<string>("TYPE") == "LINE")
                        {
                            configuration.MiniGraphType = MiniChartType.CP;
                            C1Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;

                            type = "line";
                        }
                    }
                }

                if (configuration.GetValue<bool>("inverted"))
                {

                    configuration.Inverted = true;

                }
                else
                {


                    configuration.Inverted = false;
                }
                if (configuration.GetValue<bool>("stacked"))
                {


                    configuration.Stacked = true;

                }
                else
                {


                    configuration.Stacked = false;
                }
            }

            #endregion
                #region all series CP
            // The layout is chosen by the group's own Stacked flag. LoadGraphFromString sets that
            // flag from configuration.Stacked, and the PIN override above clears it. The
            // configuration.Stacked assignment just above does not change it.
            if (c1Chart.ChartGroups[0].Stacked)
                {
                    int backgroundColorValue = single_serie_color.ToArgb();
                    System.Drawing.Color legendColorValue = System.Drawing.Color.Khaki;
                    Color softColor = Color.FromArgb(backgroundColorValue - (int)(legendColorValue.ToArgb() * 0.6));



                    if (singleSerieAlgoritham)
                    {
                        #region declaring object (symbol)
                        point = null;

                        #endregion

                        // One series carries every value. Each point gets its own PointStyle with
                        // a palette color, so the segments differ while the series fill, and so
                        // its legend entry, uses colors[0].
                        series = chartData.SeriesList.AddNewSeries();


                        legendColorValue = colors[0];
                        series.FillStyle.Color1 = legendColorValue;
                        series.FillStyle.Color2 = legendColorValue;





                        for (int y = 0; y < n_of_points; y++)
                        {

                            // Flow spreads the values along X as 0, 1, 2 and so on. Other types
                            // put every value at X = 0, so they stack in one column. Values are
                            // read from row series_loop_index, which is still 0 at this point.
                            series.X.Add(configuration.MiniGraphType == MiniChartType.Flow ? y : 0);

                            series.Y.Add(Values[series_loop_index, y]);

                            point = chartData.PointStylesList.AddNewPointStyle();

                            point.PointIndex = y;

                            point.FillStyle.Color1 = colors[y];



                        }

                        // s_count drives the X range set below. For Flow it is n_of_points.
                        // Otherwise it is 1, because all values share X = 0, which sits in the
                        // middle of the resulting -1..1 range.
                        s_count = configuration.MiniGraphType == MiniChartType.Flow ? n_of_points : 1;

                        // The legend entry gets a leading space, and only the first legend label
                        // is used for the single series.
                        if (legend_labels != null)
                            series.Label = " " + legend_labels[0];

                    }
                    else
                    {
                        // One series per row, each filled with the palette entry for that row.
                        for (series_loop_index = 0; series_loop_index < points_per_serie; series_loop_index++)
                        {

                            series = chartData.SeriesList.AddNewSeries();

                            legendColorValue = colors[series_loop_index];
                            series.FillStyle.Color1 = legendColorValue;
                            series.FillStyle.Color2 = legendColorValue;


                            for (i = 0; i < n_of_points; i++)
                            {

                                // Values are spread along X by index when there are several series
                                // or the configuration is stacked. A single series with
                                // configuration.Stacked off puts all its values at X = 0.
                                series.X.Add(points_per_serie > 1 || configuration.Stacked ? i : 0);

                                series.Y.Add(Values[series_loop_index, i]);

                                #region create rich label
                                // Each X index gets a value label taken from the current row's
                                // text. With several series, this call runs once per series for
                                // the same index.
                                if (text_labels != null)
                                    //leave two space befor letter to relax font
                                    C1Chart.ChartArea.AxisX.ValueLabels.Add(i, " " + text_labels[series_loop_index, i]);




                                // X-axis labelling is applied again on every point, and the
                                // settings do not depend on the point, so the last pass decides;
                                // VMatrix skips it. Font sizes below 5 are raised to 5. Decimal
                                // sizes pass through Convert.ToInt32, which rounds halves to even,
                                // so 7.5 becomes 8 and 6.5 becomes 6.
                                if (!(configuration.MiniGraphType == MiniChartType.VMatrix))
                                {
                                    if (configuration.GetValue<bool>("Xlabels"))
                                    {


                                        C1Chart.ChartArea.AxisX.TickLabels = TickLabelsEnum.NextToAxis;
                                        C1Chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;
                                        if (Convert.ToInt32(configuration.GetValue<decimal>("XFontSize")) < 5)
                                        {
                                            c1Chart.ChartArea.AxisX.Font = new Font(c1Chart.ChartArea.AxisX.Font.FontFamily, 5.0F);

                                        }
                                        else
                                        {
                                            c1Chart.ChartArea.AxisX.Font = new Font(c1Chart.ChartArea.AxisX.Font.FontFamily, Convert.ToInt32(configuration.GetValue<decimal>("XFontSize")));
                                        }
                                    }
                                    else
                                    {
                                        C1Chart.ChartArea.AxisX.TickLabels = TickLabelsEnum.None;
                                    }
                                    c1Chart.ChartArea.AxisX.AnnotationRotation = Convert.ToInt32(configuration.GetValue<decimal>("Xrotation"));
                                }

                                #endregion





                            }
                            point = null;

                            if (legend_labels != null)
                                series.Label = " " + legend_labels[series_loop_index];
                        }
                        // Every index from 0 up to n_of_points - 1 is used on X, so the X range
                        // below becomes -1 to n_of_points.
                        s_count = n_of_points;
                    }
                }
                else
                {
                    //CP bar pin
                    if (text_labels != null)
                        C1Chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;

                    #region all values PIN

                    // Unstacked layout: one series per row, each with a small black symbol in the
                    // configured shape and a line and fill in its palette color.
                    for (series_loop_index = 0; series_loop_index < points_per_serie; series_loop_index++)
                    {
                        #region declaring object (symbol)
                        point = null;
                        #endregion

                        series = chartData.SeriesList.AddNewSeries();


                        series.SymbolStyle.Size = 2;
                        series.SymbolStyle.Color = Color.Black;
                        series.SymbolStyle.Shape = ShapeType;


                        // The chained assignment gives the line and both fill colors the series'
                        // palette entry. The hatch settings below may replace Color1 with white.
                        series.LineStyle.Color = series.FillStyle.Color2 = series.FillStyle.Color1 = colors[series_loop_index];

                        #region plot setting
                        //plot setting
                        if (configuration.GetValue<bool>("Srafure") && (configuration.GetValue<bool>("Srafure1")))
                        {
                            // Hatch choice follows a fixed priority. Srafure with Srafure1 gives
                            // DiagonalCross, and Srafure2 with Srafure3 gives Cross. Otherwise
                            // Srafure alone gives DarkDownwardDiagonal, Srafure1
                            // DarkUpwardDiagonal, Srafure2 DarkHorizontal and Srafure3
                            // DarkVertical, and none of them gives a solid fill. Each hatched case
                            // uses a gradient fill type with white Color1. The same ladder is
                            // repeated for negative points and min/max markers.
                            series.FillStyle.FillType = FillTypeEnum.Gradient;

                            series.FillStyle.HatchStyle = HatchStyleEnum.DiagonalCross;

                            series.FillStyle.Color1 = System.Drawing.Color.White;
                        }
                        else
                        {
                            if (configuration.GetValue<bool>("Srafure2") && (configuration.GetValue<bool>("Srafure3")))
                            {
                                series.FillStyle.FillType = FillTypeEnum.Gradient;

                                series.FillStyle.HatchStyle = HatchStyleEnum.Cross;

                                series.FillStyle.Color1 = System.Drawing.Color.White;
                            }
                            else
                            {
                                if (configuration.GetValue<bool>("Srafure"))
                                {
                                    series.FillStyle.FillType = FillTypeEnum.Gradient;

                                    series.FillStyle.HatchStyle = HatchStyleEnum.DarkDownwardDiagonal;

                                    series.FillStyle.Color1 = System.Drawing.Color.White;
                                }
                                else
                                {
                                    if (configuration.GetValue<bool>("Srafure1"))
                                    {
                                        series.FillStyle.FillType = FillTypeEnum.Gradient;

                                        series.FillStyle.HatchStyle = HatchStyleEnum.DarkUpwardDiagonal;

                                        series.FillStyle.Color1 = System.Drawing.Color.White;
                                    }
                                    else

                                        if (configuration.GetValue<bool>("Srafure2"))
                                        {
                                            series.FillStyle.FillType = FillTypeEnum.Gradient;

                                            series.FillStyle.HatchStyle = HatchStyleEnum.DarkHorizontal;

                                            series.FillStyle.Color1 = System.Drawing.Color.White;
                                        }
                                        else
                                            if (configuration.GetValue<bool>("Srafure3"))
                                            {
                                                series.FillStyle.FillType = FillTypeEnum.Gradient;

                                                series.FillStyle.HatchStyle = HatchStyleEnum.DarkVertical;

                                                series.FillStyle.Color1 = System.Drawing.Color.White;
                                            }
                                            else
                                            {

                                                series.FillStyle.FillType = FillTypeEnum.Solid;
                                            }
                                }
                            }
                        }
                        #endregion 

                        // Unlike the stacked branches, the legend label here has no leading space.
                        if (legend_labels != null)
                            series.Label = legend_labels[series_loop_index];


                        for (i = 0; i < n_of_points; i++)
                        {

                            // Both line and pin series place each value at its column index on X.
                            series.X.Add(i);

                            series.Y.Add(Values[series_loop_index, i]);



                            // Pin mode writes three entries per value: (i, value), (i, 0) and a
                            // hole pair. The line therefore runs from the value down to zero and
                            // then breaks before the next pin. For i = 2, these entries land at
                            // indices 6, 7 and 8 of the series.
                            if (type == "pin")
                            {
                                point = chartData.PointStylesList.AddNewPointStyle();

                                point.SeriesIndex = series_loop_index;
                                // The length minus one is the index of the value just added, so
                                // the style attaches to the pin head.
                                point.PointIndex = series.Y.Length - 1;


                                // Thickness is set on series 0 of group 0 on every pin value, so
                                // this line affects only the first series.
                                C1Chart.ChartGroups.Group0.ChartData.SeriesList[0].LineStyle.Thickness = 2;


                                // With pin_relative, the head size grows with the value's
                                // magnitude against the quarter thresholds. With thresholds 10, 20
                                // and 30, a value of -15 gives size 6 and 35 gives size 10.
                                // Without pin_relative, every head is size 4.
                                if (configuration.GetValue<bool>("pin_relative"))
                                {
                                    double abs_val = 0.0;
                                    if (Values[series_loop_index, i] < 0)
                                    {
                                        abs_val = Values[series_loop_index, i] * -1.0;

                                    }
                                    else
                                    {
                                        abs_val = Values[series_loop_index, i];
                                    }

                                    if (abs_val < val_OneFourth)
                                    {
                                        point.SymbolStyle.Size = 4;

                                    }
                                    else
                                        if (abs_val < val_TwoFourth)
                                        {
                                            point.SymbolStyle.Size = 6;

                                        }
                                        else
                                            if (abs_val < val_ThreeFourth)
                                            {
                                                point.SymbolStyle.Size = 8;

                                            }
                                            else
                                            {
                                                point.SymbolStyle.Size = 10;
                                            }

                                }
                                else
                                {
                                    point.SymbolStyle.Size = 4;
                                }


                                // With minmax_dots, the points of series 0 at the configured
                                // minimum and maximum indices get the min and max colors, checked
                                // before the negative rule. Other series follow only the negative
                                // rule and the palette color.
                                if (configuration.GetValue<bool>("minmax_dots"))
                                {
                                    if (series_loop_index == 0 && i == r_s_0_minIndex)
                                    {
                                        point.SymbolStyle.Color = min_color;

                                    }
                                    else
                                    {
                                        if (series_loop_index == 0 && i == r_s_0_maxIndex)
                                        {
                                            point.SymbolStyle.Color = max_color;

                                        }
                                        else
                                        {
                                            if ((single_serie_negative_points_in_red) && (Values[series_loop_index, i] < 0))
                                            {
                                                point.SymbolStyle.Color = NegativePointsColor;
                                                if (configuration.GetValue<bool>("outline"))
                                                {
                                                    point.SymbolStyle.OutlineColor = System.Drawing.Color.Black;
                                                    point.SymbolStyle.OutlineWidth = 1;
                                                }
                                                point.SymbolStyle.Shape = ShapeType;

                                                point.FillStyle.Color1 = colors[series_loop_index];
                                            }
                                            else
                                            {
                                                point.SymbolStyle.Color = colors[series_loop_index];
                                                point.FillStyle.Color1 = colors[series_loop_index];



                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if ((single_serie_negative_points_in_red) && (Values[series_loop_index, i] < 0))
                                    {
                                        point.SymbolStyle.Color = NegativePointsColor;
                                        if (configuration.GetValue<bool>("outline"))
                                        {
                                            point.SymbolStyle.OutlineColor = System.Drawing.Color.Black;
                                            point.SymbolStyle.OutlineWidth = 1;
                                        }
                                        point.SymbolStyle.Shape = ShapeType;

                                        point.FillStyle.Color1 = colors[series_loop_index];
                                    }
                                    else
                                    {
                                        point.SymbolStyle.Color = colors[series_loop_index];
                                    }
                                }





                                // These outline, shape and fill settings run for every pin head
                                // after the color choice. The outline setting and palette fill
                                // therefore apply whichever branch above set the color.
                                if (configuration.GetValue<bool>("outline"))
                                {
                                    point.SymbolStyle.OutlineColor = System.Drawing.Color.Black;
                                    point.SymbolStyle.OutlineWidth = 1;
                                }
                                point.SymbolStyle.Shape = ShapeType;

                                point.FillStyle.Color1 = colors[series_loop_index];



                                // The base point at zero gets an invisible style (size 0, no
                                // shape), so only the stem shows below the head.
                                series.X.Add(i);

                                series.Y.Add(0);

                                point = chartData.PointStylesList.AddNewPointStyle();

                                point.SeriesIndex = series_loop_index;
                                point.PointIndex = series.Y.Length - 1;

                                point.SymbolStyle.Size = 0;
                                point.SymbolStyle.Color = System.Drawing.Color.Black;
                                point.SymbolStyle.Shape = SymbolShapeEnum.None;


                                point.FillStyle.Color1 = colors[series_loop_index];

                                // Using chartData.Hole for both X and Y marks a gap, which keeps
                                // this pin's stem from joining the next one.
                                series.X.Add(chartData.Hole);

                                series.Y.Add(chartData.Hole);

                            }

                            #region create rich label (liste)
                            // Value labels and X-axis settings are applied per point for every
                            // type in this branch; as above, the last pass wins.
                            if (text_labels != null)
                                C1Chart.ChartArea.AxisX.ValueLabels.Add(i, " " + text_labels[series_loop_index, i]); //leave two space befor letter to relax font

                            //force compensation for minigraph no xaxis
                            if (!(configuration.MiniGraphType == MiniChartType.VMatrix))
                            {
                                if (configuration.GetValue<bool>("Xlabels"))
                                {


                                    C1Chart.ChartArea.AxisX.TickLabels = TickLabelsEnum.NextToAxis;
                                }
                                else
                                {
                                    C1Chart.ChartArea.AxisX.TickLabels = TickLabelsEnum.None;
                                }
                                // Unlike the stacked branch, the font-size clamp here runs even
                                // when Xlabels is off.
                                if (Convert.ToInt32(configuration.GetValue<decimal>("XFontSize")) < 5)
                                {
                                    c1Chart.ChartArea.AxisX.Font = new Font(c1Chart.ChartArea.AxisX.Font.FontFamily, 5.0F);
                                }
                                else
                                {
                                    c1Chart.ChartArea.AxisX.Font = new Font(c1Chart.ChartArea.AxisX.Font.FontFamily, Convert.ToInt32(configuration.GetValue<decimal>("XFontSize")));
                                }

                                c1Chart.ChartArea.AxisX.AnnotationRotation = Convert.ToInt32(configuration.GetValue<decimal>("Xrotation"));
                            }
                            #endregion
                            // A separate negative-value style is added when the value is negative
                            // and its column is not one of the min/max dot indices. This index
                            // test does not check which series the point belongs to.
                            if (((single_serie_negative_points_in_red) && (Values[series_loop_index, i] < 0)) && !((configuration.GetValue<bool>("minmax_dots") && (i == r_s_0_minIndex)) || (configuration.GetValue<bool>("minmax_dots") && (i == r_s_0_maxIndex))))
                            {
                                point = chartData.PointStylesList.AddNewPointStyle();

                                point.SeriesIndex = series_loop_index;
                                // Pin series hold three entries per value, so the value for column
                                // i sits at 3*i; other types map i directly. For example, i = 4 in
                                // pin mode styles entry 12.
                                point.PointIndex = type == "pin" ? 3 * i : i;

                                // The negative style is size 3 and uses the negative color for
                                // symbol and fill, and then passes through the same hatch ladder
                                // as the series fill.
                                point.SymbolStyle.Size = 3;
                                point.SymbolStyle.Color = NegativePointsColor;
                                point.SymbolStyle.Shape = ShapeType;

                                point.FillStyle.Color1 = NegativePointsColor;
                                point.FillStyle.Color2 = NegativePointsColor;

                                if (configuration.GetValue<bool>("Srafure") && (configuration.GetValue<bool>("Srafure1")))
                                {
                                    point.FillStyle.FillType = FillTypeEnum.Gradient;

                                    point.FillStyle.HatchStyle = HatchStyleEnum.DiagonalCross;

                                    point.FillStyle.Color1 = System.Drawing.Color.White;
                                }
                                else
                                {
                                    if (configuration.GetValue<bool>("Srafure2") && (configuration.GetValue<bool>("Srafure3")))
                                    {
                                        point.FillStyle.FillType = FillTypeEnum.Gradient;

                                        point.FillStyle.HatchStyle = HatchStyleEnum.Cross;

                                        point.FillStyle.Color1 = System.Drawing.Color.White;
                                    }
                                    else
                                    {
                                        if (configuration.GetValue<bool>("Srafure"))
                                        {
                                            point.FillStyle.FillType = FillTypeEnum.Gradient;

                                            point.FillStyle.HatchStyle = HatchStyleEnum.DarkDownwardDiagonal;

                                            point.FillStyle.Color1 = System.Drawing.Color.White;
                                        }
                                        else
                                        {
                                            if (configuration.GetValue<bool>("Srafure1"))
                                            {
                                                point.FillStyle.FillType = FillTypeEnum.Gradient;

                                                point.FillStyle.HatchStyle = HatchStyleEnum.DarkUpwardDiagonal;

                                                point.FillStyle.Color1 = System.Drawing.Color.White;
                                            }
                                            else

                                                if (configuration.GetValue<bool>("Srafure2"))
                                                {
                                                    point.FillStyle.FillType = FillTypeEnum.Gradient;

                                                    point.FillStyle.HatchStyle = HatchStyleEnum.DarkHorizontal;

                                                    point.FillStyle.Color1 = System.Drawing.Color.White;
                                                }
                                                else
                                                    if (configuration.GetValue<bool>("Srafure3"))
                                                    {
                                                        point.FillStyle.FillType = FillTypeEnum.Gradient;

                                                        point.FillStyle.HatchStyle = HatchStyleEnum.DarkVertical;

                                                        point.FillStyle.Color1 = System.Drawing.Color.White;
                                                    }
                                                    else
                                                    {

                                                        point.FillStyle.FillType = FillTypeEnum.Solid;
                                                    }
                                        }
                                    }

                                }


                            }

                        }
                    }

                    #endregion

                    s_count = n_of_points;
                }


            #endregion
            #region MIN MAX AXIS X  (CP)
            // The Flow limits are set outright, leaving 0.2 of margin on each side of the points.
            if (configuration.MiniGraphType == MiniChartType.Flow)
            {
                    c1Chart.ChartArea.AxisX.Min = -0.2;

                    c1Chart.ChartArea.AxisX.Max = s_count - 0.8;
                }
                else
                {


                    // Other types pad one unit on each side, so X runs from -1 to s_count. With 5
                    // points at 0..4, the range is -1..5. VMatrix gets -1..0 here and is reset to
                    // -1..1 further down.
                    c1Chart.ChartArea.AxisX.Min = -1;

                    c1Chart.ChartArea.AxisX.Max = configuration.MiniGraphType == MiniChartType.VMatrix ? 0 : s_count;
                }


            #endregion
            #region MIN MAX POINTS (CP, PIN)
            // Extreme-value markers are added as selection-based point styles, so the chart picks
            // out the matching points itself. Non-pin charts mark each series' largest and
            // smallest Y value in the max and min colors at size 3, and the hatch ladder is
            // applied to their fills.
            if (configuration.GetValue<bool>("minmax_dots"))
            {
                #region "fix for new color"
                if (!(type == "pin"))
                {
                    PointStyle pointstyle_max_ser = chartData.PointStylesList.AddNewPointStyle();
                    pointstyle_max_ser.Selection = PointStyleSelectionEnum.SeriesMaxY;
                    pointstyle_max_ser.SymbolStyle.Size = 3;
                    pointstyle_max_ser.SymbolStyle.Color = max_color;
                    pointstyle_max_ser.SymbolStyle.Shape = ShapeType;

                    pointstyle_max_ser.FillStyle.Color1 = max_color;
                    pointstyle_max_ser.FillStyle.Color2 = max_color;

                    if (configuration.GetValue<bool>("Srafure") && (configuration.GetValue<bool>("Srafure1")))
                    {
                        pointstyle_max_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                        pointstyle_max_ser.FillStyle.HatchStyle = HatchStyleEnum.DiagonalCross;

                        pointstyle_max_ser.FillStyle.Color1 = System.Drawing.Color.White;
                    }
                    else
                    {
                        if (configuration.GetValue<bool>("Srafure2") && (configuration.GetValue<bool>("Srafure3")))
                        {
                            pointstyle_max_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                            pointstyle_max_ser.FillStyle.HatchStyle = HatchStyleEnum.Cross;

                            pointstyle_max_ser.FillStyle.Color1 = System.Drawing.Color.White;
                        }
                        else
                        {
                            if (configuration.GetValue<bool>("Srafure"))
                            {
                                pointstyle_max_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                                pointstyle_max_ser.FillStyle.HatchStyle = HatchStyleEnum.DarkDownwardDiagonal;

                                pointstyle_max_ser.FillStyle.Color1 = System.Drawing.Color.White;
                            }
                            else
                            {
                                if (configuration.GetValue<bool>("Srafure1"))
                                {
                                    pointstyle_max_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                                    pointstyle_max_ser.FillStyle.HatchStyle = HatchStyleEnum.DarkUpwardDiagonal;

                                    pointstyle_max_ser.FillStyle.Color1 = System.Drawing.Color.White;
                                }
                                else

                                    if (configuration.GetValue<bool>("Srafure2"))
                                    {
                                        pointstyle_max_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                                        pointstyle_max_ser.FillStyle.HatchStyle = HatchStyleEnum.DarkHorizontal;

                                        pointstyle_max_ser.FillStyle.Color1 = System.Drawing.Color.White;
                                    }
                                    else
                                        if (configuration.GetValue<bool>("Srafure3"))
                                        {
                                            pointstyle_max_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                                            pointstyle_max_ser.FillStyle.HatchStyle = HatchStyleEnum.DarkVertical;

                                            pointstyle_max_ser.FillStyle.Color1 = System.Drawing.Color.White;
                                        }
                                        else
                                        {

                                            //std
                                            pointstyle_max_ser.FillStyle.FillType = FillTypeEnum.Solid;
                                        }
                            }
                        }
                    }



                    PointStyle pointstyle_min_ser = chartData.PointStylesList.AddNewPointStyle();
                    pointstyle_min_ser.Selection = PointStyleSelectionEnum.SeriesMinY;
                    pointstyle_min_ser.SymbolStyle.Size = 3;
                    pointstyle_min_ser.SymbolStyle.Color = min_color;
                    pointstyle_min_ser.SymbolStyle.Shape = ShapeType;

                    pointstyle_min_ser.FillStyle.Color1 = min_color;
                    pointstyle_min_ser.FillStyle.Color2 = min_color;

                    if (configuration.GetValue<bool>("Srafure") && (configuration.GetValue<bool>("Srafure1")))
                    {
                        pointstyle_min_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                        pointstyle_min_ser.FillStyle.HatchStyle = HatchStyleEnum.DiagonalCross;

                        pointstyle_min_ser.FillStyle.Color1 = System.Drawing.Color.White;
                    }
                    else
                    {
                        if (configuration.GetValue<bool>("Srafure2") && (configuration.GetValue<bool>("Srafure3")))
                        {
                            pointstyle_min_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                            pointstyle_min_ser.FillStyle.HatchStyle = HatchStyleEnum.Cross;

                            pointstyle_min_ser.FillStyle.Color1 = System.Drawing.Color.White;
                        }
                        else
                        {
                            if (configuration.GetValue<bool>("Srafure"))
                            {
                                pointstyle_min_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                                pointstyle_min_ser.FillStyle.HatchStyle = HatchStyleEnum.DarkDownwardDiagonal;

                                pointstyle_min_ser.FillStyle.Color1 = System.Drawing.Color.White;
                            }
                            else
                            {
                                if (configuration.GetValue<bool>("Srafure1"))
                                {
                                    pointstyle_min_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                                    pointstyle_min_ser.FillStyle.HatchStyle = HatchStyleEnum.DarkUpwardDiagonal;

                                    pointstyle_min_ser.FillStyle.Color1 = System.Drawing.Color.White;
                                }
                                else

                                    if (configuration.GetValue<bool>("Srafure2"))
                                    {
                                        pointstyle_min_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                                        pointstyle_min_ser.FillStyle.HatchStyle = HatchStyleEnum.DarkHorizontal;

                                        pointstyle_min_ser.FillStyle.Color1 = System.Drawing.Color.White;
                                    }
                                    else
                                        if (configuration.GetValue<bool>("Srafure3"))
                                        {
                                            pointstyle_min_ser.FillStyle.FillType = FillTypeEnum.Gradient;

                                            pointstyle_min_ser.FillStyle.HatchStyle = HatchStyleEnum.DarkVertical;

                                            pointstyle_min_ser.FillStyle.Color1 = System.Drawing.Color.White;
                                        }
                                        else
                                        {

                                            //std
                                            pointstyle_min_ser.FillStyle.FillType = FillTypeEnum.Solid;
                                        }
                            }
                        }
                    }

                }
                else
                {

                    // In pin mode the max marker uses the chart-wide maximum selection, and the
                    // min marker uses the chart-wide minimum selection.
                    PointStyle pointstyle_max_ser = chartData.PointStylesList.AddNewPointStyle();
                    pointstyle_max_ser.Selection = PointStyleSelectionEnum.ChartMaxY;
                    pointstyle_max_ser.SymbolStyle.Size = 3;
                    pointstyle_max_ser.SymbolStyle.Color = max_color;
                    pointstyle_max_ser.SymbolStyle.Shape = ShapeType;
                    pointstyle_max_ser.FillStyle.Color1 = max_color;

                    PointStyle pointstyle_min_ser = chartData.PointStylesList.AddNewPointStyle();
                    pointstyle_min_ser.Selection = PointStyleSelectionEnum.ChartMinY;
                    pointstyle_min_ser.SymbolStyle.Size = 3;
                    pointstyle_min_ser.SymbolStyle.Color = min_color;
                    pointstyle_min_ser.SymbolStyle.Shape = ShapeType;
                    pointstyle_min_ser.FillStyle.Color1 = min_color;



                }
                #endregion
            }

            #endregion
            #region TREND
            // The trend setting is a '|'-separated list of groups, each a ';'-separated list of
            // key=value pairs: Color, LinePatternEnum, TrendLineTypeEnum and TrendLineForecast.
            // Every group adds one trend line per series, and values a group does not restate
            // carry over from the previous group. A known key without a value after '=' throws
            // IndexOutOfRangeException.
            if (((trendSettings != null) && (!trendSettings.Equals(""))))
            {
                
                String[] trendSetObject = trendSettings.Split('|');

                // Defaults when no group sets a value: logarithmic type, solid pattern, red color
                // and no forecast.
                TrendLineTypeEnum trend_type = TrendLineTypeEnum.Log;

                LinePatternEnum pattern = LinePatternEnum.Solid;



                Color trend_color = System.Drawing.Color.Red;



                int forecastp = 0;



                foreach (var trendSet in trendSetObject)
                {
                    // Empty groups, such as the one a trailing '|' leaves, are skipped without
                    // adding trend lines.
                    if (String.IsNullOrEmpty(trendSet))
                    {
                        continue;
                    }
                    var sets = trendSet.Split((char)';');


                    foreach (var set in sets)
                    {

                        var settings = set.Split((char)'=');

                        // Keys that are not recognised fall through the switch and are ignored.
                        switch (settings[0])
                        {
                            case "Color":

                                // Trend colors are OLE integers, unlike the ARGB integers used in
                                // palette schema entries.
                                trend_color = System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(settings[1]));

                                break;
                            case "LinePatternEnum":



                                // Enum names must match member names exactly, because this
                                // Enum.Parse overload is case-sensitive. An unknown name throws
                                // ArgumentException.
                                pattern = (LinePatternEnum)Enum.Parse(typeof(LinePatternEnum), settings[1]);
                                break;

                            case "TrendLineTypeEnum":

                                trend_type = (TrendLineTypeEnum)Enum.Parse(typeof(TrendLineTypeEnum), settings[1]);
                                break;

                            case "TrendLineForecast":

                                forecastp = Convert.ToInt32(settings[1]);

                                // A forecast widens X to make room for the projected points. With
                                // s_count 10 and a forecast of 3, Max becomes 10 - 1 + 3 = 12.
                                // This overwrites the X maximum set earlier for Flow and non-Flow
                                // charts.
                                if (forecastp > 0)
                                {
                                    c1Chart.ChartArea.AxisX.Max = s_count;
                                    c1Chart.ChartArea.AxisX.Max = c1Chart.ChartArea.AxisX.Max - 1 + forecastp;
                                }

                                break;

                        }
                    }



                    // One trend line is added per series already in group 0 after the group's keys
                    // are parsed, so a second group adds another full set on top of the first.
                    for (int k = 0; k < chartData.SeriesList.Count; k++)
                        CreateTrendLine(trend_color, pattern, trend_type, k, forecastp);
                }
            }

            #endregion

            #region plot manupulation
            // Y tick labels and title are cleared and both axis lines are thinned to 1. The
            // Ynumbers and Yaxis settings below can turn the labels and title back on.
            C1Chart.ChartArea.AxisY.TickLabels = TickLabelsEnum.None;

            c1Chart.ChartArea.AxisY.Text = "";



            c1Chart.ChartArea.AxisY.Thickness = 1;


            c1Chart.ChartArea.AxisX.Thickness = 1;




            // Inversion swaps the axes and reverses X. VMatrix is left uninverted here but is
            // inverted in its own block further down.
            if ((configuration.MiniGraphType != MiniChartType.VMatrix) && configuration.Inverted)
            {
                c1Chart.ChartArea.AxisX.Reversed = true;

                c1Chart.ChartArea.Inverted = true;
            }
            else
            {
                c1Chart.ChartArea.AxisX.Reversed = false;

                c1Chart.ChartArea.Inverted = false;
            }

            // The Y origin is fixed at 0 when abs_min is above zero, or for CP charts with neither
            // rows nor columns merged. Otherwise it is automatic only when X labels or the min/max
            // or average annotation are shown, and 0 in every other case. The X origin is fixed at
            // -1, matching the non-Flow minimum.
            if (!(configuration.MiniGraphType == MiniChartType.VMatrix))
            {
            if (configuration.GetValue<double>("abs_min") > 0)
                {
                    c1Chart.ChartArea.AxisY.AutoOrigin = false;

                    c1Chart.ChartArea.AxisY.Origin = 0;

                }
                else
                {
                    if (configuration.MiniGraphType == MiniChartType.CP && (!configuration.MergeRows) && (!configuration.MergeColumns))
                    {

                        c1Chart.ChartArea.AxisY.AutoOrigin = false;

                        c1Chart.ChartArea.AxisY.Origin = 0;

                    }

                    else
                    {
                        if (configuration.GetValue<bool>("Xlabels") || configuration.GetValue<bool>("min_max_values") 
                            || configuration.GetValue<bool>("avg_values"))
                        {
                            c1Chart.ChartArea.AxisY.AutoOrigin = true;

                        }
                        else
                        {
                            c1Chart.ChartArea.AxisY.AutoOrigin = false;

                            c1Chart.ChartArea.AxisY.Origin = 0;
                        }
                    }

                }

                c1Chart.ChartArea.AxisX.AutoOrigin = false;

                c1Chart.ChartArea.AxisX.Origin = -1;

            }

            c1Chart.ChartArea.AxisX.AnnotationRotation = Convert.ToInt32(configuration.GetValue<decimal>("Xrotation"));

            c1Chart.ChartArea.AxisY.AnnotationRotation = Convert.ToInt32(configuration.GetValue<decimal>("Yrotation"));

            // Bar cluster width comes from overlap when it is positive, otherwise 80. The decimal
            // is rounded to an integer.
            if (configuration.MiniGraphType == MiniChartType.Bar)
            {

                if (configuration.GetValue<decimal>("overlap") > 0)
                {


                    c1Chart.ChartGroups.Group0.Bar.ClusterWidth = Convert.ToInt32(configuration.GetValue<decimal>("overlap"));
                }
                else
                {
                    c1Chart.ChartGroups.Group0.Bar.ClusterWidth = 80;


                }
            }
            #endregion
            // A positive barwidth fixes the plot width at barwidth per point, plus 45 when Y
            // numbers are shown. With barwidth 6 and 20 points, the width is 120, or 165 with
            // Ynumbers. A barwidth of -1 or 0 resets to automatic sizing, and other negative
            // values leave the size unchanged. Bar and other types follow identical rules in the
            // two blocks.
            if (!(configuration.MiniGraphType == MiniChartType.VMatrix))
            {
                //width of bar

                if (configuration.MiniGraphType == MiniChartType.Bar)
                {
                    #region Bar
                    if (configuration.GetValue<decimal>("barwidth") == -1)
                    {

                        c1Chart.ChartArea.SizeDefault = new Size(-1, -1);

                    }

                    if (configuration.GetValue<decimal>("barwidth") == 0)
                    {

                        c1Chart.ChartArea.SizeDefault = new Size(-1, -1);

                    }

                    if (configuration.GetValue<decimal>("barwidth") > 0)
                    {
                        if (configuration.GetValue<bool>("Ynumbers"))
                        {
                            c1Chart.ChartArea.SizeDefault = new Size(Convert.ToInt32(configuration.GetValue<decimal>("barwidth")) * n_of_points + 45, -1);
                        }
                        else
                        {
                            c1Chart.ChartArea.SizeDefault = new Size(Convert.ToInt32(configuration.GetValue<decimal>("barwidth")) * n_of_points, -1);
                        }
                    }
                    #endregion
                }
                if (!(configuration.MiniGraphType == MiniChartType.Bar))
                {
                    #region CP PIN
                    if (configuration.GetValue<decimal>("barwidth") == -1)
                    {

                        c1Chart.ChartArea.SizeDefault = new Size(-1, -1);

                    }

                    if (configuration.GetValue<decimal>("barwidth") == 0)
                    {

                        c1Chart.ChartArea.SizeDefault = new Size(-1, -1);

                    }

                    if (configuration.GetValue<decimal>("barwidth") > 0)
                    {
                        if (configuration.GetValue<bool>("Ynumbers"))
                        {
                            c1Chart.ChartArea.SizeDefault = new Size(Convert.ToInt32(configuration.GetValue<decimal>("barwidth")) * n_of_points + 45, -1);
                        }
                        else
                        {
                            c1Chart.ChartArea.SizeDefault = new Size(Convert.ToInt32(configuration.GetValue<decimal>("barwidth")) * n_of_points, -1);
                        }
                    }
                    #endregion
                }
            }

            #region legend configuration tuning
            // The legend font is clamped to at least size 5. A width below 1 lets the legend size
            // itself; otherwise the width is fixed and the height stays automatic.
            if (configuration.GetValue<bool>("legend"))
            {

                c1Chart.Legend.Visible = true;

                if (Convert.ToInt32(configuration.GetValue<decimal>("LegendFontSize")) < 5)
                {
                    c1Chart.Legend.Style.Font = new Font(c1Chart.Legend.Style.Font.FontFamily, 5.0F);

                }
                else
                {
                    c1Chart.Legend.Style.Font = new Font(c1Chart.Legend.Style.Font.FontFamily, Convert.ToInt32(configuration.GetValue<decimal>("LegendFontSize")));
                }


                if (Convert.ToInt32(configuration.GetValue<decimal>("LegendWidth")) < 1)
                {
                    c1Chart.Legend.Size = new Size(-1, -1);
                }
                else
                {
                    c1Chart.Legend.Size = new Size(Convert.ToInt32(configuration.GetValue<decimal>("LegendWidth")), -1);
                }

            }
            else
            {
                c1Chart.Legend.Visible = false;

            }
            #endregion
            #region alarms
            // Two shaded bands mark exceptions: one from 1.15 times min_graf_value up to
            // exception_min_value, and one from exception_max_value up to 1.15 times
            // max_graf_value. Example: min_graf_value -100 with exception_min_value -60 shades
            // -115 to -60. VMatrix charts get no bands.
            if ((configuration.GetValue<bool>("exception_defined")) && (configuration.GetValue<bool>("exception_use")) && (!(configuration.MiniGraphType == MiniChartType.VMatrix)))
            {

                var color_min = configuration.GetValue<Color>("exception_min_color");

                var  value_min = configuration.GetValue<double>("exception_min_value");

                var color_max = configuration.GetValue<Color>("exception_max_color");

                var  value_max = configuration.GetValue<double>("exception_max_value");

                AlarmZone alarmZone_min = new AlarmZone();

                alarmZone_min.BackColor = color_min;

                alarmZone_min.ForeColor = color_min;

                alarmZone_min.UpperExtent = value_min;

                alarmZone_min.LowerExtent = configuration.GetValue<double>("min_graf_value") * 1.15;

                alarmZone_min.Visible = true;
                c1Chart.ChartArea.PlotArea.AlarmZones.Add(alarmZone_min);



                AlarmZone alarmZone_max = new AlarmZone();

                alarmZone_max.BackColor = color_max;

                alarmZone_max.ForeColor = color_max;

                alarmZone_max.UpperExtent = configuration.GetValue<double>("max_graf_value") * 1.15;

                alarmZone_max.LowerExtent = value_max;

                alarmZone_max.Visible = true;
                c1Chart.ChartArea.PlotArea.AlarmZones.Add(alarmZone_max);


            }
#endregion
            #region minmax line annotation
            // Writes "min | avg | max" as the X-axis title, with the average only when avg_values
            // is set. An unstacked group uses the series-0 figures, and a stacked group uses the
            // figures for all values. For example, format N1 can give "2.0 | 5.5 | 9.0".
            if (configuration.GetValue<bool>("min_max_values"))
            {
                var xLabelText = "";
                if (!c1Chart.ChartGroups[0].Stacked)
                {
                    xLabelText = r_s_0_min.ToString(printFormat);
                    xLabelText += " | ";
                    if (configuration.GetValue<bool>("avg_values"))
                    {
                        xLabelText += r_s_0_avg.ToString(printFormat);
                        xLabelText += " | ";
                    }
                    xLabelText += r_s_0_max.ToString(printFormat);

                }
                else
                {
                    xLabelText = r_g_min.ToString(printFormat);
                    xLabelText += " | ";
                    if (configuration.GetValue<bool>("avg_values"))
                    {
                        xLabelText += r_g_avg.ToString(printFormat);
                        xLabelText += " | ";
                    }
                    xLabelText += r_g_max.ToString(printFormat);
                }

                c1Chart.ChartArea.AxisX.Text = xLabelText;
            }
            else
            {
                c1Chart.ChartArea.AxisX.Text = "";

            }
            #endregion
            #region plot configuration
            if (configuration.GetValue<bool>("outline"))
            {
                // The outline flag for the whole group follows the same outline setting that also
                // adds black outlines to pin heads.
                c1Chart.ChartGroups.Group0.ShowOutline = true;

            }
            else
            {
                c1Chart.ChartGroups.Group0.ShowOutline = false;
            }
            #endregion
            #region axis configuration
            // Visible axes are drawn on top of the plot. The Y title is set to a single space,
            // replacing the empty text set earlier.
            if (configuration.GetValue<bool>("Xaxis"))
            {
                c1Chart.ChartArea.AxisX.Visible = true;
                c1Chart.ChartArea.AxisX.OnTop = true;



            }
            else
            {
                c1Chart.ChartArea.AxisX.Visible = false;
            }

            if (configuration.GetValue<bool>("Yaxis"))
            {
                c1Chart.ChartArea.AxisY.Visible = true;
                c1Chart.ChartArea.AxisY.Text = " ";
                c1Chart.ChartArea.AxisY.OnTop = true;

            }
            else
            {
                c1Chart.ChartArea.AxisY.Visible = false;
            }
            #endregion

            if (configuration.GetValue<bool>("manual_background"))
            {

                // A manual background whitens the chart, plot area, chart area, header and footer,
                // including the second gradient color of each.
                c1Chart.BackColor = System.Drawing.Color.White;
                c1Chart.ChartArea.PlotArea.BackColor = System.Drawing.Color.White;
                c1Chart.ChartArea.PlotArea.BackColor2 = System.Drawing.Color.White;
                c1Chart.ChartArea.Style.BackColor = System.Drawing.Color.White;


                c1Chart.ChartArea.Style.BackColor2 = System.Drawing.Color.White;
                c1Chart.Header.Style.BackColor = System.Drawing.Color.White;
                c1Chart.Header.Style.BackColor2 = System.Drawing.Color.White;
                c1Chart.Footer.Style.BackColor = System.Drawing.Color.White;
                c1Chart.Footer.Style.BackColor2 = System.Drawing.Color.White;
            }

            //drawing vertical line as separator
            if (configuration.MiniGraphType == MiniChartType.VMatrix)
            {

                // VMatrix is always inverted, with X from -1 to 1, a single major unit and no
                // minor ticks. This overrides the X range and inversion set earlier for this type.
                c1Chart.ChartArea.Inverted = true;

                c1Chart.ChartArea.AxisX.Min = -1;

                c1Chart.ChartArea.AxisX.Max = 1;

                c1Chart.ChartArea.AxisX.Origin = 0;

                c1Chart.ChartArea.AxisY.Origin = 0;

                c1Chart.ChartArea.AxisX.UnitMajor = 1;

                c1Chart.ChartArea.AxisX.UnitMinor = 0;

                c1Chart.ChartArea.AxisX.TickMinor = TickMarksEnum.None;

                c1Chart.ChartArea.AxisY.TickLabels = TickLabelsEnum.None;
            }

            // The Y origin is set to 0 for every chart type at this point, after the conditional
            // origin rules above.
            c1Chart.ChartArea.AxisY.Origin = 0;

            // A fixed Y range applies when min_max_y is on and the chart is not spread.
            // min_graf_value and max_graf_value are used as they are, except that pin charts
            // without merged rows scale both by 1.15. For example, a range of -20..40 becomes
            // -23..46 for pins.
            if (configuration.GetValue<bool>("min_max_y") && (!configuration.Spread))
            {



                c1Chart.ChartArea.AxisY.AutoMax = false;
                c1Chart.ChartArea.AxisY.AutoMin = false;


                if (((configuration.MergeRows == false) && (configuration.MergeColumns == false)))
                {
                    if (!(type == "pin"))
                    {
                        c1Chart.ChartArea.AxisY.Min = configuration.GetValue<double>("min_graf_value");

                        c1Chart.ChartArea.AxisY.Max = configuration.GetValue<double>("max_graf_value");
                    }
                    else
                    {
                        c1Chart.ChartArea.AxisY.Min = configuration.GetValue<double>("min_graf_value") * 1.15;

                        c1Chart.ChartArea.AxisY.Max = configuration.GetValue<double>("max_graf_value") * 1.15;
                    }
                }

                if (((configuration.MergeRows == false) && (configuration.MergeColumns == true)))
                {
                    if (!(type == "pin"))
                    {
                        c1Chart.ChartArea.AxisY.Min = configuration.GetValue<double>("min_graf_value");

                        c1Chart.ChartArea.AxisY.Max = configuration.GetValue<double>("max_graf_value");
                    }
                    else
                    {
                        c1Chart.ChartArea.AxisY.Min = configuration.GetValue<double>("min_graf_value") * 1.15;

                        c1Chart.ChartArea.AxisY.Max = configuration.GetValue<double>("max_graf_value") * 1.15;
                    }
                }

                if (((configuration.MergeRows == true) && (configuration.MergeColumns == false)))
                {


                    c1Chart.ChartArea.AxisY.Min = configuration.GetValue<double>("min_graf_value");





                    c1Chart.ChartArea.AxisY.Max = configuration.GetValue<double>("max_graf_value");



                }

                if (((configuration.MergeRows == true) && (configuration.MergeColumns == true)))
                {
                    c1Chart.ChartArea.AxisY.Min = configuration.GetValue<double>("min_graf_value");

                    c1Chart.ChartArea.AxisY.Max = configuration.GetValue<double>("max_graf_value");
                }


                if (configuration.GetValue<bool>("Ynumbers"))
                {

                    // The major tick step is 90 percent of Max, so with Max 40 the ticks fall at
                    // multiples of 36 and the labels stay few.
                    c1Chart.ChartArea.AxisY.UnitMajor = c1Chart.ChartArea.AxisY.Max * 0.9;
                    c1Chart.ChartArea.AxisY.TickMajor = TickMarksEnum.Inside;
                    c1Chart.ChartArea.AxisY.TickLabels = TickLabelsEnum.NextToAxis;
                    c1Chart.ChartArea.AxisY.AnnoFormat = FormatEnum.NumericGeneral;


                    if (configuration.GetValue<string>("MeasureFormat") == null)
                    {
                        // "n" is the default label format when no MeasureFormat is stored. The
                        // magnitude check below replaces it whenever Max is positive and not
                        // exactly 1000.
                        c1Chart.ChartArea.AxisY.AnnoFormatString = "n";
                    }
                    else
                    {
                        c1Chart.ChartArea.AxisY.AnnoFormatString = configuration.GetValue<string>("MeasureFormat");
                    }
                    if (configuration.GetValue<decimal>("Yfontsize") < 5)
                    {
                        c1Chart.ChartArea.AxisY.Font = new Font(c1Chart.ChartArea.AxisY.Font.FontFamily, 5.0F);
                    }
                    else
                    {
                        c1Chart.ChartArea.AxisY.Font = new Font(c1Chart.ChartArea.AxisY.Font.FontFamily, Convert.ToInt32(configuration.GetValue<decimal>("Yfontsize")));
                    }



                    double valx = 0.0;

                    if (c1Chart.ChartArea.AxisY.Max > (c1Chart.ChartArea.AxisY.Min * -1.0))
                    {
                        valx = c1Chart.ChartArea.AxisY.Max;

                    }
                    else
                    {
                        valx = c1Chart.ChartArea.AxisY.Min * -1.0;

                    }
                    // The format depends on Max. Below 1000 it shows two decimals with grouping.
                    // Between 1000 and a million, the ',' before the decimal point divides by
                    // 1000, so 2500 shows as "2.50 K". From a million, two such commas divide by a
                    // million, so 3400000 shows as "3.40 M". A Max of zero or below keeps the
                    // earlier format string.
                    if ((c1Chart.ChartArea.AxisY.Max > 0) && (c1Chart.ChartArea.AxisY.Max < 1000))
                    {

                        c1Chart.ChartArea.AxisY.AnnoFormatString = "#,#0.00";
                    }
                    else if ((c1Chart.ChartArea.AxisY.Max > 1000) && (c1Chart.ChartArea.AxisY.Max < 1000000))
                    {

                        c1Chart.ChartArea.AxisY.AnnoFormatString = "#,#0,.00 K";
                    }
                    else if (c1Chart.ChartArea.AxisY.Max >= 1000000)
                    {
                        c1Chart.ChartArea.AxisY.AnnoFormatString = "#,#0,,.00 M";
                    }
                }

            }
            else
            {
                //explicitly add 0 if all Y axis are negatives or possitives  
                c1Chart.ChartArea.AxisY.AutoMax = true;
                // Both Y limits return to automatic. The zero-pinning checks below read AxisY.Min
                // and Max as they stand on the axis at this moment. When Spread is on, only the
                // automatic flags are changed.
                c1Chart.ChartArea.AxisY.AutoMin = true;
                if ((!configuration.GetValue<bool>("min_max_y")) && (!configuration.Spread))
                {
                    if (c1Chart.ChartArea.AxisY.Min >= 0)
                    {
                        c1Chart.ChartArea.AxisY.AutoMin = false;


                        c1Chart.ChartArea.AxisY.Min = 0;
                    }
                    if (c1Chart.ChartArea.AxisY.Max < 0)
                    {
                        c1Chart.ChartArea.AxisY.AutoMax = false;


                        c1Chart.ChartArea.AxisY.Max = 0;
                    }
                    if (configuration.GetValue<bool>("Ynumbers"))
                    {

                        // In this automatic case, the major unit equals the current Max, so labels
                        // mark only the origin and the top.
                        c1Chart.ChartArea.AxisY.UnitMajor = c1Chart.ChartArea.AxisY.Max;
                        c1Chart.ChartArea.AxisY.TickMajor = TickMarksEnum.Inside;
                        c1Chart.ChartArea.AxisY.TickLabels = TickLabelsEnum.NextToAxis;
                        c1Chart.ChartArea.AxisY.AnnoFormat = FormatEnum.NumericGeneral;

                        if (configuration.GetValue<string>("MeasureFormat") == null)
                        {
                            c1Chart.ChartArea.AxisY.AnnoFormatString = "n";
                        }
                        else
                        {
                            c1Chart.ChartArea.AxisY.AnnoFormatString = configuration.GetValue<string>("MeasureFormat");
                        }
                        if (configuration.GetValue<decimal>("Yfontsize") < 5)
                        {
                            c1Chart.ChartArea.AxisY.Font = new Font(c1Chart.ChartArea.AxisY.Font.FontFamily, 5.0F);
                        }
                        else
                        {
                            c1Chart.ChartArea.AxisY.Font = new Font(c1Chart.ChartArea.AxisY.Font.FontFamily, Convert.ToInt32(configuration.GetValue<decimal>("Yfontsize")));
                        }

                        double valx = 0.0;

                        if (c1Chart.ChartArea.AxisY.Max > (c1Chart.ChartArea.AxisY.Min * -1.0))
                        {
                            valx = c1Chart.ChartArea.AxisY.Max;

                        }
                        else
                        {
                            valx = c1Chart.ChartArea.AxisY.Min * -1.0;

                        }
                        if ((c1Chart.ChartArea.AxisY.Max > 0) && (c1Chart.ChartArea.AxisY.Max < 1000))
                        {

                            c1Chart.ChartArea.AxisY.AnnoFormatString = "#,#0.00";
                        }
                        else if ((c1Chart.ChartArea.AxisY.Max > 1000) && (c1Chart.ChartArea.AxisY.Max < 1000000))
                        {

                            c1Chart.ChartArea.AxisY.AnnoFormatString = "#,#0,.00 K";
                        }
                        else if (c1Chart.ChartArea.AxisY.Max >= 1000000)
                        {
                            c1Chart.ChartArea.AxisY.AnnoFormatString = "#,#0,,.00 M";
                        }
                    }
                }

            }

            //set 0..
            if (configuration.MiniGraphType == MiniChartType.VMatrix)
            {

                // VMatrix sets the Y origin to 0 once more after the range logic.
                c1Chart.ChartArea.AxisY.Origin = 0;
            }

            // Explicit overrides are applied last. Each force.*.set flag lets the matching
            // force.*.value decide that axis's automatic min or max flag, overriding every choice
            // made above.
            if (configuration.GetValue<bool>("force.y.min.set"))
                c1Chart.ChartArea.AxisY.AutoMin = configuration.GetValue<bool>("force.y.min.value");

            if (configuration.GetValue<bool>("force.y.max.set"))
                c1Chart.ChartArea.AxisY.AutoMax = configuration.GetValue<bool>("force.y.max.value");

            if (configuration.GetValue<bool>("force.x.min.set"))
                c1Chart.ChartArea.AxisX.AutoMin = configuration.GetValue<bool>("force.x.min.value");

            if (configuration.GetValue<bool>("force.x.max.set"))
                c1Chart.ChartArea.AxisX.AutoMax = configuration.GetValue<bool>("force.x.max.value");

            //apply at runtime default just to be safe

            #region c1chart Background setting
            if (c1Chart.Style.BackColor == System.Drawing.Color.Transparent) c1Chart.Style.BackColor = Color.White;
            // The final pass repeats the transparency check and also covers BackColor2, so the
            // chart's own style background is white wherever it was left transparent.
            if (c1Chart.Style.BackColor2 == System.Drawing.Color.Transparent) c1Chart.Style.BackColor2 = Color.White;
            #endregion
        }

        /// <summary>
        /// Adds new trend line in a data series
        /// </summary>
        /// <param name="c"></param>
        /// <param name="pattern"></param>
        /// <param name="type"></param>
        /// <param name="seriesIndex"></param>
        /// <param name="forecastp"></param>
        internal void CreateTrendLine(System.Drawing.Color c, LinePatternEnum pattern, TrendLineTypeEnum type, int seriesIndex, Int32 forecastp)
        {
            // The trend line is added to the data the chartData field references, applies to the
            // given series index, and is kept out of the legend.
            TrendLine trendLine = new TrendLine();
            //Color of the line
            trendLine.LineStyle.Color = c;
            //Thickness of the line
            trendLine.LineStyle.Thickness = 2;
            //Line pattern
            trendLine.LineStyle.Pattern = pattern;
            //Type of the trend line
            trendLine.TrendLineType = type;
            //forecast forward
            trendLine.ForecastForward = forecastp;
            //Index of the series
            trendLine.SeriesIndex = seriesIndex;
            this.chartData.TrendsList.Add(trendLine);
            trendLine.LegendEntry = false;

        }

        /// <summary>
        /// Shortcut that always asks for the reconfigured axes.
        /// </summary>
        public Control GetGraphControl(Rectangle cellBounds)
        {
            return GetGraphControl(true, cellBounds);
        }

        /// <summary>
        /// Builds a separate chart control for display outside the cell. The TYPE override is
        /// applied, the internal chart is prepared, and its saved string is loaded into a new
        /// control. With reconfigure, the new control shows both axes with inside ticks, labels and
        /// major grid lines. Types other than horizontal bar and pin also get hidden per-point
        /// labels whose tooltips describe each value.
        /// </summary>
        public Control GetGraphControl(bool reconfigure, Rectangle cellBounds)
        {
            C1.Win.C1Chart.C1Chart tc = new C1.Win.C1Chart.C1Chart();


            // The local type starts from cp_graph_type, may be replaced by the TYPE override, and
            // decides whether tooltips are added.
            String type = this.Configuration.GetValue<string>("cp_graph_type");

            #region CP FIX
            // The same TYPE override as in PrepareGraph runs here so that the local type reflects
            // it before tooltips are decided. PrepareGraph repeats it.
            if (!String.IsNullOrEmpty(configuration.GetValue<string>("TYPE")))
            {
                if (configuration.GetValue<string>("TYPE") == "PIN")
                {
                    configuration.MiniGraphType = MiniChartType.CP;
                    C1Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;

                    type = "pin";
                    c1Chart.ChartGroups[0].Stacked = false;
                }
                else
                {
                    if (configuration.GetValue<string>("TYPE") == "BAR")
                    {
                        configuration.MiniGraphType = MiniChartType.Bar;
                        C1Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.Bar;
                        type = "bar";
                    }
                    else
                    {
                        if (configuration.GetValue<string>("TYPE") == "LINE")
                        {
                            configuration.MiniGraphType = MiniChartType.CP;
                            C1Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;

                            type = "line";
                        }
                    }
                }

                if (configuration.GetValue<bool>("inverted"))
                {

                    configuration.Inverted = true;

                }
                else
                {


                    configuration.Inverted = false;
                }
                if (configuration.GetValue<bool>("stacked"))
                {


                    configuration.Stacked = true;

                }
                else
                {


                    configuration.Stacked = false;
                }
            }

            #endregion

            PrepareGraph(cellBounds);
            // The saved string carries the prepared series, styles and axis settings into the new
            // control.
            string sss = c1Chart.SaveChartToString();

            tc.LoadChartFromString(sss);


            // Location and size set to -1 are automatic, so the copy does not keep the fixed plot
            // width that barwidth may have set.
            tc.ChartArea.LocationDefault = new Point(-1, -1);

            tc.ChartArea.SizeDefault = new Size(-1, -1);

            if (reconfigure)
            {
                tc.ChartArea.AxisX.Visible = true;
                tc.ChartArea.AxisX.TickLabels = TickLabelsEnum.NextToAxis;
                tc.ChartArea.AxisX.TickMajor = TickMarksEnum.Inside;
                tc.ChartArea.AxisX.GridMajor.Visible = true;

                tc.ChartArea.AxisY.Visible = true;
                tc.ChartArea.AxisY.TickLabels = TickLabelsEnum.NextToAxis;
                tc.ChartArea.AxisY.TickMajor = TickMarksEnum.Inside;
                tc.ChartArea.AxisY.GridMajor.Visible = true;
            }

            if (type != "bar_horizontal" && type != "pin")
            {

                tc.ToolTip.Enabled = true;
                tc.ToolTip.InitialDelay = 10;
                tc.ToolTip.PlotElement = PlotElementEnum.Points;

                C1.Win.C1Chart.Label lbl;

                int i, j;

                i = 0;

                j = 0;

                string[,] text_labels = null;

                String[] legend_labels = null;

                text_labels = this.Configuration.GetValue<string[,]>("labels");

                legend_labels = this.Configuration.GetValue<string[]>("legend_labels");

                if (text_labels != null)
                {

                    // For each series i and each point j, a hidden empty label is attached by data
                    // index. Its tooltip shows the series label as Row, text_labels[i, j] as
                    // Column and the Y value in format "n", for example "Value: 1,234.50".
                    // text_labels must have at least as many rows and columns as the copy has
                    // series and points, or indexing throws.
                    foreach (ChartDataSeries series in tc.ChartGroups.Group0.ChartData.SeriesList)
                    {

                        j = 0;

                        foreach (object pt in series.PointData)
                        {

                            lbl = tc.ChartLabels.LabelsCollection.AddNewLabel();

                            lbl.AttachMethod = AttachMethodEnum.DataIndex;

                            lbl.AttachMethodData.GroupIndex = 0;

                            lbl.AttachMethodData.SeriesIndex = i;

                            lbl.AttachMethodData.PointIndex = j;

                            lbl.TooltipText = string.Format("Row: {0}\r\nColumn: {1}\r\nValue: {2}\r\n", series.Label,
                                (text_labels[i, j]),
                                ((System.Drawing.PointF)pt).Y.ToString("n"));

                            lbl.Visible = false;

                            lbl.Text = string.Empty;

                            j++;
                        }

                        i++;
                    }

                }



            }

            return tc;
        }

        /// <summary>
        /// Renders mini chart
        /// </summary>
        /// <param name="g"> Graphic target</param>
        /// <param name="cellBounds">Interest rectangle</param>
        public virtual void Render(System.Drawing.Graphics g, System.Drawing.Rectangle cellBounds)
        {

            // Draws through a cached bitmap. The bitmap is rebuilt when it is missing or when the
            // cell's width or height differs from the bitmap's.
            Rectangle dynamicCellBounds = cellBounds;

            bool underlinedStarted = false;
            bool underlinedEnded = false;

            System.Drawing.Graphics cg = null;

            if (bufferedImage == null)
                underlinedStarted = true;
            else
                if ((dynamicCellBounds.Width != bufferedImage.Width) || (dynamicCellBounds.Height != bufferedImage.Height))
                    underlinedEnded = true;


            if (underlinedStarted || underlinedEnded)
            {
                // The old bitmap is disposed before it is replaced.
                if (bufferedImage != null)
                    bufferedImage.Dispose();
                // The bitmap is 2 pixels larger than the cell in each direction, or 1 pixel in a
                // dimension that is below 1. The chart is then drawn into a rectangle a further 2
                // wider and 1 taller. Example: a 100x20 cell gives a 102x22 bitmap and a 104x23
                // drawing rectangle at the origin.
                bufferedImage = new System.Drawing.Bitmap(dynamicCellBounds.Width < 1 ? 1 : dynamicCellBounds.Width + 2,
                    dynamicCellBounds.Height < 1 ? 1 : dynamicCellBounds.Height + 2,
                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                cg = System.Drawing.Graphics.FromImage(bufferedImage);

                dynamicCellBounds = new Rectangle(0, 0, bufferedImage.Width + 2, bufferedImage.Height + 1);

                // Only a new bitmap, on first use or after LoadGraphFromString cleared it,
                // triggers PrepareGraph. A size change redraws the chart as it was last prepared.
                if (!underlinedEnded)
                    PrepareGraph(dynamicCellBounds);

                c1Chart.Draw(cg, dynamicCellBounds);
                // The drawing surface is disposed after use, while the bitmap is kept for later
                // calls.
                cg.Dispose();

            }

            // The cached bitmap is drawn at the cell's top-left corner at its own size.
            g.DrawImage(bufferedImage, cellBounds.X, cellBounds.Y);
            #endregion
        }



    }
}
