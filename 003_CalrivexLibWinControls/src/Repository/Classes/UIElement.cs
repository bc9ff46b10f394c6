/*
 * UIElement pairs a Renderer with a RenderSpace, and UIElements keeps the elements in a list.
 * RenderLocation and RenderSize are base types whose coordinates read as zero.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    public class RenderLocation
    {
        /// <summary>
        /// Getters return 0 and setters discard the value unless a subclass overrides them.
        /// </summary>
        public virtual int X { get { return 0; } set { } }
        public virtual int Y { get { return 0; } set { } }
        public virtual int Z { get { return 0; } set { } }
    }

    public class RenderSize
    {
        public virtual int Width { get { return 0; } set { } }
        public virtual int Height { get { return 0; } set { } }
        public virtual int Depth { get { return 0; } set { } }
    }

    public class UIElement
    {
        private Renderer mvarRenderer;
        private RenderSpace mvarSpace;

        public Renderer Renderer { get { return mvarRenderer; } set { mvarRenderer = value; } }
        public RenderSpace Space { get { return mvarSpace; } set { mvarSpace = value; } }
    }

    public class UIElements : System.Collections.Generic.IEnumerable<UIElement>
    {
        private List<UIElement> mvarList = new List<UIElement>();

        /// <summary>
        /// Backed by a List, so an index outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public UIElement this[int Index] { get { return mvarList[Index]; } }

        public void Add(UIElement Element) { mvarList.Add(Element); }
        /// <summary>
        /// Removes only the first matching element; an absent element is ignored.
        /// </summary>
        public void Remove(UIElement Element) {mvarList.Remove(Element); }
        public void Insert(int Index, UIElement Element) { }

        /// <summary>
        /// The list's struct enumerator is boxed to satisfy both enumeration interfaces.
        /// </summary>
        IEnumerator<UIElement> IEnumerable<UIElement>.GetEnumerator() { return (IEnumerator<UIElement>)mvarList.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return (System.Collections.IEnumerator)mvarList.GetEnumerator(); }
        
    }
}
