/*
 * Wraps a Dictionary so every key is lowercased on add and on lookup, which makes string keys
 * case-insensitive; enumeration yields only the stored values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Calrivex.Lib.Expressions
{
    /// <summary>
    /// Custom implmentation of a collection which holds DictionaryKeyValuePairs and manages lower-case 
    /// search
    /// </summary>
    public class MDXElementsCollection<T> : IEnumerable<T>
    {
        private Dictionary<string, T> mvarDictionary = new Dictionary<string, T>();

        public bool Contains(string Key)
        {
            return mvarDictionary.ContainsKey(Key.ToLower());
        }

        public void Add(string Key, T Item)
        {
            // Keys that collide after lowercasing, such as "Set" then "set", make Dictionary.Add
            // throw ArgumentException.
            mvarDictionary.Add(Key.ToLower(), Item);
        }

        /// <summary>
        /// ElementAt walks the values on every call, so positions follow the dictionary's
        /// enumeration order.
        /// </summary>
        public T this[int Index]
            { get { return this.mvarDictionary.Values.ElementAt(Index);} }
        public T this[ string Key ]
            { get { return this.mvarDictionary[Key.ToLower()];} }
        public int Count
            { get { return this.mvarDictionary.Count; } }

        #region Interfaces

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return this.mvarDictionary.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.mvarDictionary.Values.GetEnumerator();
        }

        #endregion
    }
}
