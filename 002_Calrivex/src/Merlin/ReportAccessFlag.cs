/*
 * Report access operation codes numbered 1 to 8, from GrantAccess through GetAllInRepository.
 */
namespace Calrivex.Merlin
{
    public enum ReportAccessFlag
    {
        GrantAccess = 1,

        UpdateAccess,

        DeletePrivilege,

        GetAllForUser,

        GetAllForGroup,

        GetAllForNode,

        RemoveAllForUser,

        GetAllInRepository
    }
}
