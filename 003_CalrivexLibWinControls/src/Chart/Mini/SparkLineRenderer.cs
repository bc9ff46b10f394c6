/*
 * Draws a spark line of the configured Y values, either straight onto a given Graphics or into a
 * PictureBox through GetGraphControl. Values are rounded to whole numbers, scaled between their
 * minimum (capped at zero) and their maximum, and joined left to right with a thin red pen.
 * Changing either drawing setting notifies through RaiseGraphSettingsChanged.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
namespace Calrivex.Lib.WinControls.Chart.Mini {
  internal class SparkLineRenderer : MiniChartRendererBase, IChartRenderer {
    internal SparkLineRenderer() { }

    #region fields
    private bool useAntialiasing = true;
    private int lineWidth = -1;
    #endregion

    #region properties
    internal bool UseAntialiasing {
      get { return useAntialiasing; }
      set { useAntialiasing = value; RaiseGraphSettingsChanged(); }
    }
    internal int LineWidth {
      get { return lineWidth; }
      set { lineWidth = value; RaiseGraphSettingsChanged(); }
    }
    #endregion

    #region IChartRenderer Members
    private CellRange ds;
    public CellRange RelevantCellRange { get => ds; set => ds = value; }

    public void Render(Graphics g, Rectangle cellBounds) {
      //Populate the data for the graph
      double[,] a = this.configuration.ValuesY;
      // The drawing area is shifted 2 pixels up and left and made 2 pixels smaller.
      Rectangle r = new Rectangle(cellBounds.X - 2, cellBounds.Y - 2, cellBounds.Width - 2, cellBounds.Height - 2);
      // d holds the values of a in row-major order.
      double[] d = a.Cast<double>().ToArray();
      System.Drawing.Drawing2D.SmoothingMode sm = g.SmoothingMode;
      System.Drawing.Drawing2D.PixelOffsetMode pom = g.PixelOffsetMode;
      try {
        // With the flag set, smoothing is None and pixel offset is HighQuality; the outer finally
        // puts back the caller's settings.
        if (this.useAntialiasing) {
          g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
          g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
        }
        int? max = null;
        int? min = null;
        foreach (double i in d) {
          // Convert.ToInt32 rounds to even, so 2.5 becomes 2; min and max are found on these
          // rounded values.
          int? x = Convert.ToInt32(i);
          if (x < (min ?? int.MaxValue))
            min = x;
          if (x > (max ?? int.MinValue))
            max = x;
        }
        // Capping min at zero keeps zero on the baseline when all values are positive. With no
        // values, both stay null and nothing is drawn.
        if (min > 0) min = 0;
        if (min == null || max == null) return;
        Pen p = new Pen(Color.Red, 0);
        try {
          float range = max.Value - min.Value;
          // A flat series uses range 1 to avoid dividing by zero. For example, values 0, 5 and 10
          // in a 20 pixel height give a ratio of 2, so the points sit 0, 10 and 20 pixels above
          // the bottom.
          float yRatio = r.Height / (range == 0 ? 1 : range);
          // The step comes from integer division, so a width of 100 over 4 values gives 33 and the
          // last point lands at 99, not 100.
          decimal valueStep = r.Width / Math.Max(1, d.Length - 1);
          Point? previous = null;
          int X = r.X;
          foreach (double i in d) {
            int? iOne = Convert.ToInt32(i);
            Point? current = iOne == null ? (Point?)null : new Point(X, r.Bottom - (int)((iOne - min) * yRatio));
            if (previous == null) {
              // The first point is only a dot; each later point is joined to the one before it.
              g.DrawEllipse(p, current.Value.X, current.Value.Y, 1, 1);
            } else {
              g.DrawLine(p, previous.Value, current.Value);
            }
            previous = current;
            X += (int)valueStep;
          }
        } finally {
          p.Dispose();
        }
      } finally {
        if (this.useAntialiasing) {
          g.SmoothingMode = sm;
          g.PixelOffsetMode = pom;
        }
      }
    }

    public Control GetGraphControl(Rectangle cellBounds) {
      PictureBox pb = new PictureBox();
      // Renders at the origin of a bitmap the size of the cell.
      Bitmap b = new Bitmap(cellBounds.Width, cellBounds.Height);
      Graphics bg = Graphics.FromImage(b);
      Render(bg, new Rectangle(0, 0, cellBounds.Width, cellBounds.Height));
      pb.Image = b;
      return pb;
    }
    #endregion 
  } 
}
