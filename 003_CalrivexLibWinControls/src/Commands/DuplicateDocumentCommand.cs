/*
 * Makes a copy of the held analysis document, works out a designer and editor window state from
 * the copy's settings, and then queues work that shows the copy. The copy is made in one of three
 * ways. An audit-mode Report is copied by the factory. Any other Report goes through a constructor
 * on its own runtime type, with the factory as the fallback, and then gets the four design flags
 * of the source. A document that is not a Report goes through a constructor that takes the source.
 * When a form-creation handler is registered, the copy is loaded through a show-window command;
 * otherwise a requery of the copy is queued against a window taken from Target.
 */
using System;
using System.Windows.Forms;

using Calrivex.Orion;
using Calrivex.Orion.Documents;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Layout;


namespace Calrivex.Lib.WinControls.Commands
{
    public class DuplicateDocumentCommand : Calrivex.Lib.Extensions.CommandBase
    {
        /// <summary>
        /// The document to copy, set through a constructor or the Report property; Execute reads
        /// its runtime type, so it must be set before Execute runs.
        /// </summary>
        private IAnalysisDocumentAC analysisDocument;

        public DuplicateDocumentCommand()
        {
            this.Key = "DuplicateCommand";
            this.Caption = Language.WINCTRL_DupDocCom_Capt;
            this.Description = Language.WINCTRL_DupDocCom_Des;
        }

        public DuplicateDocumentCommand(IAnalysisDocumentAC analysisDocument)
            :this()
        {
            this.analysisDocument = analysisDocument;
        }

        /// <summary>
        /// Target is read by Execute only when no form-creation handler is set, to pick or create
        /// the window that receives the copy.
        /// </summary>
        public DuplicateDocumentCommand(IAnalysisDocumentAC analysisDocument, object target)
            :this(analysisDocument)
        {
            this.Target = target;
        }

        public IAnalysisDocumentAC Report
        {
            get
            {
                return analysisDocument;
            }
            set
            {
                analysisDocument = value;
            }
        }

        /// <summary>
        /// args is ignored and null is always returned; the copy reaches the user only through the
        /// queued command.
        /// </summary>
        public override object Execute(object args) {
            IAnalysisDocumentAC dup = null;
            DesignerAndEditorEnum winState = DesignerAndEditorEnum.Automatic;

            if (analysisDocument is Report) {
                // Reports in Audit mode skip the reflection path and are cloned by the factory
                // with false.
                if (((Report)analysisDocument).Mode == VisualizationModeEnum.Audit) 
                    dup = DocumentFactory.CloneReport(analysisDocument as Report, false);
                else {
                    try {
                        // Activator looks for a constructor on the source's exact runtime type
                        // taking (Report, bool) and passes true; any exception from it, such as a
                        // missing constructor, falls back to the factory clone.
                        dup = (IAnalysisDocumentAC)Activator.CreateInstance(analysisDocument.GetType(), (Report)analysisDocument, true);
                    }
                    catch { dup = DocumentFactory.CloneReport(analysisDocument as Report, false); }
                }

                ((PlayerReport)dup).Settings.SetValue("design.editor.visiable", ((Report)analysisDocument).Settings.GetValue("design.editor.visiable", false));
                ((PlayerReport)dup).Settings.SetValue("design.editor.allow", ((Report)analysisDocument).Settings.GetValue("design.editor.allow", false));
                ((PlayerReport)dup).Settings.SetValue("design.elements.visiable", ((Report)analysisDocument).Settings.GetValue("design.elements.visiable", false));
                ((PlayerReport)dup).Settings.SetValue("design.elements.allow", ((Report)analysisDocument).Settings.GetValue("design.elements.allow", false));
            }
            else dup = (IAnalysisDocumentAC)Activator.CreateInstance(analysisDocument.GetType(), analysisDocument);

            // The settings below are read only when the duplicate is a PlayerReport; otherwise
            // they default to false.
            bool isEditorVisibleInitial = dup is PlayerReport && ((PlayerReport)dup).Settings.GetValue("viewer.editor.visible", false);

            // The four flags read here are the ones just copied from the source Report; for a copy
            // of a non-Report they all stay false, which ends in DesignerAndEditorHide.
            bool isDesignVisible = dup is PlayerReport && ((PlayerReport)dup).Settings.GetValue("design.editor.visiable", false);
            bool isDesignAllowable = dup is PlayerReport && ((PlayerReport)dup).Settings.GetValue("design.editor.allow", false);

            bool isDesignerVisible = dup is PlayerReport && ((PlayerReport)dup).Settings.GetValue("design.elements.visiable", false);
            bool isDesignerAllowable = dup is PlayerReport && ((PlayerReport)dup).Settings.GetValue("design.elements.allow", false);

            //Determine duplicated document editor and designer window state setting
            if (isDesignVisible && isDesignerVisible) {
                // Example: editor and elements both visible gives DesignerAndEditorShow whatever
                // the allow flags say; editor visible and allowed with elements hidden gives
                // EditorShow and sets the copy's type to Designer.
                winState = DesignerAndEditorEnum.DesignerAndEditorShow;
            }
            else if (isDesignVisible && isDesignAllowable) {
                winState = DesignerAndEditorEnum.EditorShow;
                if (isDesignAllowable) ((Report)dup).ReportType = Meta.Document.ReportTypeEnum.Designer;
            }
            else if (isDesignVisible && !isDesignAllowable) {
                // A visible but disallowed editor is hidden, yet the duplicate is still marked
                // Designer.
                winState = DesignerAndEditorEnum.DesignerAndEditorHide;
                isDesignVisible = false;
                ((Report)dup).ReportType = Meta.Document.ReportTypeEnum.Designer;
            }
            else if (isDesignerVisible) {
                // Reached only when the editor is hidden, so visible elements alone give
                // DesignerShow.
                winState = DesignerAndEditorEnum.DesignerShow;
            }
            else winState = DesignerAndEditorEnum.DesignerAndEditorHide;

            // With a handler registered, window creation is left to ShowDocumentWindowCommand;
            // copies of Reports use the LoadCommand overload with a null second argument.
            if(OlapCommandHandler.FormCreate !=null)
                if (analysisDocument is Report)
                    RENDARA.Enqueue(new ShowDocumentWindowCommand(new LoadCommand(dup, null)));
                else RENDARA.Enqueue(new ShowDocumentWindowCommand(new LoadCommand(dup)));
            else{
                IDocumentWindow window = null;
                RequeryCommand command = dup!=null ? new RequeryCommand(dup as IExecutableObject) : null;
                // A window provider is asked for a new window in the computed state; a plain
                // window is reused as is, and a copy that has a layout gets it applied first.
                if(this.Target is IDocumentWindow){
                    if (this.Target is INewDocumentWindowProvider) 
                        window = ((INewDocumentWindowProvider)this.Target).NewWindow(winState);
                    else  window = (IDocumentWindow)this.Target;
                    if(dup!=null && dup is ILayoutProvider)
                        window.CreateLayout(((ILayoutProvider)dup).Layout);
                }
                // When Target is not a document window, the requery is queued with a null target.
                command.Target = window;
                RENDARA.Enqueue(command);
            }
            return null;
        }
    }
}
