/*
 * Element that exposes its Code as a read-only string.
 */
using System;

namespace Calrivex.Lib.Core
{
    public interface IGeneratorElement
    {
        String Code { get; }
    }
}
