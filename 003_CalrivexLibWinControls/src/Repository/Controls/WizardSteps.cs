using System;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.WinControls.Repository.Forms;

namespace Calrivex.Lib.WinControls.Repository.Controls
{
    /// <summary>
    /// A page of FrmRepoConfWizard: a title and rows of texts and fields, laid out from the top.
    /// </summary>
    public class WizardStep : UserControl
    {
        private int mvarTop = 12;

        public WizardStep()
        {
            Size = new Size(450, 360);
        }

        protected void AddTitle(string Text)
        {
            Controls.Add(new Label() { Text = Text, Location = new Point(12, mvarTop), AutoSize = true, Font = new Font(Font.FontFamily, 12, FontStyle.Bold) });
            mvarTop += 36;
        }

        protected void AddText(string Text)
        {
            Controls.Add(new Label() { Text = Text, Location = new Point(12, mvarTop), Size = new Size(426, 32) });
            mvarTop += 36;
        }

        protected TextBox AddTextBox(string Caption, bool Password = false)
        {
            Controls.Add(new Label() { Text = Caption, Location = new Point(12, mvarTop + 3), Size = new Size(170, 20) });
            TextBox box = new TextBox() { Location = new Point(188, mvarTop), Width = 250, UseSystemPasswordChar = Password };
            Controls.Add(box);
            mvarTop += 30;
            return box;
        }

        protected T Add<T>(T Item) where T : Control
        {
            Item.Location = new Point(12, mvarTop);
            if (Item is ButtonBase)
                Item.Width = 426;
            Controls.Add(Item);
            mvarTop += Item.Height + 8;
            return Item;
        }

        /// <summary>
        /// A button next to the last text box that picks a folder into it.
        /// </summary>
        protected void AddBrowse(TextBox Target, string Caption)
        {
            Target.Width = 170;
            Button browse = new Button() { Text = Caption, Location = new Point(364, Target.Top - 1), Width = 74 };
            browse.Click += (s, e) =>
            {
                FrmFileSystemBrowse frm = new FrmFileSystemBrowse();
                frm.Callback = f => { Target.Text = f.SelectedPath; f.Close(); };
                frm.ShowDialog(FindForm());
            };
            Controls.Add(browse);
        }
    }

    /// <summary>
    /// Welcome page.
    /// </summary>
    public class WizardStep_1 : WizardStep
    {
        public WizardStep_1()
        {
            AddTitle(Language.WINCTRL_WzrdStp1_Ttl);
            AddText(Language.WINCTRL_WzrdStp1_Msg01);
            AddText(Language.WINCTRL_WzrdStp1_Msg02);
            AddText(Language.WINCTRL_WzrdStp1_Msg03);
            AddText(Language.WINCTRL_WzrdStp1_Msg04);
        }
    }

    /// <summary>
    /// The kind of repository: file system, SQL database or WebDAV (SharePoint). The SQL and
    /// WebDAV choices stay disabled until the wizard gets default settings.
    /// </summary>
    public class WizardStep_2 : WizardStep
    {
        private RadioButton mvarFileSystem;
        public RadioButton RbSqlSource;
        public RadioButton RbWebDAVSource;

        public WizardStep_2()
        {
            AddTitle(Language.WINCTRL_WzrdStp2_Ttl);
            AddText(Language.WINCTRL_WzrdStp2_ChsMsh);
            mvarFileSystem = Add(new RadioButton() { Text = Language.WINCTRL_WzrdStp2_FsSrc, Checked = true });
            RbSqlSource = Add(new RadioButton() { Text = Language.WINCTRL_WzrdStp2_SqlSrc, Enabled = false });
            RbWebDAVSource = Add(new RadioButton() { Text = Language.WINCTRL_WzrdStp2_SptSrc, Enabled = false });
        }

        public bool IsFileSystem { get { return mvarFileSystem.Checked; } }
        public bool IsSQL { get { return RbSqlSource.Checked; } }
        public bool IsWebDAV { get { return RbWebDAVSource.Checked; } }
    }

    /// <summary>
    /// File system repository: where its settings file is kept and, optionally, a first folder
    /// to add as a root.
    /// </summary>
    public class WizardStep_3a : WizardStep
    {
        private TextBox mvarSettingLocation;
        private CheckBox mvarAddLocation;
        private TextBox mvarDefaultLocation;

        public WizardStep_3a()
        {
            AddTitle(Language.WINCTRL_WzrdStp3a_Ttl);
            AddText(Language.WINCTRL_WzrdStp3a_CnfFsRepo);
            mvarSettingLocation = AddTextBox(Language.WINCTRL_WzrdStp3a_StSvLoc);
            AddBrowse(mvarSettingLocation, Language.WINCTRL_WzrdStp3a_ChLoc);
            mvarAddLocation = Add(new CheckBox() { Text = Language.WINCTRL_WzrdStp3a_AddLoc });
            mvarDefaultLocation = AddTextBox(Language.WINCTRL_RepExpCtrl_MyDefLoc);
            AddBrowse(mvarDefaultLocation, Language.WINCTRL_WzrdStp3a_ChLoc);
        }

        public string SettingLocation
        {
            get { return mvarSettingLocation.Text; }
            set { mvarSettingLocation.Text = value; }
        }

        public bool AddDefaultLocation
        {
            get { return mvarAddLocation.Checked; }
            set { mvarAddLocation.Checked = value; }
        }

