/*
 * Contract for a disposable connection that turns an IQueryCommand into an IDataSource, exposes
 * schema and state, and raises property changes.
 */
using System;
using System.Data;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.Core
{
    public interface IConnection : IParticle, IOID, IPropertyChangedEventProvider, ISchemaProvider, IDisposable
    {
        ConnectionTypeEnum ConnectionType { get; set; }

        String ConnectionString { get; }

        ConnectionState State { get; }

        IConnectionData ConnectionData { get; set; }
        
        IDataSource Execute(IQueryCommand cmd);

        void Close(Boolean endSession);
    }
}
