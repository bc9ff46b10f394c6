using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// The second part of IParametarPretrage: Ili, Putanja, Putanje and Uvjet are declared in
    /// IParametarPretrage.cs; Putanje joins several paths by OR, following the ToString form
    /// PUTANJA = PUTANJA ILI PUTANJA.
    /// </summary>
    public partial interface IParametarPretrage
    {
        /// <summary>
        /// Prepisani ispis u obliku PUTANJA = PUTANJA ILI PUTANJA ILI PUTANJA
        /// </summary>
        String ToString();
        Object Vrijednost { get; set; }        
    }
}
