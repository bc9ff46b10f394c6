/*
 * Print, preview and export flags; MaskAll, -1, has every bit set.
 */
using System;

namespace Calrivex.Lib.WinControls.Table.Printable
{
	[Flags]
	internal enum ActionFlags
	{
		None = 0,
		Print = 1,
		Preview = 2,
		Export = 4,
		MaskAll = -1
	}
}
