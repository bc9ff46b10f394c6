using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.WinControls.Repository.Controls;

namespace Calrivex.Lib.WinControls.Repository.Forms
{
    /// <summary>
    /// Asks what to do with a file whose name already exists in the destination: replace it,
    /// keep the existing one, or keep both under a numbered name.
    /// </summary>
    public class FrmCopyReplace : C1.Win.C1Ribbon.C1RibbonForm
    {
        public enum CopyReplaceEnum
        {
            /// <summary>
            /// Not chosen yet: a clash in the same folder gets a numbered copy, any other clash is
            /// reported as a conflict.
            /// </summary>
            Unknown,
            Replace,
            DontCopy,
            KeepBothFiles
        }

        private CopyReplaceEnum mvarOption = CopyReplaceEnum.Unknown;
        private CheckBox ForAllCtl = new CheckBox() { AutoSize = true, Text = Language.WINCTRL_FrmCpRplc_DoFrNConf };

        public FrmCopyReplace(Desktop.FileConflict Conflict)
        {
            Text = Language.WINCTRL_FrmCpRplc_CpRplc;
            ClientSize = new Size(420, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            Label info = new Label()
            {
                Location = new Point(12, 12),
                Size = new Size(396, 40),
                Text = Path.GetFileName(Conflict.Destination) + " - " + Language.WINCTRL_FrmCpRplc_ItmExsts + " " + Path.GetDirectoryName(Conflict.Destination)
            };
            Controls.Add(info);
            AddItem(CopyReplaceEnum.Replace, Language.WINCTRL_FrmCpRplc_CpRplc, Language.WINCTRL_FrmCpRplc_RplcWthCpy, 60);
            AddItem(CopyReplaceEnum.DontCopy, Language.WINCTRL_FrmCpRplc_DntCpy, Language.WINCTRL_FrmCpRplc_ClkItmKp, 170);
            AddItem(CopyReplaceEnum.KeepBothFiles, Language.WINCTRL_FrmCpRplc_CpyKp, Language.WINCTRL_FrmCpRplc_FlRnmd, 280);
            ForAllCtl.Location = new Point(12, 392);
            Controls.Add(ForAllCtl);
        }

        private void AddItem(CopyReplaceEnum Option, string Title, string Line, int Top)
        {
            CopyReplaceItem item = new CopyReplaceItem() { Location = new Point(12, Top), Size = new Size(396, 104), Title = Title, Line1 = Line, Line2 = "" };
            item.Click += (s, e) =>
            {
                mvarOption = Option;
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(item);
        }

        /// <summary>
        /// The choice made; Unknown when the form was closed without one.
        /// </summary>
        public CopyReplaceEnum Option
        {
            get { return mvarOption; }
        }

        /// <summary>
        /// Whether the choice holds for the following conflicts too.
        /// </summary>
        public bool ForAll
        {
            get { return ForAllCtl.Checked; }
        }
    }
}
