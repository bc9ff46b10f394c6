/*
 * Broadcasts each message to every registered client in registration order. A client registered
 * twice is notified twice.
 */
using System.Collections.Generic;

namespace Calrivex.Lib.Mediator
{
    public class Mediator
    {
        private List<IMediatorClient> clients = new List<IMediatorClient>();

        public Mediator()
        {
        }

        public void Register(IMediatorClient client)
        {
            clients.Add(client);
        }

        public void Send(object message)
        {
            foreach (IMediatorClient client in clients)
            {
                client.Notify(message);
            }
        }
    }
}
