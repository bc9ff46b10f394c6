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

        Ad_Hoc = 4,

        Analysis = 5,

        Application = 6,

        Dashboard = 7,

        Data = 8,

        Default = 9,

        Drillable = 11,

        Preset = 12,

        Report = 13,

        Simple = 14,

        Timeseries = 15
    }
}
