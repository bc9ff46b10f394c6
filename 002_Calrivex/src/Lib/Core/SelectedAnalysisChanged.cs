/*
 * Handler signature carrying the sender and the selected analysis.
 */
namespace Calrivex.Lib.Core
{
    public delegate void SelectedAnalysisChanged(object sender, IAnalysis analysis);
}
