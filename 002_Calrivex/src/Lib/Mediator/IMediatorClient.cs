/*
 * Mediator participant with separate Send and Notify calls for untyped messages.
 */
namespace Calrivex.Lib.Mediator
{
    public interface IMediatorClient
    {
        void Send(object message);

        void Notify(object message);
    }
}
