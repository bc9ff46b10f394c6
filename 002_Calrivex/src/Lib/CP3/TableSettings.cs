/*
 * Holds one TableStyle for each region of a query result table, plus per-measure styles, exception
 * styles, two header lengths and a menu flag, and builds them from built-in style strings or from
 * embedded or file-based XML. The parameterless constructor first applies SetDefaults and then
 * TrySetUserDefaults. TrySetUserDefaults picks an embedded style resource from the active
 * product's settings, loads it through LoadFromAssembly and takes over its region styles, so a
 * failed load leaves the built-in look in place. LoadFromAssembly and LoadFromFile hand the parsed
 * XML node to TableSettingsLoader.Load to fill an instance. The copy constructor and ApplyStyle
 * give the target new TableStyle objects built from the source's.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Reflection;
using System.Linq;

namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// Binary serialization writes every field, including MeasureStyles and ExceptionStyles, so
    /// each field type must be serializable as well.
    /// </summary>
    [Serializable]
    public class TableSettings
    {
        #region Define fields

        /// <summary>
        /// No constructor, copy, ApplyStyle or SetDefaults here sets this, so it stays false unless
        /// it is set through MenuEnabled.
        /// </summary>
        private bool menuEnabled;

        /// <summary>
        /// Region styles. Each summary kind (sums, percent in set, percent in series, average,
        /// rank, difference) has Right, Bottom and RightBottom variants held in separate fields,
        /// and SetDefaults gives every RightBottom variant a bold font.
        /// </summary>
        private TableStyle rowHeaderStyle;
        private TableStyle columnHeaderStyle;

        private TableStyle extraRowHeaderStyle;
        private TableStyle extraColumnHeaderStyle;

        private TableStyle dataStyle;
        private TableStyle emptyAreaStyle;
        private TableStyle sumsRightStyle;
        private TableStyle sumsBottomStyle;
        private TableStyle sumsRightBottomStyle;
        private TableStyle percentInSetRightStyle;
        private TableStyle percentInSetBottomStyle;
        private TableStyle percentInSetRightBottomStyle;
        private TableStyle percentInSeriesRightStyle;
        private TableStyle percentInSeriesBottomStyle;
        private TableStyle percentInSeriesRightBottomStyle;
        private TableStyle maxStyle;
        private TableStyle minStyle;
        private TableStyle averageRightStyle;
        private TableStyle averageBottomStyle;
        private TableStyle averageRightBottomStyle;
        private TableStyle rankRightStyle;
        private TableStyle rankBottomStyle;
        private TableStyle rankRightBottomStyle;
        private TableStyle differenceRightStyle;
        private TableStyle differenceBottomStyle;
        private TableStyle differenceRightBottomStyle;
        private TableStyle subtotalStyle;

        /// <summary>
        /// Styles keyed by a string, kept apart from the fixed region styles. ApplyStyle and
        /// TrySetUserDefaults never touch it, and the copy constructor rebuilds it with new
        /// TableStyle values under the same keys.
        /// </summary>
        private Dictionary<string, TableStyle> measureStyles;

        /// <summary>
        /// Handled like measureStyles. The parameterless constructor creates it, the copy
        /// constructor rebuilds it with new QueryException objects, and ApplyStyle leaves it alone.
        /// </summary>
        private QueryExceptionCollection exceptionStyles;

        /// <summary>
        /// Header lengths start at 0. The copy constructor carries them over, while ApplyStyle,
        /// SetDefaults and TrySetUserDefaults leave them unchanged.
        /// </summary>
        private int rowHeaderLength;
        private int columnHeaderLength;

        #endregion Define fields

        #region Database/settings meta

        /// <summary>
        /// Display names for the embedded styles. The prefix and ".xml" are stripped, then the
        /// first letter is made upper case, so "Calrivex.Lib.Resources.Styles.cubeplayer.xml"
        /// becomes "Cubeplayer". Names ending in ".tablestyle-cfg" keep that ending. A name that is
        /// empty after stripping makes Substring throw.
        /// </summary>
        public static string[] EmbededSettingNames
        {
            get
            {
                List<string> settings = new List<string>();
                string settingName;
                foreach (string s in EmbededSettings)
                {
                    // Replace strips each occurrence anywhere in the name, not only at the ends.
                    // Names come out in the same order as EmbededSettings.
                    settingName = s.Replace("Calrivex.Lib.Resources.Styles.", "").Replace(".xml", "");
                    settingName = settingName.Substring(0, 1).ToUpper() + settingName.Substring(1);
                    settings.Add(settingName);
                }
                return settings.ToArray();
            }
        }
        /// <summary>
        /// Lists every manifest resource of this assembly whose name ends in .tablestyle-cfg or
        /// .xml, compared case-insensitively. The styles prefix is not checked, so any .xml
        /// resource counts. Returns an empty array when nothing matches.
        /// </summary>
        public static string[] EmbededSettings
        {
            get
            {
                System.Reflection.Assembly _assembly = Assembly.GetExecutingAssembly();
                string[] resourceNames = _assembly.GetManifestResourceNames();
                List<string> embededTableStyleSettings = new List<string>();
                foreach (string r in resourceNames)
                {
                    if (r.ToLower().EndsWith(".tablestyle-cfg") || r.ToLower().EndsWith(".xml")) embededTableStyleSettings.Add(r);
                }
                return embededTableStyleSettings.ToArray();
            }
        }
        /// <summary>
        /// Builds settings from an embedded XML resource. It starts from new TableSettings(false)
        /// so that no user defaults are read: TrySetUserDefaults calls this method, and the
        /// parameterless constructor would call back into it without end. That constructor also
        /// leaves both collections null, which is why they are filled in after loading.
        /// </summary>
        public static TableSettings LoadFromAssembly(string resourceName)
        {
            // A null name falls back to the cubeplayer style, so the VS and ADE branches of
            // TrySetUserDefaults can pass an unset setting straight through.
            if (resourceName == null) resourceName = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";

            Assembly _assembly = Assembly.GetExecutingAssembly();
            string[] resourceNames = _assembly.GetManifestResourceNames();
            // A full name starting with the styles prefix is used unchanged. A short name gets the
            // prefix and ".xml" added, so "cubeplayer" becomes
            // "Calrivex.Lib.Resources.Styles.cubeplayer.xml". If no resource has that name,
            // GetManifestResourceStream returns null and the StreamReader constructor throws.
            System.IO.StreamReader sr = new System.IO.StreamReader(_assembly.GetManifestResourceStream(resourceName.StartsWith("Calrivex.Lib.Resources.Styles.") ? resourceName : "Calrivex.Lib.Resources.Styles." + resourceName + ".xml"));

            // The whole resource is read into one string and parsed. A malformed document makes
            // LoadXml throw XmlException before the loader runs.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sr.ReadToEnd());

            // The parsed document no longer needs the reader, so the resource stream is released
            // before the settings are built.
            sr.Close();
            sr.Dispose();

            TableSettings x = new TableSettings(false);

            // The XPath //root selects the first element named root anywhere in the document, not
            // only the document element.
            TableSettingsLoader.Load(doc.SelectSingleNode("//root"), x);

            // An instance made with false starts with both collections null. They are created here
            // when the loader has not set them, so callers can add entries without a null check.
            if (x.MeasureStyles == null) x.MeasureStyles = new Dictionary<string, TableStyle>();
            if (x.ExceptionStyles == null) x.ExceptionStyles = new QueryExceptionCollection();

            return x;
        }

        /// <summary>
        /// Reads a style file from disk. Unlike LoadFromAssembly, it starts from the parameterless
        /// constructor, so built-in and user defaults are applied first and only what
        /// TableSettingsLoader.Load sets from the QueryTableStyle node replaces them. A missing
        /// file or bad XML throws from XmlDocument.Load.
        /// </summary>
        public static TableSettings LoadFromFile(string fileName)
        {
            TableSettings x = new TableSettings();

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            TableSettingsLoader.Load(doc.SelectSingleNode("//QueryTableStyle"), x);

            return x;
        }

        #endregion Database/settings meta

        #region Properties

        public bool MenuEnabled
        {
            get { return menuEnabled; }
            set { menuEnabled = value; }
        }

        /// <summary>
        /// The setter replaces the whole dictionary. It can be null on instances made by the bool
        /// or loader constructors.
        /// </summary>
        public Dictionary<string, TableStyle> MeasureStyles
        {
            get { return measureStyles; }
            set { measureStyles = value; }
        }

        public QueryExceptionCollection ExceptionStyles
        {
            get { return exceptionStyles; }
            set { exceptionStyles = value; }
        }
        #endregion Properties
        
        #region Create default TableSettings

        /// <summary>
        /// Creates both collections, applies the built-in styles and then tries the user's
        /// configured style. The order matters because a failing TrySetUserDefaults changes
        /// nothing, so the built-in styles remain.
        /// </summary>
        public TableSettings()
        {
            measureStyles = new Dictionary<string, TableStyle>();
            exceptionStyles = new QueryExceptionCollection();

            SetDefaults();
            TrySetUserDefaults();
        }

        /// <summary>
        /// With false, only SetDefaults runs. With true, only TrySetUserDefaults runs, so when it
        /// returns false every style field stays null. Neither branch creates MeasureStyles or
        /// ExceptionStyles.
        /// </summary>
        public TableSettings(bool tryToLoadUserDefaults)
        {
            if (tryToLoadUserDefaults) TrySetUserDefaults();
            else SetDefaults();
        }

        /// <summary>
        /// Each region style and each collection entry is passed to a copy constructor and the
        /// result is assigned, so the new instance holds its own TableStyle and QueryException
        /// objects rather than the source's. MenuEnabled is not carried over and stays false, and
        /// the keys of both collections are kept.
        /// </summary>
        public TableSettings(TableSettings tableSettings)
        {
            //copy constructor

            AverageBottomStyle = new TableStyle(tableSettings.AverageBottomStyle);
            AverageRightBottomStyle = new TableStyle(tableSettings.AverageRightBottomStyle);
            AverageRightStyle = new TableStyle(tableSettings.AverageRightStyle);
            ColumnHeaderLength = tableSettings.ColumnHeaderLength;
            ColumnHeaderStyle = new TableStyle(tableSettings.ColumnHeaderStyle);
            DataStyle = new TableStyle(tableSettings.DataStyle);
            DifferenceBottomStyle = new TableStyle(tableSettings.DifferenceBottomStyle);
            DifferenceRightBottomStyle = new TableStyle(tableSettings.DifferenceRightBottomStyle);
            DifferenceRightStyle = new TableStyle(tableSettings.DifferenceRightStyle);
            EmptyAreaStyle = new TableStyle(tableSettings.EmptyAreaStyle);
            ExtraColumnHeaderStyle = new TableStyle(tableSettings.ExtraColumnHeaderStyle);
            ExtraRowHeaderStyle = new TableStyle(tableSettings.ExtraRowHeaderStyle);
            MaxStyle = new TableStyle(tableSettings.MaxStyle);
            MinStyle = new TableStyle(tableSettings.MinStyle);
            PercentInSeriesBottomStyle = new TableStyle(tableSettings.PercentInSeriesBottomStyle);
            PercentInSeriesRightBottomStyle = new TableStyle(tableSettings.PercentInSeriesRightBottomStyle);
            PercentInSeriesRightStyle = new TableStyle(tableSettings.PercentInSeriesRightStyle);
            PercentInSetBottomStyle = new TableStyle(tableSettings.PercentInSetBottomStyle);
            PercentInSetRightBottomStyle = new TableStyle(tableSettings.PercentInSetRightBottomStyle);
            PercentInSetRightStyle = new TableStyle(tableSettings.PercentInSetRightStyle);
            RankBottomStyle = new TableStyle(tableSettings.RankBottomStyle);
            RankRightBottomStyle = new TableStyle(tableSettings.RankRightBottomStyle);
            RankRightStyle = new TableStyle(tableSettings.RankRightStyle);
            RowHeaderLength = tableSettings.RowHeaderLength;
            RowHeaderStyle = new TableStyle(tableSettings.RowHeaderStyle);
            SubtotalStyle = new TableStyle(tableSettings.SubtotalStyle);
            SumsBottomStyle = new TableStyle(tableSettings.SumsBottomStyle);
            SumsRightStyle = new TableStyle(tableSettings.SumsRightStyle);
            SumsRightBottomStyle = new TableStyle(tableSettings.SumsRightBottomStyle);

            // The collections are created even when the source has none, so a copy never has null
            // collections.
            MeasureStyles = new Dictionary<string, TableStyle>();
            if (tableSettings != null && tableSettings.MeasureStyles != null)
            {
                foreach (KeyValuePair<string, TableStyle> kv in tableSettings.MeasureStyles)
                {
                    MeasureStyles.Add(kv.Key, new TableStyle(kv.Value));
                }
            }
            ExceptionStyles = new QueryExceptionCollection();
            if (tableSettings != null && tableSettings.ExceptionStyles != null)
            {
                // Each pair keeps its key, and its value is rebuilt with QueryException's copy
                // constructor.
                foreach (KeyValuePair<string, QueryException> kv in tableSettings.ExceptionStyles)
                {
                    ExceptionStyles.Add(kv.Key, new QueryException(kv.Value));
                }
            }
        }

        /// <summary>
        /// Replaces every fixed region style with a new TableStyle built from the source's.
        /// MeasureStyles and ExceptionStyles are also left as they are.
        /// </summary>
        public void ApplyStyle(TableSettings tableSettings)
        {
            //Don't change:
            // Lengths
            // * MenuEnabled

            EmptyAreaStyle = new TableStyle(tableSettings.EmptyAreaStyle);
            AverageBottomStyle = new TableStyle(tableSettings.AverageBottomStyle);
            AverageRightBottomStyle = new TableStyle(tableSettings.AverageRightBottomStyle);
            AverageRightStyle = new TableStyle(tableSettings.AverageRightStyle);

            ColumnHeaderStyle = new TableStyle(tableSettings.ColumnHeaderStyle);
            DataStyle = new TableStyle(tableSettings.DataStyle);
            DifferenceBottomStyle = new TableStyle(tableSettings.DifferenceBottomStyle);
            DifferenceRightBottomStyle = new TableStyle(tableSettings.DifferenceRightBottomStyle);
            DifferenceRightStyle = new TableStyle(tableSettings.DifferenceRightStyle);
            ExtraColumnHeaderStyle = new TableStyle(tableSettings.ExtraColumnHeaderStyle);
            ExtraRowHeaderStyle = new TableStyle(tableSettings.ExtraRowHeaderStyle);
            MaxStyle = new TableStyle(tableSettings.MaxStyle);
            MinStyle = new TableStyle(tableSettings.MinStyle);
            PercentInSeriesBottomStyle = new TableStyle(tableSettings.PercentInSeriesBottomStyle);
            PercentInSeriesRightBottomStyle = new TableStyle(tableSettings.PercentInSeriesRightBottomStyle);
            PercentInSeriesRightStyle = new TableStyle(tableSettings.PercentInSeriesRightStyle);
            PercentInSetBottomStyle = new TableStyle(tableSettings.PercentInSetBottomStyle);
            PercentInSetRightBottomStyle = new TableStyle(tableSettings.PercentInSetRightBottomStyle);
            PercentInSetRightStyle = new TableStyle(tableSettings.PercentInSetRightStyle);
            RankBottomStyle = new TableStyle(tableSettings.RankBottomStyle);
            RankRightBottomStyle = new TableStyle(tableSettings.RankRightBottomStyle);
            RankRightStyle = new TableStyle(tableSettings.RankRightStyle);
            RowHeaderStyle = new TableStyle(tableSettings.RowHeaderStyle);
            SubtotalStyle = new TableStyle(tableSettings.SubtotalStyle);
            SumsBottomStyle = new TableStyle(tableSettings.SumsBottomStyle);
            SumsRightStyle = new TableStyle(tableSettings.SumsRightStyle);
            SumsRightBottomStyle = new TableStyle(tableSettings.SumsRightBottomStyle);
        }

        /// <summary>
        /// Runs the same steps as the parameterless constructor, but MeasureStyles and
        /// ExceptionStyles are not created and stay null.
        /// </summary>
        public TableSettings(TableSettingsLoader tsl)
        {
            SetDefaults();
            TrySetUserDefaults();
        }

        /// <summary>
        /// Returns false without changing anything when no RENDARA instance, active configuration
        /// or app settings exist. Otherwise it loads the style resource named in the
        /// product-specific settings and takes over the loaded instance's region styles. The loaded
        /// instance's menu flag, lengths and both collections are dropped. Any exception from the
        /// load or the casts returns false with the fields untouched.
        /// </summary>
        private bool TrySetUserDefaults()
        {
            if (RENDARA.Instance == null) return false;
            if (RENDARA.Instance.ActiveConfiguration == null) return false;
            if (RENDARA.Instance.ActiveConfiguration.AppSettings == null) return false;

            TableSettings settings;

            try
            {
                try
                {
                    settings = null;

                    // AppSettings is cast to the settings type of the running product. A product
                    // other than AC, VS or ADE leaves settings null, and the method returns false.
                    if (RENDARA.Product == RENDARA.ProductEnum.AC)
                    {
                        // The as cast yields null for a different settings type, and reading
                        // TableStyle then throws; the inner catch turns that into false.
                        Calrivex.Lib.Configuration.ACSettings _settings = RENDARA.Instance.ActiveConfiguration.AppSettings as Calrivex.Lib.Configuration.ACSettings;
                        // An unset AC style is written back into the settings object before
                        // loading, so later reads of that setting see the cubeplayer name.
                        if (_settings.TableStyle == null) _settings.TableStyle = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";
                        settings = TableSettings.LoadFromAssembly(_settings.TableStyle);
                    }

                    else if (RENDARA.Product == RENDARA.ProductEnum.VS)
                    {
                        // The direct cast throws InvalidCastException when AppSettings is another
                        // type, and the inner catch turns that into false.
                        settings = TableSettings.LoadFromAssembly(((Calrivex.Lib.Configuration.MDXDesignerSettings)RENDARA.Instance.ActiveConfiguration.AppSettings).TableStyle);
                    }

                    else if (RENDARA.Product == RENDARA.ProductEnum.ADE)
                    {
                        settings = TableSettings.LoadFromAssembly(((Calrivex.Lib.Configuration.ADESettings)RENDARA.Instance.ActiveConfiguration.AppSettings).TableStyle);
                    }

                    // This is reached only when no product branch matched, because each
                    // LoadFromAssembly call either returns an instance or throws.
                    if (settings == null) return false;

                    // The loaded instance is discarded afterwards, so its style values are
                    // assigned directly without going through the TableStyle copy constructor that
                    // ApplyStyle uses.
                    rowHeaderStyle = settings.rowHeaderStyle;
                    columnHeaderStyle = settings.columnHeaderStyle;

                    extraRowHeaderStyle = settings.extraRowHeaderStyle;
                    extraColumnHeaderStyle = settings.extraColumnHeaderStyle;

                    dataStyle = settings.dataStyle;
                    emptyAreaStyle = settings.emptyAreaStyle;
                    sumsRightStyle = settings.sumsRightStyle;
                    sumsBottomStyle = settings.sumsBottomStyle;
                    sumsRightBottomStyle = settings.sumsRightBottomStyle;
                    percentInSetRightStyle = settings.percentInSetRightStyle;
                    percentInSetBottomStyle = settings.percentInSetBottomStyle;
                    percentInSetRightBottomStyle = settings.percentInSetRightBottomStyle;
                    percentInSeriesRightStyle = settings.percentInSeriesRightStyle;
                    percentInSeriesBottomStyle = settings.percentInSeriesBottomStyle;
                    // This goes through the property setter, which only assigns the field, so the
                    // effect is the same as on the neighbouring lines.
                    PercentInSeriesRightBottomStyle = settings.percentInSeriesRightBottomStyle;
                    maxStyle = settings.maxStyle;
                    minStyle = settings.minStyle;
                    averageRightStyle = settings.averageRightStyle;
                    averageBottomStyle = settings.averageBottomStyle;
                    averageRightBottomStyle = settings.averageRightBottomStyle;
                    rankRightStyle = settings.rankRightStyle;
                    rankBottomStyle = settings.rankBottomStyle;
                    rankRightBottomStyle = settings.rankRightBottomStyle;
                    differenceRightStyle = settings.differenceRightStyle;
                    differenceBottomStyle = settings.differenceBottomStyle;
                    differenceRightBottomStyle = settings.differenceRightBottomStyle;
                    subtotalStyle = settings.subtotalStyle;
                }
                catch (Exception e) { return false; }
                return true;
            }
            catch (System.Configuration.ConfigurationErrorsException)
            {
                return GetStylesFromDatabase();
            }
            catch (Exception e) { return false; }
        }
        /// <summary>
        /// Called from the ConfigurationErrorsException handler. It reads nothing, reapplies the
        /// built-in styles and reports success.
        /// </summary>
        private bool GetStylesFromDatabase()
        {
            SetDefaults();
            return true;
        }
        /// <summary>
        /// Parses a fixed style string for each region with TableSettingsLoader.ParseTableStyle;
        /// each string is a list of Name:value entries, each ended by a semicolon. Row headers are
        /// centred and column headers left-aligned, data and summary cells are right-aligned, and
        /// subtotals are left-aligned. Only region styles are set; the collections, lengths and
        /// MenuEnabled are untouched.
        /// </summary>
        public void SetDefaults()
        {
            //Dark Blue
            rowHeaderStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:ControlText;TextAlign:CenterCenter;TextEffect:Flat;TextDirection:Normal;Trimming:None;Border:Flat,1,White,Both;");
            columnHeaderStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:ControlText;TextAlign:LeftCenter;TextEffect:Flat;TextDirection:Normal;Trimming:None;Border:Flat,1,White,Both;");

            extraRowHeaderStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:SteelBlue;ForeColor:White;TextAlign:CenterCenter;TextEffect:Flat;TextDirection:Normal;Trimming:None;Border:Flat,1,White,Both;");
            // Only the extra column header turns WordWrap on; the other strings leave it out.
            extraColumnHeaderStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:SteelBlue;ForeColor:White;TextAlign:LeftCenter;TextEffect:Flat;TextDirection:Normal;Trimming:None;WordWrap:True;Border:Flat,1,White,Both;");

            dataStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:White;ForeColor:ControlText;TextAlign:RightCenter;");
            emptyAreaStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:White;ForeColor:ControlText;TextAlign:CenterCenter;Border:Flat,1,ControlDarkDark,Both;");
            sumsRightStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            sumsBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            sumsRightBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:SteelBlue;ForeColor:White:Black;TextAlign:RightCenter;");
            percentInSetRightStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            percentInSetBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            percentInSetRightBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:SteelBlue;ForeColor:White;TextAlign:RightCenter;");
            percentInSeriesRightStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            percentInSeriesBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            // Set through the property rather than the field; the setter only assigns, so the
            // result is the same.
            PercentInSeriesRightBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:SteelBlue;ForeColor:White;TextAlign:RightCenter;");
            // Max and Min differ from each other only in their back colours, and both use a bold
            // font with white text.
            maxStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:255, 128, 128;ForeColor:White;TextAlign:RightCenter;");
            minStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:128, 128, 255;ForeColor:White;TextAlign:RightCenter;");
            averageRightStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            averageBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            averageRightBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:SteelBlue;ForeColor:White;TextAlign:RightCenter;");
            rankRightStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            rankBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            rankRightBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:SteelBlue;ForeColor:White;TextAlign:RightCenter;");
            differenceRightStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            differenceBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:207, 220, 254;ForeColor:Black;TextAlign:RightCenter;");
            differenceRightBottomStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world, style=Bold;BackColor:SteelBlue;ForeColor:White;TextAlign:RightCenter;");

            subtotalStyle = TableSettingsLoader.ParseTableStyle("Font:Tahoma, 11world;BackColor:Honeydew;ForeColor:Black;TextAlign:LeftCenter;");
        }

        #endregion Create default TableSettings
        #region Define properties

        /// <summary>
        /// Like every style property below, the setter assigns without checks, so a null value is
        /// stored as given.
        /// </summary>
        public TableStyle RowHeaderStyle
        {
            get { return rowHeaderStyle; }
            set { rowHeaderStyle = value; }
        }

        public TableStyle ColumnHeaderStyle
        {
            get { return columnHeaderStyle; }
            set { columnHeaderStyle = value; }
        }

        public TableStyle ExtraRowHeaderStyle
        {
            get { return extraRowHeaderStyle; }
            set { extraRowHeaderStyle = value; }
        }

        public TableStyle ExtraColumnHeaderStyle
        {
            get { return extraColumnHeaderStyle; }
            set { extraColumnHeaderStyle = value; }
        }

        public TableStyle DataStyle
        {
            get { return dataStyle; }
            set { dataStyle = value; }
        }

        public TableStyle EmptyAreaStyle
        {
            get { return emptyAreaStyle; }
            set { emptyAreaStyle = value; }
        }

        public TableStyle SumsRightStyle
        {
            get { return sumsRightStyle; }
            set { sumsRightStyle = value; }
        }

        public TableStyle SumsBottomStyle
        {
            get { return sumsBottomStyle; }
            set { sumsBottomStyle = value; }
        }

        public TableStyle SumsRightBottomStyle
        {
            get { return sumsRightBottomStyle; }
            set { sumsRightBottomStyle = value; }
        }

        public TableStyle PercentInSetRightStyle
        {
            get { return percentInSetRightStyle; }
            set { percentInSetRightStyle = value; }
        }

        public TableStyle PercentInSetBottomStyle
        {
            get { return percentInSetBottomStyle; }
            set { percentInSetBottomStyle = value; }
        }

        public TableStyle PercentInSetRightBottomStyle
        {
            get { return percentInSetRightBottomStyle; }
            set { percentInSetRightBottomStyle = value; }
        }

        public TableStyle PercentInSeriesRightStyle
        {
            get { return percentInSeriesRightStyle; }
            set { percentInSeriesRightStyle = value; }
        }

        public TableStyle PercentInSeriesBottomStyle
        {
            get { return percentInSeriesBottomStyle; }
            set { percentInSeriesBottomStyle = value; }
        }

        public TableStyle PercentInSeriesRightBottomStyle
        {
            get { return percentInSeriesRightBottomStyle; }
            set { percentInSeriesRightBottomStyle = value; }
        }

        public TableStyle MaxStyle
        {
            get { return maxStyle; }
            set { maxStyle = value; }
        }

        public TableStyle MinStyle
        {
            get { return minStyle; }
            set { minStyle = value; }
        }

        public TableStyle AverageRightStyle
        {
            get { return averageRightStyle; }
            set { averageRightStyle = value; }
        }

        public TableStyle AverageBottomStyle
        {
            get { return averageBottomStyle; }
            set { averageBottomStyle = value; }
        }

        public TableStyle AverageRightBottomStyle
        {
            get { return averageRightBottomStyle; }
            set { averageRightBottomStyle = value; }
        }

        public TableStyle RankRightStyle
        {
            get { return rankRightStyle; }
            set { rankRightStyle = value; }
        }

        public TableStyle RankBottomStyle
        {
            get { return rankBottomStyle; }
            set { rankBottomStyle = value; }
        }

        public TableStyle RankRightBottomStyle
        {
            get { return rankRightBottomStyle; }
            set { rankRightBottomStyle = value; }
        }

        public TableStyle DifferenceRightStyle
        {
            get { return differenceRightStyle; }
            set { differenceRightStyle = value; }
        }

        public TableStyle DifferenceBottomStyle
        {
            get { return differenceBottomStyle; }
            set { differenceBottomStyle = value; }
        }

        public TableStyle DifferenceRightBottomStyle
        {
            get { return differenceRightBottomStyle; }
            set { differenceRightBottomStyle = value; }
        }

        public TableStyle SubtotalStyle
        {
            get { return subtotalStyle; }
            set { subtotalStyle = value; }
        }

        /// <summary>
        /// Plain int with no range check; it is 0 until set.
        /// </summary>
        public int RowHeaderLength
        {
            get { return rowHeaderLength; }
            set { rowHeaderLength = value; }
        }

        public int ColumnHeaderLength
        {
            get { return columnHeaderLength; }
            set { columnHeaderLength = value; }
        }

        #endregion Define properties
    }
}
