using System.IO;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;
using Calrivex.XmlSerialization;
using NUnit.Framework;

namespace Calrivex.Merlin.Tests
{
    public partial class NeoRepoShould
    {
        /// <summary>
        /// The user cuts one document, then copies another and pastes that: the paste is a plain
        /// copy, so the copied document stays where it was.
        /// </summary>
        [Test]
        public void CopyAfterCutKeepsTheCopiedDocument()
        {
            NeoRepo repo = new NeoRepo(new RepositorySettings(new FileSystemSource(RepositoryServers.Settings("cut then copy"))));
            string caption = "diskSourceForCutThenCopy";
            repo.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, RepositoryServers.Folder("cut then copy files"));
            RootNode rn = repo.Settings.Find(r => r.Caption == caption);
            try
            {
                OmniProject op = new Deserializer().DesirializeComposite(new DocumentLocation(RepositoryServers.CompositeAnalysis, LocationTypeEnum.Disk));
                repo.Create("cut analysis", op, rn);
                repo.Create("copied analysis", op, rn);
                repo.Create("target", null, rn);
                repo.Open(rn);
                Node copied = rn.Find(n => n.Caption == "copied analysis");

                repo.Cut(rn.Find(n => n.Caption == "cut analysis"), false);
                repo.Copy(copied);
                repo.Paste(rn.Find(n => n.Caption == "target"));

                Assert.That(File.Exists(copied.Path), Is.True);
                repo.Open(rn);
                Assert.That(rn.Find(n => n.Caption == "copied analysis"), Is.Not.Null);
            }
            finally
            {
                repo.RemoveRoot(rn, false);
            }
        }
    }
}
