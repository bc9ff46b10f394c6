using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Merlin;

namespace Calrivex.AC.Center
{
    /// <summary>
    /// Edits the attributes the repository keeps about a document node (description, key words,
    /// sub-type and grouping) and saves them to the repository. Without a node (a document not
    /// opened from the repository) there is nothing to edit.
    /// </summary>
    internal class DocumentAttributesEditor : Form
    {
        readonly Node node;
        readonly TextBox txtDescription = new TextBox() { Location = new Point(110, 12), Width = 300, Height = 60, Multiline = true };
        readonly TextBox txtKeyWords = new TextBox() { Location = new Point(110, 80), Width = 300 };
        readonly TextBox txtSubType = new TextBox() { Location = new Point(110, 108), Width = 300 };
        readonly TextBox txtGroupingBy = new TextBox() { Location = new Point(110, 136), Width = 300 };

        public DocumentAttributesEditor(Node node)
        {
            this.node = node;

            Text = Language.AC_FrmAnalCent_Attrbts + (node != null ? " - " + node.Caption : "");
            ClientSize = new Size(424, 210);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            Controls.AddRange(new Control[]
            {
                new Label() { AutoSize = true, Location = new Point(12, 15), Text = Language.WINCTRL_SrchCtrl_Description }, txtDescription,
                new Label() { AutoSize = true, Location = new Point(12, 83), Text = Language.WINCTRL_SrchCtrl_Keyword }, txtKeyWords,
                new Label() { AutoSize = true, Location = new Point(12, 111), Text = Language.WINCTRL_SrchCtrl_Type }, txtSubType,
                new Label() { AutoSize = true, Location = new Point(12, 139), Text = Language.GLBL_Group }, txtGroupingBy
            });
            Button save = new Button() { Text = Language.GLBL_Save, Location = new Point(254, 174) };
            Button close = new Button() { Text = Language.GLBL_Close, DialogResult = DialogResult.Cancel, Location = new Point(336, 174) };
            save.Click += (s, e) => Save();
            close.Click += (s, e) => Close();
            Controls.Add(save);
            Controls.Add(close);
            CancelButton = close;

            if (node == null)
            {
                foreach (Control c in Controls)
                    if (c is TextBox)
                        c.Enabled = false;
                save.Enabled = false;
                return;
            }
            txtDescription.Text = node.Description;
            txtKeyWords.Text = node.KeyWords == null ? "" : string.Join(", ", node.KeyWords);
            txtSubType.Text = node.SubType;
            txtGroupingBy.Text = node.GroupingBy;
        }

        /// <summary>
        /// Key words are entered separated by commas.
        /// </summary>
        void Save()
        {
            node.Description = txtDescription.Text;
            node.KeyWords = txtKeyWords.Text.Split(',').Select(k => k.Trim()).Where(k => k.Length > 0).ToArray();
            node.SubType = txtSubType.Text;
            node.GroupingBy = txtGroupingBy.Text;
            try
            {
                node.UpdateMetaData();
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
