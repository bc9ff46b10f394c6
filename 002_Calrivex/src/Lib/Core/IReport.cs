/*
 * Analysis that supports initialization and carries a settable visualization mode.
 */
using System.Xml.Serialization;

namespace Calrivex.Lib.Core
{
    public interface IReport : IAnalysis, ISupportAnalysisInitialization
    {
        VisualizationModeEnum Mode { get; set; }
    }
}
