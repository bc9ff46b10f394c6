/*
 * Internal exception whose Message is always the fixed unauthenticated-access text; the
 * constructor takes no message or inner exception.
 */
using System;

namespace Calrivex.Merlin
{
    class OperationNotAllowedException : Exception
    {
        public override string Message
        {
            get
            {
                return "You are not authenticated, anonymous access not allowed.";
            }
        }
        public OperationNotAllowedException() : base() { }
    }
}
