// Stand-in for ComponentOne C1.Win.C1Sizer.C1Sizer: a panel divided into rows and columns with
// splitters of SplitterWidth between them; each band's Bounds follows the panel's size.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Sizer
{
    /// <summary>A row or column of the sizer's grid, sized in proportion to the others.</summary>
    public class Band
    {
        public Band(int size)
        {
            Size = size;
        }

        public int Size { get; set; }

        /// <summary>Where the band lies in the sizer.</summary>
        public Rectangle Bounds { get; internal set; }
    }

    /// <summary>The rows and columns of a sizer.</summary>
    public class GridDefinition
    {
        private readonly List<Band> rows = new List<Band> { new Band(1) };
        private readonly List<Band> columns = new List<Band> { new Band(1) };

        public List<Band> Rows
        {
            get { return rows; }
        }

        public List<Band> Columns
        {
            get { return columns; }
        }
    }

    public class C1Sizer : Panel
    {
        private readonly GridDefinition grid = new GridDefinition();
        private int splitterWidth = 4;

        public GridDefinition Grid
        {
            get
            {
                Arrange();
                return grid;
            }
        }

        public int SplitterWidth
        {
            get { return splitterWidth; }
            set { splitterWidth = value; Invalidate(); }
        }

        /// <summary>Shares the client area among the bands, less the splitters between them.</summary>
        private void Arrange()
        {
            Rectangle area = ClientRectangle;
            Share(grid.Rows, area.Height, (band, start, length) => band.Bounds = new Rectangle(area.X, area.Y + start, area.Width, length));
            Share(grid.Columns, area.Width, (band, start, length) => band.Bounds = new Rectangle(area.X + start, area.Y, length, area.Height));
        }

        private void Share(List<Band> bands, int total, Action<Band, int, int> place)
        {
            int free = Math.Max(0, total - splitterWidth * (bands.Count - 1));
            int sum = 0;
            foreach (Band band in bands)
                sum += band.Size;
            int start = 0;
            for (int i = 0; i < bands.Count; i++)
            {
                int length = i == bands.Count - 1 ? free - start + splitterWidth * i : (sum == 0 ? 0 : free * bands[i].Size / sum);
                place(bands[i], start, Math.Max(0, length));
                start += length + splitterWidth;
            }
        }
    }
}
