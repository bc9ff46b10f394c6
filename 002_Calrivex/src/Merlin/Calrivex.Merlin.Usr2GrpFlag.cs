/*
 * User-to-group operation codes, where GetGroupsForUser is 1, Delete is 2 and Insert is 3.
 */
namespace Calrivex.Merlin
{
    public enum Usr2GrpFlag
    {
        GetGroupsForUser = 1,

        Delete,

        Insert
    }
}
