using System;
using System.Collections.Generic;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Olap.Core
{
    public interface IOlapCollection<T> : IList<T>, IOlapCollection where T : IOlapElement
    {
        /// <summary>
        /// Adds under an explicit key, which may differ from the element's UniqueName.
        /// </summary>
        void Add(string key, T value);
        void AddRange(IOlapCollection<T> elements);

        /// <summary>
        /// Replaces an element in place, so its position is kept.
        /// </summary>
        void Replace(T oe, T replacement);

        /// <summary>
        /// Indexer po ključu tipa string 
        /// za potrebe AdomdClient-a
        /// </summary>
        T this[String key] { get; set; }

        /// <summary>
        /// Indexer po unique name elementu tipa T
        /// </summary>
        T this[T element] { get; set; }

        /// <summary>
        /// Dohvačanje liste ključeva
        /// </summary>    
        IList<String> Keys { get; }

        /// <summary>
        /// Dohvačanje liste vrijednosti
        /// </summary>
        IList<T> Values { get; }

        bool ContainsKey(string key);

        /// <summary>
        /// Hierarchies of the elements in this collection.
        /// </summary>
        List<Hierarchy> Hierarchies { get; }
    }
}
