/*
 * Options for printing a table: row height, text wrapping, filling empty space and page breaks,
 * plus the owner-draw page event handler.
 */
namespace Calrivex.Lib.WinControls.Table.Printable
{
    internal enum RowHeightEnum
    {
        StretchToFit = 0,
        LikeGrid = 1,
        StretchToMax = 2
    }
    internal enum WrapTextEnum
    {
        Wrap = 0,
        NoWrap = 1,
        LikeCell = 2
    }
    internal delegate void OwnerDrawPageEventHandler(object sender, OwnerDrawPageEventArgs e);
	internal enum FillEmptyEnum
	{
		ExtendAll,
		None,
		ExtendLastCol
	}
	internal enum PageBreaksEnum
	{
		FitIntoArea,
		OnColumn
	}
}
