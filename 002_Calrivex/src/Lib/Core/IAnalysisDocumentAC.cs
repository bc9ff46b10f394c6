/*
 * Minimal document contract: name, group, identity and document configuration information.
 */
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.Core
{
	public interface IAnalysisDocumentAC : IAnalysisInfo, ISubParticle, IOID
	{
    IDocumentInformation DocumentConfiguration { get; set;}
	}
}
