using System.Collections.Generic;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// A list of report documents.
	/// </summary>
	public interface IReportDocuments : IList<IReportDocument>
	{
	}
}
