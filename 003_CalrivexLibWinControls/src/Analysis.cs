/*
 * Callback signatures that open a player document or a report provider in a document window.
 */
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls
{
	#region Analysis Events

	public delegate IDocumentWindow ShowReportInWindowDelegate(Calrivex.Lib.CP3.IPlayerDocument p);

	public delegate IDocumentWindow NewDocumentFormDelegate(Calrivex.Lib.Core.IReportProvider reportProvider);

	#endregion
}
