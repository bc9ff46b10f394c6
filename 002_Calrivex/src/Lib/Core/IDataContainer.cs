/*
 * Data holder whose only member returns a copy as another IDataContainer.
 */
namespace Calrivex.Lib.Core
{
    public interface IDataContainer
    {
        IDataContainer Copy();
    }
}
