// Stand-in for ComponentOne C1.Win.C1Command.C1NavBar and C1NavBarPanel: a side bar showing one
// panel at a time, a header with the selected panel's title and a close button, and a button per
// panel at the bottom that selects it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>The button of a navigation bar panel: its images and texts.</summary>
    public class C1NavBarButton
    {
        private readonly C1NavBarPanel panel;
        private string text = string.Empty;
        private string panelHeader = string.Empty;
        private Image image;
        private Image smallImage;

        internal C1NavBarButton(C1NavBarPanel panel)
        {
            this.panel = panel;
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; panel.OnButtonChanged(); }
        }

        /// <summary>The title shown above the panel while it is selected.</summary>
        public string PanelHeader
        {
            get { return panelHeader; }
            set { panelHeader = value ?? string.Empty; panel.OnButtonChanged(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; panel.OnButtonChanged(); }
        }

        public Image SmallImage
        {
            get { return smallImage; }
            set { smallImage = value; panel.OnButtonChanged(); }
        }

        public Color ImageTransparentColor { get; set; }
    }

    /// <summary>A panel of a navigation bar.</summary>
    [ToolboxItem(false)]
    public class C1NavBarPanel : Panel
    {
        private readonly C1NavBarButton button;
        private bool panelVisible = true;

        public C1NavBarPanel()
        {
            button = new C1NavBarButton(this);
        }

        public C1NavBarButton Button
        {
            get { return button; }
        }

        public int ID { get; set; }

        /// <summary>Whether the panel's button shows in the bar.</summary>
        public bool PanelVisible
        {
            get { return panelVisible; }
            set { panelVisible = value; OnButtonChanged(); }
        }

        internal void OnButtonChanged()
        {
            C1NavBar bar = Parent as C1NavBar;
            if (bar != null)
                bar.RefreshButtons();
        }
    }

    /// <summary>A side bar of panels, one shown at a time.</summary>
    public class C1NavBar : Control, ISupportInitialize
    {
        private readonly List<C1NavBarPanel> panels = new List<C1NavBarPanel>();
        private readonly Label header;
        private readonly Button closeButton;
        private readonly ToolStrip buttons;
        private C1NavBarPanel selectedPanel;
        private VisualStyle visualStyle;
        private VisualStyle visualStyleBase = VisualStyle.Office2010Blue;
        private int panelHeaderHeight = 20;

        public event CancelEventHandler CloseButtonClick;

        public C1NavBar()
        {
            header = new Label { TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Tahoma", 8F) };
            closeButton = new Button { Text = "\u00D7", FlatStyle = FlatStyle.Flat, Size = new Size(18, 18) };
            closeButton.FlatAppearance.BorderSize = 0;
            closeButton.Click += delegate { OnCloseButtonClick(); };
            buttons = new ToolStrip
            {
                Dock = DockStyle.None,
                AutoSize = false,
                GripStyle = ToolStripGripStyle.Hidden,
                LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow,
                RenderMode = ToolStripRenderMode.System
            };
            Controls.Add(closeButton);
            Controls.Add(header);
            Controls.Add(buttons);
            ApplyVisualStyle();
        }

        /// <summary>The panels, in the order they were added.</summary>
        public IList<C1NavBarPanel> Panels
        {
            get { return panels.AsReadOnly(); }
        }

        public C1NavBarPanel SelectedPanel
        {
            get { return selectedPanel; }
            set
            {
                selectedPanel = value;
                foreach (C1NavBarPanel panel in panels)
                    panel.Visible = panel == value;
                RefreshButtons();
            }
        }

        /// <summary>The index of the selected panel among the panels whose buttons show.</summary>
        public int SelectedButtonIndex
        {
            get { return ShownPanels().IndexOf(selectedPanel); }
            set { SelectedPanel = ShownPanels()[value]; }
        }

        public bool Collapsed { get; set; }

        public Padding ButtonMargins { get; set; }

        public Padding GripMargins { get; set; }

        public Size ImageScalingSize
        {
            get { return buttons.ImageScalingSize; }
            set { buttons.ImageScalingSize = value; }
        }

        public Font PanelHeaderFont
        {
            get { return header.Font; }
            set { header.Font = value; }
        }

        public int PanelHeaderHeight
        {
            get { return panelHeaderHeight; }
            set { panelHeaderHeight = value; PerformLayout(); }
        }

        public bool ShowOptionsMenu { get; set; }

        public bool ShowVerticalTextOnCollapse { get; set; }

        public int StackButtonCount { get; set; }

        public int StripHeight { get; set; }

        /// <summary>The colour scheme of the header and buttons; Custom takes VisualStyleBase's colours.</summary>
        public VisualStyle VisualStyle
        {
            get { return visualStyle; }
            set { visualStyle = value; ApplyVisualStyle(); }
        }

        public VisualStyle VisualStyleBase
        {
            get { return visualStyleBase; }
            set { visualStyleBase = value; ApplyVisualStyle(); }
        }

        public void ResetVisualStyle()
        {
            VisualStyle = VisualStyle.Custom;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            if (selectedPanel == null && ShownPanels().Count > 0)
                SelectedButtonIndex = 0;
        }

        private List<C1NavBarPanel> ShownPanels()
        {
            return panels.FindAll(p => p.PanelVisible);
        }

        private void ApplyVisualStyle()
        {
            Color color;
            switch (visualStyle == VisualStyle.Custom ? visualStyleBase : visualStyle)
            {
                case VisualStyle.Office2007Blue: color = Color.FromArgb(191, 219, 255); break;
                case VisualStyle.Office2007Silver: color = Color.FromArgb(208, 212, 221); break;
                case VisualStyle.Office2007Black: color = Color.FromArgb(160, 160, 160); break;
                case VisualStyle.Office2010Silver: color = Color.FromArgb(233, 237, 241); break;
                case VisualStyle.Office2010Black: color = Color.FromArgb(145, 145, 145); break;
                case VisualStyle.Office2010Blue: color = Color.FromArgb(207, 221, 238); break;
                default: color = SystemColors.Control; break;
            }
            header.BackColor = closeButton.BackColor = buttons.BackColor = color;
        }

        private void OnCloseButtonClick()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (CloseButtonClick != null)
                CloseButtonClick(this, e);
            if (!e.Cancel)
                Visible = false;
        }

        /// <summary>Shows the selected panel's header and a button for each shown panel.</summary>
        internal void RefreshButtons()
        {
            header.Text = selectedPanel == null ? string.Empty : selectedPanel.Button.PanelHeader;
            while (buttons.Items.Count > 0)
                buttons.Items[0].Dispose();
            foreach (C1NavBarPanel panel in ShownPanels())
            {
                C1NavBarPanel target = panel;
                ToolStripButton button = new ToolStripButton(panel.Button.Text, panel.Button.SmallImage ?? panel.Button.Image)
                {
                    Checked = panel == selectedPanel,
                    ImageAlign = ContentAlignment.MiddleLeft,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Tag = panel
                };
                button.Click += delegate { SelectedPanel = target; };
                buttons.Items.Add(button);
            }
            PerformLayout();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            C1NavBarPanel panel = e.Control as C1NavBarPanel;
            if (panel == null)
                return;
            panels.Add(panel);
            panel.Visible = false;
            if (selectedPanel == null && panel.PanelVisible)
                SelectedPanel = panel;
            else
                RefreshButtons();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            C1NavBarPanel panel = e.Control as C1NavBarPanel;
            if (panel == null)
                return;
            panels.Remove(panel);
            if (selectedPanel == panel)
                SelectedPanel = ShownPanels().Count > 0 ? ShownPanels()[0] : null;
            else
                RefreshButtons();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            header.SetBounds(0, 0, Width - closeButton.Width, panelHeaderHeight);
            closeButton.SetBounds(Width - closeButton.Width, (panelHeaderHeight - closeButton.Height) / 2, closeButton.Width, closeButton.Height);
            int buttonsHeight = 0;
            foreach (ToolStripItem item in buttons.Items)
                buttonsHeight += item.Height + item.Margin.Vertical;
            buttonsHeight += buttons.Padding.Vertical + 2;
            buttons.SetBounds(0, Height - buttonsHeight, Width, buttonsHeight);
            foreach (C1NavBarPanel panel in panels)
                panel.SetBounds(0, panelHeaderHeight, Width, Math.Max(0, Height - panelHeaderHeight - buttonsHeight));
        }
    }
}
