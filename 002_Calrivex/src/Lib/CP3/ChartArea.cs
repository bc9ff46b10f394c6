using System;
using System.Linq;
using System.Xml.Serialization;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// This stores information about visual parameters of chart area.
	/// </summary>
	[Serializable]
    public class ChartArea
	{
		private ChartAxis axisX;
		private ChartAxis axisY;
		private GraphStyle style;

		/// <summary>
		/// Creates chart area with default parameters.
		/// </summary>
		public ChartArea()
		{
			this.style = new GraphStyle();

            this.axisX = new ChartAxis();
            this.axisY = new ChartAxis();
        }

		/// <summary>
		/// Creates copy of another chart area.
		/// </summary>
		/// <param name="chartArea">Object to copy data from.</param>
		public ChartArea(ChartArea chartArea)
		{
            // A null chartArea throws NullReferenceException here, before any field of the new
            // area is set.
            this.style = new GraphStyle(chartArea.Style);

            // New instances are built for both axes and the style, so this area never holds the
            // source's own objects.
            this.AxisX = new ChartAxis(chartArea.AxisX);
            this.AxisY = new ChartAxis(chartArea.AxisY);
        }

		/// <summary>
		/// Horizontal axis of this area.
		/// </summary>
		public ChartAxis AxisX
		{
			get
			{
				return this.axisX;
			}
			set
			{
                // Null is stored as given, with no check.
                this.axisX = value;
			}
		}

		/// <summary>
		/// Vertical axis of this area.
		/// </summary>
		public ChartAxis AxisY
		{
			get
			{
                return this.axisY;
            }
			set
			{
                this.axisY = value;
			}
		}

		/// <summary>
		/// Style of this area.
		/// </summary>
		public GraphStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				this.style = value;
			}
		}
	}
}
