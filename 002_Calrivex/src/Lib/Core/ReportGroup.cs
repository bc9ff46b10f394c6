/*
 * A named list of analyses with an integer Lag, both set by the only constructor and changeable
 * through plain properties. The class is marked for binary serialization.
 */
using System;
using System.Collections.Generic;


namespace Calrivex.Lib.Core
{
	[Serializable]
	/**
	 * Report group is a sequence of analyses which are evaluated one by one, and
	 * the latter one(s) use(s) results of the former one(s). 
	 */
	public class ReportGroup : List<IAnalysis>
	{
		private string name;
		public string GroupName
		{
			get { return name; }
			set { name = value; }
		}

		private int lag;
		public int Lag
		{
			get { return lag; }
			set { lag = value; }
		}

		public ReportGroup(string name, int lag)
		{
			GroupName = name;
			Lag = lag;
		}
	}
}
