/*
 * Turns stored report definitions into player documents such as reports, dashboards and control
 * panels. Input can be a file path, a stream, an already parsed XmlDocument or a WebDAV location.
 * The path-based and WebDAV entry points first check the suffix against SupportedFormats and load
 * the XML; ConvertFile then picks a Convert_* method from the location's last extension segment,
 * and each of those methods builds objects through the report, dashboard and control panel
 * loaders. Convert_PostProcess then attaches the document information and keys and flattens the
 * table and graph settings into each report's Settings. The overloads that return
 * IAnalysisDocumentAC also normalize "table.merge", and Proclarity ".bbk" files skip XML loading
 * entirely.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;

using Microsoft.VisualBasic;

using Calrivex.Lib.Core;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;
using Calrivex.Meta.Document;
using System.Data;
using System.Net;
using Independentsoft.Webdav;
using System.IO;
using Calrivex.Meta;
using Calrivex.Lib.Compatibility;
using System.ServiceProcess;


#endregion

namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// Holds no instance state, so one instance can serve any number of Convert calls; every loader
    /// is created fresh per call.
    /// </summary>
    public class CP2FormatLoader
    {
        /// <summary>
        /// Each format has a bare extension and a dotted form. The bare forms feed SupportedFormats
        /// and the case labels in ConvertFile, which compare against a lowercased extension, so a
        /// bare form containing capitals cannot be used as a case label directly.
        /// </summary>
        public const string QUERY_DESIGNER_FILE_EXTENSION = "designer-cfg";
        public const string QUERY_DESIGNER_FILE_EXTENSION_DOT = ".designer-cfg";

        public const string QUERY_EDITOR_FILE_EXTENSION     = "editor-cfg";
        public const string QUERY_EDITOR_FILE_EXTENSION_DOT = ".editor-cfg";

        public const string DYNAMIC_DOCUMENT_FILE_EXTENSION = "dyndoc-cfg";
        public const string DYNAMIC_DOCUMENT_FILE_EXTENSION_DOT = ".dyndoc-cfg";

        public const string STATIC_REPORT_FILE_EXTENSION = "sreport-cfg";
        public const string STATIC_REPORT_FILE_EXTENSION_DOT = ".sreport-cfg";

        public const string QUERY_DASHBOARD_FILE_EXTENSION = "dashboard-cfg";
        public const string QUERY_DASHBOARD_FILE_EXTENSION_DOT = ".dashboard-cfg";

        public const string QUERY_STATIC_REPORT_FILE_EXTENSION = "staticReport-cfg";
        public const string QUERY_STATIC_REPORT_FILE_EXTENSION_DOT = ".staticReport-cfg";

        public const string ABC_ANALYSIS_FILE_EXTENSION = "abcAnalysis-cfg";
        public const string ABC_ANALYSIS_FILE_EXTENSION_DOT = ".abcAnalysis-cfg";

        /// <summary>
        /// Has capital letters, so ConvertFile matches it with the lowercase literal
        /// "controlpanel-cfg" instead of this constant.
        /// </summary>
        public const string CONTROL_PANEL_FILE_EXTENSION     = "controlPanel-cfg";
        public const string CONTROL_PANEL_FILE_EXTENSION_DOT = ".controlPanel-cfg";

        /// <summary>
        /// Proclarity briefing books are read by ProclarityFormatConverter rather than as XML;
        /// Convert(String, String) checks for the dotted form before any XML load.
        /// </summary>
        public const string PROCLARITY_FILE_EXTENSION = "bbk";
        public const string PROCLARITY_EXTENSION_DOT = ".bbk";

        public const string CP3_FILE_EXTENSION = "cpa";
        public const string CP3_EXTENSION_DOT = ".cpa";

        public const string ADE_FILE_EXTENSION = "analysis";
        public const string ADE_EXTENSION_DOT = ".analysis";

        /// <summary>
        /// IsSupported matches path suffixes against this public static writable array, so adding
        /// or removing an entry changes which paths every entry point accepts. Some listed formats,
        /// such as "editor-cfg" or "cpa", have no case in ConvertFile and convert to an empty list.
        /// </summary>
        public static string[] SupportedFormats = { QUERY_DESIGNER_FILE_EXTENSION, QUERY_EDITOR_FILE_EXTENSION, 
                DYNAMIC_DOCUMENT_FILE_EXTENSION, STATIC_REPORT_FILE_EXTENSION, QUERY_DASHBOARD_FILE_EXTENSION, 
                QUERY_STATIC_REPORT_FILE_EXTENSION, ABC_ANALYSIS_FILE_EXTENSION, CONTROL_PANEL_FILE_EXTENSION,
                PROCLARITY_FILE_EXTENSION, CP3_FILE_EXTENSION, ADE_FILE_EXTENSION
            };

        /// <summary>
        /// Converts an already parsed document, so no extension check runs; ConvertFile still
        /// chooses the format from pdc.Location. Each result must implement IAnalysisDocumentAC, or
        /// the cast in the loop throws InvalidCastException.
        /// </summary>
        public List<IAnalysisDocumentAC> Convert(XmlDocument doc, DocumentConfiguration pdc)
        {
            List<IPlayerDocument> pdocl = ConvertFile(pdc, doc);
            List<IAnalysisDocumentAC> docl = new List<IAnalysisDocumentAC>();
            foreach (IPlayerDocument d in pdocl)
            {
                // A "table.merge" that is missing, a bool, or the exact string "false" becomes
                // "auto"; any other string value is kept. For a plain Report the comparison is
                // case-sensitive, so "False" stays unchanged.
                if (d is Report)
                {
                    if (!((Report)d).Settings.Values.ContainsKey("table.merge"))
                        ((Report)d).Settings["table.merge"] = "auto";
                    else
                        if (((Report)d).Settings["table.merge"] is bool)
                            ((Report)d).Settings["table.merge"] = "auto";
                        else
                            if (((Report)d).Settings["table.merge"] is string && (string)((Report)d).Settings["table.merge"] == "false")
                                ((Report)d).Settings["table.merge"] = "auto";
                }
                else
                    if (d is DashBoard)
                    {
                        // Reports inside a dashboard get the same normalization, but the string
                        // check lowercases first, so "False" and "FALSE" also become "auto".
                        foreach (Report r in ((DashBoard)d).Reports)
                        {
                            if (!r.Settings.Values.ContainsKey("table.merge"))
                                r.Settings["table.merge"] = "auto";
                            else
                                if (r.Settings["table.merge"] is bool)
                                    r.Settings["table.merge"] = "auto";
                                else
                                    if (r.Settings["table.merge"] is string && ((string)r.Settings["table.merge"]).ToLower() == "false")
                                        r.Settings["table.merge"] = "auto";
                        }
                    }
                docl.Add((IAnalysisDocumentAC)d);
            }
            return docl;
        }

        /// <summary>
        /// Every failure inside the try, including FormatUnsupportedException from the extension
        /// check, is rethrown as DocumentUnavailableException carrying pdc, so callers can tell
        /// which document failed.
        /// </summary>
        public List<IAnalysisDocumentAC> Convert(IDocumentInformation pdc)
        {
            List<IAnalysisDocumentAC> docl = new List<IAnalysisDocumentAC>();
            try
            {
                CheckExtension(pdc.Location);
                switch (pdc.LocationType)
                {
                    // Reads the XML over WebDAV. The documents are added without the "table.merge"
                    // normalization that the default branch applies.
                    case LocationTypeEnum.WebDAV:
                        NetworkCredential netCredentials;
                        // With no user name, an empty NetworkCredential is used; otherwise user,
                        // password and domain come from pdc.
                        if (string.IsNullOrEmpty(pdc.User))
                            netCredentials = new NetworkCredential();
                        else
                            netCredentials = new NetworkCredential(pdc.User, pdc.Password, pdc.Domain);

                        // Builds a WebProxy from the system default proxy. When the default proxy
                        // bypasses this URI, GetProxy returns the URI itself and the location goes
                        // into the bypass list, so the session connects directly.
                        IWebProxy proxy = System.Net.WebRequest.DefaultWebProxy;
                        Uri uri = new Uri(pdc.Location);
                        Uri proxyURi = proxy.GetProxy(uri);
                        //list of addresses than under that server them is not necessary
                        string[] bypassList = null;
                        if (proxy.IsBypassed(uri))
                        {
                            bypassList = new[] { pdc.Location };
                        }
                        WebProxy newProxy = new WebProxy(proxyURi, proxy.IsBypassed(proxyURi), bypassList);

                        WebdavSession session = new WebdavSession(netCredentials, newProxy);
                        Resource res = new Resource(session, pdc.Location);
                        XmlDocument document = new XmlDocument();
                        // The stream is disposed as soon as the XML is loaded, before conversion
                        // starts.
                        using (Stream docStream = res.GetInputStream())
                            document.Load(docStream);

                        List<IPlayerDocument> pdocl = ConvertFile(pdc, document);
                        foreach (IPlayerDocument p in pdocl)
                        {
                            IPlayerDocument d = p;
                            docl.Add((IAnalysisDocumentAC)d);
                        }
                        break;
                    default:
                        // Non-WebDAV locations go through Convert(String), which builds its own
                        // DocumentConfiguration from the path and the current Windows user. The
                        // documents returned here therefore carry that object as
                        // DocumentConfiguration, not pdc.
                        List<IPlayerDocument> docList = Convert(pdc.Location);
                        foreach (IPlayerDocument a in docList)
                        {
                            IPlayerDocument d = a;
                            if (d is Report)
                            {
                                if (!((Report)d).Settings.Values.ContainsKey("table.merge"))
                                    ((Report)d).Settings["table.merge"] = "auto";
                                else
                                    if (((Report)d).Settings["table.merge"] is bool)
                                        ((Report)d).Settings["table.merge"] = "auto";
                                    else
                                        if (((Report)d).Settings["table.merge"] is string && (string)((Report)d).Settings["table.merge"] == "false")
                                            ((Report)d).Settings["table.merge"] = "auto";
                            }
                            else
                                if (d is DashBoard)
                                {
                                    foreach (Report r in ((DashBoard)d).Reports)
                                    {
                                        if (!r.Settings.Values.ContainsKey("table.merge"))
                                            r.Settings["table.merge"] = "auto";
                                        else
                                            if (r.Settings["table.merge"] is bool)
                                                r.Settings["table.merge"] = "auto";
                                            else
                                                if (r.Settings["table.merge"] is string && ((string)r.Settings["table.merge"]).ToLower() == "false")
                                                    r.Settings["table.merge"] = "auto";
                                    }
                                }
                            docl.Add((IAnalysisDocumentAC)d);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new DocumentUnavailableException("Error while loading '" + pdc.Location + "'.\r\nExamine inner exception for more information.", ex) { DocumentConfiguration = pdc };
            }
            return docl;
        }

        public List<IPlayerDocument> Convert(String fn)
        {
            return Convert(fn, string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName));
        }

        /// <summary>
        /// Any failure, including an unsupported extension or malformed XML, is wrapped in a plain
        /// Exception with the original kept as the inner exception.
        /// </summary>
        public List<IPlayerDocument> Convert(String filePath, String user)
        {
            List<IPlayerDocument> docl = new List<IPlayerDocument>();
            try
            {
                CheckExtension(filePath);
                // Proclarity results return straight from ConvertProclarity, so they skip
                // Convert_PostProcess: no DocumentConfiguration is set and no settings are
                // flattened.
                if (filePath.EndsWith(PROCLARITY_EXTENSION_DOT, StringComparison.OrdinalIgnoreCase))
                    return ConvertProclarity(filePath);
                XmlDocument document = new XmlDocument();
                document.Load(filePath);
                docl = ConvertFile(new DocumentConfiguration(user, filePath), document);
            }
            catch (Exception ex)
            {
                throw new Exception("Error while loading file '" + filePath + "'.\r\nExamine inner exception for more information.", ex);
            }
            return docl;
        }

        /// <summary>
        /// Runs no extension check and wraps no exceptions; the stream is read from its current
        /// position and is left open for the caller to dispose.
        /// </summary>
        public List<IPlayerDocument> Convert(Stream s, DocumentConfiguration pdc)
        {
            List<IPlayerDocument> docl = new List<IPlayerDocument>();
            XmlDocument document = new XmlDocument();
            document.Load(s);
            docl = ConvertFile(pdc, document);
            return docl;
        }

        /// <summary>
        /// Converts a CP2 object to a list of User Control based IPlayerDocument
        /// </summary>
        public List<IPlayerDocument> ConvertFile(IDocumentInformation pdc, XmlDocument document)
        {
            List<IPlayerDocument> docList = new List<IPlayerDocument>();

            // Only the text after the last '.' is used, lowercased before matching; an extension
            // with no case leaves docList empty, and post-processing then has nothing to do.
            string extension = ExtractExtension(pdc.Location);
            switch (extension.ToLower())
            {
                case DYNAMIC_DOCUMENT_FILE_EXTENSION:
                    Convert_DynamicDocument(document, docList);
                    break;
                case QUERY_DESIGNER_FILE_EXTENSION:
                    Convert_Designer(document, docList);
                    break;
                case STATIC_REPORT_FILE_EXTENSION:
                    Convert_Static(document, docList);
                    break;
                case QUERY_DASHBOARD_FILE_EXTENSION:
                    Convert_Dashboard(document, docList);
                    break;
                case "controlpanel-cfg":
                    Convert_ControlPanel(pdc, document, docList);
                    break;
            }

            // Runs after the format-specific step, so every document loaded here, whatever its
            // format, gets the configuration, keys and flattened settings.
            Convert_PostProcess(pdc, docList);

            return docList;
        }

        /// <summary>
        /// Throws FormatUnsupportedException for any path whose suffix is not in SupportedFormats;
        /// callers decide how to wrap it.
        /// </summary>
        void CheckExtension(String location)
        {
            if (!IsSupported(location))
                throw new FormatUnsupportedException(String.Format("File '{0}' is in unsupported format.", location));
        }

        #region Supported check

        /// <summary>
        /// Compares case-insensitively and only by suffix, with no dot required; for example
        /// "Sales.CPA" matches "cpa". A null path throws NullReferenceException.
        /// </summary>
        public static bool IsSupported(String filePath)
        {
            foreach (String fe in SupportedFormats)
            {
                if (filePath.ToLower().EndsWith(fe.ToLower()))
                    return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Produces one Report per MDX command on each briefing page, so a page with three commands
        /// yields three reports sharing the page name, server, database and cube. A page without a
        /// name is labelled "Proclarity".
        /// </summary>
        static List<IPlayerDocument> ConvertProclarity(string filePath)
        {
            List<IPlayerDocument> l = new List<IPlayerDocument>();
            ProclarityFormatConverter pfc = new ProclarityFormatConverter(filePath);
            foreach (ProclarityFormatConverter.BriefingPage3 bp in pfc.BriefingPages)
            {
                List<string> cmds = bp.MdxCommands;
                foreach (string com in cmds)
                {
                    Report rp = new Report(string.IsNullOrEmpty(bp.PageName) ? "Proclarity" : bp.PageName, com, bp.Server, bp.Database, bp.Cube);
                    l.Add(rp);
                }
            }
            return l;
        }

        #region Convert_ControlPanel

        /// <summary>
        /// The control panel is named after the location's file name without folder or extension;
        /// the root element of the document is the control panel itself.
        /// </summary>
        public void Convert_ControlPanel(IDocumentInformation pdc, System.Xml.XmlDocument document, List<IPlayerDocument> docList)
        {
            XmlNode rootNode = document.DocumentElement;
            IPlayerDocument doc = LoadControlPanel(rootNode);
            string docName = ExtractFileName(pdc.Location);
            doc.Name = docName;
            docList.Add(doc);
        }
        #endregion

        #region Convert_Dashboard

        /// <summary>
        /// Treats the whole document element as one dashboard, so the result always holds exactly
        /// one document.
        /// </summary>
        public void Convert_Dashboard(XmlDocument document, List<IPlayerDocument> docList)
        {
            XmlNode rootNode = document.DocumentElement;
            IPlayerDocument doc = LoadDashboard(rootNode);
            docList.Add(doc);
        }
        #endregion

        #region Convert_Static

        /// <summary>
        /// Finds "QueryStaticReport" elements at any depth. A report with exactly one panel becomes
        /// a single static report named from its "name" attribute. With zero panels or with two or
        /// more, the whole node is loaded as a static dashboard instead.
        /// </summary>
        public void Convert_Static(XmlDocument document, List<IPlayerDocument> docList)
        {
            XmlNodeList reportRootNodes = document.GetElementsByTagName("QueryStaticReport");

            foreach (XmlNode reportRoot in reportRootNodes)
            {
                int count = reportRoot.SelectNodes("QueryStaticReportGroups/QueryStaticReportGroup/QueryStaticReportPanels/QueryStaticReportPanel").Count;
                if (count == 1)
                {
                    IPlayerDocument doc = LoadStaticReport(reportRoot.SelectNodes("QueryStaticReportGroups/QueryStaticReportGroup/QueryStaticReportPanels/QueryStaticReportPanel")[0]);
                    string docName = CompatibilityHelper.StringFromNode(reportRoot, "@name");
                    doc.Name = docName;
                    docList.Add(doc);
                }
                else
                {
                    IPlayerDocument doc = LoadStaticDashboard(reportRoot);
                    docList.Add(doc);
                }
            }
        }
        #endregion

        #region Convert_Designer

        /// <summary>
        /// Convert Designer formats
        /// </summary>
        public void Convert_Designer(XmlDocument document, List<IPlayerDocument> docList)
        {
            // The document element is loaded as one Designer report, whatever its tag name.
            XmlNode reportRoot = document.DocumentElement;
            IPlayerDocument doc = LoadReport(reportRoot, ReportTypeEnum.Designer);
            docList.Add(doc);
        }
        #endregion

        #region Convert_DynamicDocument

        /// <summary>
        /// Convert Dynamic Document formats
        /// </summary>
        public void Convert_DynamicDocument(XmlDocument document, List<IPlayerDocument> docList)
        {
            // Collects results in three passes, each searching the whole document at any depth:
            // every "QueryEditor" as a Dynamic report, then every "QueryDesigner" as a Designer
            // report, then every "QueryDashBoard" as a dashboard. The list keeps that grouping,
            // not document order.
            XmlNodeList reportRootNodes = document.GetElementsByTagName("QueryEditor");
            foreach (XmlNode reportRoot in reportRootNodes)
            {
                IPlayerDocument doc = LoadReport(reportRoot, ReportTypeEnum.Dynamic);
                docList.Add(doc);
            }
            reportRootNodes = document.GetElementsByTagName("QueryDesigner");
            foreach (XmlNode reportRoot in reportRootNodes)
            {
                IPlayerDocument doc = LoadReport(reportRoot, ReportTypeEnum.Designer);
                docList.Add(doc);
            }
            reportRootNodes = document.GetElementsByTagName("QueryDashBoard");
            foreach (XmlNode rootNode in reportRootNodes)
            {
                IPlayerDocument doc = LoadDashboard(rootNode);
                docList.Add(doc);
            }
        }
        #endregion

        /// <summary>
        /// Assigns the document configuration and keys, then converts the settings of each report.
        /// </summary>
        /// <param name="pdc">Document information</param>
        /// <param name="docList">Loaded documents</param>
        public void Convert_PostProcess(IDocumentInformation pdc, List<IPlayerDocument> docList)
        {
            // The same pdc object is assigned to every document, so all of them share one
            // configuration instance.
            foreach (IPlayerDocument d in docList)
            {
                d.DocumentConfiguration = pdc;
                if (d is Report)
                {
                    // Keys come from the report's ReportID and Group. Child reports of an
                    // IReportProvider get keys only when the provider is itself a Report, and each
                    // child must be a Report, or the cast throws.
                    d.Identification.Key = ((Report)d).ReportID;
                    d.Key = ((Report)d).Group;
                    if (d is IReportProvider)
                    {
                        foreach (IReport rep in ((IReportProvider)d).Reports)
                        {
                            rep.Identification.Key = ((Report)rep).ReportID;
                            rep.Key = ((Report)rep).Group;
                        }
                    }
                }
                // Settings are flattened for a top-level Report and, separately, for every child
                // of any IReportProvider, including providers that are not Reports themselves.
                if (d is Report)
                    ConvertSettings((Report)d);
                if (d is IReportProvider)
                {
                    foreach (Report r in (d as IReportProvider).Reports)
                        ConvertSettings(r);
                }
            }
        }

        #region AddDefaultExtendedConfigurationIfNeeded

        /// <summary>
        /// Adds defaults only for keys that are missing, with one exception: "table.merge" is
        /// always rewritten. The string "false" becomes "none", and every other existing value,
        /// including the bool false, true or "auto", becomes "auto". The three DataTables are built
        /// on every call even when the keys already exist.
        /// </summary>
        public static void CreateDefaultExtendedConfigurationIfNeeded(Report r)
        {
            IGenericConfiguration settings = r.Settings;

            // Empty table for value replacements: each row holds a type, the string to match and
            // its replacement.
            DataTable dtv = new DataTable("replacementValues");
            dtv.Columns.Add("Type", typeof(string));
            dtv.Columns.Add("String", typeof(string));
            dtv.Columns.Add("Replacement", typeof(string));

            // Column and row color tables share one schema, with hierarchy, member, caption, int
            // fore and back colors, font and a condition function with its value.
            DataTable cc = new DataTable("columnColors");
            cc.Columns.Add("Hierarchy", typeof(string));
            cc.Columns.Add("Member", typeof(string));
            cc.Columns.Add("Caption", typeof(string));
            cc.Columns.Add("Fore color", typeof(int));
            cc.Columns.Add("Back color", typeof(int));
            cc.Columns.Add("Font", typeof(string));
            cc.Columns.Add("Condition function", typeof(string));
            cc.Columns.Add("Condition value", typeof(string));

            DataTable rc = new DataTable("rowColors");
            rc.Columns.Add("Hierarchy", typeof(string));
            rc.Columns.Add("Member", typeof(string));
            rc.Columns.Add("Caption", typeof(string));
            rc.Columns.Add("Fore color", typeof(int));
            rc.Columns.Add("Back color", typeof(int));
            rc.Columns.Add("Font", typeof(string));
            rc.Columns.Add("Condition function", typeof(string));
            rc.Columns.Add("Condition value", typeof(string));

            if (!settings.Values.ContainsKey("table.values.replacement"))
                settings["table.values.replacement"] = dtv;
            if (!settings.Values.ContainsKey("table.colors.columns"))
                settings["table.colors.columns"] = cc;
            if (!settings.Values.ContainsKey("table.colors.rows"))
                settings["table.colors.rows"] = rc;
            if (!settings.Values.ContainsKey("_cfg_state"))
                settings.SetValue("_cfg_state", "empty");
            if (!settings.Values.ContainsKey("table.values.format"))
                settings["table.values.format"] = "client";
            if (!settings.Values.ContainsKey("bIsShortHierarchyName"))
                settings["bIsShortHierarchyName"] = true;
            if (!settings.Values.ContainsKey("bOverrideHierarchyName"))
                settings["bOverrideHierarchyName"] = true;
            if (!settings.Values.ContainsKey("table.merge"))
                settings["table.merge"] = "auto";
            else
                if ((settings.Values["table.merge"] as string) == "false")
                {
                    settings["table.merge"] = "none";
                }
                else
                    settings["table.merge"] = "auto";
            if (!settings.Values.ContainsKey("table.tooltip"))
                settings["table.tooltip"] = false;
        }
        #endregion

        public static void SetDefaultSettings(Report r)
        {
            ConvertSettings(r);
        }

        /// <summary>
        /// Converts complex table settings to flatten config table.
        /// </summary>
        /// <param name="r">Report object</param>
        public static void Convert_TableSettings(Report r)
        {
            // Like the first part of ConvertSettings, writes only the "Base" sub-configuration.
            // The old "Base" is replaced and measure, exception and graph settings are not
            // touched.
            IGenericConfiguration c = r.Settings;
            IGenericConfiguration sc = new GenericConfiguration();
            TableSettings ts = r.TableSettings;
            System.Reflection.PropertyInfo[] ps = ts.GetType().GetProperties();

            foreach (System.Reflection.PropertyInfo p in ps)
            {
                // Only properties of type TableStyle are flattened. Their names lose every "Style"
                // occurrence, and "Data" maps to "Normal"; for example "HeaderStyle" becomes
                // "Header" and "DataStyle" becomes "Normal".
                if (p.PropertyType == typeof(TableStyle))
                {
                    string n = p.Name.Replace("Style", "");
                    if (n == "Data")
                        n = "Normal";

                    TableStyle ss = (TableStyle)p.GetValue(ts, null);

                    string s = TableSettingsLoader.TableStyleToC1String(ss);
                    sc.SetValue(n, s);
                }
            }
            c.SetValue("Base", sc);
        }

        /// <summary>
        /// Converts complex TableSettings to single flatten C1FlexGrid string.
        /// </summary>
        /// <param name="r">Report object</param>
        public static void ConvertSettings(Report r)
        {
            // Writes "Base", "Measure", "Exception" and "GraphSettings" into r.Settings, replacing
            // any earlier values, so running it twice gives the same keys. TableSettings and
            // GraphSettings must be non-null, or reflection throws.
            TableSettings ts = r.TableSettings;
            System.Reflection.PropertyInfo[] ps = ts.GetType().GetProperties();

            IGenericConfiguration c = r.Settings;
            IGenericConfiguration sc = r.Settings;
            IGenericConfiguration b = new GenericConfiguration();

            foreach (System.Reflection.PropertyInfo p in ps)
            {
                if (p.PropertyType == typeof(TableStyle))
                {
                    string n = p.Name.Replace("Style", "");
                    if (n == "Data")
                        n = "Normal";

                    TableStyle ss = (TableStyle)p.GetValue(ts, null);
                    string s = TableSettingsLoader.TableStyleToC1String(ss);
                    b.SetValue(n, s);
                }
            }
            c.SetValue("Base", b);


            IGenericConfiguration cm = new GenericConfiguration();
            if (ts.MeasureStyles != null)
            {
                foreach (KeyValuePair<string, TableStyle> kv in ts.MeasureStyles)
                {
                    String measureName = kv.Key;
                    TableStyle ss = kv.Value;
                    // Reads "Normal" from the report's top-level settings, not from the "Base"
                    // sub-configuration just built. When a TableStyle is found there, its border
                    // color and direction are copied onto the measure's style object itself,
                    // changing ts.MeasureStyles as a side effect.
                    TableStyle normal = c.GetValue<TableStyle>("Normal");
                    if (normal != null)
                    {
                        ss.BorderColor = normal.BorderColor;
                        ss.BorderDirection = normal.BorderDirection;
                    }
                    String tss = TableSettingsLoader.TableStyleToC1String(ss);
                    cm.SetValue(measureName, tss);
                }
            }
            c.SetValue("Measure", cm);

            IGenericConfiguration ce = new GenericConfiguration();
            if (ts.ExceptionStyles != null)
            {
                // Each exception becomes a sub-configuration keyed by measure name.
                // ExtractQueryExceptions reads back "MeasureName", "MinStyle", "MaxStyle",
                // "MinValue", "MaxValue" and "ExcludeEmptyCells"; the stored style names and
                // "MeasureCaption" are not read back.
                foreach (KeyValuePair<string, QueryException> kv in ts.ExceptionStyles)
                {
                    String measureName = kv.Key;
                    QueryException qe = kv.Value;
                    IGenericConfiguration sce = new GenericConfiguration();
                    sce.SetValue("MeasureName", measureName);
                    sce.SetValue("MinStyleName", qe.MinStyle.Name);
                    sce.SetValue("MinValue", qe.MinValue);
                    sce.SetValue("MinStyle", TableSettingsLoader.TableStyleToC1String(qe.MinStyle));
                    sce.SetValue("MaxStyleName", qe.MaxStyle.Name);
                    sce.SetValue("MaxValue", qe.MaxValue);
                    sce.SetValue("MaxStyle", TableSettingsLoader.TableStyleToC1String(qe.MaxStyle));
                    sce.SetValue("MeasureCaption", qe.MeasureUniqueName);
                    sce.SetValue("ExcludeEmptyCells", qe.ExcludeEmptyCells);
                    ce.SetValue(measureName, sce);
                }
            }
            c.SetValue("Exception", ce);

            // Adds the "GraphSettings" sub-configuration; the returned property name is not used
            // here.
            string chType = Convert_ChartSettings(r);

        }

        /// <summary>
        /// Converts query exceptions (old format)
        /// </summary>
        /// <param name="r">Report object</param>
        public static void ExtractQueryExceptions(Report r)
        {
            // Rebuilds TableSettings.ExceptionStyles from the "Exception" sub-configuration,
            // reversing the exception part of ConvertSettings. If there is no such
            // GenericConfiguration, the existing collection is left as it is.
            IGenericConfiguration c = r.Settings;
            try
            {
                if (c.GetValue<GenericConfiguration>("Exception") != null)
                {
                    GenericConfiguration ec = (GenericConfiguration)c["Exception"];
                    // The collection is replaced before any entry is parsed, so existing exception
                    // styles are discarded even if every entry then fails.
                    r.TableSettings.ExceptionStyles = new QueryExceptionCollection();

                    foreach (KeyValuePair<String, Object> kv in ec.Values)
                    {
                        Object o = kv;
                        try
                        {
                            GenericConfiguration ak = new GenericConfiguration();
                            ak = (GenericConfiguration)((KeyValuePair<String, Object>)o).Value;
                            QueryException qe = new QueryException();
                            // The caption is set to the unique name, and both styles are renamed
                            // "MinStyle" and "MaxStyle", so names saved alongside them are
                            // ignored.
                            qe.MeasureUniqueName = (String)ak["MeasureName"];
                            qe.MeasureCaption = qe.MeasureUniqueName;
                            qe.MinStyle = TableSettingsLoader.ParseTableStyle((String)ak["MinStyle"]);
                            qe.MinStyle.Name = "MinStyle";
                            qe.MaxStyle = TableSettingsLoader.ParseTableStyle((String)ak["MaxStyle"]);
                            qe.MaxStyle.Name = "MaxStyle";
                            // Unboxing needs exact types: a MinValue stored as int 5 rather than
                            // double 5.0 throws InvalidCastException. The empty catch then drops
                            // only that entry, and later entries are still read.
                            qe.MinValue = (double)ak["MinValue"];
                            qe.MaxValue = (double)ak["MaxValue"];
                            qe.ExcludeEmptyCells = (bool)ak["ExcludeEmptyCells"];
                            r.TableSettings.ExceptionStyles.Add(qe);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Converts graph settings to common space configuration.
        /// </summary>
        /// <param name="r">Report object</param>
        public static string Convert_ChartSettings(Report r)
        {
            // Copies every public property of GraphSettings by value into a new "GraphSettings"
            // sub-configuration under the property's own name. It returns the name of the last
            // property enumerated, or null when there are none; reflection gives no guaranteed
            // order.
            String s = null;
            GraphSettings gs = r.GraphSettings;
            System.Reflection.PropertyInfo[] ps = gs.GetType().GetProperties();
            Object o;
            IGenericConfiguration c = r.Settings;
            IGenericConfiguration sc = new GenericConfiguration();

            foreach (System.Reflection.PropertyInfo p in ps)
            {
                s = p.Name;
                o = p.GetValue(gs, null);
                sc.SetValue(s, o);
            }
            c.SetValue("GraphSettings", sc);
            return s;
        }

        /// <summary>
        /// ReportType is assigned after ReportLoader.Load, so the type passed in always wins over
        /// anything the loader set.
        /// </summary>
        Report LoadReport(XmlNode reportRoot, ReportTypeEnum t)
        {
            ReportLoader rLoader = new ReportLoader();
            Report r = rLoader.Load(reportRoot);
            r.ReportType = t;
            return r;
        }

        /// <summary>
        /// Uses ReportLoader.LoadStatic on a single panel node and always marks the result Static.
        /// </summary>
        Report LoadStaticReport(XmlNode reportRoot)
        {
            ReportLoader rLoader = new ReportLoader();
            Report r = rLoader.LoadStatic(reportRoot);
            r.ReportType = ReportTypeEnum.Static;
            return r;
        }

        DashBoard LoadDashboard(XmlNode rootNode)
        {
            DashBoardLoader loader = new DashBoardLoader();
            DashBoard db = loader.Load(rootNode);
            return db;
        }

        /// <summary>
        /// Passes true to DashBoardLoader.Load for static dashboards built from a whole
        /// QueryStaticReport node.
        /// </summary>
        DashBoard LoadStaticDashboard(XmlNode rootNode)
        {
            DashBoardLoader loader = new DashBoardLoader();
            DashBoard db = loader.Load(rootNode, true);
            return db;
        }

        ControlPanel LoadControlPanel(XmlNode rootNode)
        {
            ControlPanelLoader loader = new ControlPanelLoader();
            ControlPanel cp = loader.Load(rootNode);
            return cp;
        }

        /// <summary>
        /// Get report file's extension
        /// </summary>
        public string ExtractExtension(String filePath)
        {
            // Returns the text after the last '.'. "C:\r\q.dyndoc-cfg" gives "dyndoc-cfg"; a path
            // with no dot comes back whole.
            String[] pn = filePath.Split(new Char[] { '.' });
            String extension = pn[pn.Length - 1];
            return extension;
        }

        /// <summary>
        /// Get report file's name
        /// </summary>
        private string ExtractFileName(String filePath)
        {
            String fname = "";
            // Only '\' counts as a separator. For "C:\dir\Sales.controlPanel-cfg", lslp is 6 and
            // ld is 12, giving Substring(7, 5) = "Sales". With no backslash, the name starts at
            // position 0.
            int lslp = filePath.LastIndexOf("\\");
            int ld = filePath.LastIndexOf(".");
            fname = filePath.Substring(lslp + 1, ld - lslp - 1);
            return fname;
        }

        /// <summary>
        /// Generates a random key from the last part of a new GUID.
        /// </summary>
        public static String GenerateKey()
        {
            // A GUID string has five hyphen-separated groups, and the last one is 12 hex digits,
            // so the key is always 12 characters long.
            String k = Guid.NewGuid().ToString();
            return k.Substring(k.LastIndexOf('-') + 1, k.Length - k.LastIndexOf('-') - 1);
        }
    }
}
