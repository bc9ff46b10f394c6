/*
 * Gets or makes the document window that a load should fill and stores it as the command's
 * Executable. A window target is used as is, a NewWindowDelegate target is called to make one, and
 * any other target gets a window from CreateReportWindow. The window is given the load command,
 * and OlapCommandHandler then queues that load. Execute returns the window, and Find searches it
 * by key.
 */
using System;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.WinControls.Viewers;
using System.Windows.Forms;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Commands
{
    [Serializable]
    public class ShowDocumentWindowCommand : CommandBase, IExecutableProvider
    {
        private LoadCommand loadCommand;
        private IExecutableObject executable;

        #region Constructors

        public ShowDocumentWindowCommand()
            : base()
        {
            Key = "ShowDocumentWindowCommand";
            Caption = i18n.Language.WINCTRL_ShwDocWinCom_Capt;
            Description = i18n.Language.WINCTRL_ShwDocWinCom_Des;
        }

        public ShowDocumentWindowCommand(string key, string caption, string description)
            : base()
        {
            Key = key;
            Caption = caption;
            Description = description;
        }

        public ShowDocumentWindowCommand(LoadCommand loadCommand)
            : this()
        {
            this.loadCommand = loadCommand;
            // The load's caption becomes both caption and description, replacing the localized
            // defaults.
            Caption = Description = loadCommand.Caption;
        }
        #endregion Constructors

        public LoadCommand LoadCommand
        {
            get
            {
                return loadCommand;
            }
            set
            {
                loadCommand = value;
            }
        }

        public override object Execute(object args)
        {
            Execute();
            return executable;
        }

        public IExecutableObject Executable
        {
            get
            {
                return executable;
            }
            set
            {
                executable = value;
            }
        }

        public IExecutableObjectCollection Find(string key)
        {
            return ExecutableFinder.Find(Executable, key);
        }

        /// <summary>
        /// gets or creates the document window and hands it the given load command
        /// </summary>
        public void Execute()
        {
            IDocumentWindow dw = null;

            if (Target is IDocumentWindow)
            {
                // An existing window keeps whatever target the load command already had.
                dw = (IDocumentWindow)Target;
            }
            else if (Target is NewWindowDelegate)
            {

                dw = ((NewWindowDelegate)Target)(null);

                // A window that can make further windows gets the same delegate, so its new
                // windows are made the same way.
                if (dw is INewDocumentWindowProvider)
                    ((INewDocumentWindowProvider)dw).NewWindow = (NewWindowDelegate)target;

                // For non-window targets, LoadCommand must be set before Execute, since its Target
                // is assigned here.
                loadCommand.Target = dw;
            }
            else
            {
                dw = OlapCommandHandler.CreateReportWindow();
                loadCommand.Target = dw;
            }

            dw.LoadCommand = loadCommand;
            // OlapCommandHandler.ShowDocumentWindow reads this to reach the window and its load
            // command.
            executable = dw;
        }
    }
}
