using Calrivex.Lib.Extensions;
using Calrivex.Lib.Layout;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// An analysis document: it holds settings, a connection, reports and their layout, runs,
    /// transforms and initializes itself.
    /// </summary>
    public interface IAnalysis : IParticle, ISupportAnalysisInitialization, IConnectionProvider, ISettingsProvider,
        IExecutableProvider, ITransformationProvider<IAnalysis>, IReportProvider, IExecutableObject, IExecuteProvider,
        IReportDocument, IAnalysisDocumentAC, IAnalysisInfo, ISubParticle, IOID, IInitializationProvider, ILayoutProvider
    {
    }
}
