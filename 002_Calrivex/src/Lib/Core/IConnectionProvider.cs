/*
 * Disposable object exposing a settable IConnection.
 */
using System;

namespace Calrivex.Lib.Core
{
    public interface IConnectionProvider : IDisposable
    {
        IConnection Connection { get; set; }
    }
}
