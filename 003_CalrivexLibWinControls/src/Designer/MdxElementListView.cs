using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Designer
{
    /// <summary>
    /// The design elements of one axis (or the slicer) of a designed query, listed under a caption.
    /// Items can be dragged to another list; the list's own items carry their element in Tag.
    /// </summary>
    [ToolboxItem(false)]
    public class MdxElementListView : UserControl, ITranslatable
    {
        /// <summary>
        /// Asks the host to edit the functions of the axis; true when they were changed.
        /// </summary>
        public delegate bool ManageFunctionsDelegate(MdxElementListView sender, IOlapElement initiator);

        public event ManageFunctionsDelegate OnManageFunctions;
        /// <summary>
        /// Asks the host to turn the listed elements into MDX.
        /// </summary>
        public event AxisChanged OnGenerateRequested;

        /// <summary>
        /// Raised after the user removed elements or changed the functions.
        /// </summary>
        public event ElementListChanged OnElementsChanged;

        private Label header;
        private ListView list;
        private ContextMenuStrip menu;
        private ToolStripMenuItem miRemove;
        private ToolStripMenuItem miSelectAll;
        private ToolStripMenuItem miFunctions;
        private ToolStripMenuItem miInsertMdx;
        private IMdxDesignCollection elements = new MdxDesignCollection();
        private IMdxDesignCollection axisFunctions = new MdxDesignCollection();
        private IMdxDesignCollection hierarchyFunctions = new MdxDesignCollection();

        public MdxElementListView()
        {
            header = new Label() { Dock = DockStyle.Top, Height = 18, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ControlLight };
            list = new ListView() { Dock = DockStyle.Fill, View = View.List, AllowDrop = true, HideSelection = false, FullRowSelect = true };
            menu = new ContextMenuStrip();
            miRemove = new ToolStripMenuItem();
            miSelectAll = new ToolStripMenuItem();
            miFunctions = new ToolStripMenuItem();
            miInsertMdx = new ToolStripMenuItem();
            menu.Items.AddRange(new ToolStripItem[] { miRemove, miSelectAll, new ToolStripSeparator(), miFunctions, miInsertMdx });
            miRemove.Click += (s, e) => RemoveSelected();
            miSelectAll.Click += (s, e) => { foreach (ListViewItem i in list.Items) i.Selected = true; };
            miFunctions.Click += (s, e) => ManageFunctions();
            miInsertMdx.Click += (s, e) => { if (OnGenerateRequested != null) OnGenerateRequested(this, elements, axisFunctions, hierarchyFunctions); };
            list.ContextMenuStrip = menu;
            list.ItemDrag += (s, e) => list.DoDragDrop(list.SelectedItems, DragDropEffects.Move | DragDropEffects.Copy);
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete) RemoveSelected(); };
            Controls.Add(list);
            Controls.Add(header);
            ApplyTranslations();
        }

        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new System.Globalization.CultureInfo(regionCode);
            miRemove.Text = Language.WINCTRL_MdxEleLstVw_RmvSel;
            miSelectAll.Text = Language.WINCTRL_MdxEleLstVw_SelAll;
            miFunctions.Text = Language.WINCTRL_MdxEleLstVw_ManFunc;
            miInsertMdx.Text = Language.WINCTRL_MdxEleLstVw_InsrtMDX;
        }

        public string Caption
        {
            get { return header.Text; }
            set { header.Text = value; }
        }

        /// <summary>
        /// The list the items are shown in; the drag and drop calculator reaches this view as its
        /// parent.
        /// </summary>
        internal ListView List
        {
            get { return list; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMdxDesignCollection Elements
        {
            get { return elements; }
            set
            {
                elements = value ?? new MdxDesignCollection();
                RefreshItems();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMdxDesignCollection AxisFunctions
        {
            get { return axisFunctions; }
            set { axisFunctions = value ?? new MdxDesignCollection(); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMdxDesignCollection HierarchyFunctions
        {
            get { return hierarchyFunctions; }
            set { hierarchyFunctions = value ?? new MdxDesignCollection(); }
        }

        /// <summary>
        /// The hierarchies of the listed elements, each once, in list order.
        /// </summary>
        [Browsable(false)]
        public List<Hierarchy> Hierarchies
        {
            get
            {
                List<Hierarchy> l = new List<Hierarchy>();
                foreach (MdxDesignElement e in elements)
                    if (e.Hierarchy != null && !l.Contains(e.Hierarchy))
                        l.Add(e.Hierarchy);
                return l;
            }
        }

        /// <summary>
        /// Lists the elements again.
        /// </summary>
        public void RefreshItems()
        {
            list.BeginUpdate();
            list.Items.Clear();
            foreach (MdxDesignElement e in elements)
                list.Items.Add(new ListViewItem(string.IsNullOrEmpty(e.Caption) ? e.UniqueName : e.Caption) { Tag = e, ToolTipText = e.UniqueName });
            list.EndUpdate();
        }

        /// <summary>
        /// Puts the elements at the index (at the end for -1 or beyond), as design elements.
        /// </summary>
        internal void Insert(int index, IEnumerable<IOlapElement> items)
        {
            foreach (IOlapElement item in items)
            {
                MdxDesignElement e = item as MdxDesignElement ?? new MdxDesignElement(item);
                if (index < 0 || index >= elements.Count)
                    elements.Add(e);
                else
                    elements.Insert(index++, e);
            }
            RefreshItems();
        }

        internal void Remove(IEnumerable<IOlapElement> items)
        {
            foreach (IOlapElement item in items)
                if (item is MdxDesignElement)
                    elements.Remove((MdxDesignElement)item);
            RefreshItems();
        }

        private void RemoveSelected()
        {
            List<IOlapElement> l = new List<IOlapElement>();
            foreach (ListViewItem i in list.SelectedItems)
                l.Add((IOlapElement)i.Tag);
            if (l.Count == 0)
                return;
            Remove(l);
            if (OnElementsChanged != null)
                OnElementsChanged(this, elements);
        }

        private void ManageFunctions()
        {
            if (OnManageFunctions == null)
                return;
            IOlapElement initiator = list.SelectedItems.Count > 0 ? (IOlapElement)list.SelectedItems[0].Tag : null;
            if (OnManageFunctions(this, initiator) && OnElementsChanged != null)
                OnElementsChanged(this, elements);
        }
    }
}
