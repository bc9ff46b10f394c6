/*
 * Parameter with Naziv, Opis, an untyped Vrijednost, and nested IParametri as
 * SerializationContent.
 */
using System;
using System.Xml.Serialization;

namespace Calrivex.Lib.Objects
{
    public interface IParametar
    {
        String Naziv { get; set; }
        String Opis { get; set; }
        IParametri SerializationContent { get; set; }

        Object Vrijednost { get; set; }
    }
}
