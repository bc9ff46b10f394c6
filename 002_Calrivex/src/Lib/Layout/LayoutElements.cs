/*
 * Holds an ordered list of layout elements, along with an identity, caption, description, layout
 * direction and a count limit. Add builds an element from a name and size, appends it and returns
 * it, so callers can attach nested children to it.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Layout
{
    [Serializable()]
    public class LayoutElements:List<ILayoutElement>,ILayoutElements
    {
        /// <summary>
        /// Each collection gets a fresh PID when it is constructed; the setter can replace it.
        /// </summary>
        private IPID id = PID.NewPID();
        private string key;
        private string caption;
        private string description;
        /// <summary>
        /// New collections lay out horizontally unless Direction is changed.
        /// </summary>
        private LayoutOrientationEnum direction = LayoutOrientationEnum.Horizontal;
        private int maxElements;

        public LayoutElement Add(string name,int surfacePercent)
        {
            LayoutElement le = new LayoutElement(name,surfacePercent);
            Add(le);
            return le;
        }

        public IPID Identification { get { return id; } set { id = value; } }

        public string Key { get { return key; } set { key = value; } }

        public string Caption { get { return caption; } set { caption = value; } }

        public string Description { get { return description; } set { description = value; } }

        public LayoutOrientationEnum Direction { get { return direction; } set { direction = value; } }

        /// <summary>
        /// MaxCount is only stored here; Add appends whatever its value is.
        /// </summary>
        public int MaxCount { get { return maxElements; } set { maxElements = value; } }
    }
}
