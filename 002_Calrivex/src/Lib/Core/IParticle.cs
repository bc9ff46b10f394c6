using System.ComponentModel;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// A sub-particle that also tells its listeners when one of its properties changes.
    /// </summary>
    public interface IParticle : ISubParticle, IOID, IPropertyChangedEventProvider
    {
    }
}
