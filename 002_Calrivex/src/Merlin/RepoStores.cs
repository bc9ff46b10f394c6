/*
 * Holds, as shared read-only strings, the names of the SQL Server stored procedures for users,
 * roles, repository documents and folders, user-role links, privileges, settings, search and
 * metadata. RepositoryAdministration writes several of the same names as literals rather than
 * reading these fields, so renaming a procedure means changing both places.
 */
namespace Calrivex.Merlin
{
    internal static class RepoStores
    {
        public static readonly string User = "[dbo].[spDml_audit_Users]";
        public static readonly string Group = "[dbo].[spDml_audit_Roles]";
        public static readonly string NodeDocument = "[dbo].[spDml_audit_RepositoryDocuments]";
        public static readonly string NodeFolder = "[dbo].[spDml_audit_RepositoryFolders]";
        public static readonly string User2Group = "[dbo].[spDml_audit_UsersInRoles]";
        public static readonly string UserOrGroup2Node = "[dbo].[spDml_audit_Privileges]";
        public static readonly string Settings = "[dbo].[spDml_audit_Settings]";
        public static readonly string AppSettings = "[dbo].[spDml_audit_AppSettings]";
        public static readonly string Search = "[dbo].[spDml_audit_RepositorySearch]";
        public static readonly string Meta = "[dbo].[spDml_audit_RepositoryMeta]";
    }
}
