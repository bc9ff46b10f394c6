/*
 * Exception that always reports, as its Message, that the connection string was not set.
 */
using System;

namespace Calrivex.Merlin
{
    internal class ConnectionStringNotSetException : Exception
    {
        public override string Message
        {
            get
            {
                return "The connection string was not set.";
            }
        }
    }
}
