/*
 * Chart configuration with an extra MeasureIdentity; the parameterless constructor records
 * "version" as 1 in the configuration values.
 */
using System;
using System.Xml.Serialization;

namespace Calrivex.Lib.Configuration {
	[Serializable]
	public class C1ChartConfiguration : MiniChartConfigurationBase	{
		public C1ChartConfiguration()
			: base() {
			SetValue("version", 1);
		}

		/// <summary>
		/// Unlike the parameterless constructor, this stores no version value.
		/// </summary>
		public C1ChartConfiguration(string key)
			: base() {
			this.Key = key;
		}

		public C1ChartConfiguration(string key, string savedGraph)
			: this(key) {
			this.SavedGraph = savedGraph;
		}

		#region MeasureIdentity

		MeasureIdentity measureIdentity;
		public MeasureIdentity MeasureIdentity {
			get { return measureIdentity; }
			set { measureIdentity = value; }
		}

		#endregion

		#region ResetToDefault

		public void ResetToDefault() {
		}

		#endregion
	}
}
