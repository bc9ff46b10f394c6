/*
 * Loads polygon outlines from files or bytes into the map's GMap.NET overlays, and builds the
 * marker context menu and layer-panel handlers. SVG paths are first collected in their own pixel
 * space. The header bounds and the pixel bounding box are then written to shared map fields, and
 * convertPixelToGeoLat/convertPixelToGeoLong read those fields to turn each vertex into latitude
 * and longitude. The .poly, KML and GDT inputs are handed to AddW98 and AddPoly instead, and
 * successful loads are published to the report's GeoQuery. The context menu lists the geo
 * hierarchy levels below the last clicked marker, and miDrillSet_Click turns a chosen level into a
 * DrillDownSet either as a queued command or as a rewritten query that is executed at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Threading;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.Projections;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Transformations;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Maps
{
    public partial class MapViewerControl : UserControl, ITranslatable
    {
        #region SVG multioverlay

        /// <summary>
        /// Тест загрузки полигонов межевания из SVG или KML
        /// </summary>
        /// <param name="targetPOI_outcome_filepath"></param>
        /// <param name="addNewLayer"></param>
        private void TestPolys(string targetPOI_outcome_filepath = "", bool addNewLayer = true, object data = null)
        {
            #region local parameters - needed for SVG processing
            // Key for polygonList, the list-view row text and the Tag of every polygon built from
            // one SVG source; it comes from the file name, or is the path argument as given when
            // bytes are passed in.
            string polisName = "";

            // Filled from the header attributes; topLong and bottomLong receive the topLatitude
            // and bottomLatitude values, so they hold latitudes.
            double leftLong = 0, rightLong = 0, topLong = 0, bottomLong = 0;
            // Absolute spans of the header bounds, later divided by the matching pixel spans.
            double xdelta = 0, ydelta = 0;
            #endregion

            #region Буфер для полигонов на один полигон/исследуемое Лицо - variables for processing of Polygons
            //
            // Creating the Polygon Data for Buffer on one polygon/ studded Person
            //
            List<System.Tuple<string, List<PointLatLng>>> thePoliesLL = new List<System.Tuple<string, List<PointLatLng>>>();

            // Extremes of the pixel coordinates start at the opposite limits, so the first vertex
            // read sets both the minimum and the maximum.
            double maxlongit = double.MinValue;
            double maxlatit = double.MinValue;
            double minlongit = double.MaxValue;
            double minlatit = double.MaxValue;
            #endregion

            //
            // Parsing SVG file
            //
            if (data == null && targetPOI_outcome_filepath.ToLower().EndsWith(".poly"))
            {
                // The .poly test lowercases the path, but the .svg test below is case-sensitive; a
                // .poly path is only used when no byte data is passed.
                AddW98(targetPOI_outcome_filepath);
            }
            else
            if (data != null || targetPOI_outcome_filepath.EndsWith(".svg"))
            {
                #region SVG polygon file parsing -- обработка SVG полигона/полигонов
                // SVG branch: taken for any byte data, whatever the path says, or for a path
                // ending in ".svg". Names already in polygonList are refused before anything is
                // parsed.
                if (data == null)
                {
                    try
                    {
                        // Takes the text after the last backslash; with no backslash LastIndexOf
                        // gives -1 and the whole string is kept. The next line drops four
                        // characters, e.g. "C:\maps\zones.svg" → "zones.svg" → "zones". A name
                        // shorter than four characters makes Substring throw, and the whole path
                        // becomes the name.
                        polisName = targetPOI_outcome_filepath.Substring(targetPOI_outcome_filepath.LastIndexOf('\\') + 1, targetPOI_outcome_filepath.Length - targetPOI_outcome_filepath.LastIndexOf('\\') - 1);
                        polisName = polisName.Substring(0, polisName.Length - 4);
                    }
                    catch (Exception)
                    {
                        polisName = targetPOI_outcome_filepath;
                    }
                    // A repeat load shows a warning and returns before the file is opened, so the
                    // overlay and the list view stay unchanged.
                    if (polygonList.ContainsKey(polisName))
                    {
                        MessageBox.Show("Actual map already contains polygon:\r\n          " + polisName,
                            "Business Insights",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    // In-memory data is keyed by the argument verbatim, with no extension
                    // stripping, so "a.svg" and "a" count as different sources.
                    polisName = targetPOI_outcome_filepath;
                    if (polygonList.ContainsKey(targetPOI_outcome_filepath))
                    {
                        MessageBox.Show("Actual map already contains polygon:\r\n          " + polisName,
                            "Business Insights",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return;
                    }
                }
                #endregion

                StreamReader srw = null;

                // Files are decoded with the system ANSI code page; byte data goes through
                // StreamReader's default UTF-8 decoding with BOM detection.
                if (data == null)
                    srw = new StreamReader(targetPOI_outcome_filepath, Encoding.Default);
                else
                {
                    srw = new StreamReader(new MemoryStream((byte[])data));
                    polisName = targetPOI_outcome_filepath;
                }

                #region SVG read file & convert G
                // The using disposes whichever reader was chosen, including the MemoryStream
                // behind it.
                using (StreamReader sr = srw)
                {
                    string SVGLine;

                    // Both checks run on every line, so the header element and a path element may
                    // share a line. Each path element must sit entirely on one line, because
                    // attributes are sliced from that single line.
                    do
                    {
                        SVGLine = sr.ReadLine();
                        //parsing strings from file
                        if (SVGLine.Contains("<amcharts:ammap"))
                        {
                            #region read map borders from first line
                            // Each offset is the length of the attribute name plus '=' and the
                            // opening quote (leftLongitude=" is 15 characters), and the value runs
                            // up to the next quote.
                            int pos = SVGLine.IndexOf("leftLongitude=\"");
                            string cutindex1 = SVGLine.Substring(pos + 15, SVGLine.Length - pos - 15);
                            cutindex1 = cutindex1.Split('\"')[0];
                            leftLong = parsed(cutindex1);

                            pos = SVGLine.IndexOf("topLatitude=\"");
                            string cutindex2 = SVGLine.Substring(pos + 13, SVGLine.Length - pos - 13);
                            cutindex2 = cutindex2.Split('"')[0];
                            topLong = parsed(cutindex2);

                            pos = SVGLine.IndexOf("rightLongitude=\"");
                            string cutindex3 = SVGLine.Substring(pos + 16, SVGLine.Length - pos - 16);
                            cutindex3 = cutindex3.Split('"')[0];
                            rightLong = parsed(cutindex3);

                            pos = SVGLine.IndexOf("bottomLatitude=\"");
                            string cutindex4 = SVGLine.Substring(pos + 16, SVGLine.Length - pos - 16);
                            cutindex4 = cutindex4.Split('"')[0];
                            bottomLong = parsed(cutindex4);

                            // Spans are kept positive whichever way the header orders its bounds.
                            ydelta = bottomLong - topLong;
                            if (ydelta < 0)
                                ydelta = -ydelta;

                            xdelta = leftLong - rightLong;
                            if (xdelta < 0)
                                xdelta = -xdelta;
                            #endregion
                        }
                        // Each path's title attribute becomes the name of every ring it produces,
                        // and its d attribute holds the outline.
                        if (SVGLine.Contains("<path"))
                        {
                            List<PointLatLng> polisDetails = new List<PointLatLng>();

                            int pos = SVGLine.IndexOf("title=\"");
                            string cutindex1 = SVGLine.Substring(pos + 7, SVGLine.Length - pos - 7);
                            cutindex1 = cutindex1.Split('"')[0];
                            string titl = cutindex1;

                            pos = SVGLine.IndexOf(" d=\"");
                            string cutindex2 = SVGLine.Substring(pos + 4, SVGLine.Length - pos - 4);
                            cutindex2 = cutindex2.Split('"')[0];
                            string d = cutindex2;


                            //parsing polygon contour into list of longit/latit coordinates
                            string[] strPathPoints = Regex.Split(cutindex2, @"(?<=z)");
                            // The d text is cut after each lowercase z so every closed ring is
                            // parsed alone. Each ring is then cut before each command letter and
                            // empty pieces are dropped. For example, "M10,20l5,0l0,5z" gives
                            // M10,20 | l5,0 | l0,5 | z.
                            string regex = @"(?=[MZLHVCSQTAmzlhvcsqta])";       // Разделитель
                            foreach (var ps in strPathPoints)
                            {
                                // Each piece of the z split keeps its closing z and is parsed on
                                // its own.
                                var splittedArray = Regex.Split(ps, regex).Where(t => !String.IsNullOrEmpty(t));
                                // The current point restarts at (0,0) for each ring. Until
                                // conversion the pixel x is stored in Lng and the pixel y in Lat,
                                // so "M10,20" gives Lat 20, Lng 10.
                                PointLatLng p = new PointLatLng();
                                foreach (string str in splittedArray)
                                {
                                    // Relative move "dx,dy" with comma separators: l5,0 from (Lat
                                    // 20, Lng 10) gives (Lat 20, Lng 15).
                                    if (str.StartsWith("l"))
                                    {
                                        string[] points = str.Substring(1).Split(',');
                                        p = (new PointLatLng(p.Lat + parsed(points[1]), p.Lng + parsed(points[0])));
                                        polisDetails.Add(p);
                                    }
                                    else if (str.StartsWith("L") || str.StartsWith("M"))
                                    {
                                        // Absolute "x,y": the second number goes to Lat and the
                                        // first to Lng.
                                        string[] coords = str.Substring(1).Split(',');
                                        p = (new PointLatLng(parsed(coords[1]), parsed(coords[0])));
                                        polisDetails.Add(p);
                                    }
                                    else if (str.StartsWith("z"))
                                    {
                                        // Closes the ring by repeating its first vertex and files
                                        // it under the path's title. The continue skips the bounds
                                        // update, because the current point has not moved. A z
                                        // with no vertex before it throws on polisDetails[0].
                                        polisDetails.Add(new PointLatLng(polisDetails[0].Lat, polisDetails[0].Lng));
                                        thePoliesLL.Add(new Tuple<string, List<PointLatLng>>(titl, polisDetails));
                                        polisDetails = new List<PointLatLng>();
                                        continue;
                                    }
                                    else if (str.StartsWith("H"))
                                    {
                                        // H and V replace one axis of the current point; h and v
                                        // add to it.
                                        p = (new PointLatLng(p.Lat, parsed(str.Substring(1))));
                                        polisDetails.Add(p);
                                    }
                                    else if (str.StartsWith("h"))
                                    {
                                        p = (new PointLatLng(p.Lat, p.Lng + parsed(str.Substring(1))));
                                        polisDetails.Add(p);
                                    }
                                    else if (str.StartsWith("V"))
                                    {
                                        p = (new PointLatLng(parsed(str.Substring(1)), p.Lng));
                                        polisDetails.Add(p);
                                    }
                                    else if (str.StartsWith("v"))
                                    {
                                        p = (new PointLatLng(p.Lat + parsed(str.Substring(1)), p.Lng));
                                        polisDetails.Add(p);
                                    }
                                    
                                    // Commands not matched above (C, Q, A and so on) add no
                                    // vertex, but the current point still passes through this
                                    // bounds update.
                                    if (p.Lat > maxlatit) maxlatit = p.Lat;
                                    if (p.Lat < minlatit) minlatit = p.Lat;
                                    if (p.Lng > maxlongit) maxlongit = p.Lng;
                                    if (p.Lng < minlongit) minlongit = p.Lng;
                                }
                            }
                        }
                    } while (!sr.EndOfStream);

                    //
                    // Boundings
                    //
                    ydelta /= (maxlatit - minlatit);
                    // xdelta and ydelta become degrees-per-pixel ratios: header span over pixel
                    // span.
                    xdelta /= (maxlongit - minlongit);
                    double width = 0, height = 0;

                    // Height is max−min when both values are non-negative or when they straddle
                    // zero. When both are negative it is min−max, a non-positive value, and when
                    // max is exactly 0 with min below zero no case matches and height stays 0. For
                    // example, 50 and −10 give 60.
                    if (maxlatit >= 0 && minlatit >= 0)
                        height = maxlatit - minlatit;
                    else if (maxlatit > 0 && minlatit < 0)
                        height = maxlatit - minlatit;
                    else if (maxlatit < 0 && minlatit < 0)
                        height = 1.0 * (minlatit - maxlatit);

                    // Width follows the same sign cases for the pixel x range.
                    if (maxlongit >= 0 && minlongit >= 0)
                        width = maxlongit - minlongit;
                    else if (maxlongit > 0 && minlongit < 0)
                        width = maxlongit - minlongit;
                    else if (maxlongit < 0 && minlongit < 0)
                        width = minlongit - maxlongit;

                    // The conversion helpers read all of these fields, so they must be assigned
                    // before the conversion loop below runs.
                    mapWidth = width;
                    mapHeight = height;

                    mapLonLeft = leftLong;        //       in degrees
                    mapLonRight = rightLong;      //       in degrees
                    // Longitude span of the header, e.g. left −180 and right 180 give 360; the
                    // same value is assigned again two lines down.
                    mapLonDelta = rightLong - leftLong; //LonRight-LonLeft
                    mapLatTop = topLong;          //       in degrees
                    mapLatBottom = bottomLong;    //       in degrees
                    mapLonDelta = mapLonRight - mapLonLeft;
                    // Bottom latitude in radians, used by the Mercator term in
                    // convertPixelToGeoLat.
                    mapLatBottomRadian = mapLatBottom * Math.PI / 180;

                    // The offset is the smaller pixel coordinate, or the larger one when both are
                    // negative. A negative width or height is then subtracted from it.
                    xOffset = minlongit;
                    if (maxlongit < 0 && minlongit < 0)
                        xOffset = maxlongit;
                    if (mapWidth < 0) xOffset -= width;
                    yOffset = minlatit;
                    if (maxlatit < 0 && minlatit < 0)
                        yOffset = maxlatit;
                    if (mapHeight < 0) yOffset -= height;

                    // Fixed shifts are added to both offsets after the sign handling, so they
                    // apply to every file.
                    yOffset += (1.25);
                    xOffset += (0.2);

                    #region  SVG polygons and lines in one polygon
                    //
                    // Adding polygons to a Map
                    //
                    bool successfulPolies = false;
                    // Every collected ring is rebuilt in geographic coordinates; the pixel lists
                    // in thePoliesLL are kept for the ring count below.
                    foreach (var th in thePoliesLL)
                    {
                        List<PointLatLng> _points = new List<PointLatLng>();
                        foreach (var point in th.Item2)
                        {
                            // The pixel x is passed from Lng and the pixel y from Lat, matching
                            // how the parser stored them.
                            var latitude = convertPixelToGeoLat(point.Lng, point.Lat);
                            var longitude = convertPixelToGeoLong(point.Lng, point.Lat);
                            _points.Add(new PointLatLng(latitude, longitude));
                        }
                        
                        #region GMapPolygon creation and design 
                        // Each ring is named by its path title, and all rings from one source
                        // share polisName as their Tag.
                        GMapPolygon polygon = new GMapPolygon(_points, th.Item1)
                        {
                            Stroke = { Width = 1 },
                            Tag = polisName
                        };
                        #endregion

                        successfulPolies = true;

                        // Rings go into the shared Polygons overlay, not into a per-file layer.
                        Polygons.Polygons.Add(polygon);
                    }
                    #endregion

                    #region checklist and main list borders management
                    // Bookkeeping happens only if at least one ring closed with z; a source with
                    // no closed ring leaves no list entry.
                    if (successfulPolies)
                    {
                        // ignoreLvChecked is true only while the new row is added with Checked
                        // set.
                        this.ignoreLvChecked = true;
                        // polygonList maps the source name to its ring count, and the row's
                        // PolisInfo carries the same name and count.
                        if (!polygonList.ContainsKey(polisName))
                        {
                            polygonList.Add(polisName, thePoliesLL.Count);
                            var pi = new PolisInfo(polisName, true, thePoliesLL.Count);
                            var lvi = new ListViewItem(polisName);
                            lvi.Tag = pi;
                            lvi.Checked = true;
                            this.lvPolis.Items.Add(lvi);
                        }
                        else
                        {
                            // When the name is present, its count is replaced and another row is
                            // still added to lvPolis.
                            polygonList.Remove(polisName);
                            polygonList.Add(polisName, thePoliesLL.Count);
                            var pi = new PolisInfo(polisName, true, thePoliesLL.Count);
                            var lvi = new ListViewItem(polisName);
                            lvi.Tag = pi;
                            lvi.Checked = true;
                            this.lvPolis.Items.Add(lvi);
                        }
                        this.ignoreLvChecked = false;

                        ((PlayerReport)Document).GeoQuery.polygonList = polygonList;
                        ((PlayerReport)Document).GeoQuery.MapPolygons = Polygons;
                        ((PlayerReport)Document).GeoQuery.lvPolis = this.lvPolis;
                    }
                    #endregion

                    // Colouring runs only after the new rings are in the overlay.
                    if (((PlayerReport)Document).GeoQuery.IsPoligonsColorize)
                        ColorPolys();
                }
                #endregion SVG read file & convert G
            }
            else 
            {
                #region Exist data in kml or gdt
                // Any other input reaches this branch, for example a .kml, a .gdt, or a path that
                // matched none of the earlier tests.
                GMapOverlay routes = null;

                #region if addNewLayer == false, processing only one polygon
                // A new layer is named after the file, e.g. "C:\data\North_Zone.gdt" → "North
                // Zone", and inserted at index 0 of the overlays. Otherwise the overlay whose Id
                // matches the selected layer's Name is reused, and AddPoly receives null if none
                // matches.
                if (addNewLayer)
                {
                    routes = new GMapOverlay(targetPOI_outcome_filepath.Split('\\').ToList().Last().Replace(".gdt", "").Replace("_", " "));
                    MapControl.Overlays.Insert(0, routes);
                }
                else
                    routes = MapControl.Overlays.FirstOrDefault(x => x.Id == ((LayerInfo)this.LayersList.SelectedItem).Name);
                #endregion

                // KML simple parsing
                if (targetPOI_outcome_filepath.EndsWith(".kml"))
                {
                    string placemark = null;

                    StreamReader sr = new StreamReader(targetPOI_outcome_filepath, Encoding.Default);
                    // The builder is pre-sized for ten million characters so large coordinate
                    // blocks can be added without regrowing it.
                    StringBuilder ss = new StringBuilder(10000000);
                    using (StreamReader SVGFile = sr)
                    {
                        bool path_found = false;
                        string SVGLine;
                        do
                        {
                            SVGLine = sr.ReadLine();
                            // Keeps the first line that begins with a name element, with its tags
                            // removed.
                            if (placemark == null && SVGLine.ToLower().StartsWith("<name>"))
                                placemark = SVGLine.Replace("</name>", "").Replace("<name>", "");
                            // The closing tag is tested before the opening tag, so a line holding
                            // </coordinates> is not appended.
                            if (SVGLine.Contains("</coordinates>"))
                            { path_found = false; }
                            if (SVGLine.Contains("<coordinates>"))
                            {
                                // A "|" separates the coordinate blocks of successive placemarks.
                                if (ss.Length != 0)
                                    ss.Append("|");
                                // The coordinate text is taken to start on the line after the
                                // opening tag, which is read here and appended in the same pass.
                                SVGLine = sr.ReadLine();
                                path_found = true;
                            }
                            if (path_found)
                            {
                                ss.Append(SVGLine);
                                ss.Append(';');
                            }
                        } while (!sr.EndOfStream);
                    }

                    // Everything is handed over as one string, e.g. "lon,lat,0
                    // lon,lat,0;|lon,lat,0;", with ';' after each line and '|' between blocks.
                    AddPoly(ss.ToString(), routes);
                }
                else
                {
                    // GDT files are read one line at a time, and each line goes to AddPoly on its
                    // own.
                    using (StreamReader sr = new StreamReader(targetPOI_outcome_filepath))
                    {
                        while (true)
                        {
                            string line = sr.ReadLine();

                            // For files ending in "_Regions.gdt" only the third '/'-separated
                            // field of each line is passed on.
                            if (targetPOI_outcome_filepath.EndsWith("_Regions.gdt"))
                                AddPoly(line.Split('/')[2], routes);
                            else
                                AddPoly(line, routes);

                            // The end-of-stream test comes after the line is handled, so the last
                            // line is still passed to AddPoly.
                            if (sr.EndOfStream)
                                break;
                        }
                    }
                }
             
                #region Polygon file names
                // The report keeps a list of loaded file names, created on first use; it is only
                // filled on this KML/GDT path.
                if (((PlayerReport)Document).GeoQuery.Polygons == null)
                    ((PlayerReport)Document).GeoQuery.Polygons = new System.Collections.Generic.List<string>();

                // The name after the last backslash is stored once; a repeat load of the same file
                // adds no second entry.
                string[] buff = targetPOI_outcome_filepath.Split('\\');
                string fName = buff.ToList().Last();

                if (!((PlayerReport)Document).GeoQuery.Polygons.Contains(fName))
                    ((PlayerReport)Document).GeoQuery.Polygons.Add(fName);
                #endregion

                if (((PlayerReport)Document).GeoQuery.IsPoligonsColorize)
                    ColorPolys();
                #endregion
            }
        }

        /// <summary>
        /// Inverse Mercator for the y axis. worldMapWidth is pixels per radian of longitude, and
        /// mercN is the Mercator ordinate of the bottom latitude in those units. Pixel y grows
        /// downward from top_mercN. Example: mapWidth 100, mapLonDelta 360, bottom latitude 0,
        /// mapHeight 100: y 100 gives latitude 0, and y 0 gives LatT ≈ 6.283, about 89.8°.
        /// </summary>
        double convertPixelToGeoLat(double tx, double ty)
        {
            // reverse conversion from pixels to geo coordinates
            ty -= yOffset;

            // mapWidth / mapLonDelta is pixels per degree, and multiplying by 360/(2π) turns that
            // into pixels per radian.
            double worldMapWidth = mapWidth / mapLonDelta * 360 / (2 * Math.PI);
            double top_mercN;

            //convert bottom Latitude into non-linear Y coordinate using Mercator projection
            double mercN = worldMapWidth / 2 *
                Math.Log((1 + Math.Sin(mapLatBottomRadian)) / (1 - Math.Sin(mapLatBottomRadian)));

            // Mercator ordinate of the top edge: the bottom's ordinate plus the map height.
            top_mercN = mapHeight + mercN;

            //convert the Y value to pseudo-latitude z value
            var LatT = (top_mercN - ty) / worldMapWidth;

            //and latitude from z value
            var latitude = (180 / Math.PI * (2 * Math.Atan(Math.Exp(LatT)) - Math.PI / 2));

            return latitude;
        }

        /// <summary>
        /// Longitude is linear in x: with left −180, a 360° span and width 100, x = 50 after the
        /// offset gives 0°.
        /// </summary>
        double convertPixelToGeoLong(double tx, double ty)
        {
            // reverse conversion from pixels to geo coordinates
            tx -= xOffset;

            //and longitude from x value
            var longitude = (mapLonLeft + tx / mapWidth * mapLonDelta);

            return longitude;
        }

        /// <summary>
        /// Reads .poly files made of alternating lines, a title and then an SVG-like path with
        /// space-separated numbers on a fixed degree grid. Vertices are placed directly in latitude
        /// and longitude, with no pixel conversion. Rings are added to the Polygons overlay without
        /// a Tag and without entries in polygonList or lvPolis.
        /// </summary>
        private void AddW98(string fpath)
        {
            // The first line is a title, and each following line alternates between path and
            // title.
            bool flip = true;

            // Each path unit is scaled by these steps from the top-left origin (90, −180). For
            // example, M100 200 gives latitude 90 − 200·0.046644… ≈ 80.67 and longitude −180 +
            // 100·0.045 = −175.5.
            var lattStep = 0.046644208344130605;
            var longStep = 0.045;
            var topLat = 90.0;
            var leftLong = -180.0;

            using (StreamReader sr = new StreamReader(fpath))
            {
                // The vertex list lives outside the line loop, so vertices after a line's last z
                // are carried into the next path line.
                List<PointLatLng> polisDetails = new List<PointLatLng>();
                List<Tuple<string, List<PointLatLng>>> thePoliesLL = new List<Tuple<string, List<PointLatLng>>>();
                string PolygonTitle = string.Empty;
                
                do
                {
                    if (flip)
                        PolygonTitle = sr.ReadLine();
                    else
                    {
                        string SVGLine = sr.ReadLine();
                        //parsing strings from file
                        //parsing polygon contour into list of longit/latit coordinates
                        string[] strPathPoints = Regex.Split(SVGLine, @"(?<=z)");

                        //Если строка пустая после разбивки то нечего парсить дальше.
                        string regex = @"(?=[MZLHVCSQTAmzlhvcsqta])";       // Разделитель
                        // Each z-terminated piece is parsed separately; the empty piece left after
                        // a trailing z is skipped.
                        foreach (var ps in strPathPoints)
                        {
                            // Empty pieces from a trailing z are skipped; each other piece is
                            // parsed on its own.
                            if (String.IsNullOrEmpty(ps))
                                continue;

                            var splittedArray = Regex.Split(ps, regex).Where(t => !String.IsNullOrEmpty(t));
                            // The current point restarts at (0,0) per piece, so a relative command
                            // at the start of a piece is measured from latitude 0, longitude 0.
                            PointLatLng p = new PointLatLng();
                            foreach (string str in splittedArray)
                            {
                                if (str.StartsWith("l"))
                                {
                                    // Relative offsets are scaled by the same steps and added to
                                    // the current latitude and longitude.
                                    string[] points = str.Substring(1).Split(' ');
                                    p = (new PointLatLng(p.Lat + parsed(points[1]) * lattStep, p.Lng + parsed(points[0]) * longStep));
                                    polisDetails.Add(p);
                                }
                                else if (str.StartsWith("L") || str.StartsWith("M"))
                                {
                                    string[] coords = str.Substring(1).Split(' ');
                                    // Absolute y is counted downward from topLat, and absolute x
                                    // rightward from leftLong.
                                    p = (new PointLatLng(topLat - parsed(coords[1]) * lattStep, leftLong + parsed(coords[0]) * longStep));
                                    polisDetails.Add(p);
                                }
                                else if (str.StartsWith("z"))
                                {
                                    // Besides closing the ring, a blue marker is dropped on its
                                    // first vertex in the Markers overlay.
                                    polisDetails.Add(new PointLatLng(polisDetails[0].Lat, polisDetails[0].Lng));
                                    Markers.Markers.Add(new GMarkerGoogle(polisDetails[0], GMarkerGoogleType.blue));
                                    thePoliesLL.Add(new Tuple<string, List<PointLatLng>>(PolygonTitle, polisDetails));
                                    polisDetails = new List<PointLatLng>();
                                }
                                else if (str.StartsWith("H"))
                                {
                                    p = (new PointLatLng(p.Lat, leftLong + parsed(str.Substring(1)) * longStep));
                                    polisDetails.Add(p);
                                }
                                else if (str.StartsWith("h"))
                                {
                                    p = (new PointLatLng(p.Lat, p.Lng + parsed(str.Substring(1)) * longStep));
                                    polisDetails.Add(p);
                                }
                                else if (str.StartsWith("V"))
                                {
                                    p = (new PointLatLng(topLat - parsed(str.Substring(1)) * lattStep, p.Lng));
                                    polisDetails.Add(p);
                                }
                                else if (str.StartsWith("v"))
                                {
                                    p = (new PointLatLng(p.Lat + parsed(str.Substring(1)) * lattStep, p.Lng));
                                    polisDetails.Add(p);
                                }
                            }
                        }

                    }
                    flip = !flip;
                } while (!sr.EndOfStream);

                #region SVG polygons and lines in one polygon
                //
                // Adding polygons to a Map
                //

                foreach (var th in thePoliesLL)
                {
                    // The points are already geographic, so the list is used as is.
                    List<PointLatLng> _points = th.Item2;

                    #region GMapPolygon creation and design 
                    GMapPolygon polygon = new GMapPolygon(_points, th.Item1)
                    {
                        Stroke = { Width = 1.0F }
                    };
                    #endregion
                    
                    Polygons.Polygons.Add(polygon);
                }
                #endregion
            }
        }

        /// <summary>
        /// Нужна для правильного отображения осей: hyperbolic cosine of y / 90.
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private double CorrectionFactor(double y)
        {
            // For example, y = 90 gives cosh(1) ≈ 1.543.
            var cosh = Math.Cosh(y / 90);
            return cosh;
        }

        double CorrecMercatortLattitudeDeg(double deg)
        {
            // Clamping to ±89.5° keeps sin below 1, so the log's denominator stays positive.
            if (deg >= 89.5) deg = 89.5; else if (deg <= -89.5) deg = -89.5;
            // The constant is π/180. The result is atanh(sin φ) halved and converted back to
            // degrees by 180/π: 45° gives about 0.8814 / 2 · 57.30 ≈ 25.25.
            double lattitudeRad = 0.01745329251994329576923690768489 * deg;
            double mordor =
                57.295779513082320876798154814105 * (0.5 * Math.Log((1 + Math.Sin(lattitudeRad)) / (1 - Math.Sin(lattitudeRad)))
                / 2);
            return mordor;
        }

        /// <summary>
        /// Same formula on a radian input with no clamp, so ±π/2 yields an infinite result.
        /// </summary>
        double CorrecMercatortLattitudeRad(double rad)
        {
            double mordor =
                57.295779513082320876798154814105 * (0.5 * Math.Log((1 + Math.Sin(rad)) / (1 - Math.Sin(rad)))
                / 2);
            return mordor;
        }
        #endregion

        #region Layers

        /// <summary>
        /// Loads the chosen file into the selected overlay, because addNewLayer is false, and then
        /// refreshes the layer list.
        /// </summary>
        private void AddToExistingLayer_Click(object sender, System.EventArgs e)
        {
            // Cancel leaves everything as it was; only OK continues to the load.
            OpenFileDialog ofd = new OpenFileDialog();
            // Cancel leaves the layers as they are.
            if (ofd.ShowDialog(this) != DialogResult.OK)
                return;
            TestPolys(ofd.FileName, false);
            UpdateLayers();
        }

        /// <summary>
        /// The add-to-layer button is enabled only while a layer is selected.
        /// </summary>
        private void LayersList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Show "Add" button if a layer is selected
            if (LayersList.SelectedItems.Count == 0)
                AddToExistingLayer.Enabled = false;
            else
                AddToExistingLayer.Enabled = true;
        }

        /// <summary>
        /// Same rule as LayersList_SelectedIndexChanged, also tested on LayersList.
        /// </summary>
        private void CheckedListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Show "Add" button if a layer is selected
            if (LayersList.SelectedItems.Count == 0)
                AddToExistingLayer.Enabled = false;
            else
                AddToExistingLayer.Enabled = true;
        }

        #endregion

        #region Mouse events

        private void ShowMiniGraphButton_Click(object sender, EventArgs e)
        {
            ShowReport(VisualizationModeEnum.Graph);
        }

        /// <summary>
        /// The three zoom and location items are always present; the drill submenus are added only
        /// for a marker. The drill part reads LastClickedMarker rather than item, so that field
        /// must be set before this is called.
        /// </summary>
        private ContextMenu GetContextMenu(GMapMarker item)
        {
            ContextMenu contenxtMenu = new ContextMenu();

            MenuItem changeLocationMenuItem = new MenuItem(Language.WINCTRL_MapVwrCtrl_ChgLoc);
            changeLocationMenuItem.Click += changeLocation_Click;
            contenxtMenu.MenuItems.Add(changeLocationMenuItem);

            MenuItem centerOnMarkerMenuItem = new MenuItem(Language.WINCTRL_MapVwrCtrl_Zoomin);
            centerOnMarkerMenuItem.Click += CenterOnMarker_Click;
            contenxtMenu.MenuItems.Add(centerOnMarkerMenuItem);

            MenuItem centerAllMenuItem = new MenuItem(Language.WINCTRL_MapVwrCtrl_ZoomAll);
            centerAllMenuItem.Click += CenterAll_Click;
            contenxtMenu.MenuItems.Add(centerAllMenuItem);

            if (item == null)
                return contenxtMenu;

            // "-" makes a separator line.
            contenxtMenu.MenuItems.Add(new MenuItem("-"));
            MenuItem miDrillSet = new MenuItem("Drill down set");
            contenxtMenu.MenuItems.Add(miDrillSet);
            MenuItem miDrill = new MenuItem("Drill down level");
            contenxtMenu.MenuItems.Add(miDrill);
            MenuItem miDrillMember = new MenuItem("Drill down member");
            contenxtMenu.MenuItems.Add(miDrillMember);

            // Finds the dimension that owns the report's geo hierarchy and then that hierarchy by
            // unique name.
            var hierarchy = ((Lib.Olap.Structure.QueryStructure)((PlayerReport)Document).DataStructure).Cube.Dimensions.FirstOrDefault(x => x.Hierarchies.Any(y => y.UniqueName == ((PlayerReport)Document).GeoQuery.GeoHierchyUniqueName)).
                Hierarchies.FirstOrDefault(x => x.UniqueName == ((PlayerReport)Document).GeoQuery.GeoHierchyUniqueName);
            var gm = LastClickedMarker.Tag as Calrivex.Lib.Map.GeoMember;
            foreach (var l in hierarchy.Levels)
            {
                // Only levels deeper than the marker's member are offered. For example, with
                // levels 0 All, 1 Country, 2 Region and 3 City, a Country member (depth 1) gets
                // Region and City.
                if (l.Ordinal <= gm.LevelDepth)
                    continue;

                // Each level gets its own item in all three submenus, tagged with the level so the
                // click handler knows the target.
                var mii1 = new MenuItem(l.Caption);
                mii1.Tag = l;
                mii1.Click += new EventHandler(miDrillSet_Click);
                miDrillSet.MenuItems.Add(mii1);

                var mii2 = new MenuItem(l.Caption);
                mii2.Tag = l;
                mii2.Click += new EventHandler(Drill_Click);
                miDrill.MenuItems.Add(mii2);

                var mii3 = new MenuItem(l.Caption);
                mii3.Tag = l;
                mii3.Click += new EventHandler(miDrillMember_Click);
                miDrillMember.MenuItems.Add(mii3);
            }

            return contenxtMenu;
        }

        private void miDrillSet_Click(object sender, EventArgs e)
        {
            // The member comes from the last clicked marker and the target level from the clicked
            // item's Tag.
            var gm = LastClickedMarker.Tag as Calrivex.Lib.Map.GeoMember;
            var level = (sender as MenuItem).Tag as Lib.Olap.Structure.Level;

            var rep = (PlayerReport)this.Document;
            // Axis 1 is used when the geo hierarchy is on the table's rows, and 0 otherwise.
            var axisIndex = ((OlapTable)rep.Data).RowHierarchies.Any(x => x.UniqueName == ((PlayerReport)Document).GeoQuery.GeoHierchyUniqueName) ? 1 : 0;
            // The level to insert, expressed as an inserted-level coordinate on that axis.
            Coord tip_index = new Coord
            {
                AxisIndex = axisIndex,
                Caption = gm.Caption,
                Hierarchy = level.Hierarchy.UniqueName,
                ElementType = Lib.Olap.Data.CoordType.MdxInsertedLevel,
                Level = level.UniqueName,
                LevelNumber = level.Ordinal,
                UniqueName = level.UniqueName
            };
            // The clicked member to drill from, identified by its own unique name at the target
            // level.
            Coord ordinalCoord = new Coord
            {
                AxisIndex = axisIndex,
                Caption = gm.Caption,
                ElementType = Lib.Olap.Data.CoordType.MdxInsertedMember,
                Level = level.UniqueName,
                LevelNumber = level.Ordinal,
                UniqueName = gm.UniqueName,
            };
            Coords toOrdinalCoords = new Coords();
            toOrdinalCoords.Add(tip_index);
            // Parameterized queries are changed through a command queued on RENDARA for the
            // viewer; if GetViewer returns null, nothing is queued and the click has no effect.
            if (rep.Query.MDX is Lib.Olap.Mdx.ParameterizedMdx)
            {
                var c = new Lib.WinControls.Commands.Mdx.MdxElementOperationCommand(rep, Calrivex.Lib.Olap.Mdx.Transformations.MdxElementTransformationType.DrillDownSet, ordinalCoord, toOrdinalCoords, "ww", rep.DataStructure as Calrivex.Lib.Olap.Structure.IOlapStructure);

                c.Target = GetViewer();
                if (c.Target != null)
                    RENDARA.Enqueue(c);
            }
            else
            {
                // Other queries are rewritten right away: the drill transformation is built
                // against the current query command and wrapped in a transformation collection.
                var _drillDown = new Lib.Olap.Mdx.Transformations.MdxElementTransformation(Lib.Olap.Mdx.Transformations.MdxElementTransformationType.DrillDownSet, rep.Query.QueryCommand, ordinalCoord, toOrdinalCoords, rep.DataStructure as Lib.Olap.Structure.IOlapStructure);

                var _transformations = new Lib.Core.ITransformation[] { _drillDown };
                var trans = new Lib.Olap.Mdx.Transformations.MdxTransformationCollection();
                trans.AddRange(_transformations);
                var _tq = rep.QueryCommand;
                // The transformed command replaces the report's query before Execute, so the drill
                // shows in the next result.
                rep.QueryCommand = _tq.Transform(trans);
                rep.Execute();
            }
        }
        #endregion
    }
}
