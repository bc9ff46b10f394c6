/*
 * Node fields that can be chosen, where All is 0 and GroupingBy is 8.
 */
using System;

namespace Calrivex.Merlin
{
    public enum NodeFields
    {
        All,

        Caption,

        Identifier,

        Type,

        Path,

        Description,

        KeyWords,

        SubType,

        GroupingBy
    }
}
