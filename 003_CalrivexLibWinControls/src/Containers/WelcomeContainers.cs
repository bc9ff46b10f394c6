/*
 * Lays out a dashboard built from nested DashboardPanel controls. A panel's PanelType selects how
 * DashboardLayoutEngine arranges its children: GroupHorizontal stacks them top to bottom,
 * GroupVertical places them left to right, and Panel uses the stock Panel layout. A child
 * DashboardPanel takes the percentage of its parent given by its Spread, the last child takes what
 * is left, and DashBoardPanelSplitter children take a fixed Pixels size. Dragging a splitter
 * resizes its two neighbours, rewrites their Spread, and writes the floored percentages back as
 * Lag values into the active DashBoard's report groups.
 */
namespace Calrivex.Lib.WinControls.Containers
{
    using System;
    using System.Linq;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Layout;
    using Microsoft.VisualBasic;
    using Calrivex.Lib.WinControls.Viewers;
    using Calrivex.Lib.CP3;

    public class DashboardLayoutEngine : LayoutEngine
    {
        /// <summary>
        /// The container must be a DashboardPanel; for anything else the exception is reported
        /// through Utility.E and false is returned. defaultLayoutEngine is created in the same
        /// getter that creates this engine, so it exists here unless that creation failed.
        /// </summary>
        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            bool res = false;

             try
            {
                var dp = container as DashboardPanel;

                switch (dp.PanelType)
                {
                    case DashBoardPanelTypeEnum.GroupHorizontal:
                        res = this.LayoutHorizontal(container, layoutEventArgs);
                        break;
                    case DashBoardPanelTypeEnum.GroupVertical:
                        res = this.LayoutVertical(container, layoutEventArgs);
                        break;
                    case DashBoardPanelTypeEnum.Panel:
                        res = dp.defaultLayoutEngine.Layout(container, layoutEventArgs);
                        break;
                }
            }
            catch ( Exception ex)
            {
                Utility.E( ex, true);
            }

            return res;
        }

