/*
 * Contract for one analysis document within a project. It combines naming, settings, execution,
 * command transformation over its own type and initialisation contracts. To these it adds a string
 * key, a position setting, the query the document runs and its meta document description.
 */
using Calrivex.Meta.Document;

namespace Calrivex.Lib.Core
{
  /// <summary>
  /// Inherits from: Calrivex.Lib.Core.IAnalysisInfo, Calrivex.Lib.Core.ISettingsProvider, Calrivex.Lib.Core.IExecutableObject, Calrivex.Lib.Core.IExecuteProvider, Calrivex.Lib.Core.ITransformationProvider, Calrivex.Lib.Core.ISupportAnalysisInitialization, System.ComponentModel.ISupportInitialize, Calrivex.Lib.Extensions.IInitializationProvider, Calrivex.Lib.Core.IParticle, Calrivex.Lib.Core.ISubParticle, Calrivex.Lib.Core.IOID, Calrivex.Lib.Core.IPropertyChangedEventProvider
  /// </summary>
  public interface IAnalysisDocument : IAnalysisInfo, ISettingsProvider, IExecutableObject, IExecuteProvider, ITransformationProvider<IAnalysisDocument>, ISupportAnalysisInitialization, Extensions.IInitializationProvider, IParticle, ISubParticle, IOID, IPropertyChangedEventProvider
  {
    string Key { get; set; }
    PositionSettings Position { get; set; }

    /// <summary>
    /// Declared with a setter, so the query a document runs can be replaced after construction.
    /// </summary>
    Query Query { get; set; } 
    Calrivex.Meta.Document.DocumentBase Meta { get; set; } 
  }
}
