using System;
using System.IO;
using System.Linq;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;
using Independentsoft.Webdav;
using NUnit.Framework;

namespace Calrivex.Merlin.Tests
{
    /// <summary>
    /// Where the repository tests find this machine's servers, which .ci/run starts (the addresses
    /// come from CALRIVEX_REPO_SQL and CALRIVEX_REPO_WEBDAV, on 127.0.0.1 by default), and their
    /// folders. Before the tests it empties the temporary folders and the WebDAV collection,
    /// makes the repository users anew (foo, an administrator, and otheruser) and writes the
    /// composite analysis the tests store.
    /// </summary>
    [SetUpFixture]
    public class RepositoryServers
    {
        public static readonly string Sql = Environment.GetEnvironmentVariable("CALRIVEX_REPO_SQL")
            ?? "Host=127.0.0.1;Port=5432;Database=calrivex_repo;Username=calrivex;Password=calrivex";
        public static readonly string WebDav = Environment.GetEnvironmentVariable("CALRIVEX_REPO_WEBDAV")
            ?? "http://127.0.0.1:8085/repo/";

        private static readonly string root = Path.Combine(Path.GetTempPath(), "calrivex-repo-tests");

        public static string Folder(string name)
        {
            return Path.Combine(root, name);
        }

        /// <summary>
        /// A settings file in its own folder, named as FileSystemSource requires.
        /// </summary>
        public static string Settings(string folder)
        {
            Directory.CreateDirectory(Folder(folder));
            return Folder(folder) + "\\Settings.xml";
        }

        public static string CompositeAnalysis
        {
            get { return Folder("composite.analysis"); }
        }

        [OneTimeSetUp]
        public void Prepare()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            Directory.CreateDirectory(root);
            new Calrivex.XmlSerialization.Serializer().SerializeComposit(new OmniProject(), CompositeAnalysis);

            Resource dav = DirectoryWalker.WebDavInit(new DocumentLocation(WebDav, LocationTypeEnum.WebDAV) { User = "sampleuser", Password = "<webdav-password>" });
            foreach (ResourceInfo member in dav.List(WebDav, new PropertyName[0]).Where(m => m.Address.TrimEnd('/') != WebDav.TrimEnd('/')))
                dav.Delete(member.Address);

            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(Sql);
            foreach (User user in admin.UsersInRepository.Where(u => u.UserName == "foo" || u.UserName == "otheruser" || u.UserName == "newuser"))
                admin.DeleteUser(user);
            admin.CreateUser("foo", "bar");
            admin.CreateUser("otheruser", "<user-password>");
            admin.AddUserToGroup(admin.UsersInRepository.Find(u => u.UserName == "foo"), admin.GroupsInRepository.Find(g => g.RoleName == "Administrator"));
        }
    }
}
