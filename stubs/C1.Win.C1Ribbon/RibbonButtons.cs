// Stand-in for ComponentOne C1.Win.C1Ribbon buttons, menus, labels and separators: each shows
// as a ToolStripButton, ToolStripSplitButton, ToolStripDropDownButton or ToolStripMenuItem and
// raises its own Click when one of its views is clicked.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>A push button.</summary>
    public class RibbonButton : RibbonItem
    {
        public event EventHandler Click;

        public RibbonButton()
        {
        }

        public RibbonButton(string text)
        {
            Text = text;
        }

        public RibbonButton(string text, Image smallImage)
            : this(text)
        {
            SmallImage = smallImage;
        }

        public RibbonButton(string text, Image smallImage, Image largeImage)
            : this(text, smallImage)
        {
            LargeImage = largeImage;
        }

        public bool SelectableInListItem { get; set; }

        /// <summary>Keys that click the button while its form is active.</summary>
        public Keys ShortcutKeys { get; set; }

        public string ShortcutKeyDisplayString { get; set; }

        internal override ToolStripItem CreateViewItem(ViewPlace place)
        {
            ToolStripItem item = place == ViewPlace.Menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            item.Click += delegate { OnViewClick(); };
            return item;
        }

        internal override void UpdateView(ToolStripItem item, ViewPlace place)
        {
            base.UpdateView(item, place);
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null && !string.IsNullOrEmpty(ShortcutKeyDisplayString))
                menuItem.ShortcutKeyDisplayString = ShortcutKeyDisplayString;
        }

        /// <summary>What a click on a view does: raises Click.</summary>
        internal virtual void OnViewClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }
    }

    /// <summary>A button that stays pressed until clicked again.</summary>
    public class RibbonToggleButton : RibbonButton
    {
        private bool pressed;

        public bool Pressed
        {
            get { return pressed; }
            set
            {
                if (pressed == value)
                    return;
                pressed = value;
                UpdateViews();
            }
        }

        internal override void UpdateView(ToolStripItem item, ViewPlace place)
        {
            base.UpdateView(item, place);
            ToolStripButton button = item as ToolStripButton;
            if (button != null)
                button.Checked = pressed;
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null)
                menuItem.Checked = pressed;
        }

        /// <summary>Buttons of one toggle group shown side by side: pressing one releases the others.</summary>
        public string ToggleGroupName { get; set; }

        internal override void OnViewClick()
        {
            Pressed = !Pressed;
            if (Pressed && !string.IsNullOrEmpty(ToggleGroupName))
                foreach (ToolStripItem view in Views)
                    if (view.Owner != null)
                        foreach (ToolStripItem other in view.Owner.Items)
                        {
                            RibbonToggleButton button = other.Tag as RibbonToggleButton;
                            if (button != null && button != this && button.ToggleGroupName == ToggleGroupName)
                                button.Pressed = false;
                        }
            base.OnViewClick();
        }
    }

    /// <summary>A check box.</summary>
    public class RibbonCheckBox : RibbonButton
    {
        private bool isChecked;

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                UpdateViews();
                if (CheckedChanged != null)
                    CheckedChanged(this, EventArgs.Empty);
            }
        }

        internal override ToolStripItem CreateViewItem(ViewPlace place)
        {
            if (place == ViewPlace.Menu)
                return base.CreateViewItem(place);
            CheckBox box = new CheckBox { AutoSize = true, AutoCheck = false, BackColor = Color.Transparent, TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText };
            box.Click += delegate { OnViewClick(); };
            return new ToolStripControlHost(box);
        }

        internal override void UpdateView(ToolStripItem item, ViewPlace place)
        {
            base.UpdateView(item, place);
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null)
                menuItem.Checked = isChecked;
            ToolStripControlHost host = item as ToolStripControlHost;
            if (host != null)
            {
                CheckBox box = (CheckBox)host.Control;
                box.Text = Text;
                box.Image = SmallImage;
                box.Checked = isChecked;
            }
        }

        internal override void OnViewClick()
        {
            Checked = !Checked;
            base.OnViewClick();
        }
    }

    /// <summary>A button that opens a list of items.</summary>
    public class RibbonMenu : RibbonItem
    {
        private readonly RibbonItemCollection items = new RibbonItemCollection();

        public RibbonMenu()
        {
            items.Changed += delegate { FillDropDowns(); };
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        public DropDownAlignment DropDownAlign { get; set; }

        /// <summary>Whether the list is open; setting it opens or closes the list of the shown view.</summary>
        public bool DroppedDown
        {
            get
            {
                foreach (ToolStripItem view in Views)
                    if (((ToolStripDropDownItem)view).DropDown.Visible)
                        return true;
                return false;
            }
            set
            {
                foreach (ToolStripItem view in Views)
                {
                    ToolStripDropDownItem dd = (ToolStripDropDownItem)view;
                    if (!value)
                        dd.HideDropDown();
                    else if (dd.Owner != null && dd.Owner.Visible)
                    {
                        dd.ShowDropDown();
                        return;
                    }
                }
            }
        }

        internal override ToolStripItem CreateViewItem(ViewPlace place)
        {
            ToolStripDropDownItem item = place == ViewPlace.Menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            Fill(item);
            return item;
        }

        internal void Fill(ToolStripDropDownItem view)
        {
            items.Fill(view.DropDownItems, ViewPlace.Menu);
            if (DropDownAlign == DropDownAlignment.Right && !(view is ToolStripMenuItem))
                view.DropDownDirection = ToolStripDropDownDirection.BelowLeft;
        }

        private void FillDropDowns()
        {
            foreach (ToolStripItem view in Views)
                Fill((ToolStripDropDownItem)view);
        }
    }

    /// <summary>A button with a list of further items beside it.</summary>
    public class RibbonSplitButton : RibbonMenu
    {
        public event EventHandler Click;

        internal override ToolStripItem CreateViewItem(ViewPlace place)
        {
            ToolStripDropDownItem item;
            if (place == ViewPlace.Menu)
            {
                item = new ToolStripMenuItem();
                item.Click += delegate { OnClick(EventArgs.Empty); };
            }
            else
            {
                ToolStripSplitButton split = new ToolStripSplitButton();
                split.ButtonClick += delegate { OnClick(EventArgs.Empty); };
                item = split;
            }
            Fill(item);
            return item;
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }
    }

    /// <summary>A line between items.</summary>
    public class RibbonSeparator : RibbonItem
    {
        internal override ToolStripItem CreateViewItem(ViewPlace place)
        {
            return new ToolStripSeparator();
        }
    }

    /// <summary>A piece of text.</summary>
    public class RibbonLabel : RibbonItem
    {
        internal override ToolStripItem CreateViewItem(ViewPlace place)
        {
            return new ToolStripLabel();
        }
    }
}
