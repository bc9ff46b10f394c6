/*
 * Combines a connection provider and schema access with query execution and two lookups that take
 * loose argument arrays and return sub-particle lists.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
    public interface IDataProvider : IConnectionProvider, IDisposable, ISchemaProvider
    {
        IDataSource Execute(IQueryCommand queryCommand); 
        List<ISubParticle> Find(params Object[] args);
        List<ISubParticle> FindChildren(params Object[] args);
    }
}
