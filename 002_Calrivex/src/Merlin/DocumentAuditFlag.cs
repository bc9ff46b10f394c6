/*
 * Document operation codes, numbered explicitly and not in the order they are declared.
 */
namespace Calrivex.Merlin
{
    public enum DocumentAuditFlag
    {
        GetNodeContent = 6,

        InsertWithContent = 1,

        Update = 2,

        GetAll = 7
    }
}
