// Stand-in for ComponentOne C1.Win.C1Ribbon RibbonTab, RibbonGroup, RibbonQat,
// RibbonApplicationMenu and RibbonConfigToolBar: a tab is a TabPage holding its groups side by
// side; a group is a panel with a tool strip of its items and its caption below.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>The panel that shows one group: its items in a strip, the caption below.</summary>
    internal class GroupPanel : Panel
    {
        internal const int GroupHeight = 92;

        private readonly RibbonGroup group;
        internal readonly ToolStrip Strip;
        private readonly Label caption;
        private readonly Button launcher;

        internal GroupPanel(RibbonGroup group)
        {
            this.group = group;
            Height = GroupHeight;
            Margin = new Padding(0, 0, 2, 0);
            Strip = new ToolStrip
            {
                GripStyle = ToolStripGripStyle.Hidden,
                CanOverflow = false,
                Dock = DockStyle.None,
                AutoSize = true,
                Location = new Point(0, 0),
                RenderMode = ToolStripRenderMode.System,
                ImageScalingSize = new Size(16, 16)
            };
            caption = new Label { Dock = DockStyle.Bottom, Height = 16, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };
            launcher = new Button { Text = "\u2198", Size = new Size(16, 16), FlatStyle = FlatStyle.Flat, Visible = false };
            launcher.FlatAppearance.BorderSize = 0;
            launcher.Click += delegate { group.OnDialogLauncherClick(EventArgs.Empty); };
            Controls.Add(launcher);
            Controls.Add(Strip);
            Controls.Add(caption);
            Strip.SizeChanged += delegate { Arrange(); };
            Paint += (s, e) => e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, 4, Width - 1, Height - 4);
            Fill();
        }

        internal void Fill()
        {
            Strip.SuspendLayout();
            group.Items.Fill(Strip.Items, ViewPlace.Group);
            Strip.ResumeLayout();
            UpdateState();
        }

        internal void UpdateState()
        {
            caption.Text = group.Text;
            Name = group.Name;
            Visible = group.Visible;
            Enabled = group.Enabled;
            launcher.Visible = group.HasLauncherButton;
            Arrange();
        }

        private void Arrange()
        {
            Width = Math.Max(Strip.PreferredSize.Width, caption.PreferredWidth + (launcher.Visible ? launcher.Width : 0)) + 4;
            launcher.Location = new Point(Width - launcher.Width - 3, Height - launcher.Height);
            launcher.BringToFront();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            Strip.BackColor = BackColor;
        }
    }

    /// <summary>A titled group of items on a tab.</summary>
    public class RibbonGroup : RibbonItem
    {
        private readonly RibbonItemCollection items = new RibbonItemCollection();
        private GroupPanel panel;
        private bool hasLauncherButton;

        public RibbonGroup()
        {
            items.Changed += delegate
            {
                if (panel != null)
                    panel.Fill();
            };
        }

        /// <summary>Raised by the small launcher button at the caption's corner.</summary>
        public event EventHandler DialogLauncherClick;

        /// <summary>Whether the launcher button shows.</summary>
        public bool HasLauncherButton
        {
            get { return hasLauncherButton; }
            set { hasLauncherButton = value; UpdateViews(); }
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        /// <summary>The group's panel, made when the group is first shown.</summary>
        internal GroupPanel Panel
        {
            get
            {
                if (panel == null || panel.IsDisposed)
                    panel = new GroupPanel(this);
                return panel;
            }
        }

        internal override void UpdateViews()
        {
            if (panel != null)
                panel.UpdateState();
        }

        internal void OnDialogLauncherClick(EventArgs e)
        {
            if (DialogLauncherClick != null)
                DialogLauncherClick(this, e);
        }
    }

    /// <summary>The groups of a tab.</summary>
    public class RibbonGroupCollection : NotifyingCollection<RibbonGroup>
    {
    }

    /// <summary>A ribbon tab: a page of groups.</summary>
    public class RibbonTab : RibbonItem
    {
        private readonly RibbonGroupCollection groups = new RibbonGroupCollection();
        private TabPage page;
        private FlowLayoutPanel flow;

        public RibbonTab()
        {
            groups.Changed += delegate { FillPage(); };
        }

        public RibbonGroupCollection Groups
        {
            get { return groups; }
        }

        /// <summary>The ribbon that shows this tab.</summary>
        internal C1Ribbon Owner { get; set; }

        internal bool HasPage
        {
            get { return page != null && !page.IsDisposed; }
        }

        /// <summary>The tab's page, made when the tab is first shown.</summary>
        internal TabPage Page
        {
            get
            {
                if (page == null || page.IsDisposed)
                {
                    page = new TabPage { Padding = new Padding(0), Tag = this };
                    flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true, Padding = new Padding(0) };
                    page.Controls.Add(flow);
                    FillPage();
                    UpdateViews();
                }
                return page;
            }
        }

        private void FillPage()
        {
            if (flow == null || flow.IsDisposed)
                return;
            flow.SuspendLayout();
            GroupPanel[] shown = new GroupPanel[flow.Controls.Count];
            flow.Controls.CopyTo(shown, 0);
            flow.Controls.Clear();
            foreach (RibbonGroup group in groups)
                flow.Controls.Add(group.Panel);
            foreach (GroupPanel panel in shown)
                if (panel.Parent == null)
                    panel.Dispose();
            flow.ResumeLayout();
        }

        internal override void UpdateViews()
        {
            if (page != null)
            {
                page.Text = Text;
                page.Name = Name;
                page.Enabled = Enabled;
            }
            if (Owner != null)
                Owner.OnTabChanged(this);
        }
    }

    /// <summary>The tabs of a ribbon.</summary>
    public class RibbonTabCollection : NotifyingCollection<RibbonTab>
    {
    }

    /// <summary>
    /// The quick access toolbar: Items are shown in the ribbon's top strip (or below the ribbon),
    /// MenuItems are offered in its customise menu, where a click adds or removes one.
    /// </summary>
    public class RibbonQat : RibbonItem
    {
        private readonly RibbonItemCollection items = new RibbonItemCollection();
        private readonly RibbonItemCollection menuItems = new RibbonItemCollection();
        private bool belowRibbon;

        public RibbonQat()
        {
            items.Changed += delegate { OnChanged(); };
            menuItems.Changed += delegate { OnChanged(); };
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        public RibbonItemCollection MenuItems
        {
            get { return menuItems; }
        }

        public bool BelowRibbon
        {
            get { return belowRibbon; }
            set { belowRibbon = value; OnChanged(); }
        }

        internal C1Ribbon Owner { get; set; }

        private void OnChanged()
        {
            if (Owner != null)
                Owner.RebuildHeader();
        }
    }

    /// <summary>The application menu: the drop-down at the left of the ribbon's top strip.</summary>
    public class RibbonApplicationMenu : RibbonItem
    {
        private readonly RibbonItemCollection leftPaneItems = new RibbonItemCollection();
        private readonly RibbonItemCollection bottomPaneItems = new RibbonItemCollection();

        public RibbonApplicationMenu()
        {
            EventHandler changed = delegate
            {
                foreach (ToolStripItem view in Views)
                    Fill((ToolStripDropDownItem)view);
            };
            leftPaneItems.Changed += changed;
            bottomPaneItems.Changed += changed;
        }

        public RibbonItemCollection LeftPaneItems
        {
            get { return leftPaneItems; }
        }

        public RibbonItemCollection BottomPaneItems
        {
            get { return bottomPaneItems; }
        }

        public ColoredButton ColoredButton { get; set; }

        public int DropDownWidth { get; set; }

        public bool Win7Look { get; set; }

        internal override ToolStripItem CreateViewItem(ViewPlace place)
        {
            ToolStripDropDownButton button = new ToolStripDropDownButton();
            Fill(button);
            return button;
        }

        private void Fill(ToolStripDropDownItem view)
        {
            DetachViews(view.DropDownItems);
            foreach (RibbonItemCollection pane in new[] { leftPaneItems, bottomPaneItems })
            {
                if (pane.Count == 0)
                    continue;
                if (view.DropDownItems.Count > 0)
                    view.DropDownItems.Add(new ToolStripSeparator());
                foreach (RibbonItem item in pane)
                    view.DropDownItems.Add(item.CreateView(ViewPlace.Menu));
            }
        }
    }

    /// <summary>The small toolbar at the right of the ribbon's top strip.</summary>
    public class RibbonConfigToolBar : RibbonItem
    {
        private readonly RibbonItemCollection items = new RibbonItemCollection();

        public RibbonConfigToolBar()
        {
            items.Changed += delegate
            {
                if (Owner != null)
                    Owner.RebuildHeader();
            };
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        internal C1Ribbon Owner { get; set; }
    }
}
