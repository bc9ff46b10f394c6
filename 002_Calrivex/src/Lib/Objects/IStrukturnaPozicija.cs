/*
 * Exposes a settable 32-bit StrukturnaPozicija value.
 */
using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Objects
{    
    public interface IStrukturnaPozicija
    {
        Int32 StrukturnaPozicija { get; set; }
    }
}
