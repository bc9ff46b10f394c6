/*
 * A serializable list of ReportGroup objects with no added behavior.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Core
{
	[Serializable]
	public class ReportGroupCollection : List<ReportGroup>
	{
	}
}
