using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.WinControls.Repository.Classes;

namespace Calrivex.Lib.WinControls.Repository.Forms
{
    /// <summary>
    /// Properties of a desktop object: its name (renamed on Apply), where it lies and, for a
    /// shortcut, what it points at.
    /// </summary>
    public class FrmProperties : FrmForm
    {
        private Classes.Object mvarObject;
        private PictureBox IconCtl = new PictureBox() { Location = new Point(12, 12), Size = new Size(48, 48) };
        private TextBox NameCtl = new TextBox() { Location = new Point(72, 24), Width = 280 };
        private Label LocationLbl = new Label() { Location = new Point(12, 76), AutoSize = true, Text = Language.WINCTRL_FrmProp_Loc };
        private TextBox LocationCtl = new TextBox() { Location = new Point(100, 72), Width = 252, ReadOnly = true };
        private Label TargetLbl = new Label() { Location = new Point(12, 106), AutoSize = true, Text = Language.WINCTRL_FrmProp_Trgt };
        private TextBox TargetCtl = new TextBox() { Location = new Point(100, 102), Width = 252, ReadOnly = true };
        private Button OpenLocationCtl = new Button() { Location = new Point(100, 134), Width = 252, Text = Language.WINCTRL_FrmProp_OpnFlLoc };
        private Button OKCtl = new Button() { Location = new Point(116, 180), Text = Language.GLBL_Ok };
        private Button CancelCtl = new Button() { Location = new Point(197, 180), Text = Language.GLBL_Cancel };
        private Button ApplyCtl = new Button() { Location = new Point(278, 180), Text = Language.GLBL_Apply };

        public FrmProperties()
        {
            ClientSize = new Size(366, 216);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.AddRange(new Control[] { IconCtl, NameCtl, LocationLbl, LocationCtl, TargetLbl, TargetCtl, OpenLocationCtl, OKCtl, CancelCtl, ApplyCtl });
            NameCtl.TextChanged += (s, e) => Changed = true;
            OpenLocationCtl.Click += OpenLocationCtl_Click;
            OKCtl.Click += (s, e) => { if (Changed) Apply(); Close(); };
            CancelCtl.Click += (s, e) => { Changed = false; Close(); };
            ApplyCtl.Click += (s, e) => Apply();
            AcceptButton = OKCtl;
            CancelButton = CancelCtl;
        }

        public Classes.Object Object
        {
            get { return mvarObject; }
            set
            {
                mvarObject = value;
                Text = value.Name;
                IconCtl.Image = value.Icon.ToBitmap();
                NameCtl.Text = value is File ? ((File)value).GetFilenameWithoutExtension() : value.Name;
                LocationCtl.Text = value.Parent != null ? value.Parent.Path : System.IO.Path.GetDirectoryName(value.Path);
                bool isShortcut = value is Classes.Shortcut && ((Classes.Shortcut)value).Reference != null;
                TargetLbl.Visible = TargetCtl.Visible = isShortcut;
                if (isShortcut)
                    TargetCtl.Text = ((Classes.Shortcut)value).Reference.Path;
                Changed = false;
            }
        }

        public override void SetCtls()
        {
            ApplyCtl.Enabled = Changed;
        }

        /// <summary>
        /// Renames the object to the typed name (files keep their extension).
        /// </summary>
        public override void Apply()
        {
            string name = mvarObject is File ? NameCtl.Text + ((File)mvarObject).Extension : NameCtl.Text;
            mvarObject.Rename(name);
            base.Apply();
        }

        private void OpenLocationCtl_Click(object sender, EventArgs e)
        {
            string location = TargetCtl.Visible ? System.IO.Path.GetDirectoryName(TargetCtl.Text) : LocationCtl.Text;
            try
            {
                Process.Start(new ProcessStartInfo(location) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Application.MessageBox(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
