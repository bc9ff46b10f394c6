/*
 * List of transformations that can also remove entries by their Type.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
    public interface ITransformations : IList<ITransformation>
    {
        void Remove(Type type);
    }
}
