using System.Data;
using System.Data.Common;
using System.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Merlin.Tests;
using NUnit.Framework;

namespace Calrivex.Tests.Core
{
    [TestFixture]
    public class SqlDataSourceTests
    {
        [Test]
        public void QueriesAndListsTheDatabaseOfItsConnectionString()
        {
            MicrosoftSqlConnection connection = new MicrosoftSqlConnection(new MicrosoftSqlConnectionData
            {
                UseExplicitConnectionString = true,
                ExplicitConnectionString = RepositoryServers.Sql
            });
            DataTable roles = ((DataTableDataContainer)connection.Execute(new SimpleMdx("SELECT RoleName FROM dbo.audit_Roles WHERE RoleName = 'Administrator'")).Data).Table;
            Assert.That(roles.Rows.Cast<DataRow>().Select(r => r[0]), Is.EqualTo(new[] { "Administrator" }));

            DataTable tables = connection.GetSchemaTable(new object[] { "Tables" });
            Assert.That(tables.Rows.Cast<DataRow>().Select(r => r["table_name"]), Has.Member("audit_repository"));
            DataTable databases = connection.GetSchemaTable(new object[] { "databases" });
            Assert.That(databases.Rows.Cast<DataRow>().Select(r => r["database_name"]), Has.Member(new DbConnectionStringBuilder { ConnectionString = RepositoryServers.Sql }["Database"]));

            Assert.That(new DirectoryWalker().GetFiles_DataBase(RepositoryServers.Sql, "dbo.audit_roles", "rolename"), Has.Member("Administrator"));
        }
    }
}
