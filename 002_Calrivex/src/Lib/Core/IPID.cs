/*
 * Identifier carrying a string Key and redeclaring Equals, GetHashCode and ToString.
 */
using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Core
{
    public interface IPID
    {
        String Key { get; set; }

        Boolean Equals(Object obj);

        int GetHashCode();

        String ToString();        
    }
}
