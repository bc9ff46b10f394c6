using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Map.Resources;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// Chooses the country shapes (SvgPolygons) a report's map draws. OK writes the checked shapes
    /// to the report's GeoQuery.Polygons and tells the map to redraw its layers and shapes.
    /// </summary>
    public class FrmPolygons : C1.Win.C1Ribbon.C1RibbonForm
    {
        private Report rep;
        private CheckedListBox PolygonsCtl = new CheckedListBox() { Location = new Point(12, 12), Size = new Size(300, 360), CheckOnClick = true, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
        private Button OKCtl = new Button() { Location = new Point(156, 380), Text = Language.GLBL_Ok, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private Button CancelCtl = new Button() { Location = new Point(237, 380), Text = Language.GLBL_Cancel, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

        public FrmPolygons()
        {
            Text = Language.FRM_Layers_And_Polygons;
            ClientSize = new Size(324, 415);
            MinimizeBox = false;
            Controls.AddRange(new Control[] { PolygonsCtl, OKCtl, CancelCtl });
            AcceptButton = OKCtl;
            CancelButton = CancelCtl;
            // The shapes are the byte[] entries of the polygon resources, named by country.
            foreach (PropertyInfo p in typeof(SvgPolygons).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(byte[])))
                PolygonsCtl.Items.Add(p.Name);
            OKCtl.Click += OKCtl_Click;
        }

        /// <summary>
        /// The report whose map shapes are chosen; its current shapes are checked.
        /// </summary>
        public Report Rep
        {
            get { return rep; }
            set
            {
                rep = value;
                List<string> current = rep == null || rep.GeoQuery == null ? null : rep.GeoQuery.Polygons;
                for (int i = 0; i < PolygonsCtl.Items.Count; i++)
                    PolygonsCtl.SetItemChecked(i, current != null && current.Contains((string)PolygonsCtl.Items[i]));
            }
        }

        private void OKCtl_Click(object sender, System.EventArgs e)
        {
            if (rep == null || rep.GeoQuery == null)
                return;
            rep.GeoQuery.Polygons = PolygonsCtl.CheckedItems.Cast<string>().ToList();
            rep.GeoQuery.LayersAndPolygons();
        }
    }
}
