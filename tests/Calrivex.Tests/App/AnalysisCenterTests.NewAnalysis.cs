using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.Olap;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Tests.Olap;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// Home › New: its New button makes an OLAP connection to the stand-in, which is kept in
        /// the repository, and the new analysis on it opens the designer on its cube.
        /// </summary>
        [Test, Timeout(120000)]
        public void NewConnectionIsKeptAndTheNewAnalysisOnItShowsTheCube()
        {
            bool asked = false, made = false;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                FrmConnectionProperties connection = System.Windows.Forms.Application.OpenForms.OfType<FrmConnectionProperties>().FirstOrDefault();
                FrmAnalysisProperties properties = System.Windows.Forms.Application.OpenForms.OfType<FrmAnalysisProperties>().FirstOrDefault();
                if (connection != null)
                {
                    // The server, catalog and cube of the stand-in, as typed into the grid.
                    OlapConnectionData data = WinControls.WinControlsFixture.Find<PropertyGrid>(connection).SelectedObject as OlapConnectionData;
                    if (data != null)
                    {
                        data.Caption = "Sample sales";
                        data.Server = OlapServerFixture.Url;
                        data.Database = "Sample";
                        data.Cube = "Sales";
                    }
                    connection.AcceptButton.PerformClick();
                    made = true;
                }
                else if (properties != null && !asked)
                {
                    asked = true;
                    properties.BeginInvoke(new System.Action(() => ((Button)properties.Controls["btnNew"]).PerformClick()));
                }
                else if (properties != null && made)
                {
                    answer.Stop();
                    (properties.ConnectionData != null ? properties.AcceptButton : properties.CancelButton).PerformClick();
                }
            };
            try
            {
                answer.Start();
                // The button part of the split button, as a click on its face.
                Views(window).OfType<ToolStripSplitButton>().First(v => v.Tag == Field<object>("rsbNew")).PerformButtonClick();
            }
            finally
            {
                answer.Dispose();
            }
            // Kept on disk, as a restarted program reads it.
            OlapConnectionData kept = new RendaraRepository().GetAll<OlapConnectionData>().Single(c => c.Caption == "Sample sales");
            try
            {
                Assert.That(kept.ToString(), Is.EqualTo(OlapServerFixture.Url + "/Sample/Sales"));
                AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
                WaitFor(() => WinControls.WinControlsFixture.Find<TreeView>(center.SelectedCubeBrowser).Nodes.Cast<TreeNode>().Any(n => n.Text == "Measures"));
            }
            finally
            {
                RENDARA.Repository.Delete(kept);
            }
        }
    }
}
