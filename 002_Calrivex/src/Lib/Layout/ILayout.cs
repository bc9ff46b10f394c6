/*
 * Layout that is itself an element list and has top, bottom, left, right and content regions, each
 * an element list, plus a maximum element count.
 */
using System.Windows.Forms;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Layout
{
    public interface ILayout : ILayoutElements
    {
        int MaxElements { get; set; }
        ILayoutElements Top { get; set; }
        ILayoutElements Bottom { get; set; }
        ILayoutElements Left { get; set; }
        ILayoutElements Right { get; set; }
        ILayoutElements Content { get; set; }        
    }
}
