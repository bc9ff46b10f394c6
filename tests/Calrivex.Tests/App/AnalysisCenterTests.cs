using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using Calrivex.AC.Center;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Objects;
using Calrivex.Merlin;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    /// <summary>
    /// The Analysis Center's main window behind its licence check: the window is made and the
    /// engine started as Init does once the licence is valid, then loaded as the program loads it,
    /// with the repository set to a disk repository holding a report on the OLAP stand-in's cube.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public partial class AnalysisCenterTests
    {
        private const string Mdx = "SELECT {[Measures].[Amount]} ON 0, NON EMPTY {[Geography].[Geography].[Country].Members} ON 1 FROM [Sales]";

        private string folder;
        private ACSettings settings;
        private ACSettings kept;
        private FrmAnalysisCenter window;

        [SetUp]
        public void Open()
        {
            folder = Path.Combine(Path.GetTempPath(), "calrivex-app-" + Guid.NewGuid());
            string settingsFolder = Path.Combine(folder, "settings");
            string data = Path.Combine(folder, "data");
            Directory.CreateDirectory(settingsFolder);
            Directory.CreateDirectory(data);

            try
            {
                window = new FrmAnalysisCenter();
                // Init's part after the licence loop.
                Call("StartEngine");

                // A repository on disk with one report on the sample cube, set as the program's
                // repository (what the repository wizard leaves in the settings).
                NeoRepo repo = new NeoRepo(new RepositorySettings(new FileSystemSource(settingsFolder)));
                RootNode root = repo.AddFileSystemRoot("Reports", data);
                Report report = WinControls.WinControlsFixture.Report(Mdx);
                report.Name = report.Caption = "Sales by country";
                Assert.That(repo.Create("Sales by country", report, root), Is.True);
                // The user's settings are the engine's; the test's changes are undone at the end.
                settings = (ACSettings)RENDARA.Instance.ActiveConfiguration.AppSettings;
                kept = new ACSettings();
                kept.Init();
                settings.RecentDocuments = new StringCollection();
                settings.SideBarShow = true;
                settings.LanguageCode = "en-US";
                settings.IsRepoConfigured = true;
                settings.RepositoryType = LocationTypeEnum.Disk;
                settings.DefaultFSRepoSettingsLocation = settingsFolder;

                // The rest of the start, as FrmAnalysisCenterLoad_Test runs it after Init.
                Call("LoadWindow");
                // Init's end: the splash closes and the ribbon is enabled.
                Field<Form>("frmSplash").Close();
                Field<C1Ribbon>("ribbon").Enabled = true;
                window.Show();
                System.Windows.Forms.Application.DoEvents();
            }
            catch
            {
                Close();
                throw;
            }
        }

        [TearDown]
        public void Close()
        {
            // The program's own close: FormClosing saves the settings and stops the engine.
            if (window != null)
            {
                if (kept != null)
                    Copy(kept, settings);
                window.Close();
                window.Dispose();
            }
            if (RENDARA.Instance != null)
                RENDARA.Stop();
            if (kept != null)
                Restore();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Puts back the settings as they were before the test.
        /// </summary>
        private void Restore()
        {
            ACSettings saved = new ACSettings();
            saved.Init();
            Copy(kept, saved);
            saved.Save();
        }

        private static void Copy(ACSettings from, ACSettings to)
        {
            foreach (FieldInfo f in typeof(ACSettings).GetFields(BindingFlags.Public | BindingFlags.Instance))
                f.SetValue(to, f.GetValue(from));
        }

        /// <summary>
        /// A click on the view of a ribbon item reaches the window's handler: the side bar button
        /// shows or hides the navigation bar as it is pressed or not.
        /// </summary>
        [Test, Timeout(60000)]
        public void RibbonClickReachesTheWindowsHandler()
        {
            C1NavBar navBar = Field<C1NavBar>("c1NavBar1");
            RibbonToggleButton sidebar = Field<RibbonToggleButton>("rtSidebar");
            Click("rtSidebar");
            Assert.That(navBar.Visible, Is.EqualTo(sidebar.Pressed));
            bool shown = navBar.Visible;
            Click("rtSidebar");
            Assert.That(navBar.Visible, Is.Not.EqualTo(shown));
            Assert.That(navBar.Visible, Is.EqualTo(sidebar.Pressed));
        }

        /// <summary>
        /// The application configuration opens the defaults of new reports from the program's
        /// settings; the value format chosen there is saved with them.
        /// </summary>
        [Test, Timeout(60000)]
        public void ApplicationConfigurationSavesTheDefaultsOfNewReports()
        {
            settings.Formatting = 0;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.OfType<Lib.WinControls.Forms.FrmConfiguration>().FirstOrDefault();
                if (dialog == null)
                    return;
                answer.Stop();
                TabPage defaults = dialog.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Single();
                defaults.Controls.OfType<ComboBox>().Last().SelectedIndex = 3;
                dialog.AcceptButton.PerformClick();
            };
            answer.Start();
            Click("rbApplicationConfiguration");
            answer.Dispose();
            ACSettings saved = new ACSettings();
            saved.Init();
            Assert.That(saved.Formatting, Is.EqualTo(3));
        }

        private object Call(string method)
        {
            try
            {
                return typeof(FrmAnalysisCenter).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null).Invoke(window, null);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        private T Field<T>(string name)
        {
            return (T)typeof(FrmAnalysisCenter).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
        }

        /// <summary>
        /// Clicks the shown view of a ribbon item, as the user does.
        /// </summary>
        private void Click(string item)
        {
            RibbonItem ribbonItem = Field<RibbonItem>(item);
            ToolStripItem view = Views(window).FirstOrDefault(v => v.Tag == ribbonItem);
            Assert.That(view, Is.Not.Null, item + " is not shown");
            view.PerformClick();
            System.Windows.Forms.Application.DoEvents();
        }

        private static System.Collections.Generic.IEnumerable<ToolStripItem> Views(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                ToolStrip strip = c as ToolStrip;
                if (strip != null)
                    foreach (ToolStripItem item in Views(strip.Items))
                        yield return item;
                foreach (ToolStripItem item in Views(c))
                    yield return item;
            }
        }

        private static System.Collections.Generic.IEnumerable<ToolStripItem> Views(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                ToolStripDropDownItem dd = item as ToolStripDropDownItem;
                if (dd != null)
                    foreach (ToolStripItem inner in Views(dd.DropDownItems))
                        yield return inner;
            }
        }
    }
}
