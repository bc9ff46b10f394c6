using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.WinControls.Viewers;

namespace Calrivex.Lib.WinControls.Printing
{
    /// <summary>
    /// The print preview of a viewer: one page per report shown in it, the report's caption on
    /// top and the report's view (table and chart as on screen) fitted to the page below. Print
    /// sends the pages to the printer.
    /// </summary>
    public class FrmPrintPreview : Form
    {
        private AnalysisViewerControl viewer;
        private PrintDocument document = new PrintDocument();
        private PrintPreviewControl preview = new PrintPreviewControl();
        private List<Control> views = new List<Control>();
        private int page;

        public FrmPrintPreview(AnalysisViewerControl viewer)
        {
            this.viewer = viewer;
            Text = Language.WINCTRL_FrmPrntPrvw_Title;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(800, 600);
            ToolStrip bar = new ToolStrip();
            ToolStripItem print = bar.Items.Add(Language.GLBL_Print, null, print_Click);
            bar.Items.Add(Language.GLBL_Close, null, (s, e) => Close());
            document.DocumentName = viewer.Text;
            document.BeginPrint += (s, e) => page = 0;
            document.PrintPage += document_PrintPage;
            foreach (object c in viewer.ReportControls.Values)
                if (c is Control)
                    views.Add((Control)c);
            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                preview.Dock = DockStyle.Fill;
                preview.Document = document;
                preview.AutoZoom = true;
                Controls.Add(preview);
            }
            else
            {
                // Without a printer the pages are drawn on A4 sheets (at 100 dpi) shown one
                // below the other, and there is nothing to print to.
                print.Enabled = false;
                FlowLayoutPanel sheets = new FlowLayoutPanel();
                sheets.Dock = DockStyle.Fill;
                sheets.AutoScroll = true;
                sheets.FlowDirection = FlowDirection.TopDown;
                sheets.WrapContents = false;
                sheets.BackColor = SystemColors.AppWorkspace;
                page = 0;
                do
                {
                    Bitmap sheet = new Bitmap(827, 1169);
                    using (Graphics g = Graphics.FromImage(sheet))
                    {
                        g.Clear(Color.White);
                        PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169), null);
                        document_PrintPage(document, e);
                        if (!e.HasMorePages)
                            page = views.Count;
                    }
                    sheets.Controls.Add(new PictureBox() { Image = sheet, Size = sheet.Size, Margin = new Padding(12) });
                }
                while (page < views.Count);
                Controls.Add(sheets);
            }
            Controls.Add(bar);
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle area = e.MarginBounds;
            if (page < views.Count)
            {
                Control c = views[page];
                string caption = c is ReportViewerControl ? ((ReportViewerControl)c).Caption : c.Text;
                using (Font f = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
                {
                    e.Graphics.DrawString(caption ?? string.Empty, f, Brushes.Black, area.Location);
                    int top = (int)f.GetHeight(e.Graphics) + 8;
                    area = new Rectangle(area.X, area.Y + top, area.Width, area.Height - top);
                }
                if (c.Width > 0 && c.Height > 0)
                    using (Bitmap b = new Bitmap(c.Width, c.Height))
                    {
                        c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
                        if (Type.GetType("Mono.Runtime") != null)
                            DrawChildren(c, b, Point.Empty);
                        float scale = Math.Min(1f, Math.Min((float)area.Width / b.Width, (float)area.Height / b.Height));
                        e.Graphics.DrawImage(b, area.X, area.Y, b.Width * scale, b.Height * scale);
                    }
            }
            page++;
            e.HasMorePages = page < views.Count;
        }

        /// <summary>
        /// Mono's DrawToBitmap draws the control alone, not its child controls: the shown ones are
        /// drawn over it at their places, back to front, and theirs over them.
        /// </summary>
        private static void DrawChildren(Control parent, Bitmap b, Point at)
        {
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                Control c = parent.Controls[i];
                if (!c.Visible || c.Width <= 0 || c.Height <= 0)
                    continue;
                Rectangle r = new Rectangle(at.X + c.Left, at.Y + c.Top, c.Width, c.Height);
                c.DrawToBitmap(b, r);
                DrawChildren(c, b, r.Location);
            }
        }

        private void print_Click(object sender, EventArgs e)
        {
            using (PrintDialog d = new PrintDialog())
            {
                d.Document = document;
                if (d.ShowDialog(this) == DialogResult.OK)
                    document.Print();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                document.Dispose();
            base.Dispose(disposing);
        }
    }
}
