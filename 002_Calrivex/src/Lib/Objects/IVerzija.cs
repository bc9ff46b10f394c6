/*
 * Exposes a read-only Verzija string.
 */
using System;
using System.Xml.Serialization;

namespace Calrivex.Lib.Objects
 {
    public interface IVerzija
    {
        String Verzija { get; }
    }
}