        public string DefaultLocation
        {
            get { return mvarDefaultLocation.Text; }
            set { mvarDefaultLocation.Text = value; }
        }
    }

    /// <summary>
    /// SQL repository: connection string and repository account, optionally linked to the
    /// Windows account.
    /// </summary>
    public class WizardStep_3b : WizardStep
    {
        private TextBox mvarConnectionString;
        private TextBox mvarUsername;
        private TextBox mvarPassword;
        private CheckBox mvarLinkAccounts;
        private CheckBox mvarCreateDefault;

        public WizardStep_3b()
        {
            AddTitle(Language.WINCTRL_WzrdStp3b_Ttl);
            AddText(Language.WINCTRL_WzrdStp3b_ConfRepo);
            mvarConnectionString = AddTextBox(Language.WINCTRL_WzrdStp3b_RpConStr);
            mvarUsername = AddTextBox(Language.WINCTRL_WzrdStp3b_Usrnm);
            mvarPassword = AddTextBox(Language.WINCTRL_WzrdStp3b_Pwd, true);
            mvarLinkAccounts = Add(new CheckBox() { Text = Language.WINCTRL_WzrdStp3b_LnkAcc });
            mvarCreateDefault = Add(new CheckBox() { Text = Language.WINCTRL_WzrdStp3b_CrtDefRepLoc });
        }

        /// <summary>
        /// Fills the connection string unless one was typed already.
        /// </summary>
        public string DefaultConnectionString
        {
            set
            {
                if (string.IsNullOrEmpty(mvarConnectionString.Text))
                    mvarConnectionString.Text = value;
            }
        }

        public string ConnectionString
        {
            get { return mvarConnectionString.Text; }
            set { mvarConnectionString.Text = value; }
        }

        public string Username
        {
            get { return mvarUsername.Text; }
            set { mvarUsername.Text = value; }
        }

        public string Password
        {
            get { return mvarPassword.Text; }
            set { mvarPassword.Text = value; }
        }

        public bool LinkAccounts
        {
            get { return mvarLinkAccounts.Checked; }
            set { mvarLinkAccounts.Checked = value; }
        }

        public bool CreateDefaultRepoNode
        {
            get { return mvarCreateDefault.Checked; }
            set { mvarCreateDefault.Checked = value; }
        }
    }

    /// <summary>
    /// WebDAV (SharePoint) repository: its address and the account to connect with.
    /// </summary>
    public class WizardStep_3c : WizardStep
    {
        private TextBox mvarAddress;
        private CheckBox mvarThisUser;
        private TextBox mvarUsername;
        private TextBox mvarPassword;
        private TextBox mvarDomain;
        private CheckBox mvarCreateDefault;

        public WizardStep_3c()
        {
            AddTitle(Language.WINCTRL_WzrdStp3c_Ttl);
            AddText(Language.WINCTRL_WzrdStp3c_CnfSpRepo);
            mvarAddress = AddTextBox(Language.WINCTRL_WzrdStp3c_SpAddrs);
            mvarThisUser = Add(new CheckBox() { Text = Language.WINCTRL_WzrdStp3c_ConAsCrntUsr, AutoSize = true });
            mvarUsername = AddTextBox(Language.WINCTRL_WzrdStp3c_UsrNm);
            mvarPassword = AddTextBox(Language.WINCTRL_WzrdStp3c_Pwd, true);
            mvarDomain = AddTextBox(Language.WINCTRL_WzrdStp3c_Dmn);
            mvarCreateDefault = Add(new CheckBox() { Text = Language.WINCTRL_WzrdStp3c_CrtDefRepo });
            mvarThisUser.CheckedChanged += (s, e) => mvarUsername.Enabled = mvarPassword.Enabled = mvarDomain.Enabled = !mvarThisUser.Checked;
        }

        /// <summary>
        /// Fills the address unless one was typed already.
        /// </summary>
        public string DefaultSharepointAddress
        {
            set
            {
                if (string.IsNullOrEmpty(mvarAddress.Text))
                    mvarAddress.Text = value;
            }
        }

        public string SharepointAddress
        {
            get { return mvarAddress.Text; }
            set { mvarAddress.Text = value; }
        }

        public bool UseThisUser
        {
            get { return mvarThisUser.Checked; }
            set { mvarThisUser.Checked = value; }
        }

        public string Username
        {
            get { return mvarUsername.Text; }
            set { mvarUsername.Text = value; }
        }

        public string Password
        {
            get { return mvarPassword.Text; }
            set { mvarPassword.Text = value; }
        }

        public string Domain
        {
            get { return mvarDomain.Text; }
            set { mvarDomain.Text = value; }
        }

        public bool AddDefaultLocation
        {
            get { return mvarCreateDefault.Checked; }
            set { mvarCreateDefault.Checked = value; }
        }
    }

    /// <summary>
    /// Closing page.
    /// </summary>
    public class WizardStep_4 : WizardStep
    {
        public WizardStep_4()
        {
            AddTitle(Language.WINCTRL_WzrdStp4_Ttl);
            AddText(Language.WINCTRL_WzrdStp4_Msg1);
            AddText(Language.WINCTRL_WzrdStp4_Msg2);
            AddText(Language.WINCTRL_WzrdStp4_Msg3);
            AddText(Language.WINCTRL_WzrdStp4_Msg4);
        }
    }
}
