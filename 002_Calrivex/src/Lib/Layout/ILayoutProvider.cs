/*
 * Exposes a settable ILayout for objects arranged by a layout.
 */
namespace Calrivex.Lib.Layout
{
    public interface ILayoutProvider
    {
        ILayout Layout { get; set; }        
    }
}
