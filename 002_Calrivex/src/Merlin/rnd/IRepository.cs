/*
 * An internal repository contract built over an IPersister, offering delete, put and post for
 * identifiable objects and retrieval by Guid or by an optional predicate.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Merlin.rnd
{
    internal interface IRepository
    {
        IPersister Persister
        {
            get;
        }

        void Delete(IIdentifiable o);
        /// <summary>
        /// The predicate defaults to null when the caller leaves it out.
        /// </summary>
        IEnumerable<T> Get<T>(Predicate<T> predicate = null);
        T Get<T>(Guid identifier) where T : class, IIdentifiable;
        void Put(IIdentifiable o);
        void Post(IIdentifiable o);
    }
}
