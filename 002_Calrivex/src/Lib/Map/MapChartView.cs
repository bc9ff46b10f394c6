/*
 * Adds graph settings and a display flag to a GeoView. Only the flag carries the
 * CalrivexIgnoreProperty attribute, and Settings starts null.
 */
#region

using System;
using Calrivex.Lib.CP3;
using Calrivex.Meta;

#endregion

namespace Calrivex.Lib.Map
{
	[Serializable]
	public class MapChartView : GeoView
	{
		private bool display;
		private GraphSettings settings;

		public MapChartView()
		{
		}

		[CalrivexIgnoreProperty]
		public bool Display
		{
			get => display;
			set => display = value;
		}

		public GraphSettings Settings
		{
			get => settings;
			set => settings = value;
		}
	}
}
