namespace Calrivex.Lib.Olap.Mdx.Transformations
{
#region Usings

using System;
using System.Collections.Generic;

#endregion

/// <summary>
/// List of ITransformation instances, which are MDX string transformations before query is executed.
/// You can handle which transformations will actually be executed on particular query. E.g., IDimensionTransformation
/// may be sometimes executed on query, other times not.
/// </summary>
[Serializable]
public class MdxTransformationCollection : List<Calrivex.Lib.Core.ITransformation>, Calrivex.Lib.Core.ITransformations
{
    /// <summary>
    /// Removes all ITransformations of specified type from list.
    /// </summary>
    /// <param name="type">TransformationType</param>
    public void Remove(Type type)
    {
        // Matches the exact runtime type only, so subclasses of the given type stay in the list.
        // Nothing happens when no item matches.
        this.RemoveAll(x => x.GetType() == type);
    }
}
}
