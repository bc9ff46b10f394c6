/*
 * Highlights the cells of one configured measure whose values fall outside a configured range:
 * values above the maximum get one cell style and values below the minimum get another. The
 * constructor reads the measure name, style names, style definitions and thresholds from the
 * configuration and registers the styles with the grid. Apply, reached directly, through Execute
 * or by setting Target, then styles the matching cells, and Reset removes both styles from the
 * grid. The grid field is not serialized, so after deserialization Execute does nothing until
 * Apply or Target supplies a grid.
 */
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Structure;
using System;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
	[Serializable]
	class TransformationException:ITransformation, IExecuteProvider
	{
		[NonSerialized]
		OlapTableControl grid;

		IGenericConfiguration cfg;

		internal string measureName;

		internal C1.Win.C1FlexGrid.CellStyle minStyle;
		internal decimal minValue;

		internal C1.Win.C1FlexGrid.CellStyle maxStyle;
		internal decimal maxValue;

		#region ITransformation Members

		public int Order
		{
			set
			{
				this.order = value;
			}

			get
			{
				return this.order;
			}
		}

		/// <summary>
		/// If the configured measure is not in the measure map, the constructor stops early and
		/// leaves both styles null and both thresholds zero, so Reset has nothing to remove.
		/// </summary>
		internal TransformationException(OlapTableControl grid, IGenericConfiguration e)
		{
			this.grid = grid;
			this.cfg = e;

			this.measureName = this.cfg.GetValue<string>("MeasureName");

			if(!this.grid.Structure.MeasureMap.ContainsKey(this.measureName))
				return;

			var minStyleName = this.cfg.GetValue<string>("MinStyleName");
			var maxStyleName = this.cfg.GetValue<string>("MaxStyleName");

			// A missing style is created from the configured definition; ParseString below applies
			// the definition again, so an existing style with that name also takes the configured
			// look.
			if(!this.grid.Styles.Contains(minStyleName))
				this.grid.Styles.Add(minStyleName, this.cfg.GetValue<string>("MinStyle"));

			if(!this.grid.Styles.Contains(maxStyleName))
				this.grid.Styles.Add(maxStyleName, this.cfg.GetValue<string>("MaxStyle"));

			this.grid.Styles[minStyleName].ParseString(this.cfg.GetValue<string>("MinStyle"));
			this.grid.Styles[maxStyleName].ParseString(this.cfg.GetValue<string>("MaxStyle"));


			this.minStyle = this.grid.Styles[minStyleName];
			this.maxStyle = this.grid.Styles[maxStyleName];
			// The thresholds are read as double and converted to decimal so they can be compared
			// with GetDecimalValue results.
			this.minValue = (decimal)this.cfg.GetValue<double>("MinValue");
			this.maxValue = (decimal)this.cfg.GetValue<double>("MaxValue");		
		}

		public void Reset()
		{
			try
			{
				// Any failure while removing the styles is ignored.
				if((minStyle != null) && this.grid.Styles.Contains(minStyle.Name))
					this.grid.Styles.Remove(minStyle.Name);
				if((maxStyle != null) && this.grid.Styles.Contains(maxStyle.Name))
					this.grid.Styles.Remove(maxStyle.Name);
			}
			catch(Exception)
			{
			}
		}

		public bool Active
		{
			get
			{
				return this.active;
			}

			set
			{
				this.active = value;
			}
		}
	
		public void Execute()
		{
			this.Apply(this.grid);
		}

		public void Apply(object destination)
		{
			if(destination == null)
			{
				this.grid = null;
				return;
			}

			this.grid = (OlapTableControl)destination;


			// An inactive instance still binds the grid but styles nothing.
			if(!this.active)
				return;


			if(!this.grid.Structure.MeasureMap.ContainsKey(this.measureName))
				return;

			MeasureMapRecord measure = this.grid.Structure.MeasureMap[this.measureName];

			decimal? val;
			int colNdx;
			if(this.grid.Structure.MeasuresLocation == MeasureLocationEnum.RowDimension)
			{
				foreach(int row in measure.Keys)
				{
					colNdx = row;

					if(this.grid.Rows[colNdx].IsNode)
						continue;

					for(int c = this.grid.ColumnsFixed;
						c < this.grid.Cols.Count; c++)
					{
						val = this.grid.GetDecimalValue(colNdx, c);
						// The comparisons are strict. With a minimum of 10 and a maximum of 100, a
						// value of 101 gets maxStyle, 9 gets minStyle, and 10, 100 and null keep
						// their style.
						if((val > this.maxValue) && val.HasValue)
							this.grid.SetCellStyle(colNdx, c, this.maxStyle);
						else if(((val < this.minValue) && val.HasValue))
							this.grid.SetCellStyle(colNdx, c, this.minStyle);
					}
				}
			}
			else
			{
				// The column case uses the column names stored under the measure's first key and
				// styles data rows only, skipping node rows.
				foreach(string column in measure[measure.Keys[0]])
				{
					colNdx = this.grid.Cols[column].SafeIndex;

					for(int r = this.grid.RowsFixed; r < this.grid.RowsDataLast; r++)
					{
						if(this.grid.Rows[r].IsNode)
							continue;

						val = this.grid.GetDecimalValue(r, colNdx);
						if((val > this.maxValue) && val.HasValue)
							this.grid.SetCellStyle(r, colNdx, this.maxStyle);
						else if(((val < this.minValue) && val.HasValue))
							this.grid.SetCellStyle(r, colNdx, this.minStyle);
					}
				}
			}
		}

		public TransformationEffectTypeEnum AffectsDisplayedData
		{
			get
			{
				return TransformationEffectTypeEnum.DataAndFormatting;
			}
		}
		/// <summary>
		/// The default order is 10, and a new instance starts active.
		/// </summary>
		int order = 10;
		bool active = true;


		public object Target
		{
			get
			{
				return this.grid;
			}
			set
			{
				// Setting Target applies the transformation at once.
				this.Apply(value);
			}
		}
		#endregion
	}
}
