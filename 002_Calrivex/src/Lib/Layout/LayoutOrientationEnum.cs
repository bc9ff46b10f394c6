/*
 * Serializable orientation of a layout element list, vertical or horizontal.
 */
using System;

namespace Calrivex.Lib.Layout
{    
    [Serializable]
    public enum LayoutOrientationEnum
    {
        Vertical,
        Horizontal
    }
}
