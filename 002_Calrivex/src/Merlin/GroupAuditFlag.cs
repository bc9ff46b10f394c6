/*
 * Group operation codes, where GetAllGroups is 5, so 4 has no name.
 */
namespace Calrivex.Merlin
{
    public enum GroupAuditFlag
    {
        AddGroup = 1,
        AlterGroup,
        RemoveGroup,
        GetAllGroups = 5
    }
}
