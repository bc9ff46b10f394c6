// Stand-in for ComponentOne C1.Win.C1Ribbon RibbonComboBox and RibbonNumericBox: a label and a
// ComboBox or NumericUpDown hosted in the tool strip, kept in step with the item's list, selection
// and value.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>A label in front of an edit control, hosted in a tool strip.</summary>
    internal class LabeledBox : Panel
    {
        internal readonly Label Caption = new Label { Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
        internal readonly Control Box;

        internal LabeledBox(Control box)
        {
            Box = box;
            box.Dock = DockStyle.Right;
            Controls.Add(box);
            Controls.Add(Caption);
        }

        internal void Arrange(string label, int textAreaWidth)
        {
            Caption.Text = label ?? string.Empty;
            Caption.Visible = Caption.Text.Length > 0;
            Caption.Width = Caption.PreferredWidth + 4;
            Box.Width = textAreaWidth > 0 ? textAreaWidth + 20 : 100;
            Size = new Size((Caption.Visible ? Caption.Width : 0) + Box.Width, Math.Max(Box.Height, Caption.PreferredHeight));
        }

        /// <summary>A tool strip item showing this box at its own size.</summary>
        internal ToolStripControlHost CreateHost()
        {
            ToolStripControlHost host = new ToolStripControlHost(this) { AutoSize = false };
            host.OwnerChanged += delegate
            {
                if (host.Owner != null)
                    BackColor = host.Owner.BackColor;
            };
            return host;
        }

        /// <summary>Lays the box out again and sizes its tool strip item to it.</summary>
        internal static LabeledBox Arrange(ToolStripItem item, string label, int textAreaWidth)
        {
            LabeledBox box = (LabeledBox)((ToolStripControlHost)item).Control;
            box.Arrange(label, textAreaWidth);
            item.Size = box.Size;
            return box;
        }
    }

    /// <summary>A drop-down list of text items.</summary>
    public class RibbonComboBox : RibbonItem
    {
        private readonly RibbonItemCollection items = new RibbonItemCollection();
        private int selectedIndex = -1;
        private bool syncing;

        public event EventHandler SelectedIndexChanged;
        public event EventHandler ChangeCommitted;
        public event EventHandler DropDown;

        public RibbonComboBox()
        {
            items.Changed += delegate
            {
                if (selectedIndex >= items.Count)
                    selectedIndex = -1;
                UpdateViews();
            };
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        public RibbonComboBoxStyle DropDownStyle { get; set; }

        public string Label { get; set; }

        public int TextAreaWidth { get; set; }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || value >= items.Count)
                    throw new ArgumentOutOfRangeException("value");
                if (selectedIndex == value)
                    return;
                selectedIndex = value;
                if (value >= 0)
                    base.Text = items[value].Text;
                UpdateViews();
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        public RibbonItem SelectedItem
        {
            get { return selectedIndex < 0 ? null : items[selectedIndex]; }
            set { SelectedIndex = value == null ? -1 : items.IndexOf(value); }
        }

        /// <summary>The text shown; setting it selects the item with that text, if any.</summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                for (int i = 0; i < items.Count; i++)
                    if (items[i].Text == base.Text)
                    {
                        SelectedIndex = i;
                        break;
                    }
            }
        }

        internal override ToolStripItem CreateViewItem(ViewPlace place)
        {
            ComboBox combo = new ComboBox();
            combo.DropDownStyle = DropDownStyle == RibbonComboBoxStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            combo.DropDown += delegate
            {
                if (DropDown != null)
                    DropDown(this, EventArgs.Empty);
            };
            combo.SelectedIndexChanged += delegate
            {
                if (!syncing && combo.SelectedIndex >= 0)
                    SelectedIndex = combo.SelectedIndex;
            };
            combo.TextChanged += delegate
            {
                if (!syncing && combo.DropDownStyle != ComboBoxStyle.DropDownList)
                    base.Text = combo.Text;
            };
            combo.SelectionChangeCommitted += delegate
            {
                if (ChangeCommitted != null)
                    ChangeCommitted(this, EventArgs.Empty);
            };
            return new LabeledBox(combo).CreateHost();
        }

        internal override void UpdateView(ToolStripItem item, ViewPlace place)
        {
            base.UpdateView(item, place);
            syncing = true;
            try
            {
                ComboBox combo = (ComboBox)LabeledBox.Arrange(item, Label, TextAreaWidth).Box;
                bool same = combo.Items.Count == items.Count;
                for (int i = 0; same && i < items.Count; i++)
                    same = (string)combo.Items[i] == items[i].Text;
                if (!same)
                {
                    combo.BeginUpdate();
                    combo.Items.Clear();
                    foreach (RibbonItem entry in items)
                        combo.Items.Add(entry.Text);
                    combo.EndUpdate();
                }
                if (combo.SelectedIndex != selectedIndex)
                    combo.SelectedIndex = selectedIndex;
                if (combo.DropDownStyle != ComboBoxStyle.DropDownList && combo.Text != Text)
                    combo.Text = Text;
            }
            finally
            {
                syncing = false;
            }
        }
    }

    /// <summary>A numeric edit box that may also hold no value.</summary>
    public class RibbonNumericBox : RibbonItem
    {
        private double value;
        private bool valueIsNull;
        private bool syncing;

        public event EventHandler ValueChanged;

        public string Label { get; set; }

        public int TextAreaWidth { get; set; }

        public double Value
        {
            get { return value; }
            set
            {
                if (this.value == value && !valueIsNull)
                    return;
                this.value = value;
                valueIsNull = false;
                UpdateViews();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        public bool ValueIsNull
        {
            get { return valueIsNull; }
            set
            {
                valueIsNull = value;
                UpdateViews();
            }
        }

        internal override ToolStripItem CreateViewItem(ViewPlace place)
        {
            NumericUpDown box = new NumericUpDown { Minimum = -1000000000m, Maximum = 1000000000m };
            box.ValueChanged += delegate
            {
                if (!syncing)
                    Value = (double)box.Value;
            };
            return new LabeledBox(box).CreateHost();
        }

        internal override void UpdateView(ToolStripItem item, ViewPlace place)
        {
            base.UpdateView(item, place);
            syncing = true;
            try
            {
                NumericUpDown number = (NumericUpDown)LabeledBox.Arrange(item, Label, TextAreaWidth).Box;
                number.Value = (decimal)value;
                if (valueIsNull)
                    number.Text = string.Empty;
            }
            finally
            {
                syncing = false;
            }
        }
    }
}
