/*
 * Wraps another exception; the one-argument constructor reuses its message, so a null inner
 * exception throws NullReferenceException.
 */
using System;

namespace Calrivex.Lib.Core
{
    public class UserException : Exception
    {
        public UserException(Exception innerException)
            : base(innerException.Message, innerException)
        {

        }

         public UserException(string message, Exception innerException)
            : base(message, innerException) 
        {  
        
        }
    }
}
