/*
 * Serializable authentication choice; Automatic is set to 99, apart from the others.
 */
using System;

namespace Calrivex.Lib.Objects
{
    [Serializable]
    public enum AuthenticationTypeEnum
    {
        Unknown,
        WindowsIntegrated,
        UsernamePassword,
        Automatic = 99
    };
    
}
