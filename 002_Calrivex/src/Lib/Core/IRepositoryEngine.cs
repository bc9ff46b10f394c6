/*
 * Storage contract: get every object of a type or one object by predicate, put with an optional
 * name, delete one object or every object of a type.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
    public interface IRepositoryEngine
    {
        List<T> GetAll<T>();
        T Get<T>(Predicate<T> p);

        void Put(Object p);
        void Put(Object p, string name);
        void Delete(Object p);
        void DeleteAll<T>();
    }
}
