using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Printing;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Tests.Olap;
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
            OpenReport("Sales by country", null);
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

        /// <summary>
        /// The legacy formats opened as the ribbon's Open opens a file: the dynamic document, the
        /// static report and the dashboard show their figures, the cube's, and no error box.
        /// </summary>
        [Test, Timeout(120000)]
        public void OpensTheLegacyFormatsWithTheirFiguresAndNoErrorBox()
        {
            int boxes = 0;
            Timer close = new Timer { Interval = 100 };
            close.Tick += (sender, e) =>
            {
                foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    boxes++;
                    box.Close();
                }
            };
            close.Start();
            AnalysisCenterControl center = Field<AnalysisCenterControl>("analysisCenterControl1");
            int tables = 0;
            foreach (Tuple<string, int> document in new[] { Tuple.Create("Legacy doc.dyndoc-cfg", 1), Tuple.Create("Legacy static.sreport-cfg", 1), Tuple.Create("Legacy dashboard.dashboard-cfg", 2) })
            {
                string file = Path.Combine(folder, document.Item1);
                File.WriteAllText(file, File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "Services", "Data", document.Item1)).Replace("%URL%", OlapServerFixture.Url));
                center.LoadAnalysisFromFile(file);
                tables += document.Item2;
                WaitFor(() => WinControlsFixture.FindAll<OlapTableControl>(center).Count(g => g.Rows.Count > g.Rows.Fixed) == tables);
            }
            // A box comes through the engine's notifier: the window works a second more.
            System.Diagnostics.Stopwatch settle = System.Diagnostics.Stopwatch.StartNew();
            while (settle.ElapsedMilliseconds < 1000)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            close.Dispose();
            Assert.That(boxes, Is.EqualTo(0), "error boxes; Errors.log tells of them");

            // Amount by country (the dynamic document, the static report and the first panel) and
            // Quantity by category and year (the second panel), as the tables show them.
            Dictionary<string, double> figures = OlapServerFixture.Sums("Amount", "Geography", "Date").GroupBy(s => s.Key.Item1)
                .ToDictionary(g => g.Key + "|Amount", g => g.Sum(s => s.Value));
            foreach (KeyValuePair<Tuple<string, string>, double> s in OlapServerFixture.Sums("Quantity", "Product", "Date"))
                figures[s.Key.Item1 + "|" + s.Key.Item2] = s.Value;
            List<OlapTableControl> grids = WinControlsFixture.FindAll<OlapTableControl>(center);
            Assert.That(grids.Select(g => g.Rows.Count - g.Rows.Fixed), Is.EqualTo(new[] { 4, 3, 4, 3 }));
            foreach (OlapTableControl g in grids)
                for (int r = g.Rows.Fixed; r < g.Rows.Count; r++)
                    for (int c = g.Cols.Fixed; c < g.Cols.Count; c++)
                        Assert.That(double.Parse(g.GetDataDisplay(r, c).Replace(",", ""), CultureInfo.InvariantCulture),
                            Is.EqualTo(figures[g.GetDataDisplay(r, 0) + "|" + g.GetDataDisplay(0, c)]).Within(0.005));
        }

        private static IEnumerable<int> Pixels(Bitmap b)
        {
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                    yield return b.GetPixel(x, y).ToArgb();
        }
    }
}
