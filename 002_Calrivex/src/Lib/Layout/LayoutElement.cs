/*
 * Describes one node of a layout tree: a name, a size value and its own nested collection of child
 * elements, with an optional key that is copied into its identification.
 */
using System;
using System.Windows.Forms;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Layout
{
    [Serializable]
    public class LayoutElement : SubParticle, ILayoutElement
    {
        private string name;
        private int surfacePercent;
        /// <summary>
        /// Starts as an empty collection, so every element can take children without a null check;
        /// the setter can replace it.
        /// </summary>
        private ILayoutElements elements = new LayoutElements();
        private bool percents=false;

        public LayoutElement (string name,int surfacePercent)
        {
            this.name = name;
            this.surfacePercent = surfacePercent;
        }

        public  LayoutElement(string name, int surfacePercent,string key) : this(name, surfacePercent)
        { 
            // The key is stored on both Key and Identification, with the same value.
            Identification.Key = Key = key;
        }

        public  string Name { get { return name; } set { name = value; } }

        public  int Size { get { return surfacePercent; } set { surfacePercent = value; } }

        public ILayoutElements Elements { get { return elements; } set { elements = value; } }

        public bool Percents { get { return percents; } set { percents = value; } }
    }
}
