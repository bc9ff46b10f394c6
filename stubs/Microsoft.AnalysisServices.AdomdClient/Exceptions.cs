// Stand-in for ADOMD.NET: the exceptions and enumerations the program uses.
using System;

namespace Microsoft.AnalysisServices.AdomdClient
{
    public enum ConnectionExceptionCause
    {
        Unspecified = 0,
        AuthenticationFailed = 1
    }

    /// <summary>The MD_DIMTYPE values of MDSCHEMA_DIMENSIONS.</summary>
    public enum DimensionTypeEnum
    {
        Unknown = 0,
        Time = 1,
        Measure = 2,
        Other = 3
    }

    [Serializable]
    public class AdomdException : Exception
    {
        public AdomdException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>The connection could not be opened (server unreachable, refused or failed the session).</summary>
    [Serializable]
    public class AdomdConnectionException : AdomdException
    {
        public AdomdConnectionException(string message, Exception inner, ConnectionExceptionCause cause) : base(message, inner)
        {
            ExceptionCause = cause;
        }

        public ConnectionExceptionCause ExceptionCause { get; private set; }
    }

    /// <summary>The server answered an error (a SOAP Fault), for example a bad MDX statement.</summary>
    [Serializable]
    public class AdomdErrorResponseException : AdomdException
    {
        public AdomdErrorResponseException(string message) : base(message, null) { }
    }
}
