using System;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.Objects;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Controls;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Merlin;
using Calrivex.Merlin.Tests;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    /// <summary>
    /// The repository configuration wizard sets up the repository panel on this machine's servers,
    /// which .ci/run starts: PostgreSQL (CALRIVEX_REPO_SQL) and Apache WebDAV
    /// (CALRIVEX_REPO_WEBDAV), both on 127.0.0.1 by default.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class RepositoryWizardTests
    {
        private static readonly string Sql = RepositoryServers.Sql;
        private static readonly string WebDav = RepositoryServers.WebDav;

        private Form host;
        private RepositoryExplorerControl explorer;
        private DefaultRepositorySettings kept;

        [OneTimeSetUp]
        public void RepositoryUser()
        {
            // The database repository's account the wizard logs in with.
            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(Sql);
            if (!admin.UsersInRepository.Any(u => u.UserName == "foo"))
            {
                admin.CreateUser("foo", "bar");
                admin.AddUserToGroup(admin.UsersInRepository.Find(u => u.UserName == "foo"), admin.GroupsInRepository.Find(g => g.RoleName == "Administrator"));
            }
        }

        [SetUp]
        public void Open()
        {
            host = new Form();
            explorer = new RepositoryExplorerControl() { Dock = DockStyle.Fill };
            explorer.SetRepositorySettings += s => kept = s;
            host.Controls.Add(explorer);
            host.Show();
        }

        [TearDown]
        public void Close()
        {
            host.Dispose();
        }

        /// <summary>
        /// Runs the wizard as the explorer does, choosing the repository type on the second page
        /// and filling the third before going on to the end.
        /// </summary>
        private void RunWizard(Action<WizardStep_2> choose, Action<FrmRepoConfWizard> fill)
        {
            using (FrmRepoConfWizard wizard = new FrmRepoConfWizard())
            {
                wizard.DefaultSettings = new DefaultRepositorySettings() { DatabaseConnectionString = Sql, SharepointLocation = WebDav };
                wizard.InitRepository += explorer.LoadRepository;
                wizard.Show(host);
                Button next = (Button)wizard.Controls.Find("btnNext", true)[0];
                next.PerformClick();
                choose((WizardStep_2)wizard.Pages[1]);
                next.PerformClick();
                fill(wizard);
                next.PerformClick();
                next.PerformClick();
            }
        }

        [Test, Timeout(120000)]
        public void ConfiguresAWebDavRepository()
        {
            RunWizard(step => step.RbWebDAVSource.Checked = true, wizard =>
            {
                WizardStep_3c step = (WizardStep_3c)wizard.Pages[4];
                Assert.That(step.SharepointAddress, Is.EqualTo(WebDav));
                step.Username = "sampleuser";
                step.Password = "<webdav-password>";
                step.AddDefaultLocation = true;
            });

            Assert.That(kept.LocationType, Is.EqualTo(LocationTypeEnum.WebDAV));
            Assert.That(new[] { kept.SharepointLocation, kept.WinUsername }, Is.EqualTo(new[] { WebDav, "sampleuser" }));
            Assert.That(explorer.NeoRepository.Settings.sType, Is.EqualTo(LocationTypeEnum.WebDAV));
            RootNode root = explorer.NeoRepository.Settings.First(r => r.SourceType == LocationTypeEnum.WebDAV);

            // The root works: a folder made in it is there when the root is read again.
            explorer.CreateFolder(root);
            string caption = Node.LastCreated.Caption;
            Assert.That(((Node)explorer.NeoRepository.Open(root)).Any(n => n.Caption == caption && n.Type == NodeType.Folder), Is.True);
            explorer.NeoRepository.Delete(((Node)explorer.NeoRepository.Open(root)).First(n => n.Caption == caption));
        }

        [Test, Timeout(120000)]
        public void ConfiguresADatabaseRepository()
        {
            // The account has no roots yet, so the wizard's default root is added.
            SqlDbSource account = new SqlDbSource("foo", "bar", Sql);
            account.SaveSettings(new RepositorySettings(account));
            RunWizard(step => step.RbSqlSource.Checked = true, wizard =>
            {
                WizardStep_3b step = (WizardStep_3b)wizard.Pages[3];
                Assert.That(step.ConnectionString, Is.EqualTo(Sql));
                step.Username = "foo";
                step.Password = "bar";
                step.CreateDefaultRepoNode = true;
            });

            Assert.That(kept.LocationType, Is.EqualTo(LocationTypeEnum.Server));
            Assert.That(new[] { kept.DatabaseConnectionString, kept.dbUsername }, Is.EqualTo(new[] { Sql, "foo" }));
            Assert.That(explorer.NeoRepository.Settings.sType, Is.EqualTo(LocationTypeEnum.Server));
            RootNode root = explorer.NeoRepository.Settings.Single(r => r.SourceType == LocationTypeEnum.Server);

            // The root works: a folder made in it is there when the root is read again.
            Assert.That(explorer.NeoRepository.Create("Wizard folder", null, root), Is.True);
            explorer.NeoRepository.Delete(((Node)explorer.NeoRepository.Open(root)).First(n => n.Caption == "Wizard folder"));
        }
    }
}
