using Calrivex.Lib.Core;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Olap.Core.Parameters;


namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// Picks which axis a string replacement applies to.
	/// </summary>
	public enum StringReplaceType
	{
		Both = 0,
		Rows = 1,
		Columns = 2
	}

	/// <summary>
	/// A document the player shows: a report, a dashboard or a control panel.
	/// </summary>
	public interface IPlayerDocument : IAnalysisDocumentAC
	{
		/// <summary>
		/// The query parameters of the document, or null when it has none.
		/// </summary>
		IQueryParameters Parameters { get; }
	}

	/// <summary>
	/// IPlayerReport inherits from:
	///   Calrivex.Lib.Core.IAnalysis, Calrivex.Lib.Core.ISupportAnalysisInitialization, Calrivex.Lib.Core.IConnectionProvider, Calrivex.Lib.Core.IReportProvider, Calrivex.Lib.Core.IReportDocument, Calrivex.Lib.Core.ISettingsProvider, Calrivex.Lib.Core.IExecutableProvider, Calrivex.Lib.Extensions.IInitializationProvider, Calrivex.Lib.Core.IParticle, Calrivex.Lib.Core.IPropertyChangedEventProvider, IPlayerDocument, Calrivex.Lib.Core.IDocumentGroup, Calrivex.Lib.Core.IAnalysisDocumentAC, Calrivex.Lib.Core.IAnalysisInfo, Calrivex.Lib.Core.IExecutableObject, Calrivex.Lib.Core.ISubParticle, Calrivex.Lib.Core.IOID, Calrivex.Lib.Core.IExecuteProvider, Calrivex.Lib.Core.ITransformationProvider, System.ComponentModel.ISupportInitialize
	/// </summary>
	public interface IPlayerReport : IAnalysis, ISupportAnalysisInitialization, IConnectionProvider, IReportProvider, IReportDocument,
		ISettingsProvider, IExecutableProvider, Calrivex.Lib.Extensions.IInitializationProvider,
		IParticle, Calrivex.Lib.Core.IPropertyChangedEventProvider, IPlayerDocument
	{
		void GenerateKeys();
		ReportGroupCollection ReportGroups { get; }
		/// <summary>
		/// Finds a report by its ID.
		/// </summary>
		IPlayerReport GetReport(string reportID);
		/// <summary>
		/// Gives the connection used to supply the values of the parameter with this ID.
		/// </summary>
		IConnection GetConnectionForParameter(string parameterID);
	}

}
