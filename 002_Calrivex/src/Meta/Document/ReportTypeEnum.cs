namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Possible types of report objects in system
    /// </summary>
    public enum ReportTypeEnum
    {
        /// <summary>
        /// UNKNOWN type of report
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// DYNAMIC document in repository
        /// </summary>
        Dynamic = 1,

        /// <summary>
        /// A DESIGNER report - NON-LOGGABLE (anonymus)
        /// </summary>
        Designer = 2,

        /// <summary>
        /// STATIC document in repository - PRERENDERED reports (while in preview, PDF, RTF etc.)
        /// </summary>
        Static = 3,

        /// <summary>
        /// A report shown as a dashboard
        /// </summary>
        Dashboard = 4,

        /// <summary>
        /// A plain report (a dashboard's report taken out on its own)
        /// </summary>
        Report = 5,

        /// <summary>
        /// A report preset in a dashboard
        /// </summary>
        Preset = 6,

        /// <summary>
        /// A report of an application (control panel)
        /// </summary>
        Application = 7,

        /// <summary>
        /// A duplicate of a report in document view
        /// </summary>
        Default = 8,

        /// <summary>
        /// A data report, always edited as MDX text
        /// </summary>
        Data = 9
    }
}
