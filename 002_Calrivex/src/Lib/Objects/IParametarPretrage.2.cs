using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Objects
{
    public interface IParametarPretrage
    {
        Boolean Ili { get; set; }
        String Putanja { get; set; }
        /// <summary>
        /// Several paths joined by OR, following the ToString form PUTANJA = PUTANJA ILI PUTANJA.
        /// </summary>
        String[] Putanje { get; set; }

        /// <summary>
        /// Prepisani ispis u obliku PUTANJA = PUTANJA ILI PUTANJA ILI PUTANJA
        /// </summary>
        String ToString();
        UvjetKomparacije Uvjet { get; set; } //npr. ='Pero' ili <>'Pero' ili %Pero
        Object Vrijednost { get; set; }        
    }
}
