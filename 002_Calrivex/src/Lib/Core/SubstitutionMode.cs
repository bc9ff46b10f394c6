/*
 * Ways a parameter value is substituted: single, all, from a list, from MDX, or advanced.
 */
using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Core
{
    public enum SubstitutionMode
    {
        Single,
        All,
        FromList,
        FromMDX,
        Advanced
    }
}
