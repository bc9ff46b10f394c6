/*
 * List of executable items that can also be indexed by each item's Key string, alongside the usual
 * integer index.
 */
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
    //---Description:
    /// This class represents collection of executable dataset items that are parameters readily
    /// available from design. Instances of ExecutableObject can be accessed via string key as defined
    /// in the design (for charts it is 'key' attribute of the 'item' tag).
    public class ExecutableObjectCollection : List<IExecutableObject>, IExecutableObjectCollection
    {
        /// <summary>
        /// Hides the inherited string-free indexer; lookup is a linear scan returning the first
        /// item whose Key matches, so with duplicate keys only the first is reachable.
        /// </summary>
        public new IExecutableObject this[string key] 
        {
            get
            {                
                // An unknown key makes IX return -1, and base[-1] throws
                // ArgumentOutOfRangeException for both get and set.
                return base[IX(key)];
            }
            set 
            { 
                base[IX(key)] = value; 
            }
        }
        private int IX(string key)
        {
            // this[i] uses the integer indexer, so the scan does not recurse into the string
            // indexer.
            for (int i = 0; i < this.Count; i++)
                if (this[i].Key == key) return i;
            return -1;
        }
    }
}
