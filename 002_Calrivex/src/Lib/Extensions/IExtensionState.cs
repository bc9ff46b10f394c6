/*
 * Extension state that is a sub-particle with a category, holding nested states grouped by
 * sub-category string, added either from plain fields or as existing states.
 */
using System.Collections.Generic;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Extensions
{
    public interface IExtensionState : ISubParticle
    {
        void AddState(string subCategory, string category, string key, string caption, string description);
        void AddState(string subCategory, IExtensionState e);

        string Category { get; set; }
        Dictionary<string, List<IExtensionState>> States { get; set; }
    }
}
