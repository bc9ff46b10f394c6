/*
 * Enums naming OLAP table commands, client or server value formatting modes, and how a cell value
 * is taken.
 */
namespace Calrivex.Lib.WinControls.Table
{
	internal enum OlapTableCommandEnum
	{
		None,
		Sort,
		DrillUp,
		DrillDown,
		Filter
	}

    public enum ValueFormatingEnum
    {
        Client,
        ClientShort,
        ClientShortWithDecimals,
        Server,
        ClientFormatAtCellLevel,
    }
	internal enum OlapTableControlCellValueType
	{
		Ignore,
		ServerFormatedIfAvailable,
		ClientFormated
	}
}
