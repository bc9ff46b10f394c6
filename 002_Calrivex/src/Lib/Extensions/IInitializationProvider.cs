/*
 * Object that initializes a given target and exposes a settable IsInitialized flag.
 */
using System;

namespace Calrivex.Lib.Extensions
{    
    public interface IInitializationProvider
    {
        /// <summary>
        /// a target object
        /// </summary>
        void Initialize(Object target);
        
        Boolean IsInitialized { get; set; }
    }
}
