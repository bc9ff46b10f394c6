/*
 * Creates a new document window and returns it. It uses a window-creating delegate taken from a
 * provider when there is one, and otherwise calls OlapCommandHandler.CreateReportWindow.
 */
using Calrivex.Lib.Extensions;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.i18n;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Commands
{
    public class CreateNewDocumentWindow : CommandBase
    {
        private INewDocumentWindowProvider newDocumentWindowProvider;
        public CreateNewDocumentWindow(INewDocumentWindowProvider newDocumentWindowProvider)
        {
            Key = "CreateNewDocumentWindow";
            Caption = Language.WINCTRL_CrtNewDocWndw_Capt;
            Description = Language.WINCTRL_CrtNewDocWndw_Des;
            // A null provider leaves no delegate, so Execute takes the CreateReportWindow path.
            target = newDocumentWindowProvider != null ? newDocumentWindowProvider.NewWindow : null;
            this.newDocumentWindowProvider = newDocumentWindowProvider;
        }

        public override object Execute(object args)
        {
            IDocumentWindow documentWindow = null;
            if (Target is NewWindowDelegate)
            {
                documentWindow = ((NewWindowDelegate)Target).Invoke(null);

                // When the new window is itself a provider, it is handed the same delegate.
                if (documentWindow is INewDocumentWindowProvider)
                    ((INewDocumentWindowProvider)documentWindow).NewWindow = (NewWindowDelegate)target;


                // The stored target becomes the created window, so a later Execute no longer finds
                // a delegate and falls back to CreateReportWindow.
                target = documentWindow;
            }
            else
            {
                documentWindow = OlapCommandHandler.CreateReportWindow();
            }

            return documentWindow;
        }
    }
}
