/*
 * List of executable objects that can also be read and set by string key.
 */
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
    public interface IExecutableObjectCollection : IList<IExecutableObject>
    {
        IExecutableObject this[string key] { get; set; }
    }
}
