/*
 * Internal exception whose Message is always the same fixed text, because the override ignores the
 * base message.
 */
using System;

namespace Calrivex.Merlin
{
    class NotASupportedTypeException : Exception
    {
        public override string Message
        {
            get
            {
                return "The type you have forwarded is not supported";
            }
        }
        public NotASupportedTypeException() : base() { }
    }
}
