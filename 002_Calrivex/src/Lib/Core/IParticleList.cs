/*
 * Bindable, typed list with its own identification that adds range insertion from an enumerator
 * and enumeration filtered by type, either directly or recursively.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.Core
{
    public interface IParticleList : ITypedList, IBindingList, IOID
    {
        void AddRange(IEnumerator e);
        IEnumerable Get<Tip>();
        IEnumerable GetRecursive(Type Tip);
    }
}
