/*
 * A tree of named states. Each state carries a category, key, caption and description, and keeps
 * child states in lists grouped by a sub-category string. ToString flattens the whole tree into
 * text through the recursive StateString.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Extensions
{
    public class ExtensionState : Core.SubParticle, IExtensionState
    {
        /// <summary>
        /// Maps a sub-category to its child states. The sub-category key is separate from each
        /// child's own Category.
        /// </summary>
        private volatile System.Collections.Generic.Dictionary<string,
                    System.Collections.Generic.List<IExtensionState> > states
            = new Dictionary<string, List<IExtensionState>>();

        internal string category;

        public ExtensionState(string category, string key, string caption, string description)
        {
            this.Category = category;
            this.Key = key;
            this.Caption = caption;
            this.Description = description;
        }

        public void AddState(string subCategory, string category, string key,
            string caption, string description)
        {
            AddState(subCategory, new ExtensionState(category, key, caption, description));
        }

        public void AddState(string subCategory,  IExtensionState e)
        {
            // The list for a sub-category is created on its first use, so later calls append to it
            // and duplicate children are kept.
            if (!states.ContainsKey(subCategory))
            {
                states.Add(subCategory, new List<IExtensionState>());
            }

            states[subCategory].Add(e);
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        public System.Collections.Generic.Dictionary<string,
                    System.Collections.Generic.List<IExtensionState> > States
        {
            get { return states;}
            set { states = value; }
        }

        public string StateString(IExtensionState e)
        {
            // Writes four key=value lines, each ending in ';' and CRLF, then appends every child
            // in every sub-category depth-first. Example: a state with one child, where that child
            // has none, gives eight lines with the parent first.
            string o = String.Format("category={0};\r\n" +
                                      "caption={1};\r\n" +
                                      "description={2};\r\n" +
                                     "key={3};\r\n",
                                     e.Category, e.Caption, e.Description, e.Key);

            System.Collections.Generic.List<IExtensionState> l;
            foreach (System.Collections.Generic.KeyValuePair<string, List<IExtensionState>> kvp 
                        in e.States)
            {
                l = kvp.Value;
                foreach (IExtensionState s in l)
                {
                    o += StateString(s);
                }
            }
            return o;
        }

        public override string ToString()
        {
            return StateString(this);
        }
    }
}
