/*
 * An empty list of IReportDocument items that also satisfies the IReportDocuments interface,
 * adding no members of its own.
 */
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
	/**
	<summary>Generic list which derives from List&lt; ReportDocument &gt; and implements Calrivex.Lib.CP3/IReportDocuments</summary>
	@since 27.02.2013. */
	public class ReportDocuments : List<Calrivex.Lib.Core.IReportDocument>, Calrivex.Lib.CP3.IReportDocuments
	{
		public ReportDocuments()
		{
		}
	}
}
