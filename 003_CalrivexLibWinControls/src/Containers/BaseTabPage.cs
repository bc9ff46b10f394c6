/*
 * Container controls built on C1 docking and sizer components and on the WinForms split controls.
 * BaseTabPage is a docking tab page that holds the controls of a document page for derived classes
 * to fill in: top control, right-side browser, element list, viewer, editor and designer.
 * SimpleDockingTab filters mouse input. SimpleSizer, SimpleSplitContainer and SimpleSplitter paint
 * their splitters themselves, filling a flat color where they have one and drawing a grip icon
 * taken from the shared media resources near the splitter's center.
 */
namespace Calrivex.Lib.WinControls.Containers
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Calrivex.Lib.Core;

    using C1.Win.C1Command;

    public class BaseTabPage : C1DockingTabPage
    {
        /// <summary>
        /// These fields are protected and never assigned in this class; derived pages set them.
        /// </summary>
        protected Control topControl;

        protected Control cubeBrowserControl;

        protected Control elementListCtrl;

        protected Orion.Documents.IDocumentWindow designer;

        /// <summary>
        /// Designer and Editor each wrap their own IDocumentWindow field, while Viewer is stored in
        /// the viewerCtrl Control field.
        /// </summary>
        internal Orion.Documents.IDocumentWindow Designer
        {
            get
            {
                return this.designer;
            }

            set
            {
                this.designer = value;
            }
        }

        protected Control viewerCtrl;

        /// <summary>
        /// Because the viewer is kept as a Control, setting a window that is not a Control throws
        /// InvalidCastException. Reading back a Control that is not an IDocumentWindow throws the
        /// same way. Null passes both casts.
        /// </summary>
        internal Orion.Documents.IDocumentWindow Viewer
        {
            get
            {
                return (Orion.Documents.IDocumentWindow)this.viewerCtrl;
            }
            set
            {
                this.viewerCtrl = (Control)value;
            }
        }

        protected Control editorCtrl;

        protected Orion.Documents.IDocumentWindow editor;

        internal Orion.Documents.IDocumentWindow Editor
        {
            get
            {
                return this.editor;
            }
            set
            {
                this.editor = value;
            }
        }
        
        /// <summary>
        /// RightControl returns the cube browser control. Neither it nor TopControl has a setter,
        /// so only derived classes can change what they return.
        /// </summary>
        public Control RightControl
        {
            get
            {
                return cubeBrowserControl;
            }
        }

        public Control TopControl
        {
            get
            {
                return topControl;
            }
        }
    }

    internal class SimpleDockingTab : C1DockingTab
    {
        /// <summary>
        /// A mouse press reaches the base tab only while the control sits on a form. Before it is
        /// placed on one, or after it is removed, presses are ignored.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if (this.FindForm() != null)
                    base.OnMouseDown(e);
            }
            catch ( Exception ex)
            {
                throw ex;
            }
        }
    }
    [System.ComponentModel.ToolboxItem(true)]
    internal class SimpleSizer : C1.Win.C1Sizer.C1Sizer
    {
        /// <summary>
        /// Grip images are converted to bitmaps once, in the constructor, from the icon resources.
        /// </summary>
        private Image _imgGripH;

        private Image _imgGripV;

        private Color rowSplitterColor = System.Drawing.Color.WhiteSmoke;

        private Color columnSplitterColor = System.Drawing.Color.WhiteSmoke;


        internal SimpleSizer()
        {
            // A failure loading either grip is swallowed, leaving that image null. OnPaint then
            // fails at its first use of the image, inside its own empty catch, so no splitters get
            // decorated.
            try
            {
                this._imgGripH = (Image)Calrivex.Lib.Resources.Media.Grip2003_H.ToBitmap();

                this._imgGripV = (Image)Calrivex.Lib.Resources.Media.Grip2003_V.ToBitmap();
            }
            catch { }
        }

        /// <summary>
        /// Resizing moves the row and column boundaries, so a visible sizer invalidates its whole
        /// area to repaint the strips and grips.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (this.Visible)
                this.Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        public Color RowSplitterColor
        {
            get
            {
                return rowSplitterColor;
            }
            set
            {
                this.rowSplitterColor = value;
            }
        }

        public Color ColumnSplitterColor
        {
            get
            {
                return this.columnSplitterColor;
            }
            set
            {
                this.columnSplitterColor = value;
            }
        }


        /// <summary>
        /// Splitters are drawn over the base painting. Each gap between consecutive grid rows
        /// (Rows.Count - 1 gaps) gets a strip SplitterWidth tall just below the row, with the
        /// horizontal grip on it. Columns get vertical strips to the right of each column in the
        /// same way.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            try
            {
                Brush sb = new SolidBrush(this.RowSplitterColor);
                Rectangle r, rb;

                for (int i = 0; i < this.Grid.Rows.Count - 1; i++)
                {
                    r = rb = this.Grid.Rows[i].Bounds;

                    // The grip is centered on the row's width, ignoring the row's X. For a row 200
                    // wide and, say, a 16x4 grip, X = 100 - 8 = 92 and Y = Bottom + 2 - 1 = Bottom
                    // + 1.
                    rb.X = (rb.Width / 2) - (this._imgGripH.Width / 2);
                    rb.Y = rb.Bottom + ((int)this._imgGripH.Height / 2) - (1);
                    rb.Height = this._imgGripH.Height;
                    rb.Width = this._imgGripH.Width;

                    e.Graphics.FillRectangle(sb, r.X, r.Bottom, r.Width, SplitterWidth);
                    e.Graphics.DrawImage(this._imgGripH, rb);
                }

                sb.Dispose();
                sb = null;

                sb = new SolidBrush(ColumnSplitterColor);

                for (int i = 0; i < this.Grid.Columns.Count - 1; i++)
                {
                    r = rb = this.Grid.Columns[i].Bounds;

                    // The vertical grip sits one pixel past the column's right edge. Its vertical
                    // position is half of the column's Bottom, which is the column's midpoint when
                    // the column starts at Y = 0. The strip starts at rb.X - 1, the column's right
                    // edge.
                    rb.X += rb.Width + 1;
                    rb.Y = (rb.Bottom / 2) - (_imgGripV.Height / 2);
                    rb.Height = this._imgGripV.Height;
                    rb.Width = this._imgGripV.Width;

                    e.Graphics.FillRectangle(sb, rb.X - 1, r.Y, SplitterWidth, r.Height);
                    e.Graphics.DrawImage(this._imgGripV, rb);
                }

                sb.Dispose();
                sb = null;
            }
            catch
            {
            }
        }
    }

    [System.ComponentModel.ToolboxItem(true)]
    public class SimpleSplitContainer : System.Windows.Forms.SplitContainer
    {
        System.Drawing.Color splitterColor;
        System.Drawing.Icon horizontal;
        System.Drawing.Icon vertical;

        /// <summary>
        /// UserPaint with double buffering makes the control draw itself in OnPaint below, and
        /// ResizeRedraw repaints it on every resize. The splitter color defaults to dark blue.
        /// </summary>
        public SimpleSplitContainer() : base()
        {
            this.splitterColor = System.Drawing.Color.DarkBlue;

            this.horizontal = Calrivex.Lib.Resources.Media.Grip2003_H;

            this.vertical = Calrivex.Lib.Resources.Media.Grip2003_V;

            // Enable double buffered for performaces
            this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        public System.Drawing.Color SplitterColor
        {
            get
            {
                return this.splitterColor;
            }
            set
            {
                this.splitterColor = value;
            }
        }

        /// <summary>
        /// The whole SplitterRectangle is filled with SplitterColor, and then the grip icon for the
        /// current orientation is drawn at the splitter's center. Errors in this drawing are
        /// ignored.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            try
            {
                System.Drawing.Rectangle splitrect = this.SplitterRectangle;
                System.Drawing.Brush splitbrush = new System.Drawing.SolidBrush(this.splitterColor);

                System.Drawing.Graphics g = e.Graphics;

                System.Drawing.Icon icon;

                int diffX = 0;
                int diffY = 0;

                g.FillRectangle(splitbrush, splitrect);

                // In horizontal orientation the icon's corner is offset only 1 and 2 pixels from
                // the center point. In vertical orientation half the icon size is subtracted,
                // which centers it. Example: a vertical splitter at X 200, 4 wide and 300 high,
                // with a 4x16 icon, has center (202, 150) and icon rectangle (200, 142, 4, 16).
                if (this.Orientation == System.Windows.Forms.Orientation.Horizontal)
                {
                    icon = this.horizontal;

                    diffX = 1;
                    diffY = 2;

                }
                else
                {
                    icon = this.vertical;

                    diffX = (int)(icon.Width / 2);
                    diffY = (int)(icon.Height / 2);
                }

                System.Drawing.Rectangle rCursor;

                int cy = splitrect.Y + (splitrect.Height / 2);
                int cx = splitrect.X + (splitrect.Width / 2);

                rCursor = new System.Drawing.Rectangle(
                    cx - diffX,
                    cy - diffY,
                    (int)icon.Width,
                    (int)icon.Height);

                g.DrawIcon(icon, rCursor);

                splitbrush.Dispose();
                splitbrush = null;
            }
            catch
            {
            }
        }
    }
    [System.ComponentModel.ToolboxItem(true)]
    internal class SimpleSplitter : System.Windows.Forms.Splitter
    {
        /// <summary>
        /// Each splitter reads both grip icons from the shared media resources when it is created.
        /// </summary>
        System.Drawing.Icon horizontal = Calrivex.Lib.Resources.Media.Grip2003_H;

        System.Drawing.Icon vertical = Calrivex.Lib.Resources.Media.Grip2003_V;

        public SimpleSplitter()
        {
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (this.Visible)
                this.Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        /// <summary>
        /// The direction comes from Dock. Top or Bottom means a horizontal bar, which gets the
        /// horizontal grip nudged one pixel right. Any other dock style gets the vertical grip.
        /// Only the icon is drawn, centered in the client area. Example: a 300x5 top splitter with
        /// a 16x4 icon draws it at X = 150 - 8 + 1 = 143, Y = 2 - 2 = 0.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            bool isHorz = this.Dock == System.Windows.Forms.DockStyle.Top || this.Dock == System.Windows.Forms.DockStyle.Bottom;
            Graphics g = e.Graphics;

            Icon icon;

            int diff = 0;

            if (isHorz)
            {
                icon = this.horizontal;

                diff = 1;

            }
            else
            {
                icon = this.vertical;
            }

            Rectangle rCursor = new Rectangle( 
                (int)(this.Width / 2) - (icon.Width / 2) + diff, 
                (int)(this.Height / 2) - (icon.Height / 2), 
                icon.Width,
                icon.Height);

            g.DrawIcon( icon, rCursor);
        }
    }
}
