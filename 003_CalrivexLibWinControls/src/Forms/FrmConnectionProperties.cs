using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// Edits a copy of a connection's properties, or a new OLAP connection when given none; OK
    /// stores the edited copy in the repository and hands it back in ConnectionData, Cancel
    /// leaves the connection as it was. NewWindow asks for the analysis to be opened again
    /// in a new window with the edited connection.
    /// </summary>
    public class FrmConnectionProperties : C1.Win.C1Ribbon.C1RibbonForm
    {
        private IConnectionData connectionData;
        private PropertyGrid GridCtl = new PropertyGrid() { Location = new Point(12, 12), Size = new Size(400, 360), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, ToolbarVisible = false };
        private CheckBox NewWindowCtl = new CheckBox() { Location = new Point(12, 384), AutoSize = true, Text = Language.WINCTRL_AnalCntrCtrl_NwWin, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
        private Button OKCtl = new Button() { Location = new Point(256, 380), Text = Language.GLBL_Ok, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private Button CancelCtl = new Button() { Location = new Point(337, 380), Text = Language.GLBL_Cancel, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

        public FrmConnectionProperties(IConnectionData connectionData)
        {
            Text = Language.WINCTRL_ConnEdtrs_Connection;
            ClientSize = new Size(424, 415);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { GridCtl, NewWindowCtl, OKCtl, CancelCtl });
            AcceptButton = OKCtl;
            CancelButton = CancelCtl;
            OKCtl.Click += OKCtl_Click;
            this.connectionData = connectionData == null ? new OlapConnectionData() : (IConnectionData)Poly.Clone(connectionData);
            GridCtl.SelectedObject = this.connectionData;
        }

        /// <summary>
        /// The connection is kept in the engine's repository, where the lists of connections read
        /// it.
        /// </summary>
        private void OKCtl_Click(object sender, System.EventArgs e)
        {
            RENDARA.Repository.Put(connectionData);
        }

        /// <summary>
        /// The edited copy of the connection.
        /// </summary>
        public IConnectionData ConnectionData
        {
            get { return connectionData; }
        }

        public bool NewWindow
        {
            get { return NewWindowCtl.Checked; }
        }
    }
}
