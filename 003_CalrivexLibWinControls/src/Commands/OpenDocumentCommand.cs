/*
 * Lets the user pick a file and queues its load. With a document window as target, the load goes
 * straight to that window through OlapCommandHandler.Load. Otherwise a ShowDocumentWindowCommand
 * wrapping a LoadCommand is queued, so a window is found or made before loading. The chosen path
 * is kept in Location, replacing any path given to a constructor, and Execute returns null.
 */
using System;
using Calrivex.Lib.Extensions.Document;
using Calrivex.Lib.Configuration;
using System.Windows.Forms;
using Calrivex.Lib.Objects;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Commands
{
    [Serializable]
    public class OpenDocumentCommand : CommandBase, ISelectDocument, ILocation
    {
        String location;
        private LocationTypeEnum locationType;

        #region Constructors
        /// <summary>
        /// Only the caption changes; the key and the localized description from the parameterless
        /// constructor stay.
        /// </summary>
        public OpenDocumentCommand(string caption)
            : this()
        {
            this.Caption = caption;
        }

        public OpenDocumentCommand(object t, string caption)
            : this(caption)
        {
            this.Target = t;
        }

        public OpenDocumentCommand()
            : base()
        {
            this.Key = "OpenDocument";
            this.Caption = i18n.Language.WINCTRL_OpnDocCom_Capt;
            this.Description = i18n.Language.WINCTRL_OpnDocCom_Des;
        }

        /// <summary>
        /// This constructor skips the localized defaults; the location it stores is overwritten by
        /// the next Execute.
        /// </summary>
        public OpenDocumentCommand(string key, string caption, string description, string location)
            : base()
        {
            this.Key = key;
            this.Caption = caption;
            this.Description = description;
            this.Location = location;
        }
        #endregion Constructors

        public override object Execute(object args)
        {
            DocumentSelector ps = new DocumentSelector();
            // The location is overwritten even when the dialog is cancelled, so it becomes null
            // and nothing is queued.
            location = ps.Select();

            if (location != null)
            {
                if (Target is IDocumentWindow)
                {
                    // the window is meant to receive the load (e.g. when it pops up at launch)
                    OlapCommandHandler.Load(location, (IDocumentWindow)Target);
                }
                else
                {
                    // load through the command architecture (like in load constructor at startup)

                    ShowDocumentWindowCommand showDocument = new ShowDocumentWindowCommand(
                        new LoadCommand(new DocumentConfiguration(String.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName),
                             location))
                        { Target = Target });
                    // The show command's target decides the window: a NewWindowDelegate creates
                    // one through the delegate, and anything else gets one from
                    // CreateReportWindow.
                    showDocument.Target = Target;
                    RENDARA.Enqueue(showDocument);
                }
            }
            return null;
        }

        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        public LocationTypeEnum LocationType
        {
            get
            {
                return locationType;
            }
            set
            {
                locationType = value;
            }
        }

        /// <summary>
        /// provides the user with a dialog to select the file to be opened
        /// </summary>
        public class DocumentSelector
        {
            public String Select()
            {
                String s = null;
                OpenFileDialog ofd = new OpenFileDialog();
                // Turning this off makes the dialog use the older style instead of the Vista-style
                // one.
                ofd.AutoUpgradeEnabled = false;
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    s = ofd.FileName;
                }
                // Null means the dialog was cancelled, which Execute takes as nothing chosen.
                return s;
            }

            /// <summary>
            /// Works like Select, but the dialog is owned by parentWindow and stays modal to it.
            /// </summary>
            public String Select(IWin32Window parentWindow)
            {
                String s = null;
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.AutoUpgradeEnabled = false;
                if (ofd.ShowDialog(parentWindow) == System.Windows.Forms.DialogResult.OK)
                    s = ofd.FileName;
                return s;
            }
        }
    }
}
