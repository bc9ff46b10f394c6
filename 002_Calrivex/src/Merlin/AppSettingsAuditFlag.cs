/*
 * Settings audit codes, where Get is 1 and Set follows as 2.
 */
namespace Calrivex.Merlin
{
    public enum AppSettingsAuditFlag
    {
        Get = 1,

        Set
    }
}
