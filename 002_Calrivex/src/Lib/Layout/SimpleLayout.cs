/*
 * A layout made of five element regions (content, top, bottom, left and right), each starting as
 * an empty LayoutElements. MaxElements reports the largest MaxCount among the five regions.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Layout
{
    [Serializable]
    public class SimpleLayout : LayoutElements, ILayout
    {
        private ILayoutElements content = new LayoutElements();
        private ILayoutElements top = new LayoutElements();
        private ILayoutElements bottom = new LayoutElements();
        private ILayoutElements left = new LayoutElements();
        private ILayoutElements right = new LayoutElements();

        private int maxElements;

        [Meta.CalrivexIgnoreProperty]
        public int MaxElements
        {
            get
            {
                // The SortedList drops duplicate counts and keeps its keys in ascending order, so
                // the last value is the largest. Example: counts 3, 1, 3, 0 and 2 leave keys 0, 1,
                // 2 and 3, and 3 is returned.
                System.Collections.Generic.SortedList<int, int> sl = new SortedList<int, int>();

                sl.Add(content.MaxCount, content.MaxCount);
                if (!sl.ContainsKey(top.MaxCount))
                    sl.Add(top.MaxCount, top.MaxCount);

                if (!sl.ContainsKey(bottom.MaxCount))
                    sl.Add(bottom.MaxCount, bottom.MaxCount);

                if(!sl.ContainsKey(left.MaxCount))
                    sl.Add(left.MaxCount, left.MaxCount);

                if(!sl.ContainsKey(right.MaxCount))
                    sl.Add(right.MaxCount, right.MaxCount);

                return sl.Count > 0 ? sl.Values[sl.Count - 1] : 0;
            }
            set { maxElements = value; }
        }
   
        /// <summary>
        /// Each region property can be replaced with any ILayoutElements, and MaxElements then
        /// reads the new region's MaxCount.
        /// </summary>
        public ILayoutElements Content
        {
            get { return content; }
            set { content = value; }
        }

        public ILayoutElements Top
        {
            get { return top; }
            set { top = value; }
        }

        public ILayoutElements Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        public ILayoutElements Left
        {
            get { return left; }
            set { left = value; }
        }

        public ILayoutElements Right
        {
            get { return right; }
            set { right = value; }
        }
    }
}
