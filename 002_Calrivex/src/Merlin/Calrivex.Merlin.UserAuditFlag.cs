/*
 * User audit operation codes starting at 1, where GetGuid is pinned to 7, so 6 has no name and the
 * later entries run from 8 to 15.
 */
namespace Calrivex.Merlin
{
    public enum UserAuditFlag
    {
        GetHash = 1,

        AddUser,

        DissableUser,

        EnableUser,

        ViewDetails,

        GetGuid = 7,

        IsAdmin,

        GetUsers,

        AlterPassword,

        Delete,

        CheckWinCred,

        LinkAccounts,
        GetMachine,
        SetMachine
    }
}
