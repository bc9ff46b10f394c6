/*
 * Chart option enums for trend line kind, chart view type and legend placement.
 */
namespace Calrivex.Lib.Core
{
  public enum ChartTrendEnum
  {
    /// <summary>
    /// Trend values are explicit and out of declaration order, and None uses 99, outside the 0 to 8
    /// range of the others, so compare members rather than numbers.
    /// </summary>
    Average = 6,
    Exponent = 1,
    Fourier = 4,
    Logarithmic = 2, 
    Maximum = 8,
    Minimum = 7,
    MovingAverage = 5,
    None = 99,
    Polynom = 0,
    Power = 3
  }

  public enum ChartViewEnum
  {
    Bar = 0,
    BarStacked = 1,
    Line = 2,
    Pie = 3,
    Area = 4,
    Radar = 5,
    Polar = 6,
    None = 99,
  }

  /// <summary>
  /// Legend members take implicit values counting up from None = 0, so inserting a member shifts
  /// every later stored value.
  /// </summary>
  public enum ChartLegendEnum
  {
    None,
    NorthAuto,
    NorthVertical,
    NorthVerticalVariable,
    NorthHorizontal, 
    NorthHorizontalVariable,
    SouthAuto,
    SouthVertical,
    SouthVerticalVariable,
    SouthHorizontal, 
    SouthHorizontalVariable,
    EastAuto,
    EastVertical,
    EastVerticalVariable,
    EastHorizontal, 
    EastHorizontalVariable,
    WestAuto,
    WestVertical,
    WestVerticalVariable,
    WestHorizontal, 
    WestHorizontalVariable
  }
}
