using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Controls;
using NUnit.Framework;
using Icon = Calrivex.Lib.WinControls.Repository.Controls.Icon;

namespace Calrivex.Tests.WinControls
{
    /// <summary>
    /// The desktop view of a repository folder on disk.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class DesktopFolderTests
    {
        private string folder;
        private Form host;

        [SetUp]
        public void Open()
        {
            folder = Path.Combine(Path.GetTempPath(), "calrivex-desktop-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(folder, "Sub"));
            System.IO.File.WriteAllText(Path.Combine(folder, "Notes.txt"), "notes");
            host = new Form() { ClientSize = new Size(600, 400) };
            host.Show();
        }

        [TearDown]
        public void Close()
        {
            host.Dispose();
            Directory.Delete(folder, true);
        }

        private DesktopFolder Show(Folder item)
        {
            host.Controls.Clear();
            DesktopFolder desktop = new DesktopFolder() { Dock = DockStyle.Fill };
            host.Controls.Add(desktop);
            desktop.Object = item;
            return desktop;
        }

        private static Icon IconOf(Desktop desktop, string name)
        {
            return desktop.Controls.OfType<Icon>().Single(i => i.Object.Name == name);
        }

        [Test, Timeout(60000)]
        public void ShowsTheFolderMakesANewFolderAndKeepsWhereIconsWereMoved()
        {
            DesktopFolder desktop = Show(new Folder(folder));
            Assert.That(desktop.Controls.OfType<Icon>().Select(i => i.Object.Name), Is.EquivalentTo(new[] { "Sub", "Notes.txt" }));

            desktop.NewFolder();
            Assert.That(Directory.Exists(Path.Combine(folder, "New Folder")), Is.True);
            Assert.That(desktop.Controls.OfType<Icon>().Count(), Is.EqualTo(3));

            // Icons on the grid do not overlap.
            Rectangle[] bounds = desktop.Controls.OfType<Icon>().Select(i => i.Bounds).ToArray();
            Assert.That(bounds.Any(a => bounds.Any(b => a != b && a.IntersectsWith(b))), Is.False);

            Point moved = new Point(368, 160);
            IconOf(desktop, "Notes.txt").Location = moved;
            desktop.Object = (Folder)desktop.Object["Sub"];
            Assert.That(desktop.Controls.OfType<Icon>(), Is.Empty);
            desktop.Back();
            Assert.That(IconOf(desktop, "Notes.txt").Location, Is.EqualTo(moved));

            // The layout was written when the desktop left the folder, so a new view of it reads it.
            desktop = Show(new Folder(folder));
            Assert.That(IconOf(desktop, "Notes.txt").Location, Is.EqualTo(moved));
        }
    }
}
