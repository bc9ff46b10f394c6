/*
 * Holds report descriptions as plain settable data and groups them: ReportDefinitionGroup is a
 * list of ReportDefinition items that carries its own names and style. Constructors fill only the
 * values they take, and other properties stay null until set.
 */
using System.Collections.Generic;

namespace Calrivex.Lib.CP3
{
    public class ReportDefinition
    {
        public string DisplayName { get; set; }
        public string ReportLocation { get; set; }
        public PanelStyle Style { get; set; }
        public string ReportType { get; set; }
        public string DatabaseName { get; set; }
        public string CubeName { get; set; }
        public string DocumentId { get; set; }
        public string SourceType { get; set; }
        public ReportDefinition()
        {
        }

        public ReportDefinition(string reportName, string reportLocation)
        {
            this.DisplayName = reportName;
            this.ReportLocation = reportLocation;
        }

        /// <summary>
        /// Chains to the two-argument constructor, so name and location are set before ReportType.
        /// </summary>
        public ReportDefinition(string reportName, string reportLocation, string reportType)
            : this(reportName, reportLocation)
        {
            this.ReportType = reportType;
        }
    }

    /// <summary>
    /// Items are added and enumerated through the inherited List members.
    /// </summary>
    public class ReportDefinitionGroup : List<ReportDefinition>
    {
        public ReportDefinitionGroup()
        {
        }

        public ReportDefinitionGroup(string displayName)
        {
            this.DisplayName = displayName;
        }

        /// <summary>
        /// The first argument becomes DisplayName and the second becomes Name.
        /// </summary>
        public ReportDefinitionGroup(string displayName, string name)
        {
            this.DisplayName = displayName;
            this.Name = name;
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public PanelStyle Style { get; set; }
    }
}
