/*
 * Callback that shows an analysis document together with its sender.
 */
using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls
{
	#region Calrivex AC

	public delegate void ShowAnalysisDelegateDenis(object sender, IAnalysisDocumentAC analysisDocument);

	#endregion
}
