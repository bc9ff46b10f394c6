using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Printing;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Merlin;
using Calrivex.Tests.WinControls;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    public partial class AnalysisCenterTests
    {
        /// <summary>
        /// The print preview without a printer: the page shows the report's table as the table
        /// draws itself, not the report's caption alone.
        /// </summary>
        [Test, Timeout(120000)]
        public void PrintPreviewPageShowsTheReportsTable()
        {
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            RepositoryExplorerControl explorer = Field<RepositoryExplorerControl>("repositoryExplorerControl1");
            RootNode root = explorer.NeoRepository.Settings.Single();
            explorer.OpenNode(((Node)explorer.NeoRepository.Open(root)).Single(n => n.Caption == "Sales by country"));
            WaitForResult(center, null);
            // The colour the table draws most, white aside.
            OlapTableControl grid = WinControlsFixture.Find<OlapTableControl>(center);
            int colour;
            using (Bitmap own = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(own, new Rectangle(Point.Empty, grid.Size));
                colour = Pixels(own).Where(p => p != Color.White.ToArgb()).GroupBy(p => p).OrderByDescending(g => g.Count()).First().Key;
            }

            Click("rbPrint");
            FrmPrintPreview preview = null;
            WaitFor(() => (preview = System.Windows.Forms.Application.OpenForms.OfType<FrmPrintPreview>().FirstOrDefault()) != null);
            try
            {
                Bitmap page = (Bitmap)WinControlsFixture.Find<PictureBox>(preview).Image;
                Assert.That(Pixels(page).Count(p => p == colour), Is.GreaterThan(100));
            }
            finally
            {
                preview.Close();
            }
        }

        private static IEnumerable<int> Pixels(Bitmap b)
        {
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                    yield return b.GetPixel(x, y).ToArgb();
        }
    }
}
