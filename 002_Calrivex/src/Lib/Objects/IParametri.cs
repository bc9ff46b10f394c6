/*
 * List of IParametar with Add by name, with or without a value, and a settable TipUnosa type.
 */
using System;

namespace Calrivex.Lib.Objects
{    
    public interface IParametri : ILista<IParametar>
    {
        void Add( String naziv, Object vrijednost );
        void Add( String naziv );
        Type TipUnosa { get; set; }
    }
}
