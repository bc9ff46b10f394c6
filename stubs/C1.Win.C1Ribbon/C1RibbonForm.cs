// Stand-in for ComponentOne C1.Win.C1Ribbon.C1RibbonForm: a Form that colours its ribbon and
// status bar after its VisualStyle and hands shortcut keys to its ribbon's buttons.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    public class C1RibbonForm : Form
    {
        private VisualStyle visualStyle = VisualStyle.Office2010Blue;

        public VisualStyle VisualStyle
        {
            get { return visualStyle; }
            set { visualStyle = value; ApplyVisualStyle(); }
        }

        /// <summary>The style the designer stores; the same as VisualStyle.</summary>
        public VisualStyle VisualStyleHolder
        {
            get { return VisualStyle; }
            set { VisualStyle = value; }
        }

        /// <summary>The colour of the form's client area.</summary>
        public Color BackgroundColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        /// <summary>The ribbon on this form, if any.</summary>
        public C1Ribbon Ribbon
        {
            get
            {
                foreach (Control control in Controls)
                    if (control is C1Ribbon)
                        return (C1Ribbon)control;
                return null;
            }
        }

        /// <summary>The background colour a visual style gives the ribbon and the status bar.</summary>
        internal static Color StyleColor(VisualStyle style)
        {
            switch (style)
            {
                case VisualStyle.Office2007Blue: return Color.FromArgb(191, 219, 255);
                case VisualStyle.Office2007Silver: return Color.FromArgb(208, 212, 221);
                case VisualStyle.Office2007Black: return Color.FromArgb(160, 160, 160);
                case VisualStyle.Office2010Blue: return Color.FromArgb(207, 221, 238);
                case VisualStyle.Office2010Silver: return Color.FromArgb(233, 237, 241);
                case VisualStyle.Office2010Black: return Color.FromArgb(145, 145, 145);
                default: return SystemColors.Control;
            }
        }

        private void ApplyVisualStyle()
        {
            Color color = StyleColor(visualStyle);
            foreach (Control control in Controls)
                if (control is C1Ribbon || control is C1StatusBar)
                    control.BackColor = color;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is C1Ribbon || e.Control is C1StatusBar)
                e.Control.BackColor = StyleColor(visualStyle);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            C1Ribbon ribbon = Ribbon;
            if (ribbon != null && ribbon.Enabled && ribbon.ProcessShortcut(keyData))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
