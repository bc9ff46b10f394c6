using System;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// Legend for graphs.
	/// The class can be shared between the Server and Client and can be serialized for
	/// transmission via WCF. 
	/// </summary>
	[Serializable]
	public class GraphLegend
	{
	
		GraphStyle style;
		int compass;
		int orientation;
		bool reversed;
		bool enabled;

		/// <summary>
		/// default constructor
		/// </summary>
		public GraphLegend()
		{
			style = new GraphStyle();
			// Legend defaults differ from labels: compass 2 rather than 0, and hidden until
			// enabled.
			compass = 2;
			orientation = 0;
			reversed = false;
			enabled = false;
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="graphLegend">object to copy from</param>
		public GraphLegend(GraphLegend graphLegend)
		{
			// The style is copied into a new GraphStyle so edits to the copy leave the source
			// legend alone.
			style = new GraphStyle(graphLegend.Style);
			this.Compass = graphLegend.Compass;
			this.Orientation = graphLegend.Orientation;
			this.Reversed = graphLegend.Reversed;
			this.Enabled = graphLegend.Enabled;
		}

		/// <summary>
		/// Legend font style
		/// </summary>
		public GraphStyle Style
		{
			set{style = value;}
			get{return style;}
		}

		/// <summary>
		/// Legend compass direction
		/// </summary>
		public int Compass
		{
			set{ compass = value;}
			get{return compass;}
		}

		/// <summary>
		/// Legend orientation Horizontal, Veritical
		/// </summary>
		public int Orientation
		{
			// No range check; any int is stored as given.
			set{ orientation = value;}
			get{return orientation;}
		}

		/// <summary>
		/// reversed? use axis Reversed for y axis
		/// </summary>
		public bool Reversed
		{
			set{ reversed = value;}
			get{return reversed;}
		}

		/// <summary>
		/// display legend
		/// </summary>
		public bool Enabled
		{
			set{ enabled = value;}
			get{return enabled;}
		}

	}//end GraphLegend class
}//end namespace
