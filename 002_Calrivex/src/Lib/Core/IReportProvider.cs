/*
 * Executable, initializable and disposable report document that enumerates its reports as an
 * untyped sequence.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.Core
{
    public interface IReportProvider : IExecutableObject, IReportDocument, IInitializationProvider, IDisposable
    {
        IEnumerable Reports { get; }
    }
}
