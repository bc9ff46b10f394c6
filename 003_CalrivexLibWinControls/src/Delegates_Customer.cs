/*
 * Delegates that show an analysis or control panel, or handle ShowAnalysisEventArgs to show an
 * analysis or return node content.
 */
using Calrivex.Merlin;

namespace Calrivex.Lib.WinControls
{
    internal delegate void ShowAnalysisDelegate(Calrivex.Lib.Core.IAnalysis r);

    internal delegate void ShowControlPanelDelegate(Calrivex.Lib.CP3.ControlPanel controlPanel);

    public delegate void ShowAnalysisAndProapagateNode(object sender, ShowAnalysisEventArgs e);
    public delegate object GetNodeContentDelegate(object sender, ShowAnalysisEventArgs e);
}
