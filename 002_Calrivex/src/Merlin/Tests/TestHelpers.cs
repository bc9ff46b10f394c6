/*
 * Static test helpers that query audit tables through one shared DatabaseCloak. They count rows,
 * make random names, look up user and folder identifiers, and read a node back by caption, owner
 * and parent. Names put into SQL text pass through EscapeSql first.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Calrivex.Merlin.Tests
{
    public class TestHelpers
    {
public static string database = "CubePlayerDW";
/// <summary>
/// Uses the environment variable when it is set, else a fixed local address.
/// </summary>
public static string server = Environment.GetEnvironmentVariable("CALRIVEX_REPO_SQLSERVER") ?? "127.0.0.1";
/// <summary>
/// Static initializers run in order, so this must stay below server and database or it would be
/// built from nulls.
/// </summary>
public static DatabaseCloak db = new DatabaseCloak(server, database);





public static int GetCountOf(TableTypes type)
{
string tableType;
switch (type)
{
    case TableTypes.Groups: tableType = "[dbo].[audit_Roles]"; break;
    case TableTypes.Repository: tableType = "[dbo].[audit_Repository]"; break;
    case TableTypes.Users: tableType = "[dbo].[audit_Users]"; break;
    // This case puts a WHERE clause after the table name, so only rows with an XmlQuery are
    // counted.
    case TableTypes.RepositoryRepOnly: tableType = "[dbo].[audit_Repository] WHERE XmlQuery IS NOT NULL"; break;
    default: throw new NotImplementedException();
}
object o = db.ExecuteSql("SELECT COUNT(*) FROM " + tableType);
return (int)o;

}


public static string GenRandomName()
{
    Random rnd = new Random();
    string ret = "";
    // Next(9) adds one digit from 0 to 8 on each pass, so the result is exactly 24 digits long.
    while (ret.Length < 24)
       ret += rnd.Next(9);
    return ret;
}

public static Guid GetUserGuid(string username, string domain)
{
    int strSize = 200;
    SqlDbType sqlVarChar = SqlDbType.VarChar;

    // The password hash is built from an empty string, and the procedure's scalar result is cast
    // to Guid.
    SqlParameter[] p = new SqlParameter[]
    {
        db.BldParam("@UserName", sqlVarChar, strSize, username),
        db.BldParam("@PasswordHash", sqlVarChar, strSize, PasswordHash.CreateHash("")),
        db.BldParam("@Flag", SqlDbType.Int, 7),
        db.BldParam("@Output", SqlDbType.Bit, 1),
        db.BldParam("@MobileAlias", sqlVarChar, strSize, ""),
        db.BldParam("@Domain", sqlVarChar, strSize, domain),
        db.BldParam("@WinUser", sqlVarChar, strSize, "")
    };

    object o = db.ExecStoredProcedureScalar("[dbo].[spDml_audit_Users]", p);
    return (Guid)o;
}

public static Guid? GetFolderGuid(Guid userGuid, string repoName)
{
    string sql =
        "SELECT TOP 1 [IdRepository] FROM [CubePlayerDW].[dbo].[audit_Repository] WHERE [RepositoryName] = '" + EscapeSql(repoName) + "' AND [OwnerId] = '" + userGuid + "'";
    object o = db.ExecuteSql(sql);
    return (Guid)o;
}

public static OldNode GetNode(OldNode n)
{
    // The parent condition is added only when ParentId has a value; without it, rows under any
    // parent match.
    string sql =
        "SELECT TOP 1 * FROM [CubePlayerDW].[dbo].[audit_Repository] WHERE [RepositoryName] = '" + EscapeSql(n.Caption) + "' AND [OwnerId] = '" + n.OwnerId + "'" +
            (!n.ParentId.HasValue ? "" : " AND [GroupRepositoryId] = '" + n.ParentId + "'");
    object o = db.ExecuteSqlDT(sql);
    // A DBNull parent column becomes Guid.Empty, and the check below turns that back into a null
    // ParentId.
    Guid parentId = ((DataTable)o).Rows[0]["GroupRepositoryId"] is DBNull ? Guid.Empty : (Guid)((DataTable)o).Rows[0]["GroupRepositoryId"];
    OldNode result = new OldNode()
    {
        Identifier = (Guid)((DataTable)o).Rows[0]["IdRepository"],
        Caption = (string)((DataTable)o).Rows[0]["RepositoryName"],
        OwnerId = (Guid)((DataTable)o).Rows[0]["OwnerId"]
    };
    if (parentId == Guid.Empty)
        result.ParentId = null;
    else
        result.ParentId = parentId;
    return result;
}

private static string EscapeSql(string value)
{
    // Doubles each single quote so the value fits inside a quoted SQL literal; null stays null.
    return value == null ? null : value.Replace("'", "''");
}



    }
}
