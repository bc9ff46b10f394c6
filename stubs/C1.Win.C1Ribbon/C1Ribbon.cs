// Stand-in for ComponentOne C1.Win.C1Ribbon.C1Ribbon: the ribbon control, docked at the top of
// its form. A top ToolStrip holds the application menu, the quick access toolbar and the config
// toolbar; a TabControl below holds one page per visible tab.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    public class C1Ribbon : Control, ISupportInitialize
    {
        private const int TabHeaderHeight = 24;

        private readonly RibbonTabCollection tabs = new RibbonTabCollection();
        private readonly ToolStrip header;
        private readonly TabControl tabControl;
        private readonly ToolStrip qatBelow;
        private RibbonQat qat;
        private RibbonApplicationMenu applicationMenu;
        private RibbonConfigToolBar configToolBar;
        private bool minimized;
        private int updating;
        private bool headerDirty;
        private bool tabsDirty;
        private bool rebuilding;

        public C1Ribbon()
        {
            header = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, CanOverflow = true, Dock = DockStyle.None, RenderMode = ToolStripRenderMode.System };
            tabControl = new TabControl { Dock = DockStyle.None };
            qatBelow = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, Visible = false, RenderMode = ToolStripRenderMode.System };
            Controls.Add(header);
            Controls.Add(tabControl);
            Controls.Add(qatBelow);
            Dock = DockStyle.Top;
            tabs.Changed += delegate { RebuildTabs(); };
            QatHolder = new RibbonQat();
            ApplicationMenuHolder = new RibbonApplicationMenu();
            ConfigToolBarHolder = new RibbonConfigToolBar();
        }

        public RibbonTabCollection Tabs
        {
            get { return tabs; }
        }

        public RibbonQat Qat
        {
            get { return qat; }
        }

        public RibbonQat QatHolder
        {
            get { return qat; }
            set
            {
                if (qat != null)
                    qat.Owner = null;
                qat = value ?? new RibbonQat();
                qat.Owner = this;
                RebuildHeader();
            }
        }

        public RibbonApplicationMenu ApplicationMenuHolder
        {
            get { return applicationMenu; }
            set
            {
                applicationMenu = value ?? new RibbonApplicationMenu();
                RebuildHeader();
            }
        }

        public RibbonConfigToolBar ConfigToolBarHolder
        {
            get { return configToolBar; }
            set
            {
                if (configToolBar != null)
                    configToolBar.Owner = null;
                configToolBar = value ?? new RibbonConfigToolBar();
                configToolBar.Owner = this;
                RebuildHeader();
            }
        }

        /// <summary>When set, only the tab captions show, not the groups.</summary>
        public bool Minimized
        {
            get { return minimized; }
            set { minimized = value; PerformLayout(); }
        }

        /// <summary>Holds back rebuilding the shown items until EndUpdate.</summary>
        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0)
            {
                if (headerDirty)
                    RebuildHeader();
                if (tabsDirty)
                    RebuildTabs();
            }
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        /// <summary>Fills the top strip (and the strip below, when the toolbar is there).</summary>
        internal void RebuildHeader()
        {
            if (updating > 0 || qat == null || applicationMenu == null || configToolBar == null)
            {
                headerDirty = true;
                return;
            }
            headerDirty = false;
            header.SuspendLayout();
            RibbonItem.DetachViews(header.Items);
            RibbonItem.DetachViews(qatBelow.Items);
            header.Items.Add(applicationMenu.CreateView(ViewPlace.Bar));
            ToolStrip qatStrip = qat.BelowRibbon ? qatBelow : header;
            foreach (RibbonItem item in qat.Items)
                qatStrip.Items.Add(item.CreateView(ViewPlace.Bar));
            if (qat.MenuItems.Count > 0)
                qatStrip.Items.Add(CreateQatMenu());
            for (int i = configToolBar.Items.Count - 1; i >= 0; i--)
            {
                ToolStripItem view = configToolBar.Items[i].CreateView(ViewPlace.Bar);
                view.Alignment = ToolStripItemAlignment.Right;
                header.Items.Add(view);
            }
            qatBelow.Visible = qat.BelowRibbon;
            header.ResumeLayout();
            PerformLayout();
        }

        /// <summary>The customise menu of the quick access toolbar: a click adds or removes an item.</summary>
        private ToolStripItem CreateQatMenu()
        {
            ToolStripDropDownButton menu = new ToolStripDropDownButton { Text = "\u25BE", ShowDropDownArrow = false };
            foreach (RibbonItem item in qat.MenuItems)
            {
                RibbonItem entry = item;
                ToolStripMenuItem check = new ToolStripMenuItem(entry.Text, entry.SmallImage) { Checked = qat.Items.Contains(entry) };
                check.Click += delegate
                {
                    if (qat.Items.Contains(entry))
                        qat.Items.Remove(entry);
                    else
                        qat.Items.Add(entry);
                };
                menu.DropDownItems.Add(check);
            }
            return menu;
        }

        /// <summary>Puts a page on the tab control for each visible tab.</summary>
        internal void RebuildTabs()
        {
            if (updating > 0)
            {
                tabsDirty = true;
                return;
            }
            tabsDirty = false;
            rebuilding = true;
            RibbonTab selected = tabControl.SelectedTab == null ? null : (RibbonTab)tabControl.SelectedTab.Tag;
            tabControl.SuspendLayout();
            List<TabPage> shown = new List<TabPage>(tabControl.TabPages.Cast<TabPage>());
            tabControl.TabPages.Clear();
            foreach (RibbonTab tab in tabs)
            {
                tab.Owner = this;
                if (tab.Visible)
                {
                    tab.Page.BackColor = BackColor;
                    tabControl.TabPages.Add(tab.Page);
                }
            }
            if (selected != null && selected.Visible && tabs.Contains(selected))
                tabControl.SelectedTab = selected.Page;
            foreach (TabPage page in shown)
                if (!tabs.Contains((RibbonTab)page.Tag))
                    page.Dispose();
            tabControl.ResumeLayout();
            rebuilding = false;
            PerformLayout();
        }

        internal void OnTabChanged(RibbonTab tab)
        {
            if (!rebuilding && tab.Visible != (tab.HasPage && tabControl.TabPages.Contains(tab.Page)))
                RebuildTabs();
        }

        /// <summary>Clicks the first shown, enabled button whose ShortcutKeys match.</summary>
        internal bool ProcessShortcut(Keys keyData)
        {
            foreach (Control strip in new Control[] { header, qatBelow })
                if (ClickShortcut(((ToolStrip)strip).Items, keyData))
                    return true;
            foreach (TabPage page in tabControl.TabPages)
                foreach (RibbonGroup group in ((RibbonTab)page.Tag).Groups)
                    if (group.Visible && group.Enabled && ClickShortcut(group.Panel.Strip.Items, keyData))
                        return true;
            return false;
        }

        private static bool ClickShortcut(ToolStripItemCollection items, Keys keyData)
        {
            foreach (ToolStripItem view in items)
            {
                RibbonButton button = view.Tag as RibbonButton;
                if (button != null && button.ShortcutKeys == keyData && button.Visible && button.Enabled)
                {
                    button.OnViewClick();
                    return true;
                }
                ToolStripDropDownItem dd = view as ToolStripDropDownItem;
                if (dd != null && ClickShortcut(dd.DropDownItems, keyData))
                    return true;
            }
            return false;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            header.BackColor = qatBelow.BackColor = BackColor;
            foreach (TabPage page in tabControl.TabPages)
                page.BackColor = BackColor;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int y = 0;
            header.SetBounds(0, y, Width, header.PreferredSize.Height);
            y += header.Height;
            int tabsHeight = minimized ? TabHeaderHeight : TabHeaderHeight + GroupPanel.GroupHeight + 8 + SystemInformation.HorizontalScrollBarHeight;
            tabControl.SetBounds(0, y, Width, tabsHeight);
            y += tabsHeight;
            if (qatBelow.Visible)
            {
                qatBelow.SetBounds(0, y, Width, qatBelow.PreferredSize.Height);
                y += qatBelow.Height;
            }
            if (Height != y)
                Height = y;
        }
    }
}
