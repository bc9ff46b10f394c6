/*
 * Runs a named list of commands as one command. Execute runs each contained command in list order
 * with the same argument and returns null, and AllStatuses reports whether every contained command
 * has a given status. The list's own CommandStatus is a separately stored value that Execute
 * neither reads nor updates, and Report and Visualize are only stored for callers.
 */
using System;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Objects;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.Layout;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Configuration;
using System.Drawing.Design;

namespace Calrivex.Lib.WinControls.Commands.Mdx
{
    public class MdxTransformCommands : ParticleList<IExecutableCommand>, IExecutableCommands
    {
        bool visualize;
        IAnalysis report;
        CommandStatusEnum status;

        #region Constructors
        /// <summary>
        /// The localized caption and description set here survive only with this constructor; the
        /// caption constructors chain through it and overwrite them.
        /// </summary>
        public MdxTransformCommands(bool visualize)
            : base()
        {
            this.Key = "MdxTransformCommands";
            this.Caption = i18n.Language.WINCTRL_MdxTransCom_Capt;
            this.Description = i18n.Language.WINCTRL_MdxTransCom_Des;
            this.visualize = visualize;
        }
        public MdxTransformCommands(String caption)
            : this(false)
        {
            // The one caption becomes key, caption and description at once, replacing the
            // localized texts and the fixed key.
            this.Description = this.Key = this.Caption = caption;
        }
        public MdxTransformCommands(IAnalysis r, String caption)
            : this(caption)
        {
            this.Report = r;
        }
        #endregion Constructors

        #region Properties
        public bool Visualize
        {
            get
            {
                return visualize;
            }
            set
            {
                this.visualize = value;
            }
        }

        public IAnalysis Report
        {
            get
            {
                return report;
            }
            set
            {
                report = value;
            }
        }
        #endregion Properties

        public object Execute(object args)
        {
            // A command that throws ends the loop, so the commands after it do not run.
            foreach (IExecutableCommand cmd in this)
                cmd.Execute(args);
            return null;
        }

        public Calrivex.Lib.Extensions.CommandStatusEnum CommandStatus
        {
            get
            {
                return status;
            }
            set
            {
                this.status = value;
            }
        }

        /// <summary>
        /// An empty list returns true for any status, since no command can differ from it.
        /// </summary>
        public bool AllStatuses(CommandStatusEnum s)
        {
            foreach (IExecutableCommand cmd in this)
                if (cmd.CommandStatus != s) return false;
            return true;
        }
    }
}
