using System;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// The graph title
	/// The class can be shared between the Server and Client and can be serialized for
	/// transmission via WCF. 
	/// </summary>
	[Serializable]
	public class GraphTitle
	{
		GraphStyle style;
		string text;
		int compass;
		bool enabled;

		/// <summary>
		/// default constructor
		/// </summary>
		public GraphTitle()
		{
			style = new GraphStyle();
			text = "";
			// The title is the only element enabled by default. Compass stays at 0 and text starts
			// empty rather than null.
			enabled = true;
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="graphTitle">object to copy from</param>
		public GraphTitle(GraphTitle graphTitle)
		{
			// Only the style needs a new instance; Text is an immutable string.
			style = new GraphStyle(graphTitle.Style);
			this.Text = graphTitle.Text;
			this.Compass = graphTitle.Compass;
			this.Enabled = graphTitle.Enabled;
		}

		/// <summary>
		/// Title font style
		/// </summary>
		public GraphStyle Style
		{
			set{style = value;}
			get{return style;}
		}

		/// <summary>
		/// Title string
		/// </summary>
		public string Text
		{
			set{text = value;}
			get{return text;}
		}

		/// <summary>
		/// Title compass direction
		/// </summary>
		public int Compass
		{
			set{compass = value;}
			get{return compass;}
		}

		/// <summary>
		/// Enable the title
		/// </summary>
		public bool Enabled
		{
			set{enabled = value;}
			get{return enabled;}
		}

	}//end graph title class
}//end namespace
