using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Objects;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Merlin;
using Calrivex.Merlin.Tests;
using NUnit.Framework;

namespace Calrivex.Tests.WinControls
{
    /// <summary>
    /// The repository panel over a repository on disk, in a temporary folder.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class RepositoryExplorerTests
    {
        private string folder;
        private Form host;
        private RepositoryExplorerControl explorer;

        [SetUp]
        public void Open()
        {
            folder = Path.Combine(Path.GetTempPath(), "calrivex-explorer-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(folder, "settings"));
            host = new Form();
            explorer = new RepositoryExplorerControl() { Dock = DockStyle.Fill };
            host.Controls.Add(explorer);
            host.Show();
        }

        [TearDown]
        public void Close()
        {
            host.Dispose();
            Directory.Delete(folder, true);
        }

        [Test, Timeout(120000)]
        public void SavesAnAnalysisIntoANewFolderAndOpensItAgain()
        {
            DefaultRepositorySettings kept = null;
            explorer.SetRepositorySettings += s => kept = s;
            string data = Path.Combine(folder, "data");
            explorer.LoadRepository(new FileSystemSource(Path.Combine(folder, "settings")),
                new DefaultRepositorySettings() { LocationType = LocationTypeEnum.Disk, AddDefaultRootNode = true, DefaultRootLocation = data });

            Assert.That(kept, Is.Not.Null);
            RootNode root = explorer.NeoRepository.Settings.Single();
            Assert.That(root.Path.TrimEnd('\\'), Is.EqualTo(data));

            explorer.CreateFolder(root);
            Node created = Node.LastCreated;
            Assert.That(Directory.Exists(created.Path), Is.True);

            Report report = new Report("Sales by country", "SELECT {[Measures].[Amount]} ON COLUMNS FROM [Sales]", "127.0.0.1", "Sales DW", "Sales");
            // As the program does: the save dialog's repository button opens the repository save
            // form, where the folder is picked and the name kept.
            using (FrmSaveToDialog dialog = new FrmSaveToDialog(null, explorer, report))
            {
                dialog.Show(host);
                ((Button)dialog.Controls.Find("btnChooseRepo", true)[0]).PerformClick();
            }
            using (FrmSaveToRepository save = System.Windows.Forms.Application.OpenForms.OfType<FrmSaveToRepository>().Single())
            {
                save.Folder = created;
                Assert.That(save.Save(), Is.True);
            }

            Node saved = ((Node)explorer.NeoRepository.Open(created)).Single();
            IAnalysisDocumentAC shown = null;
            explorer.OnShowAnalysisRequest += (sender, document) => shown = document;
            explorer.OpenNode(saved);

            Assert.That(saved.Caption, Is.EqualTo("Sales by country"));
            Assert.That(shown, Is.Not.Null);
            Assert.That(shown.Name, Is.EqualTo("Sales by country"));

            // Saving again writes over the node the host says the analysis came from.
            explorer.OnSaveAnalysisToRepo += (sender, e) => saved;
            report.Name = "Sales by region";
            explorer.SaveAnalysis(report, false, false);
            explorer.OpenNode(saved);
            Assert.That(shown.Name, Is.EqualTo("Sales by region"));
            Assert.That(Directory.GetFiles(created.Path), Has.Length.EqualTo(1));
        }

        [Test, Timeout(120000)]
        public void ShowsWhatIsSharedWithTheUserEachTimeItIsOpened()
        {
            // otheruser shares a folder of his with foo.
            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(RepositoryServers.Sql);
            if (!admin.UsersInRepository.Any(u => u.UserName == "foo"))
                admin.CreateUser("foo", "bar");
            if (!admin.UsersInRepository.Any(u => u.UserName == "otheruser"))
                admin.CreateUser("otheruser", "<user-password>");
            NeoRepo other = new NeoRepo(new RepositorySettings(new SqlDbSource("otheruser", "<user-password>", RepositoryServers.Sql)));
            RootNode root = other.AddSqlDbRoot("Others", "otheruser", "<user-password>", RepositoryServers.Sql);
            other.Create("Shared by other", null, root);
            Node shared = Node.LastCreated;
            admin.ShareNodeWithUser(shared, "foo", new NodeAccess(Guid.Empty, true, false, false));
            try
            {
                explorer.LoadRepository(new SqlDbSource("foo", "bar", RepositoryServers.Sql), null);
                using (FrmLoadFromRepository load = new FrmLoadFromRepository(explorer, null))
                {
                    load.Show(host);
                    TreeNode tn = load.Controls.OfType<TreeView>().Single().Nodes.Cast<TreeNode>().Single(n => n.Tag == explorer.NeoRepository.SharedNodes);
                    tn.Expand();
                    tn.Collapse();
                    tn.Expand();
                    Assert.That(tn.Nodes.Cast<TreeNode>().Select(n => n.Text), Does.Contain("Shared by other"));
                }
            }
            finally
            {
                other.Delete(shared);
                other.RemoveRoot(root);
            }
        }
    }
}
