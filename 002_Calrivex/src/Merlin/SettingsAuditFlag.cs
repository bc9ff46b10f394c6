/*
 * Settings codes where SaveSettings is 1, GetSettings is 2 and Delete is 3, whatever the order
 * they are declared in.
 */
namespace Calrivex.Merlin
{
    public enum SettingsAuditFlag
    {
        GetSettings = 2,

        SaveSettings = 1,
        Delete = 3
    }
}
