/*
 * Serializable list of Member elements that adds nothing to its ParticleList base.
 */
using System;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Olap.Structure
{
    [Serializable]
    public class MemberCollection : ParticleList<Member>
    {
        public MemberCollection()
        {
        }
    }
}
