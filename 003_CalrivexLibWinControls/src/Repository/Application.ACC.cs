namespace Calrivex.Lib.WinControls.Repository
{
    public partial class Application
    {
        /// <summary>
        /// Shows a repository object in the analysis center: a folder opens as a desktop in its own
        /// page.
        /// </summary>
        public static void NavigateACC(AnalysisCenterControl acc, Classes.Object item)
        {
            acc.ShowAnalysis(item);
        }
    }
}
