/*
 * A resizable window that shows a property grid for whatever objects the caller passes. Passing
 * several objects makes the grid show the properties they share.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Calrivex.i18n;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// Shows the properties of the given OLAP elements in a property grid.
    /// </summary>
    public class FrmOlapElementProperties : C1RibbonForm, ITranslatable
    {
        private PropertyGrid propertyGrid1;
        private IContainer components = null;

        public FrmOlapElementProperties(object[] elements)
        {
            InitializeComponent();
            // The array goes straight into SelectedObjects, which puts the grid into
            // multi-selection mode.
            propertyGrid1.SelectedObjects = elements;
        }

        /// <summary>
        /// The constructor does not call this, so the title stays "Properties" until a caller
        /// invokes it.
        /// </summary>
        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode)) Language.Culture = new CultureInfo(regionCode);
            this.Text = Language.GLBL_Properties;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmOlapElementProperties));
            this.propertyGrid1 = new PropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.BackColor = Color.White;
            this.propertyGrid1.Dock = DockStyle.Fill;
            this.propertyGrid1.HelpBackColor = Color.White;
            this.propertyGrid1.Location = new Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new Size(620, 393);
            this.propertyGrid1.TabIndex = 0;
            // 
            // FrmOlapElementProperties
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundColor = Color.White;
            this.ClientSize = new Size(620, 393);
            this.Controls.Add(this.propertyGrid1);
            this.ForeColor = Color.Black;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOlapElementProperties";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Properties";
            this.VisualStyleHolder = VisualStyle.Office2010Blue;
            this.ResumeLayout(false);
        }
    }
}
