/*
 * Maps function keys and Ctrl shortcuts pressed on the analysis center form to actions on
 * analysisCenterControl1 and its selected editor and viewer. Most keys first check whether the
 * selected editor has focus: if so, the key acts inside the editor (help, format string, bracket
 * check, preview, split, fold, comment, structure, search). For F2, F3, F6 and F7 the unfocused
 * case instead runs a tab-level action or queues a command on RENDARA. Ctrl+C and Ctrl+V go to the
 * control only when the editor lacks focus, so a focused editor keeps them.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Editors.Mdx;
using Calrivex.Lib.WinControls.Viewers;

using Calrivex.i18n;

namespace Calrivex.AC.Center
{
    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        private void FrmAnalysisCenter_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

        }
        /// <summary>
        /// e.KeyData carries the modifier bits along with the key code, so each case matches one
        /// exact combination: F5 and Shift+F5 are separate cases, and a combination such as
        /// Ctrl+Shift+F matches no case and does nothing.
        /// </summary>
        private void FrmAnalysisCenter_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyData)
                {
                    case Keys.F1:  //F1
                        // F1 shows help only from a focused editor; in every other state the key
                        // does nothing.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedEditor != null &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            analysisCenterControl1.SelectedEditor.ShowMicrosoftHelp();
                        break;
                    case Keys.F2:  //F2
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedEditor != null &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                        {
                            // The break inside the guard means the tab rename below runs only when
                            // no editor is selected or the editor lacks focus.
                            analysisCenterControl1.SelectedEditor.InsertFormatString();
                            break;
                        }
                        analysisCenterControl1.Tab_Rename(null);
                        break;
                    case Keys.F3:  //F3
                        // A focused editor gets a bracket check; otherwise the selected analysis'
                        // MdxEditCommand is queued on RENDARA instead of being run here.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedEditor != null &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            analysisCenterControl1.SelectedEditor.CheckBrackets();
                        else
                            RENDARA.Enqueue(analysisCenterControl1.SelectedAnalysisCommands.MdxEditCommand);
                        break;
                    case Keys.F5:  //F5
                        // F5 needs a selected viewer and an MdxEditorControl with focus; the
                        // preview command is built from the selected viewer and run through the
                        // editor's ExecuteCommand.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor is MdxEditorControl &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            analysisCenterControl1.SelectedEditor.ExecuteCommand(new PreviewAnalysisCommand(analysisCenterControl1.SelectedViewer));
                        break;
                    case Keys.F5 | Keys.Shift://SHIFT + F5
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor is MdxEditorControl &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                        {
                            // Execute runs on the editor first, so the RequeryCommand is built and
                            // queued only after that call returns, using ActiveAnalysis and
                            // SelectedViewer as they are at that moment.
                            analysisCenterControl1.SelectedEditor.Execute();
                            // Queued on RENDARA rather than run inline, unlike the plain F5 preview,
                            // which goes through the editor's ExecuteCommand.
                            RENDARA.Enqueue(new RequeryCommand(analysisCenterControl1.ActiveAnalysis, analysisCenterControl1.SelectedViewer));
                        }
                        break;
                    case Keys.F6:  //F6
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor.editorFocused())
                        {
                            // Unlike F5, this preview is built from the whole
                            // analysisCenterControl1 rather than the viewer, and the editor need
                            // not be an MdxEditorControl.
                            analysisCenterControl1.SelectedEditor.ExecuteCommand(new PreviewAnalysisCommand(analysisCenterControl1));
                            break;
                        }
                        // Reached when the guard fails, for example with no viewer selected or an
                        // unfocused editor; the selected tab is then run in a new window.
                        analysisCenterControl1.Tab_ExecuteNewWindow();
                        break;
                    case Keys.F7:  //F7
                        // F7 is swallowed while a focused editor with a viewer is active; only
                        // outside that state does it open a new dashboard.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor.editorFocused())
                            break;
                        analysisCenterControl1.Tab_NewDashboard(true);
                        break;
                    case Keys.F9:  //F9
                        // F9 and Shift+F9 share one guard and differ only in the split direction,
                        // horizontal here and vertical below.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor is MdxEditorControl &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            analysisCenterControl1.SelectedEditor.SplitWindowsH();
                        break;
                    case Keys.F9 | Keys.Shift://SHIFT + F9
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor is MdxEditorControl &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            analysisCenterControl1.SelectedEditor.SplitWindowsV();
                        break;
                    case Keys.F10:  //F10
                        // Plain F10 folds or unfolds only in a focused MdxEditorControl with a
                        // viewer selected.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor is MdxEditorControl &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            analysisCenterControl1.SelectedEditor.FoldUnFold();
                        break;
                    case Keys.F10 | Keys.Shift://SHIFT + F10
                        // Shift+F10 asks only that the editor be an MdxEditorControl; the is test
                        // also fails on null, so no separate null check is needed, and neither
                        // focus nor a viewer is required.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedEditor is MdxEditorControl)
                            analysisCenterControl1.SelectedEditor.FoldUnFold();
                        break;
                    case Keys.F11: //F11
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor is MdxEditorControl &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            analysisCenterControl1.SelectedEditor.Comment();
                        break;
                    case Keys.F12:  //F12
                        // The is test in the guard is what makes the cast to MdxEditorControl
                        // below succeed.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor is MdxEditorControl &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            ((MdxEditorControl)analysisCenterControl1.SelectedEditor).structurize();
                        break;
                    case Keys.C | Keys.Control:
                        // With the editor focused, Ctrl+C is not taken over here, so the editor's
                        // own copy applies; with no editor selected nothing happens.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedEditor != null &&
                            !analysisCenterControl1.SelectedEditor.editorFocused())
                            analysisCenterControl1.CtrlC();
                        break;
                    case Keys.V | Keys.Control:
                        // Same rule as Ctrl+C: the control's paste runs only while an editor is
                        // selected but not focused.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedEditor != null &&
                            !analysisCenterControl1.SelectedEditor.editorFocused())
                            analysisCenterControl1.CtrlV();
                        break;
                    case Keys.G | Keys.Control:
                        // Ctrl+G needs only a focused editor, not a selected viewer, before
                        // opening the go-to-line search.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedEditor != null &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            ((MdxEditorControl)analysisCenterControl1.SelectedEditor).searchGoToLine();
                        break;
                    // Ctrl+D and Ctrl+E are matched so that they end here with no action.
                    case Keys.D | Keys.Control:
                        break;
                    case Keys.E | Keys.Control:
                        break;
                    case Keys.F | Keys.Control:
                        // Find and replace uses the same full guard as F9 through F12: a viewer,
                        // an MdxEditorControl, and editor focus.
                        if (analysisCenterControl1 != null && analysisCenterControl1.SelectedViewer != null &&
                            analysisCenterControl1.SelectedEditor != null && analysisCenterControl1.SelectedEditor is MdxEditorControl &&
                            analysisCenterControl1.SelectedEditor.editorFocused())
                            ((MdxEditorControl)analysisCenterControl1.SelectedEditor).FindReplace();
                        break;
                }
            }
            catch (Exception exc)
            {
                // Every exception from a shortcut action is handed to RENDARA.DispatchException here,
                // so no key handler lets an exception out of the form's event.
                RENDARA.DispatchException(exc, true);
            }
        }
    }
}
