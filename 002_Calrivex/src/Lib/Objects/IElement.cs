using System;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Security;
using Calrivex.Meta;

namespace Calrivex.Lib.Objects
{
    public interface IElement : IObjekt, IElementi
    {
        String ToString();        
    }
}
