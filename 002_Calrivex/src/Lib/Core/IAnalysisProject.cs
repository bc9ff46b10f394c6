using System;
using System.Collections.Generic;
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.Core
{
  /// <summary>
  /// Inherits from: Calrivex.Lib.Core.ISettingsProvider, Calrivex.Lib.Core.IReportProvider, Calrivex.Lib.Core.IExecutableObject, Calrivex.Lib.Core.IExecuteProvider, Calrivex.Lib.Core.IReportDocument, Calrivex.Lib.Core.IAnalysisDocumentAC, Calrivex.Lib.Core.IAnalysisInfo, Calrivex.Lib.Core.ISubParticle, System.IDisposable, Calrivex.Lib.Core.ISupportAnalysisInitialization, System.ComponentModel.ISupportInitialize, Calrivex.Lib.Extensions.IInitializationProvider, Calrivex.Lib.Core.IParticleList, System.ComponentModel.ITypedList, System.ComponentModel.IBindingList, System.Collections.IList, System.Collections.ICollection, Calrivex.Lib.Core.IOID, System.Collections.Generic.IList<Calrivex.Lib.Core.IAnalysisDocument>, System.Collections.Generic.ICollection<Calrivex.Lib.Core.IAnalysisDocument>, System.Collections.Generic.IEnumerable<Calrivex.Lib.Core.IAnalysisDocument>, System.Collections.IEnumerable
  /// </summary>
  public interface IAnalysisProject : ISettingsProvider, IReportProvider, IExecutableObject, IExecuteProvider, IReportDocument, IAnalysisDocumentAC, IAnalysisInfo, ISubParticle, IDisposable, ISupportAnalysisInitialization, Extensions.IInitializationProvider, IParticleList, System.Collections.Generic.IList<IAnalysisDocument>
  {
    /// <summary>
    /// Parameters shared across the analyses of the project.
    /// </summary>
    IParameters LinkedParameters { get; set; }
  }
}
