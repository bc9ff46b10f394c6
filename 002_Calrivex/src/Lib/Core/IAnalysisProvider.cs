/*
 * Holds an active and a selected analysis. It raises events when either one changes, or when a
 * property of the active analysis changes; that last event also passes the property name.
 */
namespace Calrivex.Lib.Core
{
  public delegate void ActiveAnalysisChanged(object sender, Calrivex.Lib.Core.IAnalysis analysis);
  public delegate void ActiveAnalysisPropertyChanged(Calrivex.Lib.Core.IAnalysis analysis, string property);

  public interface IAnalysisProvider
  {
    Calrivex.Lib.Core.IAnalysis ActiveAnalysis { get; set; }
    Calrivex.Lib.Core.IAnalysis SelectedAnalysis { get; set; }
    event SelectedAnalysisChanged OnSelectedAnalysisChanged;
    event ActiveAnalysisChanged OnActiveAnalysisChanged;
    event ActiveAnalysisPropertyChanged OnActiveAnalysisPropertyChanged;
  }
}
