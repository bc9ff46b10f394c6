/*
 * Typed particle list adding contains and lookup by IPID, plus a string indexer.
 */
namespace Calrivex.Lib.Core
{
    public interface IParticleList<T> : IParticleList
    {        
        bool Contains(IPID o);        
        T GetByOID(IPID id);
        T this[IPID id] { get; }
        T this[string oznaka] { get; }
    }
}
