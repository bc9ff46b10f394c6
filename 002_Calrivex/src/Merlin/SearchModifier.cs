/*
 * Where a search text must match, with StartsWith as the default value 0.
 */
namespace Calrivex.Merlin
{
    public enum SearchModifier
    {
        StartsWith,

        Contains,

        EndsWith
    }
}
