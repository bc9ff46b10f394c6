/*
 * Builds and keeps the set of map members for a report. It reads the report's OLAP table, finds
 * the row or column band that holds the chosen geographic hierarchy, and turns each distinct
 * member there into a GeoMember that records the table positions it occupies. MapMembers does this
 * work. The constructors and UpdateFromDataSource each pass it a report, a hierarchy unique name
 * and an optional keyword map of per-member ElementQuery text, and it reuses members of the
 * report's previous GeoQuery when unique names match. When country, state/province and city levels
 * are given, member keywords are built by walking up the hierarchy through the cube with
 * FindParent. The rest is map display state (bubbles, pins, polygon colorization, layers, view
 * toggles), whose setters and notifier methods mostly raise PropertyChanged under a fixed name for
 * listening views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Calrivex.Meta;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.ObjectModel;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;

namespace Calrivex.Lib.Map
{
    /// <summary>
    /// Handles GeoQuery and holds a list of GeoMembers
    /// </summary>
    [Serializable()]
    public class GeoQuery : Core.ParticleList<GeoMember>
    {
        #region Cariables
        /// <summary>
        /// Indicates whether GMap should load tile background images or not
        /// </summary>
        bool dontLoadTiles = false;

        #region Olap Variables
        /// <summary>
        /// Cube the members were mapped against, taken from the report's query structure or built
        /// by a CubeFactory in MapMembers. FindCitysData, FindStateProvincesCountry and FindParent
        /// read its dimensions, so MapMembers must have run first.
        /// </summary>
        Olap.Structure.Cube Cube;
        /// <summary>
        /// Report query saved by MapMembers; FindParent passes its Provider to every level and
        /// children lookup.
        /// </summary>
        Core.Query Query;
        #endregion

        /// <summary>
        /// The report and table the members were last mapped from.
        /// </summary>
        [NonSerialized]
        internal CP3.Report mappedReport;
        /// <summary>
        /// Like mappedReport, this is excluded from serialization, so both are null after
        /// deserialization until MapMembers runs again.
        /// </summary>
        [NonSerialized]
        internal Olap.Data.OlapTable mappedTable;

        /// <summary>
        /// These three levels let CreateGeoMember recognise country, state/province and city
        /// members, and they are the targets when walking up from cities and states. Only the long
        /// constructor sets them. When they stay null, CreateGeoMember falls through to the
        /// alternate keyword.
        /// </summary>
        Olap.Structure.Level coLevel;
        Olap.Structure.Level spLevel;
        Olap.Structure.Level ciLevel;
        #endregion

        #region Properties
        /// <summary>
        /// internal dictionary that holds the co-ordinate for each polygun and countries
        /// </summary>
        public Dictionary<string, int> ppolygonList = new Dictionary<string, int>();

        /// <summary>
        /// Maximum value of each measure
        /// </summary>
        public Dictionary<string, double> measuresMax = new Dictionary<string, double>();

        /// <summary>
        /// Minimum value of each measure
        /// </summary>
        public Dictionary<string, double> measuresMin = new Dictionary<string, double>();

        /// <summary>
        /// Indicates whether the measure maximums were set
        /// </summary>
        public bool isMeasureMaxSet = false;

        /// <summary>
        /// Indicates whether the measure minimums were set
        /// </summary>
        public bool isMeasureMinSet = false;

        /// <summary>
        /// internal dictionary that holds the co-ordinate for each polygun
        /// </summary>
        public Dictionary<string, int> polygonList
        {
            get { return ppolygonList; }
            // Replacing the dictionary raises polygonList. Adding entries to the existing
            // dictionary, through this property or through ppolygonList, raises nothing.
            set
            {
                ppolygonList = value;
                this.OnPropertyChanged("polygonList");
            }
        }

        int bubblesDiameter = -1;
        /// <summary>
        /// Indicates whether GMap should load tile background images or not
        /// </summary>
        public bool DontLoadTiles
        {
            get
            {
                return this.dontLoadTiles;
            }
            // Unlike most properties here, the setter raises no PropertyChanged, so views only see
            // the new value when they read it.
            set
            {
                this.dontLoadTiles = value;
            }
        }
        string geoHierchyUniqueName;
        /// <summary>
        /// Unique name of the hierarchy whose members go on the map. UpdateFromDataSource remaps
        /// with it, and the one-argument constructor copies it from the report's existing query.
        /// </summary>
        public string GeoHierchyUniqueName
        {
            get { return geoHierchyUniqueName; }
            set { geoHierchyUniqueName = value; }
        }
        string provider;
        public string Provider
        {
            get { return provider; }
            set { provider = value; }
        }
        string bubbleSchemaName = null;
        /// <summary>
        /// Schema name used to set bubble sizes
        /// </summary>
        public string BubbleSchemaName
        {
            get
            {
                return bubbleSchemaName;
            }
            set
            {
                bubbleSchemaName = value;
                OnPropertyChanged("BubbleSchemaName");
            }
        }

        /// <summary>
        /// Set specific bubble diameter that overrides default setting
        /// </summary>
        public int BubblesDiameter
        {
            get
            {
                return bubblesDiameter;
            }
            set
            {
                bubblesDiameter = value;
                OnPropertyChanged("BubblesDiameter");
            }
        }

        bool overlapBubbles = false;
        public bool OverlapBubbles
        {
            get
            {
                return overlapBubbles;
            }
            set
            {
                overlapBubbles = value;
                OnPropertyChanged("OverlapBubbles");
            }
        }

        ScaleType scaleType;
        /// <summary>
        /// Indicates the Scale method of bubbles!
        /// </summary>
        public ScaleType ScaleType
        {
            get
            {
                return scaleType;
            }
            set
            {
                scaleType = value;
                OnPropertyChanged("ScaleType");
            }
        }

        CalculationType calculationType;
        /// <summary>
        /// Method of calculating aggregate functions in bubble and pin modes
        /// </summary>
        public CalculationType CalculationType
        {
            get { return calculationType; }
            // The setter raises no change notification, unlike BubblesDiameter or ScaleType.
            set { calculationType = value; }
        }        

        PinViewType pinViewType = PinViewType.Undefined;
        /// <summary>
        /// Specifies the style of the Pin on the Map
        /// </summary>
        public PinViewType PinViewType
        {
            get
            {
                return pinViewType;
            }
            set
            {
                pinViewType = value;
                OnPropertyChanged("PinViewType");
            }
        }

        private bool showReport = false;
        /// <summary>
        /// Indicates that the Report should Load Data. This is to preserve performance.
        /// </summary>
        [CalrivexIgnoreProperty]
        public bool ShowReport
        {
            get
            {
                return showReport;
            }
            set
            {
                showReport = value;
                OnPropertyChanged("ShowReport");
            }
        }

        private void report_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
           
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of GeoQuery
        /// </summary>
        public GeoQuery()
        {
        }

        /// <summary>
        /// Constructor of GeoQuery
        /// </summary>
        public GeoQuery(CP3.Report report)
            : this(report, report.GeoQuery.GeoHierchyUniqueName, null, null, null, null)
        {
            // The chained constructor has already run MapMembers once with no keyword map,
            // building members straight from the table. This body then maps a second time with
            // keywords taken from the report's current GeoQuery, so its ElementQuery texts are
            // carried over onto members with the same unique name.
            GeoQuery geoQuery = report.GeoQuery;
            List<MemberGeoInfo> keywordMap = new List<MemberGeoInfo>();
            if (geoQuery != null)
            {
                MemberGeoInfo keyword;
                foreach (var member in geoQuery)
                {
                    // Each keyword carries the old member's item and its ElementQuery. MapMembers
                    // matches these to table members by unique name only.
                    keyword = new MemberGeoInfo(member.MemberItem);
                    keyword.ElementQuery = member.ElementQuery;
                    keywordMap.Add(keyword);
                }
            }
            // Assigns the same List instance, so polygon changes made through either query show in
            // both. The Polygons setter also raises PropertyChanged.
            this.Polygons = geoQuery.Polygons;
            MapMembers(report, geoQuery.GeoHierchyUniqueName, keywordMap);
        }

        /// <summary>
        /// Constructor of GeoQuery
        /// </summary>
        public GeoQuery(CP3.Report report, string hierarchyUniqueName, List<MemberGeoInfo> keywordMap, Olap.Structure.Level counrtyLevel = null, Olap.Structure.Level stateProvinceLevel = null, Olap.Structure.Level cityLevel = null)
        {
            // Stored before MapMembers runs, because CreateGeoMember chooses how to build each
            // keyword from these levels.
            this.coLevel = counrtyLevel;
            this.spLevel = stateProvinceLevel;
            this.ciLevel = cityLevel;
            this.GeoHierchyUniqueName = hierarchyUniqueName;
            MapMembers(report, hierarchyUniqueName, keywordMap);
        }
        #endregion

        /// <summary>
        /// Returns the index position of a specific member on a table
        /// </summary>
        /// <param name="Table">Indicates the table object</param>
        /// <param name="hierarchyUniqueName">Indicates the hierarchy unique name</param>
        /// <returns>Index position of the hierarchy in the query</returns>
        public int GeoMemberIndexPosition(Olap.Data.OlapTable Table, string hierarchyUniqueName)
        {
            // The result is a column index for a row hierarchy, meaning a position inside the
            // row-header band. For a column hierarchy it is a row index inside the column-header
            // band.
            bool IsOnRows = Table.RowHierarchies.Any(h => h.UniqueName == hierarchyUniqueName);

            // Stays 0 when no header cell matches, so a missing hierarchy reads as position 0.
            int index = 0;
            if (IsOnRows)
            {
                for (int i = 0; i < Table.HeaderColumnCount; i++)
                {
                    // Only the first data row (index HeaderRowCount) is inspected. Example: with 2
                    // header rows and 3 header columns, cells 0..2 of row 2 are checked; a match
                    // in cell 1 returns 1, and MapMembers then reads column 1 on every data row.
                    if (Table.Rows[Table.HeaderRowCount].ItemArray[i] is Olap.Data.MemberItem)
                    {
                        Olap.Data.MemberItem item = Table.Rows[Table.HeaderRowCount].ItemArray[i] as Olap.Data.MemberItem;
                        if (item.HierarchyUniqueName == hierarchyUniqueName)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < Table.HeaderRowCount; i++)
                {
                    // For column hierarchies, the first data column (index HeaderColumnCount) of
                    // each header row is checked. With 2 header rows and 3 header columns, a match
                    // in row 1 returns 1, and MapMembers then reads row 1 across columns 3 and up.
                    if (Table.Rows[i].ItemArray[Table.HeaderColumnCount] is Olap.Data.MemberItem)
                    {
                        Olap.Data.MemberItem item = Table.Rows[i].ItemArray[Table.HeaderColumnCount] as Olap.Data.MemberItem;
                        if (item.HierarchyUniqueName == hierarchyUniqueName)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Maps all members found in the table
        /// </summary>
        void MapMembers(CP3.Report report, string hierarchyUniqueName, List<MemberGeoInfo> keywordMap)
        {            
            // Falls back to the data source's data when the report holds none yet. The result must
            // be an OlapTable, since dataTable is dereferenced right after the cast.
            if (report.Data == null) report.Data = report.DataSource.Data;
            Olap.Data.OlapTable dataTable = report.Data as Olap.Data.OlapTable;
            // New members take the mapped report and its table (see GeoMember).
            mappedReport = report;
            mappedTable = dataTable;
            // Orientation decides whether the rest of the method walks data rows at one column or
            // data columns at one row.
            bool IsOnRows = dataTable.RowHierarchies.Any(h => h.UniqueName == hierarchyUniqueName);
            
            // Detach the members of the previous query from their report and table
            if (report.GeoQuery != null)
            {
                // Report and Table are cleared on the old members. Any of them reused below then
                // give those of the query they were made in (see GeoMember).
                foreach (GeoMember gm in report.GeoQuery)
                {
                    GeoMember member = gm;
                    member.Report = null;
                    member.Table = null;
                }
            }

            // Unique names seen in the table during this pass. Members of this list whose names
            // are not recorded here are removed at the end.
            List<string> uniqueNameInTable = new List<string>();
            int cellPosition = GeoMemberIndexPosition(dataTable, hierarchyUniqueName);
            
            #region Keyword Map
            // With no keyword map given, one is built from the table: one MemberGeoInfo per
            // distinct unique name of the hierarchy, in first-seen order. Every mapped member then
            // has a keyword, so none takes the keyword-less branch below.
            if (keywordMap == null)
            {
                keywordMap = new List<MemberGeoInfo>();
                if (IsOnRows)
                {
                    // Data rows start after the header rows; only cells of the chosen hierarchy
                    // add a keyword.
                    for (int i = dataTable.HeaderRowCount; i < dataTable.Rows.Count; i++)
                    {
                        if (dataTable.Rows[i].ItemArray[cellPosition] is Olap.Data.MemberItem)
                        {
                            Olap.Data.MemberItem mi = dataTable.Rows[i].ItemArray[cellPosition] as Olap.Data.MemberItem;

                            if (mi.HierarchyUniqueName == hierarchyUniqueName)
                                if (!keywordMap.Any(x => x.UniqueName == mi.UniqueName)) keywordMap.Add(new MemberGeoInfo(mi));
                        }
                    }
                }
                else
                {
                    // Data columns start after the header columns; repeated members add a single
                    // keyword.
                    for (int i = dataTable.HeaderColumnCount; i < dataTable.Columns.Count; i++)
                    {
                        if (dataTable.Rows[cellPosition].ItemArray[i] is Olap.Data.MemberItem)
                        {
                            Olap.Data.MemberItem mi = dataTable.Rows[cellPosition].ItemArray[i] as Olap.Data.MemberItem;

                            if (mi.HierarchyUniqueName == hierarchyUniqueName)
                                if (!keywordMap.Any(x => x.UniqueName == mi.UniqueName)) keywordMap.Add(new MemberGeoInfo(mi));
                        }
                    }
                }
            }
            #endregion

            #region Olap variables
            // FindParent and its callers need Cube and Query. An existing query structure supplies
            // the cube; otherwise a CubeFactory builds one from the report.
            if (report.DataStructure == null)
            {
                Factory.CubeFactory factory = new Factory.CubeFactory();
                Cube = factory.CreateCube(report);
            }
            else
                Cube = ((Olap.Structure.QueryStructure)report.DataStructure).Cube;
            Query = report.Query;
            #endregion

            #region Maps all members
            if (IsOnRows)
            {

                //Map the members
                for (int i = dataTable.HeaderRowCount; i < dataTable.Rows.Count; i++)
                {
                    // Only MemberItem cells count; any other cell in the column is skipped.
                    if (dataTable.Rows[i].ItemArray[cellPosition] is Olap.Data.MemberItem)
                    {
                        Olap.Data.MemberItem mi = dataTable.Rows[i].ItemArray[cellPosition] as Olap.Data.MemberItem;

                        // A keyword match means the member has a stored ElementQuery to keep.
                        MemberGeoInfo keyword = keywordMap.FirstOrDefault(x => x.UniqueName == mi.UniqueName);
                        GeoMember gMember = null;

                        //Create a new Geomember
                        if (keyword != null)
                        {
                            // On a first sighting in this list, the same-named member from the
                            // report's previous query is reused if there is one, so its other
                            // properties survive. Otherwise a new member is built.
                            if (!this.Any(x => x.UniqueName == mi.UniqueName))
                            {
                                if (report.GeoQuery != null && report.GeoQuery.Any(x => x.UniqueName == mi.UniqueName))
                                {
                                    //Store the properties of the old GeoMember
                                    gMember = report.GeoQuery.FirstOrDefault(x => x.UniqueName == mi.UniqueName);
                                    // The reused member takes the stored keyword; its Report and
                                    // Table were cleared above.
                                    gMember.ElementQuery = keyword.ElementQuery;
                                }
                                else
                                {
                                    // A new member gets the stored ElementQuery, which overrides
                                    // the level-built keyword.
                                    gMember = CreateGeoMember(mi, keyword.ElementQuery);
                                }

                                // Here i is the data row index. Positions are kept without
                                // duplicates.
                                if (gMember != null && !gMember.GeoMemberTableLocation.Contains(i))
                                    gMember.GeoMemberTableLocation.Add(i);
                            }
                            else
                            {
                                // For a member already in this list, only its ElementQuery and
                                // positions are updated. gMember stays null in this branch, so the
                                // shared block after it is skipped.
                                var existingGeoMemer = this.FirstOrDefault(x => x.UniqueName == keyword.UniqueName);
                                if (existingGeoMemer != null)
                                {
                                    existingGeoMemer.ElementQuery = keyword.ElementQuery;
                                    // This can record a name that is already present.
                                    // uniqueNameInTable is only used with Contains, so repeats
                                    // change nothing.
                                    uniqueNameInTable.Add(existingGeoMemer.UniqueName);
                                    if (!existingGeoMemer.GeoMemberTableLocation.Contains(i))
                                        existingGeoMemer.GeoMemberTableLocation.Add(i);
                                }
                            }
                        }
                        else
                        {
                            // With no stored keyword, a new member gets the keyword built from its
                            // levels and no alternate text.
                            if (!this.Any(x => x.UniqueName == mi.UniqueName))
                                gMember = CreateGeoMember(mi);
                            else
                                gMember = this.FirstOrDefault(x => x.UniqueName == mi.UniqueName);
                        }

                        // New or reused members join this list once, have their name recorded, and
                        // get the current row index added.
                        if (gMember != null)
                        {
                            if (!this.Any(x => x.UniqueName == gMember.UniqueName)) this.Add(gMember);
                            if (!uniqueNameInTable.Contains(gMember.UniqueName)) uniqueNameInTable.Add(gMember.UniqueName);
                            if (!gMember.GeoMemberTableLocation.Contains(i)) gMember.GeoMemberTableLocation.Add(i);
                        }
                    }
                }
            }
            else
            {
                //Map the members
                for (int i = dataTable.HeaderColumnCount; i < dataTable.Columns.Count; i++)
                {
                    // In column orientation, cellPosition is the header row that holds the
                    // hierarchy, and i is a data column index stored as the location.
                    if (dataTable.Rows[cellPosition].ItemArray[i] is Olap.Data.MemberItem)
                    {
                        Olap.Data.MemberItem mi = dataTable.Rows[cellPosition].ItemArray[i] as Olap.Data.MemberItem;

                        // Header cells of other hierarchies in the same row are skipped here.
                        if (mi.HierarchyUniqueName != hierarchyUniqueName) continue;

                        MemberGeoInfo keyword = keywordMap.FirstOrDefault(x => x.UniqueName == mi.UniqueName);
                        GeoMember gMember = null;

                        //Create a new Geomember
                        if (keyword != null)
                        {
                            // Same choice as in the row branch: reuse the previous query's member
                            // or create one. The shared block further down adds the column index.
                            if (!this.Any(x => x.UniqueName == mi.UniqueName))
                            {
                                if (report.GeoQuery != null && report.GeoQuery.Any(x => x.UniqueName == mi.UniqueName))
                                {
                                    //Store the properties of the old GeoMember
                                    gMember = report.GeoQuery.FirstOrDefault(x => x.UniqueName == mi.UniqueName);
                                    gMember.ElementQuery = keyword.ElementQuery;
                                }
                                else
                                {
                                    gMember = CreateGeoMember(mi, keyword.ElementQuery);
                                }
                            }
                            else
                            {
                                // For a member already listed, only its keyword and column
                                // position are updated, and gMember stays null.
                                var existingGeoMemer = this.FirstOrDefault(x => x.UniqueName == keyword.UniqueName);
                                if (existingGeoMemer != null)
                                {
                                    existingGeoMemer.ElementQuery = keyword.ElementQuery;
                                    uniqueNameInTable.Add(existingGeoMemer.UniqueName);
                                    if (!existingGeoMemer.GeoMemberTableLocation.Contains(i))
                                        existingGeoMemer.GeoMemberTableLocation.Add(i);
                                }
                            }
                        }
                        else
                        {
                            // Without a stored keyword, a repeated member reuses the existing
                            // entry, so it collects all its columns.
                            if (!this.Any(x => x.UniqueName == mi.UniqueName))
                                gMember = CreateGeoMember(mi);
                            else
                                gMember = this.FirstOrDefault(x => x.UniqueName == mi.UniqueName);
                        }

                        // Adds the member once, records its name and stores column i as a
                        // location.
                        if (gMember != null)
                        {
                            if (!this.Any(x => x.UniqueName == gMember.UniqueName)) this.Add(gMember);
                            if (!uniqueNameInTable.Contains(gMember.UniqueName)) uniqueNameInTable.Add(gMember.UniqueName);
                            if (!gMember.GeoMemberTableLocation.Contains(i)) gMember.GeoMemberTableLocation.Add(i);
                        }
                    }
                }
            }
            #endregion

            #region Remove Extra Members
            // Members are collected first and removed afterwards, because removing while
            // enumerating this list would throw. Example: with members A, B and C and only A and C
            // in the table, A and C remain, both deselected.
            List<GeoMember> toRemove = new List<GeoMember>();
            foreach (var item in this)
            {
                GeoMember gMember = item;
                if (!uniqueNameInTable.Contains(gMember.UniqueName)) toRemove.Add(gMember);
                // Every member, kept or removed, is deselected, so after a remap SelectedMembers
                // starts empty.
                gMember.IsSelected = false;
            }
            foreach (var item in toRemove)
            {
                GeoMember gMember = item;
                ((Collection<GeoMember>)this).Remove(gMember);
            }
            #endregion
        }

        /// <summary>
        /// Maps a member item to a GeoMember
        /// </summary>
        GeoMember CreateGeoMember(Olap.Data.MemberItem mi, string alternateKeyword = null)
        {
            // The keyword depends on which configured level the item sits on. A city gives
            // country, state and caption, such as CountryA,StateB,CityC. A state gives
            // CountryA,StateB, and a country gives its caption alone. Any other level, or no
            // configured levels, uses alternateKeyword, which may be null.
            GeoMember gm = null;
            // All three levels must be set, because FindCitysData compares ancestors against both
            // coLevel and spLevel.
            if (ciLevel != null && spLevel != null && coLevel != null && mi.LevelUniqueName == ciLevel.UniqueName)
            {
                string tempClscp;
                string tempspcocak;
                // The out order is country, then state. A caption that is not found stays null,
                // and string concatenation turns null into an empty string, giving for example
                // ",StateB,CityC".
                FindCitysData(out tempspcocak, out tempClscp, mi);
                gm = new GeoMember(mi, this,
                    tempspcocak + "," +
                    tempClscp + "," +
                    mi.Caption);
            }
            else if (spLevel != null && coLevel != null && mi.LevelUniqueName == spLevel.UniqueName)
            {
                // Null when no country ancestor is found, which yields a keyword such as
                // ",StateB".
                string tempClscp = FindStateProvincesCountry(mi);
                gm = new GeoMember(mi, this, tempClscp + "," +
                    mi.Caption);
            }
            else if (coLevel != null && mi.LevelUniqueName == coLevel.UniqueName)
            {
                gm = new GeoMember(mi, this, mi.Caption);
            }
            else gm = new GeoMember(mi, this, alternateKeyword);

            // A given keyword wins over the level-built one, so stored ElementQuery texts survive
            // remaps.
            if (alternateKeyword != null) gm.ElementQuery = alternateKeyword; // Override if Keyword is given

            return gm;
        }
        #region Polygons
        /// <summary>
        /// Keeps the polygons 
        /// </summary>
        List<String> polygons;

        /// <summary>
        /// Gets or sets the polygon objects
        /// </summary>
        public List<String> Polygons
        {
            get { return polygons; }
            set { polygons = value; OnPropertyChanged("Polygons"); }
        }

        #region MapPolygons
        /// <summary>
        /// Map for the polygons
        /// </summary>
        public GMapOverlay MapPolygons;

        public ListView lvPolis;

        public CheckedListBox checkedListBox1;

        /// <summary>
        /// notifys the poly item
        /// </summary>
        public object PolyItem = null;

        /// <summary>
        /// notifys the layers item
        /// </summary>
        public object LayersItem = null;

        public ObservableCollectionThreadSafe<GMapOverlay> MapOverlays;
        #endregion
        #endregion

        #region Reset The Selection
        [CalrivexIgnoreProperty]
        public List<GeoMember> SelectedMembers
        {
            get
            {
                // Built fresh on each read, in list order. Changing the returned list does not
                // change any selection.
                List<GeoMember> selectedMem = new List<GeoMember>();
                foreach (GeoMember mem in this)
                {
                    if (mem.IsSelected) selectedMem.Add(mem);
                }

                return selectedMem;
            }
        }
        #endregion

        #region FindCity and Geographical Information
        void FindCitysData(out string country, out string stateProvince, Olap.Data.MemberItem item)
        {
            // Walks from the city member up through its hierarchy, one level at a time, until both
            // a country and a state/province caption are found. Each step asks FindParent for the
            // member on the next higher level whose child is the current member.
            string countryLevelCaption = null;
            string stateProvinceLevelCaption = null;

            foreach (var dimension in Cube.Dimensions)
            {
                foreach (var hierarchy in dimension.Hierarchies)
                {
                    if (hierarchy.UniqueName == item.HierarchyUniqueName)
                    {
                        #region find levels and descending it but in inverse order
                        string parent = item.UniqueName; //the parent item for future search
                        // Levels are put in reverse ordinal order, deepest first. With ordinals
                        // 0..3, ordinal 3 lands at index 0 and ordinal 0 at index 3. The
                        // placeholder Level objects are all overwritten when ordinals run from 0
                        // to Count-1 without gaps.
                        List<Olap.Structure.Level> levels_in_order = new List<Olap.Structure.Level>();
                        foreach (var level in hierarchy.Levels)
                        {
                            levels_in_order.Add(new Olap.Structure.Level());
                        }

                        foreach (var level in hierarchy.Levels)
                        {
                            levels_in_order[hierarchy.Levels.Count - 1 - level.Ordinal] = level;
                        }

                        foreach (var level in levels_in_order)
                        {
                            // Only levels above the item's own depth are searched, and ordinal 0,
                            // the top level, is skipped. For a city at depth 3, levels at depths 2
                            // and 1 are tried, nearest first.
                            if (level.LevelDepth <= (item.LevelDepth - 1) && level.Ordinal != 0)
                            {
                                Olap.Structure.Member res = this.FindParent(parent, level.UniqueName) as Olap.Structure.Member;
                                // No parent on this level (a ragged hierarchy): the next level up
                                // is searched for the same member.
                                if (res == null) continue;

                                // res.Parent is cast to Level, so a member's parent must be its
                                // level object. The level's unique name tells which configured
                                // level was reached.
                                if (((Olap.Structure.Level)res.Parent).UniqueName == coLevel.UniqueName) countryLevelCaption = res.Caption;
                                if (((Olap.Structure.Level)res.Parent).UniqueName == spLevel.UniqueName) stateProvinceLevelCaption = res.Caption;

                                if (countryLevelCaption != null && stateProvinceLevelCaption != null)
                                {
                                    country = countryLevelCaption;
                                    stateProvince = stateProvinceLevelCaption;
                                    // Returns as soon as both captions are known, which avoids
                                    // further FindParent calls and the level and children lookups
                                    // they build.
                                    return;
                                }

                                // The next search looks for the parent of this member, so the walk
                                // climbs one level per step.
                                parent = res.UniqueName;
                            }
                        }
                        #endregion

                    }
                }
            }

            // Reached when the hierarchy is not found or the top is reached first; either caption
            // may then be null.
            country = countryLevelCaption;
            stateProvince = stateProvinceLevelCaption;
            return;
        }

        string FindStateProvincesCountry(Olap.Data.MemberItem item)
        {
            // Uses the same upward walk as FindCitysData but stops at the first ancestor on the
            // country level and returns its caption.
            string countryLevelCaption = null;

            foreach (var dimension in Cube.Dimensions)
            {
                foreach (var hierarchy in dimension.Hierarchies)
                {
                    if (hierarchy.UniqueName == item.HierarchyUniqueName)
                    {
                        #region find levels and descending it but in inverse order
                        string parent = item.UniqueName; //the parent item for future search
                        List<Olap.Structure.Level> levels_in_order = new List<Olap.Structure.Level>();
                        foreach (var level in hierarchy.Levels)
                        {
                            levels_in_order.Add(new Olap.Structure.Level());
                        }

                        foreach (var level in hierarchy.Levels)
                        {
                            // Deepest level first, with the same reverse ordinal placement as in
                            // FindCitysData.
                            levels_in_order[hierarchy.Levels.Count - 1 - level.Ordinal] = level;
                        }

                        foreach (var level in levels_in_order)
                        {
                            // Searches only levels above the item and skips ordinal 0. For a state
                            // at depth 2, only depth 1 is tried.
                            if (level.LevelDepth <= (item.LevelDepth - 1) && level.Ordinal != 0)
                            {
                                Olap.Structure.Member res = this.FindParent(parent, level.UniqueName) as Olap.Structure.Member;
                                // A level without a parent for this member is passed over, and the
                                // same member is looked up one level higher.
                                if (res == null) continue;

                                if (((Olap.Structure.Level)res.Parent).UniqueName == coLevel.UniqueName) countryLevelCaption = res.Caption;

                                if (countryLevelCaption != null)
                                {
                                    return countryLevelCaption;
                                }

                                parent = res.UniqueName;
                            }
                        }
                        #endregion

                    }
                }
            }

            // No country ancestor was found, or the hierarchy is not in the cube.
            return null;
        }

        Olap.Structure.BaseOlapElement FindParent(string itemUniqueName, string levelUniqueName)
        {
            Olap.Structure.Member foundPrevMember = null;
            // Finds the member of levelUniqueName that has itemUniqueName as a direct child, or
            // returns null. It lists every member of the level, then builds a children lookup for
            // each in turn, so the cost grows with the size of that level. A walk through several
            // levels repeats this at each level.
            Factory.OlapElementFactory olapElementFactory_curLevelMembers = new Factory.OlapElementFactory(Query.Provider, Cube, Factory.OlapElementFactoryQueryTypeEnum.MembersOfLevel, levelUniqueName);

            foreach (Olap.Structure.Member fatherMember in olapElementFactory_curLevelMembers.Elements)
            {
                Factory.OlapElementFactory olapElementFactory_curParentMembers = new Factory.OlapElementFactory(Query.Provider,
                    Cube, Factory.OlapElementFactoryQueryTypeEnum.ChildrenOfMember, fatherMember.UniqueName);
                foreach (Olap.Structure.Member childMember in olapElementFactory_curParentMembers.Elements)
                {
                    if (childMember.UniqueName == itemUniqueName)
                    {
                        foundPrevMember = fatherMember;
                        // The first match wins, and both loops stop there.
                        break;
                    }
                }
                if (foundPrevMember != null)
                {
                    break;
                }
            }

            return foundPrevMember;
        }
        #endregion

        /// <summary>
        /// Raises the change event for MeasureSelection
        /// </summary>
        public void RaiseMeasureSelectionChanged()
        {
            // Changes no state; it only announces a measure selection change under the
            // MeasureSelection name.
            OnPropertyChanged("MeasureSelection");
        }

        #region UpdateFromDataSource
        /// <summary>
        /// The GeoQuery is updated from the DataSource
        /// </summary>
        public void UpdateFromDataSource(CP3.Report report)
        {
            // The current members' items and ElementQuery texts become the keyword map, so edited
            // keywords survive the remap. Since a map is passed, MapMembers does not build one
            // from the table, and members that are new in the table get level-built keywords
            // instead.
            List<MemberGeoInfo> keywordMap = new List<MemberGeoInfo>();
            foreach (GeoMember gm in this)
            {
                MemberGeoInfo mgi = new MemberGeoInfo(gm.MemberItem);
                mgi.ElementQuery = gm.ElementQuery;
                keywordMap.Add(mgi);
            }
            MapMembers(report, GeoHierchyUniqueName, keywordMap);
        }
        #endregion

        #region Select All
        [NonSerialized]
        Common geoCommon;

        /// <summary>
        /// The members shared by the map's views, with the map's global state.
        /// </summary>
        public Common GeoCommon
        {
            // Created on first read and then kept. The field is not serialized, so after
            // deserialization a new Common is built on the next read.
            get { return geoCommon ?? (geoCommon = new Common(this)); }
        }

        /// <summary>
        /// Whether two member ids name the same member.
        /// </summary>
        public static bool MemberCompare(object memberId, object other)
        {
            // False whenever memberId is null, even if other is also null; otherwise memberId's
            // own Equals decides.
            return memberId != null && memberId.Equals(other);
        }

        /// <summary>
        /// Selects all the GeoMembers
        /// </summary>
        public void SelectAll()
        {
            // Every member is marked selected, then Selection is raised once after the loop.
            foreach (GeoMember gm in this) gm.IsSelected = true;
            OnPropertyChanged("Selection");
        }
        #endregion

        /// <summary>
        /// internal dictionary that holds the color and count of polugons
        /// </summary>
        public Dictionary<string, double> ddictionaryColorize = new Dictionary<string, double>();

        public Dictionary<string, double> dictionaryColorize
        {
            get { return ddictionaryColorize; }
            set
            {
                ddictionaryColorize = value;
                this.OnPropertyChanged("dictionaryColorize");
            }
        }

        public void Colorize()
        {
            // The dictionary from ElementQuery to measure value is rebuilt from scratch on each
            // call.
            if (dictionaryColorize.Count > 0) dictionaryColorize.Clear();
            try
            {
                foreach (GeoMember gm in this)
                {
                    CP3.Report report = gm.Report;
                    // The value is the report-wide MeasureSum for PoligonsColorizeMeasureUN, read
                    // from each member's report statistics rather than from that member's cells.
                    double measureValues = (double)((Olap.Structure.QueryStructure)report.DataStructure).Statistics.MeasureSum[this.PoligonsColorizeMeasureUN];

                    // Add throws on a repeated ElementQuery key. The catch then passes the
                    // exception to RENDARA.DispatchException, the remaining members are skipped,
                    // and Colorize is still raised with the partial dictionary.
                    dictionaryColorize.Add(gm.ElementQuery, measureValues);
                }

            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            this.OnPropertyChanged("Colorize");
        }

        #region MapLayers
        /// <summary>
        /// notifys the UpdateLayers
        /// </summary>
        public void UpdateLayers()
        {
            // The notifier methods from here on change no state. Each raises PropertyChanged under
            // its own name for views to react to.
            this.OnPropertyChanged("UpdateLayers");
        }

        /// <summary>
        /// notifys the TileRemoveClicked
        /// </summary>
        public void TileRemoveClicked()
        {
            this.OnPropertyChanged("TileRemoveClicked");
        }

        /// <summary>
        /// notifys the PolysItemChecked
        /// </summary>
        public void PolysItemChecked()
        {
            this.OnPropertyChanged("PolysItemChecked");
        }

        /// <summary>
        /// notifys the PolysItemAdded
        /// </summary>
        public void PolysItemAdded()
        {
            this.OnPropertyChanged("PolysItemAdded");
        }

        /// <summary>
        /// notifys the PolysItemRemoved
        /// </summary>
        public void PolysItemRemoved()
        {
            this.OnPropertyChanged("PolysItemRemoved");
        }

        /// <summary>
        /// notifys the LayersItemChecked
        /// </summary>
        public void LayersItemChecked()
        {
            this.OnPropertyChanged("LayersItemChecked");
        }

        /// <summary>
        /// notifys the LayersItemAdded
        /// </summary>
        public void LayersItemAdded()
        {
            this.OnPropertyChanged("LayersItemAdded");
        }

        /// <summary>
        /// notifys the LayersItemRemoved
        /// </summary>
        public void LayersItemRemoved()
        {
            this.OnPropertyChanged("LayersItemRemoved");
        }

        /// <summary>
        /// notifys the LayersAddToExisting
        /// </summary>
        public void LayersAddToExisting()
        {
            this.OnPropertyChanged("LayersAddToExisting");
        }

        /// <summary>
        /// notifys the LayersAddToNew
        /// </summary>
        public void LayersAddToNew()
        {
            this.OnPropertyChanged("LayersAddToNew");
        }

        /// <summary>
        /// notifys the LayersAndPolygons
        /// </summary>
        public void LayersAndPolygons()
        {
            try
            {
               
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            this.OnPropertyChanged("LayersAndPolygons");
        }
        #endregion

        #region PoligonColorizeMap
        /// <summary>
        /// Turns on the display of low values on colorized polygons, default = true
        /// </summary>
        public bool DisplayLowValues
        {
            get
            {
                return displayLowValue;
            }
            set
            {
                displayLowValue = value;
                this.OnPropertyChanged("DisplayLowValues");
            }
        }

        bool displayLowValue = true;

        /// <summary>
        /// Polygons colorization type (like in olap cube: points or bubble size)
        /// </summary>
        public MapViewPoligonsColorize PoligonsColorizeType
        {
            get
            {
                return poligonsColorizeType;
            }
            set
            {
                poligonsColorizeType = value;
                this.OnPropertyChanged("PoligonsColorizeType");
            }
        }

        MapViewPoligonsColorize poligonsColorizeType = MapViewPoligonsColorize.Points;
        /// <summary>
        /// If true, polygons in map will be colorized, else colorization will be disablied
        /// </summary>
        public bool IsPoligonsColorize
        {
            get
            {
                return isPoligonsColorize;
            }
            set
            {
                isPoligonsColorize = value;
                this.OnPropertyChanged("IsPoligonsColorize");
            }
        }

        bool isPoligonsColorize = false;
        /// <summary>
        /// Unique name of measure used in polygons colorization.
        /// </summary>
        public string PoligonsColorizeMeasureUN
        {
            get
            {
                return poligonsColorizeMeasureUN;
            }
            set
            {
                poligonsColorizeMeasureUN = value;
                this.OnPropertyChanged("PoligonsColorizeMeasureUN");
            }
        }

        string poligonsColorizeMeasureUN = "";
        /// <summary>
        /// The name of the tree will colorize
        /// </summary>
        public string PoligonsColorizeSchemaName
        {
            get
            {
                return poligonsColorizeSchemaName;
            }
            set
            {
                poligonsColorizeSchemaName = value;
                this.OnPropertyChanged("PoligonsColorizeSchemaName");
            }
        }

        string poligonsColorizeSchemaName = "";
        /// <summary>
        /// Indicates whether configuration was modified or not
        /// </summary>
        public bool IsConfigChanged
        {
            get
            {
                return isConfigChanged;
            }
            set
            {
                isConfigChanged = value;
                this.OnPropertyChanged("IsConfigChanged");
            }
        }

        bool isConfigChanged = false;
        /// <summary>
        /// Indicates whether polygons scale bar contains middle value color.
        /// </summary>
        public bool UseMiddColor
        {
            get
            {
                return useMiddColor;
            }
            set
            {
                useMiddColor = value;
                this.OnPropertyChanged("UseMiddColor");
            }
        }

        bool useMiddColor = false;
        /// <summary>
        /// Polygons colorization user ranges. Used when PoligonsColorizeRanges=0.
        /// </summary>
        public Dictionary<string, double> PoligonsColorizeUserRanges
        {
            get
            {
                return poligonsColorizeUserRanges;
            }
            set
            {
                poligonsColorizeUserRanges = value;
                this.OnPropertyChanged("PoligonsColorizeUserRanges");
            }
        }

        Dictionary<string, double> poligonsColorizeUserRanges = new Dictionary<string, double>();
        /// <summary>
        /// Count of ranges on polygons colorization. If =0, ranges are set by user!
        /// </summary>
        public int PoligonsColorizeRanges
        {
            get
            {
                return poligonsColorizeRanges;
            }
            set
            {
                // Every value, 0 included, is stored and reported unchanged.
                poligonsColorizeRanges = value;
                this.OnPropertyChanged("poligonsColorizeRanges");
            }
        }

        int poligonsColorizeRanges = 0;
        /// <summary>
        /// Polygons scale bar start color (low values).
        /// </summary>
        public System.Drawing.Color PoligonsStartColor
        {
            get
            {
                return poligonsStartColor;
            }
            set
            {
                poligonsStartColor = value;
                this.OnPropertyChanged("PoligonsStartColor");
            }
        }

        System.Drawing.Color poligonsStartColor = System.Drawing.Color.Blue;
        /// <summary>
        /// Polygons scale bar middle color (middle values)
        /// </summary>
        public System.Drawing.Color PoligonsMiddColor
        {
            get
            {
                return poligonsMiddColor;
            }
            set
            {
                poligonsMiddColor = value;
                this.OnPropertyChanged("poligonsMiddColor");
            }
        }

        System.Drawing.Color poligonsMiddColor = System.Drawing.Color.LightYellow;
        /// <summary>
        /// Polygons scale bar end color (high values).
        /// </summary>
        public System.Drawing.Color PoligonsEndColor
        {
            get
            {
                return poligonsEndColor;
            }
            set
            {
                poligonsEndColor = value;
                this.OnPropertyChanged("PoligonsEndColor");
            }
        }

        System.Drawing.Color poligonsEndColor = System.Drawing.Color.Red;
        #endregion

        #region ViewToggles
        /// <summary>
        /// Raises a change in the GeoMember Property
        /// </summary>
        /// <param name="propertyName"></param>
        public void RaiseGeoMemberPropertyChanged(string propertyName)
        {
            // Raises PropertyChanged with whatever name the caller gives; the name is not checked.
            OnPropertyChanged(propertyName);
        }

        bool tableVisible = false;
        /// <summary>
        /// If the View is set to Table Only
        /// </summary>
        public bool TableVisible
        {
            get
            {
                return tableVisible;
            }
            set
            {
                tableVisible = value;
                // Hiding the table also hides the mini chart by writing the field directly, so no
                // MiniChartView notification is raised for that change.
                if (!tableVisible && miniChartVisible)
                    miniChartVisible = false; // If already Chart was on then it should be set off also
                OnPropertyChanged(TableViewProperty);
            }
        }
        /// <summary>
        /// PropertyName for Table View
        /// </summary>
        public static string TableViewProperty = "TableView";

        bool chartVisible = false;
        /// <summary>
        /// If the View is set to Chart Only
        /// </summary>
        public bool ChartVisible
        {
            get
            {
                return chartVisible;
            }
            set
            {
                // The chart toggle is independent of the table and mini-chart toggles; setting it
                // changes neither.
                chartVisible = value;
                OnPropertyChanged(ChartViewProperty);
            }
        }
        /// <summary>
        /// PropertyName for Chart View
        /// </summary>
        public static string ChartViewProperty = "ChartView";
        
        bool miniChartVisible = false;
        /// <summary>
        /// If the View is set to Mini-Chart
        /// </summary>
        public bool MiniChartVisible
        {
            get
            {
                return miniChartVisible;
            }
            set
            {
                miniChartVisible = value;
                OnPropertyChanged(MiniChartViewProperty);
            }
        }
        /// <summary>
        /// PropertyName for Mini-Chart View
        /// </summary>
        public static string MiniChartViewProperty = "MiniChartView";
        #endregion
    }
}
