/*
 * Holds the settings for a bubble map on top of GeoView: the measure items to draw, an outline
 * flag, numeric values, a view type, a value type and the names of selected measures. All of these
 * are plain get/set properties with no checks.
 */
#region

using System;
using System.Collections.Generic;
using Calrivex.Lib.Olap.Data;

#endregion

namespace Calrivex.Lib.Map
{
	public class MapBubbleView : GeoView
	{
		private List<MeasureItem> measures;
		private bool showOutline;
		/// <summary>
		/// This field has no initializer, so Values is null until a caller assigns it, while
		/// Measures and SelectedMeasures start as empty lists.
		/// </summary>
		private List<double> values;
		private BubbleViewType viewType;
		private List<string> selectedMeasures = new List<string>();
		private BubbleValueType valueType;

		public MapBubbleView()
		{
			Measures = new List<MeasureItem>();
		}

		public List<MeasureItem> Measures
		{
			get => measures;
			set => measures = value;
		}

		public bool ShowOutline
		{
			get => showOutline;
			set => showOutline = value;
		}

		public List<double> Values
		{
			get => values;
			set => values = value;
		}

		public BubbleViewType ViewType
		{
			get => viewType;
			set => viewType = value;
		}

		public BubbleValueType ValueType
		{
			get => valueType;
			set => valueType = value;
		}

		public List<string> SelectedMeasures
		{
			get
			{
				return selectedMeasures;
			}
			set
			{
				selectedMeasures = value;
			}
		}
	}
}
