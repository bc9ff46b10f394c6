/*
 * Location string paired with its LocationTypeEnum kind.
 */
using System;
using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.Objects
{
    public interface ILocation
    {
        String Location { get; set; }
        LocationTypeEnum LocationType { get; set; }
    }
}
