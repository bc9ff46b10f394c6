using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// Exception highlighting of one measure: values below MinValue get MinStyle, values above
	/// MaxValue get MaxStyle.
	/// </summary>
	[Serializable]
	public class QueryException
	{
		private string measureUniqueName;
		private string measureCaption;
		private double minValue;
		private double maxValue;
		private TableStyle minStyle;
		private TableStyle maxStyle;
		private bool excludeEmptyCells = true;

		public QueryException()
		{
			minStyle = new TableStyle();
			maxStyle = new TableStyle();
		}

		/// <summary>
		/// Copy constructor; both styles are copied.
		/// </summary>
		public QueryException(QueryException queryException)
		{
			MeasureUniqueName = queryException.MeasureUniqueName;
			MeasureCaption = queryException.MeasureCaption;
			MinValue = queryException.MinValue;
			MaxValue = queryException.MaxValue;
			MinStyle = new TableStyle(queryException.MinStyle);
			MaxStyle = new TableStyle(queryException.MaxStyle);
			ExcludeEmptyCells = queryException.ExcludeEmptyCells;
		}

		public QueryException(string measureUniqueName, double minValue, double maxValue, TableStyle minStyle, TableStyle maxStyle, string measureCaption, bool excludeEmptyCells)
		{
			MeasureUniqueName = measureUniqueName;
			MinValue = minValue;
			MaxValue = maxValue;
			MinStyle = minStyle;
			MaxStyle = maxStyle;
			MeasureCaption = measureCaption;
			ExcludeEmptyCells = excludeEmptyCells;
		}

		public string MeasureUniqueName
		{
			get { return measureUniqueName; }
			set { measureUniqueName = value; }
		}

		public string MeasureCaption
		{
			get { return measureCaption; }
			set { measureCaption = value; }
		}

		public double MinValue
		{
			get { return minValue; }
			set { minValue = value; }
		}

		public double MaxValue
		{
			get { return maxValue; }
			set { maxValue = value; }
		}

		public TableStyle MinStyle
		{
			get { return minStyle; }
			set { minStyle = value; }
		}

		public TableStyle MaxStyle
		{
			get { return maxStyle; }
			set { maxStyle = value; }
		}

		/// <summary>
		/// Whether empty cells are left without highlighting.
		/// </summary>
		public bool ExcludeEmptyCells
		{
			get { return excludeEmptyCells; }
			set { excludeEmptyCells = value; }
		}
	}

	/// <summary>
	/// Exception highlightings keyed by measure unique name; one per measure.
	/// </summary>
	[Serializable]
	public class QueryExceptionCollection : Dictionary<string, QueryException>
	{
		public QueryExceptionCollection()
		{
		}

		protected QueryExceptionCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Adds the exception under its measure unique name, replacing an earlier one for the
		/// same measure.
		/// </summary>
		public void Add(QueryException queryException)
		{
			this[queryException.MeasureUniqueName] = queryException;
		}
	}
}
