using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Configuration
{
  /// <summary>
  /// The first five members take 0 to 4. The explicit 10, 70 and 556 must not change, because they
  /// may be stored.
  /// </summary>
  [Serializable]
  public enum MiniChartType
  {
    Numeric,
    SparkLine,
    C1GraphBar,
    C1GraphLine,
    C1GraphArea,
    DataBar = 10,
    /// <summary>
    /// Chart kinds the C1 chart renderer draws: bars, connected points, an area flow and a
    /// vertical matrix; a trend arrow; None for a measure without a mini chart.
    /// </summary>
    Bar = 20,
    CP = 21,
    Flow = 22,
    VMatrix = 23,
    TrendArrow = 30,
    None = 500,
    MapPoint = 70,
    Undefined = 556,
    PlayerReportBullet
  }

  public interface IMiniChartConfiguration
  {
    string Key { get; set; }
    string SavedGraph { get; set; }
    MiniChartType MiniGraphType { get; set; }

    List<RowColumn> Coordinates { get; set; }

    bool MergeRows { get; set; }
    bool MergeColumns { get; set; }
    /// <summary>
    /// Read-only, so it is derived from other settings rather than stored.
    /// </summary>
    bool MergeRowsAndColumns { get; }
    bool Grayscale { get; set; }
    bool Inverted { get; set; }
    bool Spread { get; set; }
    bool Stacked { get; set; }
    /// <summary>
    /// Two-dimensional arrays of X and Y values for the chart series.
    /// </summary>
    double[,] ValuesX { get; set; }
    double[,] ValuesY { get; set; }

    Dictionary<string, object> ConfigurationValues { get; set; }

    T GetValue<T>(string key);
    void SetValue(string key, object value);
    void CopyValues(Dictionary<string, object> destination);

    string SaveToString();
  }
}
