/*
 * Keeps a list of OLAP elements unique by UniqueName and answers position lookups, returning -1
 * when nothing matches. Add and Contains hide the List methods with new, so the duplicate check
 * applies only through an OlapData-typed reference.
 */
using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Olap.Core;

namespace Calrivex.Lib.Olap.Structure
{
    public class OlapData : List<IOlapElement>
    {
        public new void Add(IOlapElement element)
        {
            if (!Contains(element))
                base.Add(element);
        }

        public new bool Contains(IOlapElement element)
        {
            var found = false;
            foreach (var olapElement in this)
            {
                if (olapElement.UniqueName == element.UniqueName)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        public int LevelIDForMemberUniqueName(string uniqueName)
        {
            var result = -1;
            var currentID = 0;
            foreach (var element in this)
            {
                // Returns the index, counted over all elements, of the first Level whose unique
                // name is a prefix of the given name; a Level "[Geo].[Country]" matches
                // "[Geo].[Country].&[X]".
                if (element is Level && uniqueName.StartsWith(element.UniqueName))
                {
                    result = currentID;
                    break;
                }
                currentID++;
            }
            return result;
        }

        public int ElementIDForUniqueName(string uniqueName)
        {
            var result = -1;
            var currentID = 0;
            foreach (var element in this)
            {
                if (element.UniqueName == uniqueName)
                {
                    result = currentID;
                    break;
                }
                currentID++;
            }
            return result;
        }

        public void ClearMembers()
        {
            for (var i = 0; i < Count; i++)
            {
                // Removes consecutive Members at i without advancing, since each removal shifts
                // the next element into i; the Count check stops the loop at the end of the list.
                while ((Count > i) && (this.ElementAt(i) is Member))
                {
                    RemoveAt(i);
                }
            }
        }

        public Dictionary<string, Hierarchy> Hierarchies
        {
            get
            {
                var hierarchies = new Dictionary<string, Hierarchy>();
                foreach (var element in this)
                {
                    // Built fresh on each read; Dictionary.Add throws if two hierarchies share a
                    // UniqueName.
                    if (element is Hierarchy)
                        hierarchies.Add(((Hierarchy) element).UniqueName, (Hierarchy) element);
                }
                return hierarchies;
            }
        }
    }
}
