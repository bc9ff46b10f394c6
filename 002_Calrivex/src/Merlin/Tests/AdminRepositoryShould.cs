/*
 * NUnit tests that drive SqlRepositoryAdmin against the repository at RepositoryServers.Sql, using
 * the fixed account foo with password bar. Each test constructs its own admin, creates a user,
 * group or folder, checks it through the admin's listing properties and then removes it. The tests
 * therefore expect the database to start without these items, and they leave it that way when
 * every step passes. Several tests also rely on an existing account named otheruser.
 */
using NUnit.Framework;
using System;
using System.Linq;


namespace Calrivex.Merlin.Tests
{
/// <summary>
/// Test for checking run properly Administrator window functions.
/// </summary>
    public class AdminRepositoryShould
    {
        /// <summary>
        /// The tests require this account to exist and to pass IsAdministrator.
        /// </summary>
        public const string USER_USERNAME = "foo";
        public const string USER_PASSWORD = "bar";

        [Test]
        public void DistinguishAdmin()
        {
            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(USER_USERNAME, USER_PASSWORD, RepositoryServers.Sql);
            Assert.IsTrue(admin.IsAdministrator());
            // otheruser must exist and log in, yet construction is expected to fail with
            // err_xx535. Foo with a wrong password is expected to fail with err_xx534.
            Assert.That(() => new SqlRepositoryAdmin("otheruser", "<user-password>", RepositoryServers.Sql),
                Throws.Exception.With.Message.EqualTo("err_xx535"));
            Assert.That(() => new SqlRepositoryAdmin(USER_USERNAME, "wrong", RepositoryServers.Sql),
                Throws.Exception.With.Message.EqualTo("err_xx534"));
        }
        [Test]
        public void CreateAndDeleteUser()
        {
            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(USER_USERNAME, USER_PASSWORD, RepositoryServers.Sql);
            Assert.IsTrue(admin.CreateUser("newuser", "newpassword"));
            User user = admin.UsersInRepository.Find(u => u.UserName == "newuser");
            Assert.IsNotNull(user);
            // The new user can sign in to the repository.
            Assert.IsTrue(new SqlDbSource("newuser", "newpassword", RepositoryServers.Sql).IsAuthenticated);

            admin.DeleteUser(user);
            Assert.IsNull(admin.UsersInRepository.Find(u => u.UserName == "newuser"));
        }
        [Test]
        public void CreteAndDeleteGourp()
        {
            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(USER_USERNAME, USER_PASSWORD, RepositoryServers.Sql);
            Assert.IsTrue(admin.CreateGroup(new Role { RoleName = "new group" }));
            Role group = admin.GroupsInRepository.Find(g => g.RoleName == "new group");
            Assert.IsNotNull(group);
            // The user is removed from the group before the group is deleted.
            User user = admin.UsersInRepository.Find(u => u.UserName == "otheruser");
            Assert.IsTrue(admin.AddUserToGroup(user, group));
            Assert.IsTrue(admin.UsersInRepository.Find(u => u.UserName == "otheruser").UserGroups.Any(g => g.RoleName == "new group"));
            Assert.IsTrue(admin.RemoveUserFromGroup(user, group));

            Assert.IsTrue(admin.DeleteGroup(group));
            Assert.IsNull(admin.GroupsInRepository.Find(g => g.RoleName == "new group"));
        }
        [Test]
        public void SetAndRemovePrivilagesToNodeForGroup()
        {
            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(USER_USERNAME, USER_PASSWORD, RepositoryServers.Sql);
            Node node = CreateFolder(admin, "folder for a group");
            // Per the assertions, the second NodeAccess flag controls Write: (true, true, false)
            // grants it, and the later AlterPrivileges call with (true, false, false) clears it.
            Assert.IsTrue(admin.ShareNodeWithGroup(node, "Administrator", new NodeAccess(Guid.Empty, true, true, false)));
            Privileges privilege = admin.PrivilegesInRepository.Find(p => p.Node.Identifier == node.Identifier);
            Assert.IsTrue(privilege.IsGroup && privilege.PrivilegeHolderName == "Administrator" && privilege.Node.Permissions.Write);

            Assert.IsTrue(admin.AlterPrivileges(privilege.Identifier, new NodeAccess(Guid.Empty, true, false, false)));
            Assert.IsFalse(admin.PrivilegesInRepository.Find(p => p.Node.Identifier == node.Identifier).Node.Permissions.Write);

            // The privilege is removed before the folder is deleted, and Find then returns null
            // for that node.
            Assert.IsTrue(admin.RemovePrivilage(privilege.Identifier));
            Assert.IsNull(admin.PrivilegesInRepository.Find(p => p.Node.Identifier == node.Identifier));
            admin.Repository.Delete(node);
        }
        [Test]
        public void SetAndRemovePrivilagesToNodeForUser()
        {
            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(USER_USERNAME, USER_PASSWORD, RepositoryServers.Sql);
            Node node = CreateFolder(admin, "folder for a user");
            // Grants read only. The assertion checks that IsGroup is false and that the holder
            // name is the user's.
            Assert.IsTrue(admin.ShareNodeWithUser(node, "otheruser", new NodeAccess(Guid.Empty, true, false, false)));
            Privileges privilege = admin.PrivilegesInRepository.Find(p => p.Node.Identifier == node.Identifier);
            Assert.IsTrue(!privilege.IsGroup && privilege.PrivilegeHolderName == "otheruser" && privilege.Node.Permissions.Read);

            Assert.IsTrue(admin.RemovePrivilage(privilege.Identifier));
            Assert.IsNull(admin.PrivilegesInRepository.Find(p => p.Node.Identifier == node.Identifier));
            admin.Repository.Delete(node);
        }

        /// <summary>
        /// A folder at the top of the administrator's repository in the database.
        /// </summary>
        private static Node CreateFolder(SqlRepositoryAdmin admin, string caption)
        {
            // Creates the folder under a fresh RootNode, which stores it with a null parent.
            // Node.LastCreated is read straight after Create to get the new node.
            RootNode root = new RootNode("root", admin.Repository.Settings.Source);
            admin.Repository.Create(caption, null, root);
            return Node.LastCreated;
        }        
    }
}
