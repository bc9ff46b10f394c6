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
        Static = 3
    }
}
