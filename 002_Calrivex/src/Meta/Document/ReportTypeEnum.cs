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
        /// DASHBOARD report - runs through its dashboard, not on its own
        /// </summary>
        Dashboard = 4,

        /// <summary>
        /// TIMESERIES report - one map point's report shown as a dashboard panel
        /// </summary>
        Timeseries = 5
    }
}
