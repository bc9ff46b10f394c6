/*
 * Folder operation codes numbered 1 to 12 in declaration order, from SelectOwned to GetParentId.
 */
namespace Calrivex.Merlin
{
    public enum FolderAuditFlag
    {
        SelectOwned = 1,

        Update,

        Delete,

        HasChildren,

        GetOwnerId,

        Insert,

        GetChildren,

        GetContent,

        GetAll,

        SelectShared,

        RemoveAllForUser,
        GetParentId
    }
}
