/*
 * Gives an object a settable IPID, the key type IParticleList lookups accept.
 */
using System.Drawing.Design;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.Core
{
    public interface IOID
    {
        IPID Identification { get; set; }
    }
}
