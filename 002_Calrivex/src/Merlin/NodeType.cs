namespace Calrivex.Merlin
{
    /// <summary>
    /// Enumerate implementing possible objects within the general repository construct
    /// </summary>
    public enum NodeType
    {
		/// <summary>
		/// Values are implicit, from Analysis = 0 through BipUserSettings = 24, and they are sent
		/// as numbers through ISchedulerService.Create. Add new members only at the end. Undefined
		/// is 8, not 0, so an unset field reads as Analysis.
		/// </summary>
		Analysis,

        Folder,

        DynamicDocument,

        StaticDocument,

        Dashboard,

        Designer,

        ControlPanel,

        ABCAnalysis,

        Undefined,

        Root,

        File,

        GraphSetting,

        TableStyle,

        GraphStyle,

        CubePlayerAnalysis,

        SharedRoot,

        Connection,

        Task,

        SchedulerSettings,

        ACSettings,

        MDXDesignerSettings,

        ADESettings,

        C1ChartConfiguration,

        GridTemplate,

        BipUserSettings,
        /// <summary>
        /// Documents a report viewer also takes by drag and drop.
        /// </summary>
        Recipe,
        Explorer,
        NonCDV
    }
}
