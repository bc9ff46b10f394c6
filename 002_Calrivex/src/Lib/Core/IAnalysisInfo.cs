/*
 * Naming contract: a settable display name and group for analyses.
 */
namespace Calrivex.Lib.Core
{
  public interface IAnalysisInfo
  {
    string Name { get; set; }
    string Group { get; set; }
  }
}
