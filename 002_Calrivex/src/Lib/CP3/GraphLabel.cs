using System;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// Defines and holds the details for a graph label. 
	/// The class can be shared between the Server and Client and can be serialized for
	/// transmission via WCF. 
	/// </summary>
	[Serializable]
	public class GraphLabel
	{
		GraphStyle style;
		int compass;
		bool connected;
		int offset;
		bool enabled;

		/// <summary>
		/// default constructor
		/// </summary>
		public GraphLabel()
		{
			style = new GraphStyle();
			compass = 0;
			connected = true;
			offset = 10;
			// Labels start hidden, joined to their plot object by a line, 10 units away.
			enabled = false;
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="graphLabel">object to copy from</param>
		public GraphLabel(GraphLabel graphLabel)
		{
			// A new GraphStyle keeps the copy from sharing its font style with the source. The
			// other fields are value types or immutable.
			style = new GraphStyle(graphLabel.Style);
			this.Compass = graphLabel.Compass;
			this.Connected = graphLabel.Connected;
			this.Offset = graphLabel.Offset;
			this.Enabled = graphLabel.Enabled;
		}//copy constructor


		/// <summary>
		/// Label font style
		/// </summary>
		public GraphStyle Style
		{
			// The setter keeps the caller's instance, so shared changes go both ways; use the copy
			// constructor for an independent label.
			set{style = value;}
			get{return style;}
		}

		/// <summary>
		/// Label compass direction
		/// </summary>
		public int Compass
		{
			set{compass = value;}
			get{return compass;}
		}

		/// <summary>
		/// Are label connected to plot objects with a line
		/// </summary>
		public bool Connected
		{
			set{connected = value;}
			get{return connected;}
		}

		/// <summary>
		/// Label offset from plot object
		/// </summary>
		public int Offset
		{
			set{offset = value;}
			get{return offset;}
		}

		/// <summary>
		/// Display this kind of label
		/// </summary>
		public bool Enabled
		{
			set{enabled = value;}
			get{return enabled;}
		}

	}//GraphLabel class
}//namespace
