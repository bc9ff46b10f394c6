using System;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Marks an interface of the document model (styles, style rules, presentation elements).
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
    public sealed class ObjectProviderAttribute : Attribute
    {
    }
}
