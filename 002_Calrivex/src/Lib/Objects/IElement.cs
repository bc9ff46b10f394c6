/*
 * IObjekt that also holds Elementi and redeclares ToString.
 */
using System;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Meta;

namespace Calrivex.Lib.Objects
{
    public interface IElement : IObjekt, IElementi
    {
        String ToString();        
    }
}
