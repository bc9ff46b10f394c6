using Calrivex.Lib.Objects;
using NUnit.Framework;

namespace Calrivex.Merlin.Tests
{
    public partial class NeoRepoShould
    {
        /// <summary>
        /// The user saves two designer documents in one disk folder: each has an identifier of its
        /// own, when saved and when the folder is listed again, so each is found by it.
        /// </summary>
        [Test]
        public void DesignerDocumentsInOneFolderKeepTheirOwnIdentifiers()
        {
            NeoRepo repo = new NeoRepo(new RepositorySettings(new FileSystemSource(RepositoryServers.Settings("designer documents"))));
            string caption = "diskSourceForDesignerDocuments";
            repo.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, RepositoryServers.Folder("designer documents files"));
            RootNode rn = repo.Settings.Find(r => r.Caption == caption);
            try
            {
                repo.SaveAsString("first", "<first/>", NodeType.Designer, rn);
                repo.SaveAsString("second", "<second/>", NodeType.Designer, rn);
                Assert.That(rn.Find(n => n.Caption == "second").Identifier, Is.Not.EqualTo(rn.Find(n => n.Caption == "first").Identifier));

                repo.Open(rn);
                Node second = rn.Find(n => n.Caption == "second");
                Assert.That(second.Identifier, Is.Not.EqualTo(rn.Find(n => n.Caption == "first").Identifier));
                Assert.That(repo.GetNode(second.Identifier), Is.SameAs(second));
            }
            finally
            {
                repo.RemoveRoot(rn, false);
            }
        }
    }
}
