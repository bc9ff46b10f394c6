/*
 * Particle with an OID and three settable strings: Oznaka, Naziv and Opis.
 */
using System;
using System.Xml.Serialization;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Objects
{    
    public interface IObjekt : IOsnovniObjekt, IParticle
    {
        String Oznaka { get; set; }
        String Naziv { get; set; }
        String Opis { get; set; }
    }
}
