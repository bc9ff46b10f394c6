/*
 * Executable object that wraps another executable and has a Find method returning a collection for
 * a key.
 */
namespace Calrivex.Lib.Core
{
    public interface IExecutableProvider : IExecutableObject
    {
        IExecutableObject Executable { get; set; }

        IExecutableObjectCollection Find(string key);
    }
}
