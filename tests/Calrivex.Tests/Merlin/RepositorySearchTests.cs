using System;
using System.Linq;
using Calrivex.Lib;
using Calrivex.Lib.Objects;
using NUnit.Framework;

namespace Calrivex.Merlin.Tests
{
    [TestFixture]
    public class RepositorySearchTests
    {
        [Test]
        public void SeekerFindsADocumentByItsNameAndMetaData()
        {
            NeoRepo repo = new NeoRepo(new RepositorySettings(new SqlDbSource("otheruser", "<user-password>", RepositoryServers.Sql)));
            RootNode root = repo.AddSqlDbRoot("sqlSource", "otheruser", "<user-password>", RepositoryServers.Sql);
            OmniProject analysis = new Calrivex.XmlSerialization.Deserializer().DesirializeComposite(new Calrivex.Lib.Core.DocumentLocation(RepositoryServers.CompositeAnalysis, LocationTypeEnum.Disk));
            repo.Create("Quarterly sales", analysis, root);
            Node document = Node.LastCreated;
            document.Description = "Sales by region";
            document.KeyWords = new[] { "sales", "region" };
            Assert.That(repo.Update(document), Is.True);

            SqlRepositorySeeker seeker = new SqlRepositorySeeker(RepositoryServers.Sql, "otheruser", "<user-password>");
            Node found = seeker.Search("quarter", "", "", "", "by reg", "", "region", "Analysis", "", "", "", "", "", "").Single();
            Assert.That(found.Identifier, Is.EqualTo(document.Identifier));
            Assert.That(found.KeyWords, Is.EqualTo(new[] { "sales", "region" }));
            Assert.That(seeker.Search("", "monthly", "", "", "", "", "", "", "", "", "", "", "", ""), Is.Empty);

            repo.Delete(document);
            repo.RemoveRoot(root, false);
        }

        [Test]
        public void SettingsReadAfterAPasswordChangeOpenTheUsersOwnRootWithTheNewPassword()
        {
            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(RepositoryServers.Sql);
            foreach (User old in admin.UsersInRepository.Where(u => u.UserName == "pwuser"))
                admin.DeleteUser(old);
            admin.CreateUser("pwuser", "first");
            try
            {
                SqlDbSource source = new SqlDbSource("pwuser", "first", RepositoryServers.Sql);
                new RepositorySettings(source).Save();
                NeoRepo repo = new NeoRepo(new RepositorySettings(source));
                repo.AddSqlDbRoot("own", "pwuser", "first", RepositoryServers.Sql);
                admin.AlterPassword(admin.UsersInRepository.Find(u => u.UserName == "pwuser"), "second");

                RepositorySettings settings = new SqlDbSource("pwuser", "second", RepositoryServers.Sql).GetSettings();
                Assert.That(settings.Select(r => r.Caption + " " + r.Password), Is.EqualTo(new[] { "own second" }));
            }
            finally
            {
                foreach (User u in new SqlRepositoryAdmin(RepositoryServers.Sql).UsersInRepository.Where(u => u.UserName == "pwuser"))
                    admin.DeleteUser(u);
            }
        }
    }
}
