using System;

namespace Calrivex.Lib
{
  /// <summary>
  /// Occurs after the execution is completed of an entire project
  /// </summary>
  public delegate void AnalysesExecutionCompleted(AnalysisProject a, Exception ex);
  /// <summary>
  /// Occurs when an analysis is added to project
  /// </summary>
  public delegate void NewAnalysisAded(AnalysisDocument a, Exception ex);
  /// <summary>
  /// Occurs when selected document changed
  /// </summary>
  public delegate void AnalysisDocumentSelected(AnalysisDocument a);

  /// <summary>
  /// Static is 0, Dynamic 1 and Designer 2 in declaration order.
  /// </summary>
  public enum AnalysisTypeEnum
  {
    Static, Dynamic, Designer
  }
}
