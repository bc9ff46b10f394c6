using System;
using Calrivex.Merlin;

namespace Calrivex.Lib.WinControls
{
	#region Analysis events

	/// <summary>
	/// Vracia pozadovanu analyzu
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	/// <returns></returns>
	public delegate Node GetAnalysisNodeDelegate(object sender, EventArgs e);

	#endregion
}
