/*
 * Walks an IOlapCollection's Values list by index, reading the collection through the reference it
 * was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Calrivex.Lib.Olap.Core;

namespace Calrivex.Lib.Olap.Structure
{
    public class OlapCollectionEnumerator<T> : IEnumerator<T>, IDisposable, IEnumerator where T : IOlapElement
    {
        private IOlapCollection<T> oc;
        /// <summary>
        /// -1 places the cursor before the first element; Current is only valid after MoveNext has
        /// returned true.
        /// </summary>
        private Int32 currentIndex = -1;

        public OlapCollectionEnumerator(IOlapCollection<T> oc)
        {
            this.oc = oc;
        }

        public T Current
        {
            get { return oc.Values[currentIndex]; }
        }

        public void Dispose()
        {
            //do nothing
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public Boolean MoveNext()
        {
            // Returns false without advancing once the next index would pass the end, so an empty
            // Values list ends enumeration on the first call.
            if (currentIndex + 1 >= oc.Values.Count)
            {
                return false;
            }

            currentIndex++;
            return true;
        }

        public void Reset()
        {
            currentIndex = -1;
        }
    }
}
