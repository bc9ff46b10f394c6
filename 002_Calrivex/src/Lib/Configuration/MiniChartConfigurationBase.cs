/*
 * Serializable base for mini chart settings: fixed options (chart type, merge, grayscale,
 * inverted, spread and stacked flags, coordinates) sit in fields, and any other option goes into a
 * string-keyed dictionary through SetValue and GetValue. CopyValues merges that dictionary into
 * another, and SaveToString turns the whole object into a string with Poly.ObjectToBase64. The X
 * and Y value arrays are marked NonSerialized, so runtime serialization leaves them out.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Calrivex.Lib.Configuration {
	[Serializable]
	public abstract class MiniChartConfigurationBase : IMiniChartConfiguration {
		#region Fields
		internal string key;
		internal string savedGraph;
		internal List<RowColumn> coordinates = new List<RowColumn>();
		internal MiniChartType miniGraphType = MiniChartType.Numeric;
		bool mergeRows = false;
		bool mergeColumns = false;
		bool mGrayscale = false;
		bool inverted = false;
		bool spread = false;
		bool stacked = false;
		private Dictionary<string, object> configurationValues = new Dictionary<string, object>();
		[NonSerialized]
		double[,] valuesX;
		[NonSerialized]
		double[,] valuesY;
		#endregion
		#region Constructors

		protected MiniChartConfigurationBase() 
		{			
		}

		#endregion

		#region GetValue

		/// <summary>
		/// Returns default(T) when the key is missing or the stored value cannot be cast: a boxed
		/// int 1 read with GetValue&lt;long&gt; throws InvalidCastException inside, which is
		/// swallowed, and 0 comes back.
		/// </summary>
		public T GetValue<T>(string key) {
			T r = default(T);
			if(configurationValues.ContainsKey(key)) {
				try {
					r = (T)configurationValues[key];
				} catch(Exception) {
				}
			}
			return r;
		}

		#endregion
		#region SetValue

		/// <summary>
		/// Adds a new key or overwrites an existing one, so the last write wins.
		/// </summary>
		public void SetValue(string key, object value) {
			if(!configurationValues.ContainsKey(key))
				configurationValues.Add(key, value);
			else
				configurationValues[key] = value;
		}

		#endregion
		#region CopyValues

		/// <summary>
		/// Overwrites matching keys in destination and adds the rest, leaving destination's other
		/// keys alone; a failure such as a null destination goes to Utility.E, and entries copied
		/// before it stay.
		/// </summary>
		public void CopyValues(Dictionary<string, object> destination) {
			try {
				var e = configurationValues.GetEnumerator();
				string k = string.Empty;
				object v = null;
				while(e.MoveNext()) {
					k = e.Current.Key;
					v = e.Current.Value;
					if(destination.ContainsKey(k))
						destination[k] = v;
					else
						destination.Add(k, v);
				}
			} catch(Exception e) {
				Utility.E(e, true);
			}
		}

		#endregion
		#region ConfigurationValues

		public Dictionary<string, object> ConfigurationValues {
			get { return configurationValues; }
			set { configurationValues = value; }
		}

		#endregion

		#region Key

		public string Key {
			get { return key; }
			set { key = value; }
		}

		#endregion
		#region SavedGraph

		public string SavedGraph {
			get { return savedGraph; }
			set { savedGraph = value; }
		}

		#endregion
		#region Coordinates

		public List<RowColumn> Coordinates {
			get { return coordinates; }
			set { coordinates = value; }
		}

		#endregion
		#region MiniGraphType

		public MiniChartType MiniGraphType {
			get { return miniGraphType; }
			set { miniGraphType = value; }
		}

		#endregion
		#region MergeRowsAndColumns

		/// <summary>
		/// True only when both MergeRows and MergeColumns are set; it has no setter.
		/// </summary>
		public bool MergeRowsAndColumns {
			get { return this.MergeColumns
				&& this.MergeRows; }
		}

		#endregion
		#region MergeRows

		public bool MergeRows {
			get { return mergeRows; }
			set { mergeRows = value; }
		}

		#endregion
		#region MergeColumns

		public bool MergeColumns {
			get { return mergeColumns; }
			set { mergeColumns = value; }
		}

		#endregion
		#region Grayscale

		public bool Grayscale {
			get { return mGrayscale; }
			set { mGrayscale = value; }
		}

		#endregion
		#region Inverted

		public bool Inverted {
			get { return inverted; }
			set { inverted = value; }
		}

		#endregion
		#region Spread

		public bool Spread {
			get { return spread; }
			set { spread = value; }
		}

		#endregion
		#region Stacked

		public bool Stacked {
			get { return stacked; }
			set { stacked = value; }
		}

		#endregion
		#region ValuesX

		public double[,] ValuesX {
			get { return valuesX; }
			set { valuesX = value; }
		}

		#endregion
		#region ValuesY

		public double[,] ValuesY {
			get { return valuesY; }
			set { valuesY = value; }
		}

		#endregion

		#region SaveToString

		public string SaveToString() {
			return Poly.ObjectToBase64(this);
		}

		#endregion
	}
}
