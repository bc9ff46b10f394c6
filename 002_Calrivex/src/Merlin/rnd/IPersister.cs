/*
 * An internal storage contract that stores an identifiable object, fetches or removes it by Guid,
 * or returns objects that match a predicate.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Merlin.rnd
{
    internal interface IPersister
    {
        void Persist(IIdentifiable o);
        IIdentifiable Retrieve(Guid id);
        IEnumerable<T> Retrieve<T>(Predicate<T> predicate);
        void Remove(Guid id);
    }
}
