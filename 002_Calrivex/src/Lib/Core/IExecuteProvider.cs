/*
 * Declares one Execute method that takes no arguments and returns nothing.
 */
namespace Calrivex.Lib.Core
{
    public interface IExecuteProvider
    {
        void Execute();
    }
}
