/*
 * Exposes a settable Category string.
 */
namespace Calrivex.Lib.Objects
{
    public interface ICategory
    {
        string Category { get; set; }
    }
}
