/*
 * Kinds of OLAP element, from dimension down to member.
 */
namespace Calrivex.Lib.Core
{
    public enum OlapElementType
    {
        Dimension, Hierarchy, Level, Member
    }
}
