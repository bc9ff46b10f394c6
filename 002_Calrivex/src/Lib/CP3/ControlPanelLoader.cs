/*
 * Builds a ControlPanel from a panel XML node. It parses the header and body style texts into
 * panel styles, then walks each ReportGroup and its Report children in document order. Each group
 * becomes a ReportDefinitionGroup and each report a ReportDefinition added to that group.
 */
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace Calrivex.Lib.CP3
{
    internal class ControlPanelLoader
    {
        public ControlPanel Load(System.Xml.XmlNode panelNode)
        {
            ControlPanel cp = new ControlPanel();

            #region User node
            string Hdr = Compatibility.CompatibilityHelper.StringFromCData(panelNode, "Users/User/Header");
            string Bdy = Compatibility.CompatibilityHelper.StringFromCData(panelNode, "Users/User/Body");

            // The body style is parsed even when its text is empty, while the header replaces the
            // constructor's default style only when text is present.
            cp.BodyStyle = TableSettingsLoader.ParsePanelStyle(Bdy);
            if (!string.IsNullOrEmpty(Hdr))
            {
                cp.HeaderStyle = TableSettingsLoader.ParsePanelStyle(Hdr);
            }

            // The path matches report groups under every User element, so groups from several
            // users all end up in the same panel list.
            XmlNodeList repGroups = panelNode.SelectNodes("Users/User/ReportGroups/ReportGroup");
            foreach (XmlNode rgNode in repGroups)
            {
                string dispName = Compatibility.CompatibilityHelper.StringFromCData(rgNode, "DisplayName");
                ReportDefinitionGroup rdg = new ReportDefinitionGroup(dispName);

                string rgprp = Compatibility.CompatibilityHelper.StringFromCData(rgNode, "Property");
                rdg.Style = TableSettingsLoader.ParsePanelStyle(rgprp);

                // The group is added before its reports are filled in. Because the list holds the
                // same reference, the reports added below still appear in the panel.
                cp.ReportGroups.Add(rdg);

                XmlNodeList reports = rgNode.SelectNodes("Reports/Report");
                foreach (XmlNode repNode in reports)
                {
                    string dn = Compatibility.CompatibilityHelper.StringFromCData(repNode, "DisplayName");
                    string rl = Compatibility.CompatibilityHelper.StringFromCData(repNode, "ReportLocation");
                    string rprp = Compatibility.CompatibilityHelper.StringFromCData(repNode, "Property");
                    ReportDefinition rd = new ReportDefinition(dn, rl);

                    string reportType = Compatibility.CompatibilityHelper.StringFromCData(repNode, "ReportType");
                    // An empty ReportType leaves whatever the ReportDefinition constructor set,
                    // whereas DatabaseName and CubeName are assigned even when empty.
                    if (!string.IsNullOrEmpty(reportType))
                    {
                        rd.ReportType = reportType;
                    }

                    string databaseName = Compatibility.CompatibilityHelper.StringFromCData(repNode, "DatabaseName");
                    rd.DatabaseName = databaseName;

                    string cubeName = Compatibility.CompatibilityHelper.StringFromCData(repNode, "CubeName");
                    rd.CubeName = cubeName;

                    rd.Style = TableSettingsLoader.ParsePanelStyle(rprp);

                    rdg.Add(rd);
                }
            }
            // Caption is copied from Name, which the constructor set to "Control Panel".
            cp.Caption = cp.Name;
            #endregion

            return cp;
        }
    }
}
