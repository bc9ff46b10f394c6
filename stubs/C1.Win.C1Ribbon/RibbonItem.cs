// Stand-in for ComponentOne C1.Win.C1Ribbon (RibbonItem, RibbonItemCollection): a ribbon item
// keeps its state and shows itself as one or more WinForms ToolStripItems ("views"), one for each
// place it is shown (a ribbon group, a drop-down, the quick access toolbar, the status bar).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>Where a view of an item is shown.</summary>
    internal enum ViewPlace
    {
        /// <summary>In a ribbon group: large image when there is one.</summary>
        Group,
        /// <summary>In a drop-down list.</summary>
        Menu,
        /// <summary>In a small toolbar (quick access toolbar, config toolbar, status bar).</summary>
        Bar
    }

    /// <summary>
    /// Base of every ribbon element: name, text, images, tooltip, visibility and enabled state,
    /// copied to each view whenever they change.
    /// </summary>
    [ToolboxItem(false)]
    public class RibbonItem : Component
    {
        private sealed class View
        {
            internal ToolStripItem Item;
            internal ViewPlace Place;
        }

        private readonly List<View> views = new List<View>();
        private string name = string.Empty;
        private string text = string.Empty;
        private string toolTip = string.Empty;
        private Image smallImage;
        private Image largeImage;
        private bool visible = true;
        private bool enabled = true;
        private TextImageRelation textImageRelation = TextImageRelation.ImageBeforeText;

        public string Name
        {
            get { return name; }
            set { name = value ?? string.Empty; UpdateViews(); }
        }

        public virtual string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; UpdateViews(); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value ?? string.Empty; UpdateViews(); }
        }

        public string Description { get; set; }

        public object Tag { get; set; }

        public Image SmallImage
        {
            get { return smallImage; }
            set { smallImage = value; UpdateViews(); }
        }

        public Image LargeImage
        {
            get { return largeImage; }
            set { largeImage = value; UpdateViews(); }
        }

        public string LargeImageKey { get; set; }

        public string SmallImageKey { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; UpdateViews(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateViews(); }
        }

        public bool CanBeAddedToQat { get; set; } = true;

        public SupportedGroupSizing SupportedGroupSizing { get; set; }

        public TextImageRelation TextImageRelation
        {
            get { return textImageRelation; }
            set { textImageRelation = value; UpdateViews(); }
        }

        /// <summary>Makes a new view of this item for the given place and keeps it in step.</summary>
        internal ToolStripItem CreateView(ViewPlace place)
        {
            ToolStripItem item = CreateViewItem(place);
            item.Tag = this;
            views.Add(new View { Item = item, Place = place });
            UpdateView(item, place);
            return item;
        }

        /// <summary>Removes and disposes the views (and the views inside them) of a tool strip item list.</summary>
        internal static void DetachViews(ToolStripItemCollection items)
        {
            ToolStripItem[] removed = new ToolStripItem[items.Count];
            items.CopyTo(removed, 0);
            foreach (ToolStripItem item in removed)
                Forget(item);
            items.Clear();
            foreach (ToolStripItem item in removed)
                item.Dispose();
        }

        private static void Forget(ToolStripItem item)
        {
            RibbonItem owner = item.Tag as RibbonItem;
            if (owner != null)
                owner.views.RemoveAll(v => v.Item == item);
            ToolStripDropDownItem dd = item as ToolStripDropDownItem;
            if (dd != null)
                foreach (ToolStripItem child in dd.DropDownItems)
                    Forget(child);
        }

        /// <summary>The views now shown, for items that keep several controls in step.</summary>
        internal IEnumerable<ToolStripItem> Views
        {
            get
            {
                foreach (View v in views.ToArray())
                    yield return v.Item;
            }
        }

        internal virtual ToolStripItem CreateViewItem(ViewPlace place)
        {
            return new ToolStripLabel();
        }

        /// <summary>Copies the item's state onto one view.</summary>
        internal virtual void UpdateView(ToolStripItem item, ViewPlace place)
        {
            item.Name = name;
            if (!(item is ToolStripControlHost))
                item.Text = text;
            item.ToolTipText = string.IsNullOrEmpty(toolTip) ? null : toolTip;
            item.Enabled = enabled;
            item.Available = visible;
            if (item is ToolStripSeparator || item is ToolStripControlHost)
                return;
            Image image = place == ViewPlace.Group ? (largeImage ?? smallImage) : (smallImage ?? largeImage);
            item.Image = image;
            if (image != null && place == ViewPlace.Group && largeImage != null)
                item.ImageScaling = ToolStripItemImageScaling.None;
            item.DisplayStyle = image == null ? ToolStripItemDisplayStyle.Text
                : string.IsNullOrEmpty(text) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            if (place == ViewPlace.Group)
                item.TextImageRelation = textImageRelation == TextImageRelation.ImageAboveText || textImageRelation == TextImageRelation.TextBelowImage
                    ? System.Windows.Forms.TextImageRelation.ImageAboveText
                    : System.Windows.Forms.TextImageRelation.ImageBeforeText;
        }

        /// <summary>Copies the item's state onto all its views.</summary>
        internal virtual void UpdateViews()
        {
            foreach (View v in views.ToArray())
                UpdateView(v.Item, v.Place);
        }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>
    /// The items of a group, menu, toolbar or combo box. Its owner rebuilds its views when it
    /// changes.
    /// </summary>
    public class RibbonItemCollection : NotifyingCollection<RibbonItem>
    {
        /// <summary>Adds a button showing the text (the entries of a combo box).</summary>
        public RibbonButton Add(string text)
        {
            RibbonButton button = new RibbonButton(text);
            Add(button);
            return button;
        }

        /// <summary>Fills a tool strip item list with views of these items.</summary>
        internal void Fill(ToolStripItemCollection target, ViewPlace place)
        {
            RibbonItem.DetachViews(target);
            foreach (RibbonItem item in this)
                target.Add(item.CreateView(place));
        }
    }

    /// <summary>A list that tells its owner when it changes, so the owner can rebuild its views.</summary>
    public class NotifyingCollection<T> : Collection<T>
    {
        internal event EventHandler Changed;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