        /// <summary>
        /// Children are placed in Controls order from the top of DisplayRectangle, each at the full
        /// parent width. Splitters take their Pixels as height. Panels take Spread percent of the
        /// parent height, floored at the larger of 5 and their previous MinimumSize height.
        /// Invisible children are skipped and keep their bounds. Returning false tells WinForms the
        /// parent needs no further layout.
        /// </summary>
        public bool LayoutHorizontal(object container, LayoutEventArgs layoutEventArgs)
        {
            try
            {
                DashboardPanel parent = container as DashboardPanel;

                Rectangle bounds = parent.DisplayRectangle;
                Point ctlPos = bounds.Location;

                double p_height = parent.Height;
                double lastpos = ctlPos.Y;
                double height;

                Control c;
                for (int i = 0; i < parent.Controls.Count; i++)
                {
                    c = parent.Controls[i];

                    if (!c.Visible)
                        continue;

                    int minHeight = c.MinimumSize.Height;
                    // Clearing MinimumSize lets the height set below go under the old minimum. The
                    // old value, often the size fixed by a splitter drag, serves only as the floor
                    // for this pass, so after one layout the panel no longer has a minimum.
                    c.MinimumSize = new Size(0, 0);
                    
                    c.Width = parent.Width;

                    if (c is DashBoardPanelSplitter)
                        {                        
                            c.Height = ((DashBoardPanelSplitter)c).Pixels;
                        }
                    else if ( c is DashboardPanel)
                    {
                        DashboardPanel gc = c as DashboardPanel;
                        
                        double spread;

                        // The child at the last index in Controls gets the rest of the parent,
                        // with a spread of at least 1. For example, with parent height 400 and
                        // earlier children ending at Y 300, spread is 25 and height is max(5, 100)
                        // = 100. Any other panel with Spread 30 in that parent gets 120.
                        if (i == parent.Controls.Count - 1)
                        {
                            spread = Math.Max( 1, (((double)p_height - (double)lastpos) / (double)p_height) * 100);
                        }
                        else
                        {
                            spread = gc.Spread;
                        }

                        height = Math.Max( Math.Max( minHeight, 5), (int)(p_height * (spread / 100)));

                        c.Height = (int)height;
                    }

                    c.Location = ctlPos;

                    ctlPos.Y += c.Height;
                    lastpos = ctlPos.Y;
                }
            }
            catch ( Exception ex)
            {
                MessageBox.Show( ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Works like LayoutHorizontal along X. Each visible child spans the full parent height
        /// from Top 0 and is placed at a running left offset that starts at 0, not at
        /// DisplayRectangle.X.
        /// </summary>
        public bool LayoutVertical(object container, LayoutEventArgs layoutEventArgs)
        {
            try
            {
                DashboardPanel parent = container as DashboardPanel;

                Rectangle bounds = parent.DisplayRectangle;
                Point ctlPos = bounds.Location;

                double gwidth = parent.Width;
                double width;

                double lastpos = 0;

                Control c;
                for (int i = 0; i < parent.Controls.Count; i++)
                {
                    c = parent.Controls[i];

                    if (!c.Visible)
                        continue;

                    int minWidth = c.MinimumSize.Width;
                    c.MinimumSize = new Size(0, 0);

                    c.Height = parent.Height;
                    c.Top = 0;

                    if (c is DashBoardPanelSplitter)
                    {
                        c.Width = ((DashBoardPanelSplitter)c).Pixels;
                    }
                    else if (c is DashboardPanel)
                    {
                        DashboardPanel gc = c as DashboardPanel;

                        double spread;

                        // The last child takes the remaining width but never less than 15 pixels,
                        // and 15 replaces its cleared minimum. With width 600 and 450 already
                        // used, neww is 150, spread is 25 and the width is 150. With 595 used,
                        // neww is clamped to 15 and the width is 15.
                        if (i == parent.Controls.Count - 1)
                        {
                            var neww = Math.Max( gwidth - lastpos,15);
                            minWidth = 15;
                            spread = Math.Max(1, neww / (double)gwidth * 100);
                        }
                        else
                        {
                            spread = gc.Spread;
                        }

                        int ww = (int)(gwidth * (spread / 100));

                        width = Math.Max(Math.Max(minWidth, 5), ww);

                        c.Width = (int)width;
                    }

                    // Each Left is the running end of the previous child, so a panel wider than
                    // its share pushes the later children right; the total is not limited to the
                    // parent width.
                    c.Left = (int)lastpos;

                    lastpos = c.Left + c.Width;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return false;
        }
    }

    /// <summary>
    /// Panel whose Spread is its percentage share of the parent group and whose PanelType decides
    /// how its own children are arranged. Setting either property does not trigger a layout.
    /// </summary>
    public class DashboardPanel : Panel 
    {
        public DashboardPanel() : base()
        {
        }

        void DashboardPanel_DragDrop( object sender, DragEventArgs e)
        {
        }

        internal DashboardPanel( double spread) : this()
        {
            this.Spread = spread;
        }

        internal DashboardPanel( double spread, DashBoardPanelTypeEnum panelType) : this( spread)
        {
            this.Spread = spread;
            this.panelType = panelType;
        }

        private double spread;

        public double Spread
        {
            get
            {
                return spread;
            }
            set
            {
                spread = value;
            }
        }

        private DashBoardPanelTypeEnum panelType;

        public DashBoardPanelTypeEnum PanelType
        {
            get
            {
                return panelType;
            }
            set
            {
                panelType = value;
            }
        }

        /// <summary>
        /// Stock Panel engine, used by DashboardLayoutEngine for panels of type Panel. It is
        /// created together with layoutEngine in the LayoutEngine getter.
        /// </summary>
        internal LayoutEngine defaultLayoutEngine = null;

        private DashboardLayoutEngine layoutEngine = null;

        /// <summary>
        /// WinForms asks this getter for the engine. On the first call the getter creates the
        /// dashboard engine and takes the default engine from a new plain Panel. If that fails, the
        /// error is reported and defaultLayoutEngine stays null, so Panel-type layout fails inside
        /// Layout's catch.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get
            {
                if (layoutEngine == null)
                {
                    layoutEngine = new DashboardLayoutEngine();

                    try
                    {
                        this.defaultLayoutEngine = new System.Windows.Forms.Panel().LayoutEngine;
                    }
                    catch ( Exception ex)
                    {
                        Utility.E( ex, true);
                    }
                }

                return layoutEngine;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Without a window handle SizeChanged is raised at once: a handle made here, before the
            // panel is in its parent's window, would stay outside that window under Mono.
            if (!this.IsHandleCreated)
            {
                base.OnSizeChanged( e);
                return;
            }

            // Once the handle exists, the base SizeChanged handling and UpdateLag are posted
            // through BeginInvoke, so they run after the current resize work instead of inside it.
            this.BeginInvoke((MethodInvoker)delegate
            {
                base.OnSizeChanged( e);
                UpdateLag();
            });
        }

        private void UpdateLag()
        {
            if (this.Parent == null || this.Parent.Parent == null)
                return;

            if (!(this.Parent.Parent is Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl))
                return;

            if (!(((Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl)this.Parent.Parent).ActiveAnalysis is DashBoard))
                return;

            Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl acp = (this.Parent.Parent as Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl);
            
            Calrivex.Lib.CP3.DashBoard dbr = (((Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl)this.Parent.Parent).ActiveAnalysis as Calrivex.Lib.CP3.DashBoard);
        }
    }

    /// <summary>
    /// Thin panel placed between DashboardPanels in a group. Pixels is its thickness along the
    /// group's axis, and the layout engine uses it as the splitter's height or width.
    /// </summary>
    public class DashBoardPanelSplitter : Panel
    {
        public DashBoardPanelSplitter(Image bgImg, Cursor cursor) : this ()
        {
            this.BackgroundImage = bgImg;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Cursor = cursor;
        }

        public DashBoardPanelSplitter(Color bgColor, Cursor cursor) : this()
        {
            this.BackColor = bgColor;
            this.Cursor = cursor;
        }

        System.Drawing.Icon horizontal = Calrivex.Lib.Resources.Media.Grip2003_H;

        System.Drawing.Icon vertical = Calrivex.Lib.Resources.Media.Grip2003_V;

        public DashBoardPanelSplitter()
        {
            // A new splitter is 9x5 with Pixels 5. The image and color constructors run this one
            // first and then set their look and cursor. The cursor later decides which grip
            // OnPaint draws.
            this.Size = new System.Drawing.Size(9, 5);

            pixels = 5;
        }

        private int pixels;

        public int Pixels
        {
            get
            {
                return pixels;
            }
            // Setting Pixels makes the splitter square. The group layout, run again here when the
            // parent is a DashboardPanel, then sets the other side to the parent's full width or
            // height.
            set
            {
                pixels = value;
                this.Width = this.Height = pixels;

                if (this.Parent != null && this.Parent is DashboardPanel)
                    this.Parent.PerformLayout();
            }
        }

        private DashboardPanel Group
        {
            get
            {
                return (this.Parent != null && this.Parent is DashboardPanel) ? (DashboardPanel)this.Parent : null;
            }
        }

        /// <summary>
        /// While the left button is held, the two neighbours of the splitter are resized toward the
        /// mouse position in parent coordinates, and their combined size stays the same. The side
        /// that shrinks is held at 25 pixels or more, and the other side takes the remainder.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point mp = e.Location;


            if (this.Group != null && e.Button == MouseButtons.Left)
            {
                DashboardPanel parent = this.Group;

                Point p = parent.PointToClient(this.PointToScreen(mp));
                int index = parent.Controls.GetChildIndex(this);

                // Only a splitter strictly between two children acts. Both neighbours are cast
                // directly to DashboardPanel, so a group must alternate panels and splitters or
                // the cast throws.
                if (index > 0 && index < parent.Controls.Count - 1)
                {
                    parent.SuspendLayout();

                    DashboardPanel prevControl = (DashboardPanel)parent.Controls[index - 1];
                    DashboardPanel nextControl = (DashboardPanel)parent.Controls[index + 1];

                    prevControl.MinimumSize = new Size(0, 0);
                    nextControl.MinimumSize = new Size(0, 0);

                    double height, lheight, nextBoundHeight, prevBoundHeight;

                    switch (parent.PanelType)
                    {
                        case DashBoardPanelTypeEnum.GroupHorizontal:
                            // Example: prev at Top 0 with Height 200, next with Height 200, parent
                            // Height 405, mouse at Y 230. Then lheight is 30, next becomes max(25,
                            // 170) = 170, prev becomes 230, and the Spreads become about 56.8 and
                            // 42.0. A mouse exactly on the boundary changes nothing.
                            if (p.Y > (prevControl.Top + prevControl.Height))
                            {
                                height = prevControl.Height + nextControl.Height;
                                lheight = p.Y - (prevControl.Top + prevControl.Height);

                                nextBoundHeight = Math.Max(25, nextControl.Height - lheight);
                                prevBoundHeight = height - nextBoundHeight;

                                prevControl.Spread = prevBoundHeight / parent.Height * 100;
                                nextControl.Spread = nextBoundHeight / parent.Height * 100;

                                // The new sizes are also pinned as MinimumSize. The next layout
                                // pass uses MinimumSize as its floor, so it keeps the dragged
                                // sizes despite rounding in Spread.
                                prevControl.Height = (int)prevBoundHeight;
                                nextControl.Height = (int)nextBoundHeight;
                                
                                // Update minsize.
                                prevControl.MinimumSize = new Size(0, prevControl.Height);
                                nextControl.MinimumSize = new Size(0, nextControl.Height);
                            }
                            else if (p.Y < (prevControl.Top + prevControl.Height))
                            {
                                height = (prevControl.Height + nextControl.Height);
                                lheight = (prevControl.Top + prevControl.Height) - p.Y;

                                prevBoundHeight = Math.Max(25, prevControl.Height - lheight);
                                nextBoundHeight = (height - prevBoundHeight);

                                prevControl.Spread = prevBoundHeight / parent.Height * 100;
                                nextControl.Spread = nextBoundHeight / parent.Height * 100;

                                prevControl.Height = (int)prevBoundHeight;
                                nextControl.Height = (int)nextBoundHeight;
                                
                                // Update minsize.
                                prevControl.MinimumSize = new Size(0, prevControl.Height);
                                nextControl.MinimumSize = new Size(0, nextControl.Height);
                            }
                            break;
                        // Same rule along X: widths replace heights and are measured against
                        // parent.Width.
                        case DashBoardPanelTypeEnum.GroupVertical:
                            if (p.X > (prevControl.Left + prevControl.Width))
                            {
                                height = prevControl.Width + nextControl.Width;
                                lheight = p.X - (prevControl.Left + prevControl.Width);

                                nextBoundHeight = Math.Max(25, nextControl.Width - lheight);
                                prevBoundHeight = height - nextBoundHeight;

                                prevControl.Spread = prevBoundHeight / parent.Width * 100;
                                nextControl.Spread = nextBoundHeight / parent.Width * 100;

                                prevControl.Width= (int)prevBoundHeight;
                                nextControl.Width= (int)nextBoundHeight;

                                // Update minsize.
                                prevControl.MinimumSize = new Size( prevControl.Width, 0);
                                nextControl.MinimumSize = new Size( nextControl.Width, 0);
                            }
                            else if (p.X < (prevControl.Left + prevControl.Width))
                            {
                                height = prevControl.Width + nextControl.Width;
                                lheight = (prevControl.Left + prevControl.Width) - p.X;

                                prevBoundHeight = Math.Max(25, prevControl.Width - lheight);
                                nextBoundHeight = height - prevBoundHeight;

                                prevControl.Spread = prevBoundHeight / parent.Width * 100;
                                nextControl.Spread = nextBoundHeight / parent.Width * 100;

                                prevControl.Width = (int)prevBoundHeight;
                                nextControl.Width = (int)nextBoundHeight;

                                // Update minsize.
                                prevControl.MinimumSize = new Size( prevControl.Width, 0);
                                nextControl.MinimumSize = new Size( nextControl.Width, 0);
                            }
                            break;

                    }

                    // ResumeLayout runs any layout that was requested during the suspension. Only
                    // after that are the percentages saved to the dashboard.
                    parent.ResumeLayout();

                    UdpateDashboardLag();
                }
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Handles two nesting depths. When the grandparent is the AnalysisViewerControl, each root
        /// group's floored Spread goes to ReportGroups by position. One level deeper, each panel's
        /// floored Spread goes to the report at the same group and panel positions.
        /// </summary>
        private void UdpateDashboardLag()
        {

            if (this.Parent == null || this.Parent.Parent == null)
                return;

            if (this.Parent.Parent is Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl &&
                ((Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl)this.Parent.Parent).ActiveAnalysis is DashBoard)
            {
                Calrivex.Lib.CP3.DashBoard dbr =
                    (((Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl)this.Parent.Parent).ActiveAnalysis as Calrivex.Lib.CP3.DashBoard);

                if (dbr == null)
                    return;

                AnalysisViewerControl avc = (Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl)this.Parent.Parent;

                if (avc.Controls[0] is DashboardPanel)
                {
                    DashboardPanel root = (DashboardPanel)avc.Controls[0];

                    int groupIndex = 0;

                    int lagsum = 0;

                    foreach (Control group in root.Controls)
                    {
                        DashboardPanel grdp = group as DashboardPanel;

                        if (grdp == null)
                            continue;

                        // Flooring drops fractions. When the index equals the child count minus
                        // one, the lag becomes 100 minus the running sum. For example, spreads
                        // 56.8 and 43.2 give 56, and then 100 - 56 = 44.
                        int lag = (int)Math.Floor(grdp.Spread);

                        if (groupIndex == root.Controls.Count - 1)
                        {
                            if (lagsum + lag < 100)
                                lag = 100 - lagsum;
                            if (lagsum + lag > 100)
                                lag = 100 - lagsum;
                        }

                        lagsum += lag;

                        // The n-th DashboardPanel child of the root maps to ReportGroups[n], so
                        // the two orders must match.
                        dbr.ReportGroups[groupIndex].Lag = lag;

                        groupIndex++;
                    }
                }

            }
            else if (this.Parent.Parent.Parent is Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl)
            {
                if (this.Parent.Parent.Parent == null)
                    return;

                Calrivex.Lib.CP3.DashBoard dbr =
                    (((Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl)this.Parent.Parent.Parent).ActiveAnalysis as Calrivex.Lib.CP3.DashBoard);

                if (dbr == null)
                    return;

                AnalysisViewerControl avc = (Calrivex.Lib.WinControls.Viewers.AnalysisViewerControl)this.Parent.Parent.Parent;

                if (avc.Controls[0] is DashboardPanel)
                {
                    DashboardPanel root = (DashboardPanel)avc.Controls[0];

                    int groupIndex = 0;

                    foreach (Control group in root.Controls)
                    {
                        DashboardPanel grdp = group as DashboardPanel;

                        if (grdp == null)
                            continue;

                        // lagsum restarts for every group, so the correction to 100 applies within
                        // each group separately.
                        int lagsum = 0;

                        int ctlIndex = 0;

                        foreach (Control ctl in grdp.Controls)
                        {
                            if (!(ctl is DashboardPanel))
                                continue;

                            DashboardPanel dp = ctl as DashboardPanel;

                            int lag = (int)Math.Floor(dp.Spread);

                            if (ctlIndex == grdp.Controls.Count - 1)
                            {
                                if (lagsum + lag < 100)
                                    lag = 100 - lagsum;
                                if (lagsum + lag > 100)
                                    lag = 100 - lagsum;
                            }

                            lagsum = lagsum + lag;

                            ((PlayerReport)dbr.ReportGroups[groupIndex][ctlIndex]).Lag = lag;

                            ctlIndex++;
                        }

                        groupIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// The whole splitter is invalidated after a resize so the centered grip is redrawn at its
        /// new center.
        /// </summary>
        protected override void OnResize( EventArgs e)
        {
            base.OnResize( e);

            if (this.Visible)
                this.Invalidate();
        }

        protected override void OnPaintBackground( PaintEventArgs e)
        {
            base.OnPaintBackground( e);
        }

        protected override void OnPaint( PaintEventArgs e)
        {
            // Orientation comes from the cursor. The HSplit cursor gets the horizontal grip nudged
            // one pixel right, and any other cursor gets the vertical grip. For example, a 300x5
            // splitter with a 16x4 icon draws it at (143, 0).
            bool isHorz = this.Cursor == System.Windows.Forms.Cursors.HSplit;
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
                (this.Width / 2) - (icon.Width / 2) + diff, 
                (this.Height / 2) - (icon.Height / 2), 
                icon.Width,
                icon.Height);

            g.DrawIcon( icon, rCursor);
        }
    }
}
