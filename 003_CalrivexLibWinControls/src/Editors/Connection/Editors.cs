/*
 * Names the data provider kinds and the contract for an editor exposing connection data.
 */
namespace Calrivex.Lib.WinControls.Editors.Connection
{
	internal enum DataProviderTypeEnum
	{
		MsAdoMd,
		MsAdoMdConnectionString,
		MsSqlClient,
		MsSqlClientConnectionString,
		CalrivexXmlaOverHttp
	}

	internal interface IConnectionEditor
	{

		Calrivex.Lib.Core.IConnectionData ConnectionData
		{
			get;
			set;
		}

	}
}
