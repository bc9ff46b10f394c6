/*
 * Executable command carrying a settable list of documents of type T, which must be a
 * sub-particle.
 */
using System.Collections.Generic;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Extensions.Document
{
    public interface ILoadCommand<T> : IExecutableCommand where T : ISubParticle
    {
        IList<T> Documents { get; set; }
    }
}
