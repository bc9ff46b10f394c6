using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Buttons
{
    /// <summary>
    /// Tool strip combo box whose Enter and Escape reach its own KeyDown handlers instead of being
    /// taken by the form as accept and cancel keys.
    /// </summary>
    public class HandledToolStripComboBox : ToolStripComboBox
    {
        public HandledToolStripComboBox()
        {
            ComboBox.PreviewKeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                    e.IsInputKey = true;
            };
        }
    }
}
