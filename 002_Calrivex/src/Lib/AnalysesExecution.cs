using System;

namespace Calrivex.Lib
{
  /// <summary>
  /// Occurs after the execution is completed of an entire project
  /// </summary>
  public delegate void AnalysesExecutionCompleted(AnalysisProject a, Exception ex);
  /// <summary>
  /// Occurs after the execution is completed of one analysis
  /// </summary>
  public delegate void AnalysisExecutionCompleted(AnalysisDocument a, Exception ex);
  /// <summary>
  /// Raised when the execution state of an analysis changes.
  /// </summary>
  public delegate void ExecutionStateChanged(AnalysisDocument a, Exception ex);
  /// <summary>
  /// Occurs when an analysis is added to project
  /// </summary>
  public delegate void NewAnalysisAded(AnalysisDocument a, Exception ex);
  /// <summary>
  /// OldName holds the name before the rename; the new name is read from the document.
  /// </summary>
  public delegate void AnalysisRenamed(AnalysisDocument ad, string OldName);
  /// <summary>
  /// Occurs when selected document changed
  /// </summary>
  public delegate void AnalysisDocumentSelected(AnalysisDocument a);
  /// <summary>
  /// Raised when the generated MDX of an analysis changes.
  /// </summary>
  public delegate void GeneratedMdxChanged(AnalysisDocument a, Exception ex);
  public delegate void SpreadSaveRequested();

  /// <summary>
  /// Static is 0, Dynamic 1 and Designer 2 in declaration order.
  /// </summary>
  public enum AnalysisTypeEnum
  {
    Static, Dynamic, Designer
  }
}
