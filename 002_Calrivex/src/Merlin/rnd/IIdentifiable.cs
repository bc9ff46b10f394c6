/*
 * Provides a read-only Guid, which the internal persister and repository use to look up and remove
 * objects.
 */
using System;

namespace Calrivex.Merlin.rnd
{
    internal interface IIdentifiable
    {
        Guid Identity { get; }
    }
}
