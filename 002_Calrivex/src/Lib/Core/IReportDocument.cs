/*
 * Analysis document that adds a settable Name.
 */
using System;
using System.Xml.Serialization;

namespace Calrivex.Lib.Core
{
    public interface IReportDocument : IAnalysisDocumentAC
    {
        String Name { get; set; }
    }
}
