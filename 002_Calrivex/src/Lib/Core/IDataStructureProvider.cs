/*
 * Disposable holder of an untyped DataStructure object that can be read and set.
 */
using System;

namespace Calrivex.Lib.Core
{
    public interface IDataStructureProvider : IDisposable 
    {
        Object DataStructure { get; set; }
    }
}
