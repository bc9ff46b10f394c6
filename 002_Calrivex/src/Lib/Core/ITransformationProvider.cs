/*
 * Holds a transformation list and a Transform method that yields a T from a given list.
 */
namespace Calrivex.Lib.Core
{
    public interface ITransformationProvider<T>
    {
        ITransformations Transformations { get; set; }

        T Transform(ITransformations t);
    }
}
