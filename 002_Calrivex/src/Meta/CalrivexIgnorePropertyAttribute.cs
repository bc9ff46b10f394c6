using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta
{
    /// <summary>
    /// Intended to use in query definition to prohibit properties serialization.
    /// </summary>
    public class CalrivexIgnorePropertyAttribute : Attribute
    {
    }
}
