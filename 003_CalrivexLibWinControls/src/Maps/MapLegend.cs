using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Maps
{
    /// <summary>
    /// The legend of the map's colours: one coloured box and caption per entry.
    /// </summary>
    [ToolboxItem(false)]
    public class MapLegend : FlowLayoutPanel
    {
        public MapLegend()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
        }

        public void SetEntries(IEnumerable<KeyValuePair<string, Color>> entries)
        {
            SuspendLayout();
            Controls.Clear();
            foreach (KeyValuePair<string, Color> e in entries)
            {
                Label box = new Label() { BackColor = e.Value, Size = new Size(12, 12), Margin = new Padding(3) };
                Label text = new Label() { Text = e.Key, AutoSize = true, Margin = new Padding(0, 2, 3, 2) };
                FlowLayoutPanel row = new FlowLayoutPanel() { AutoSize = true, WrapContents = false, Margin = new Padding(0) };
                row.Controls.Add(box);
                row.Controls.Add(text);
                Controls.Add(row);
            }
            ResumeLayout(true);
        }
    }
}
