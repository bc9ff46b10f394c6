namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Something the engine can run: a sub-particle (key, caption, identity) with Execute().
    /// </summary>
    public interface IExecutableObject : ISubParticle, IOID, IExecuteProvider
    {
    }
}
