/*
 * Builds a DashBoard from an XML element by reading its name and direction, then each group and
 * each of its panels. Each panel is loaded as a Report through ReportLoader and added to its
 * ReportGroup. The isStatic flag chooses which set of element names is read and whether
 * ReportLoader.Load or LoadStatic is used. The overload that takes the flag sets it and then
 * delegates. Once every report exists, each report's query is buffered. Dynamic dashboards then
 * resolve linked parameters by group, panel and parameter name through ExtractParameter, and top
 * up group and report lags to 100.
 */
using System;
using System.Linq;
using System.Xml;

using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Compatibility;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.CP3
{
    public class DashBoardLoader
    {
        /// <summary>
        /// Sets the field only when isStatic is true. The field then stays true on this loader, so
        /// later calls to either overload on the same instance also read the static element names.
        /// Every loaded report is then marked ReportTypeEnum.Static, whatever flag was passed.
        /// </summary>
        public DashBoard Load(XmlNode rootNode, bool isStatic)
        {
            DashBoard board = null;

            if (isStatic)
            {
                this.isStatic = true;
            }

            board = Load(rootNode);

            foreach (Report report in board.Reports)
            {
                report.ReportType = ReportTypeEnum.Static;
                report.Query.Buffer();
            }

            return board;
        }

        /// <summary>
        /// Chooses between the two sets of element names below and between ReportLoader.Load and
        /// LoadStatic. It also makes Load return before linkages and lag adjustment.
        /// </summary>
        private bool isStatic = false;
        /// <summary>
        /// Each pair of names is joined as "Groups/Group" or "Panels/Panel" to form a relative
        /// XPath, for example "QueryDashBoardGroups/QueryDashBoardGroup".
        /// </summary>
        private string dynGroupsNode = "QueryDashBoardGroups";
        private string dynGroupNode = "QueryDashBoardGroup";
        private string dynPanelsNode = "QueryDashBoardPanels";
        private string dynPanelNode = "QueryDashBoardPanel";
        private string statGroupsNode = "QueryStaticReportGroups";
        private string statGroupNode = "QueryStaticReportGroup";
        private string statPanelsNode = "QueryStaticReportPanels";
        private string statPanelNode = "QueryStaticReportPanel";
        
        public DashBoard Load(XmlNode rootNode)
        {
            // Get attributes
            string name = CompatibilityHelper.StringFromNode(rootNode, "@name");
            string strDirection = CompatibilityHelper.StringFromNode(rootNode, "@Direction");
            LayoutOrientationEnum direction = LayoutOrientationEnum.Vertical;
            // Any Direction other than "Horizontal" or "Vertical", including an absent one, keeps
            // the default Vertical.
            switch (strDirection)
            {
                case "Horizontal":
                    direction = LayoutOrientationEnum.Horizontal;
                    break;
                case "Vertical":
                    direction = LayoutOrientationEnum.Vertical;
                    break;
            }

            DashBoard dashboard = new DashBoard(name, direction);

            string queryGroupsNode = this.dynGroupsNode + "/" + this.dynGroupNode;
            if (isStatic) { queryGroupsNode = statGroupsNode + "/" + statGroupNode; }
            // Groups are added in document order, and this order matters to FixLagIssue because
            // the last group takes any missing lag.
            XmlNodeList queryGroups = rootNode.SelectNodes(queryGroupsNode);
            foreach (XmlNode queryGroup in queryGroups)
            {
                // Get group attributes
                string curName = CompatibilityHelper.StringFromNode(queryGroup, "@name");
                // Lag is parsed with Int32.Parse, so a non-numeric value throws FormatException
                // and the whole load stops.
                string strLag = CompatibilityHelper.StringFromNode(queryGroup, "@Lag");

                // Create group
                ReportGroup reportGroup = new ReportGroup(curName, Int32.Parse(strLag));
                dashboard.ReportGroups.Add(reportGroup);

                string queryPanelsNode = this.dynPanelsNode + "/" + this.dynPanelNode;
                if (isStatic) { queryPanelsNode = statPanelsNode + "/" + statPanelNode; }
                // For each panel
                XmlNodeList queryPanels = queryGroup.SelectNodes(queryPanelsNode);
                foreach (XmlNode queryPanel in queryPanels)
                {
                    // The caption comes from the panel's name attribute and replaces any name
                    // ReportLoader set. ExtractParameter later matches panels on this name.
                    string panelCaption = queryPanel.Attributes["name"].Value;

                    ReportLoader loader = new ReportLoader();
                    Report report = null;
                    if (isStatic)
                    {
                        report = loader.LoadStatic(queryPanel);
                    }
                    else
                    {
                        report = loader.Load(queryPanel);
                    }

                    report.Name = panelCaption;

                    string strPanelType = CompatibilityHelper.StringFromNode(queryPanel, "PanelType/@value");
                    // Only "Graph2D" gives a graph; any other or missing PanelType is shown as a
                    // table.
                    if (strPanelType == "Graph2D")
                    {
                        report.DisplayMode = ReportDisplayMode.Graph;
                    }
                    else
                    {
                        report.DisplayMode = ReportDisplayMode.Table;
                    }

                    // Every report shares the dashboard's Group and is flagged as a dashboard
                    // report.
                    report.Group = dashboard.Group;
                    report.IsDashboardReport = true;

                    // Add to group
                    reportGroup.Add((IAnalysis)report);
                }
            }

            // Buffering starts only after all groups and panels have been loaded.
            foreach (Report report in dashboard.Reports)
            {
                report.Query.Buffer();
            }

            // Static dashboards end here, with no linkages and no lag adjustment.
            if (isStatic) return dashboard;

            #region Linkages
            string nodePath = "LinkedParameters";
            // Only the first LinkedParameters element is read. Without one the dashboard has no
            // linkages, and an empty element stands in for it.
            XmlNode linkedParamsNode = rootNode.SelectNodes(nodePath)[0] ?? rootNode.OwnerDocument.CreateElement(nodePath);

            XmlNodeList linkParamNodes = linkedParamsNode.SelectNodes("LinkedParameter");

            foreach (XmlNode linkParamNode in linkParamNodes)
            {
                XmlNode masterReportNode = linkParamNode.SelectSingleNode("QueryDashBoardGroup");
                string strMasterReportGroupName = CompatibilityHelper.StringFromNode(masterReportNode, "@name");
                XmlNode masterPanelNode = linkParamNode.SelectSingleNode("QueryDashBoardPanel");
                string strMasterReportName = CompatibilityHelper.StringFromNode(masterPanelNode, "@name");

                XmlNode masterParamNode = linkParamNode.SelectSingleNode("LinkedParameterName");
                string strMasterParamName = CompatibilityHelper.StringFromNode(masterParamNode, "@name");

                // The master is a clone whose parent is the dashboard. The slaves added below are
                // the parameter instances held by the reports themselves, not copies.
                QueryParameter masterParam = ExtractParameter(dashboard, strMasterReportGroupName, strMasterReportName, strMasterParamName).Clone();
                masterParam.Parent = dashboard;

                // Slave entries are LinkedParameter elements nested under the master's own
                // LinkedParameters child. Each one names its group, panel and parameter the same
                // way the master does.
                XmlNodeList slaveParamNodes = linkParamNode.SelectNodes("LinkedParameters/LinkedParameter");

                foreach (XmlNode slaveParamNode in slaveParamNodes)
                {
                    XmlNode slaveReportNode = slaveParamNode.SelectSingleNode("QueryDashBoardGroup");
                    string strSlaveReportGroupName = CompatibilityHelper.StringFromNode(slaveReportNode, "@name");
                    XmlNode slavePanelNode = slaveParamNode.SelectSingleNode("QueryDashBoardPanel");
                    string strSlaveReportName = CompatibilityHelper.StringFromNode(slavePanelNode, "@name");

                    XmlNode slaveIParamNode = slaveParamNode.SelectSingleNode("LinkedParameterName");
                    string strSlaveParamName = CompatibilityHelper.StringFromNode(slaveIParamNode, "@name");

                    QueryParameter slaveParam = ExtractParameter(dashboard, strSlaveReportGroupName, strSlaveReportName, strSlaveParamName);

                    masterParam.SlaveParameters.Add(slaveParam);
                }

                dashboard.LinkedParameters.Add(masterParam);
            }
            #endregion

            // Runs last so that it adjusts the finished set of groups and reports.
            this.FixLagIssue(dashboard);

            return dashboard;
        }

        /// <summary>
        /// Tops up lags so they sum to 100 at each level: the reports within each group, then the
        /// groups within the dashboard. Only shortfalls are filled; totals of 100 or more are left
        /// as they are. For example, report lags of 30 and 40 sum to 70, so the last report gains
        /// 30 and ends at 70. Group lags of 50 and 30 give 80, so the last group gains 20.
        /// </summary>
        private void FixLagIssue(DashBoard dashboard)
        {
            // Validate that lags sum up to 100
            int groupLag = 0;

            foreach (ReportGroup group in dashboard.ReportGroups)
            {
                int reportLag = 0;
                groupLag += group.Lag;

                foreach (Report report in group)
                {
                    reportLag += report.Lag;
                }

                // If lags of reports do not sum up,
                // add missing lags to the last item
                if (reportLag < 100)
                {
                    // The group is copied to an array so its last report can be reached by index.
                    IAnalysis[] tmpReports = group.ToArray<IAnalysis>();
                    ((Report)tmpReports[tmpReports.Length - 1]).Lag += 100 - reportLag;
                }
            }

            // If lags of groups do not sum up, add missing lags
            // to the last group
            if (groupLag < 100)
            {
                int groupDiff = 100 - groupLag;
                ReportGroup[] tmpGroups = dashboard.ReportGroups.ToArray<ReportGroup>();
                tmpGroups[tmpGroups.Length - 1].Lag += groupDiff;
            }
        }

        /// <summary>
        /// Returns the named parameter, or null when nothing matches. Only the first group with a
        /// matching name is searched, and within it only the first report with a matching panel
        /// name. The breaks end the search there even when the parameter is not found.
        /// </summary>
        private QueryParameter ExtractParameter(DashBoard dashboard, string groupName, string panelName, string paramName)
        {
            QueryParameter param = null;

            foreach (ReportGroup group in dashboard.ReportGroups)
            {
                if (group.GroupName == groupName)
                {
                    foreach (Report report in group)
                    {
                        if (report.Name == panelName)
                        {
                            foreach (QueryParameter dashboardParam in report.Parameters)
                            {
                                if (dashboardParam.Name == paramName)
                                {
                                    param = dashboardParam;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }

            return param;
        }
    }
}
