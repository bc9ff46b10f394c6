/*
 * A single metadata operation code, where Update is 1, so 0 has no name.
 */
namespace Calrivex.Merlin
{
    public enum MetaAuditFlag
    {
        Update = 1
    }
}
