using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Pairs a value with a name that must not be null; ToString and sorting both use the name.
    /// </summary>
    public class NamedItem<T> : IComparable
    {
        internal KeyValuePair<string, T> Item;

        public NamedItem(string name, T value)
        {
            if (name == null)
                throw new ArgumentNullException("name", "Can't be null");

            Item = new KeyValuePair<string, T>(name, value);
        }

        public T Value
        {
            get
            {
                return Item.Value;
            }
        }

        public string Name
        {
            get
            {
                return Item.Key;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares the current named object with another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This object is less than the <paramref name="other"/> parameter.Zero This object is equal to <paramref name="other"/>. Greater than zero This object is greater than <paramref name="other"/>. 
        /// </returns>
        public int CompareTo(object obj)
        {
            if (obj == null) return -1;
            // Uses culture-sensitive string comparison. Throws InvalidCastException when obj is
            // not a NamedItem of the same T.
            return this.Name.CompareTo(((NamedItem<T>)obj).Name);
        }
    }
}
