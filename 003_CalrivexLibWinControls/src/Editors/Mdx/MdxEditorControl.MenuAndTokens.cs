/*
 * Provides the MDX editor control's click and error-list navigation, toolbar state and commands,
 * switching between the designer-built query and the hand-written query, and a set of static
 * string helpers for MDX tokens. SyncMenu reads the analysis setting "mdx_source" to decide
 * whether the text may be edited. HandleMenuCommand calls SyncMenu after every toolbar click, so
 * the buttons follow the current mode. ExecuteInNewWindow splits the editor text into queries and
 * hands each one to a PreviewAnalysisCommand bound to the enclosing AnalysisCenterControl.
 * ReplaceIfToken and ReplaceIfTokenSetBracket rewrite whole-word tokens, using
 * IsOutsideDelimiters, CountTokens and IsValidToken to skip text inside delimiters and to test the
 * characters next to each match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using ActiproSoftware.SyntaxEditor;

using Microsoft.AnalysisServices.AdomdClient;

using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Commands.Mdx;
using Calrivex.i18n;
using Calrivex.Meta.Document;
using Calrivex.Lib.WinControls.Containers;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Lib.WinControls.Editors.Mdx;
using CP3 = Calrivex.Lib.CP3;
using Calrivex.Orion.Documents;


namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    public partial class MdxEditorControl : System.Windows.Forms.UserControl, IDocumentWindow, IDocumentOperations, IExecutableProvider, IExecutableObject, ISubParticle, IOID, IExecuteProvider, ITranslatable
    {
        /// <summary>
        /// Runs a syntax check only when a click lands on a different document line than the one
        /// last checked; repeated clicks on the same line do nothing.
        /// </summary>
        private void editor_MouseClick(object sender, MouseEventArgs e)
        {
            if (mouseCol != editor.SelectedView.CurrentDocumentLine.Index)
            {
                CheckSyntax(false);
                // mouseCol holds a line index, not a column, and is updated after CheckSyntax so
                // that the next click on this line is skipped.
                mouseCol = editor.SelectedView.CurrentDocumentLine.Index;
            }

        }
        /// <summary>
        /// Moves the caret to the location in the focused row of the error list. The handler
        /// catches nothing, so a missing focused item throws NullReferenceException.
        /// </summary>
        private void lvErrors_DoubleClick(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            ListViewItem item = lv.FocusedItem;

            int row = 0;
            int col = 0;
            // Sub-item 1 holds the row and sub-item 2 the column; int.Parse throws FormatException
            // on a cell that is not a number.
            row = int.Parse(item.SubItems[1].Text);
            col = int.Parse(item.SubItems[2].Text);

            // The listed row is one-based while DocumentPosition is zero-based, so row 5 becomes
            // line index 4; a listed 0 stays 0 instead of going negative. The column is passed
            // through unchanged.
            if (row - 1 >= 0)
            {
                row = row - 1;
            }

            DocumentPosition dp = new DocumentPosition(row, col);
            // The caret is placed by character offset, so the line/column pair is converted first;
            // focusing the editor afterwards shows the caret.
            editor.Caret.Offset = editor.Document.PositionToOffset(dp);

            editor.Focus();
        }

        /// <summary>
        /// Recomputes which parts of the control are usable from the attached analysis and its
        /// settings. Every toolbar command ends by calling this method.
        /// </summary>
        private void SyncMenu()
        {
            try
            {
                // noAnalysis is true exactly when Analysis is non-null, and every later use in
                // this method depends on that meaning.
                bool noAnalysis = Analysis != null;

                // With an analysis attached, the mode comes from the "mdx_source" setting, which
                // defaults to "designer"; without one the mode is empty, and below that counts as
                // editor mode.
                string mdxSource = noAnalysis ? Analysis.Settings.GetValue<string>("mdx_source", "designer") : string.Empty;
                if (Analysis != null)
                {
                    // A report of type Data always uses editor mode, whatever its stored setting
                    // says.
                    if (Analysis is Calrivex.Lib.CP3.Report)
                        if (((Calrivex.Lib.CP3.Report)Analysis).ReportType == ReportTypeEnum.Data)
                            mdxSource = "editor";
                }

                // Only an empty mode or exactly "editor" allows editing. The comparison is
                // case-sensitive, so "Editor" or "designer" makes the text read-only.
                bool isEditorSource = string.IsNullOrEmpty(mdxSource)
                    ? true
                    : mdxSource == "editor";

                bool allowElementDesign = noAnalysis ?
                        Analysis.Settings.GetValue<bool>("design.elements.allow", false) : false;

                // Equivalent to noAnalysis || simpleMode: the control is disabled only when no
                // analysis is attached and simple mode is off.
                this.Enabled = ((noAnalysis && !simpleMode) || simpleMode) ? true : false;

                pnlMain.Enabled = true;

                // Reaches the children by position: the child at index 1 is always enabled and the
                // one at index 2 only in editor mode, so reordering those controls changes which
                // one gets toggled.
                if (pnlMain.Controls.Count > 0)
                {
                    pnlMain.Controls[0].Controls[0].Controls[1].Enabled = true;
                    pnlMain.Controls[0].Controls[0].Controls[2].Enabled = isEditorSource;
                }

                // Locks the text outside editor mode; the null check skips this step before a
                // document is loaded.
                if (editor.Document != null)
                    editor.Document.ReadOnly = !isEditorSource;


                // Commands that change or run the text follow the mode, while save, print and copy
                // stay enabled in both modes.
                tbExecute.Enabled =
                tbApplyToAnalysis.Enabled =
                tbPaste.Enabled =
                tbCut.Enabled =
                tbOpen.Enabled =
                    isEditorSource;

                tbSave.Enabled =
                tbPrint.Enabled =
                tbCopy.Enabled =
                    true;

                // F4, F7 and F8 are disabled in every mode; all the other function buttons follow
                // isEditorSource.
                tsButtonF1.Enabled = isEditorSource;
                tsButtonF2.Enabled = isEditorSource;
                tsButtonF3.Enabled = isEditorSource;
                tsButtonF4.Enabled = false;
                tsButtonF5.Enabled = isEditorSource;
                tsButtonF6.Enabled = isEditorSource;
                tsButtonF7.Enabled = false;
                tsButtonF8.Enabled = false;
                tsButtonF9.Enabled = isEditorSource;
                tsButtonF9V.Enabled = isEditorSource;
                tsButtonF10.Enabled = isEditorSource;
                tsButtonF11.Enabled = isEditorSource;
                tsButtonF12.Enabled = isEditorSource;
            }
            catch (Exception ex)
            {
                // Any failure is passed to RENDARA.DispatchException, and the states already set
                // before the failure stay as they are.
                RENDARA.DispatchException(ex, true);
            }
        }
        /// <summary>
        /// Routes toolbar clicks by comparing the sender with the known buttons. Each branch works
        /// on the SyntaxEditor's current view, and the finally block resyncs the button states
        /// after every click, including failed ones.
        /// </summary>
        private void HandleMenuCommand(object sender, EventArgs e)
        {
            try
            {
                #region << handle standard command >>
                // The early return still runs the finally block, so a click on a split button only
                // resyncs the menu.
                if (sender is ToolStripSplitButton) { return; }
                ToolStripItem tsi = (ToolStripItem)sender;

                if (tsi == tbOpen)
                {
                }
                else if (tsi == tbSave)
                {
                }
                else if (tsi == tbPrint)
                {
                    // Uses the analysis caption as the print title; with no analysis attached this
                    // throws, and the exception is dispatched below.
                    editor.PrintSettings.DocumentTitle = Analysis.Caption;
                    editor.PrintPreview();
                }
                else if (tsi == tbCut)
                {
                    editor.SelectedView.CutToClipboard();
                }
                else if (tsi == tbCopy)
                {
                    editor.SelectedView.CopyToClipboard();
                }
                else if (tsi == tbPaste)
                {
                    editor.SelectedView.PasteFromClipboard();
                }
                else if (tsi == tbApplyToAnalysis)
                {
                    // Runs the selection, or the whole text, as one or more previews.
                    ExecuteInNewWindow();
                }
                else if (tsi == tbExecute)
                {
                    // AnalysisProvider must be an AnalysisCanvasControl, or the cast throws
                    // InvalidCastException, which is then caught and dispatched.
                    PreviewAnalysisCommand pac = new PreviewAnalysisCommand((AnalysisCanvasControl)AnalysisProvider);
                    ExecuteCommand(pac);
                }
                #endregion
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            finally
            {
                SyncMenu();
            }
        }
        private void ApplyToAnalysis()
        {
        }

        /// <summary>
        /// Runs the selected text, or the whole text, as preview queries in the enclosing
        /// AnalysisCenterControl.
        /// </summary>
        private void ExecuteInNewWindow()
        {
            // An empty selection falls back to the full editor text.
            string txtSelectedRQ = string.IsNullOrEmpty(editor.SelectedView.SelectedText) ?
                editor.Text : editor.SelectedView.SelectedText;

            // Trim makes text that holds only whitespace or line breaks end the call without
            // running anything.
            if (string.IsNullOrEmpty(txtSelectedRQ.Trim())) return;

            List<string> queries = new List<string>();

            // The separator must be "CPGO" followed by CR LF and is matched case-sensitively. For
            // example, "Q1\r\nCPGO\r\nQ2" gives "Q1\r\n" and "Q2", and empty pieces are dropped. A
            // final "CPGO" without a line break stays in the query text.
            if (txtSelectedRQ.Contains("CPGO\r\n"))
            {
                String[] eachQR;
                eachQR = txtSelectedRQ.Split(new[] { "CPGO\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var item in eachQR)
                {
                    queries.Add(item);
                }
            }
            else
            {
                // Without a separator the whole text is a single query, which is first passed
                // through CheckSelectedPortionOfMdx.
                string mdx = CheckSelectedPortionOfMdx(txtSelectedRQ);
                queries.Add(mdx);
            }

            // Walks up the parent chain to the nearest AnalysisCenterControl. If none is found,
            // the walk stops at the top-level control and the cast below throws
            // InvalidCastException unless that control is itself one.
            Control container = this;
            while (container.Parent != null)
            {
                if (container is AnalysisCenterControl) break;

                container = container.Parent;
            }

            AnalysisCenterControl prnt = (AnalysisCenterControl)container;

            // One command object serves every query; the queries run in split order, each through
            // PreviewCopy.
            PreviewAnalysisCommand pac = new PreviewAnalysisCommand(prnt);


            foreach (var query in queries)
            {
                pac.Execute(PreviewCopy(query));
            }
        }

        /// <summary>
        /// Switches the analysis between the designer-built query and the hand-written query after
        /// a Yes/No confirmation. It saves the current QueryCommand.Code under a key for the mode
        /// being left, flips "mdx_source" and selects the matching tab page.
        /// </summary>
        private void SwitchEditMode()
        {
            if (Analysis != null)
            {
                string mdxSource = Analysis.Settings.GetValue<string>("mdx_source", "designer");

                // Any value other than "editor", including the default "designer", takes the first
                // branch.
                switch (mdxSource)
                {
                    case "designer":
                    default:

                        if (MessageBox.Show(this, string.Format("{0}\r\n{1},\r\n{2}\r\n{3}",
                            Language.WINCTRL_MdxEdtrCtrl_MsgBxMsg01,
                            Language.WINCTRL_MdxEdtrCtrl_MsgBxMsg02,
                            Language.WINCTRL_MdxEdtrCtrl_MsgBxMsg03,
                            Language.WINCTRL_MdxEdtrCtrl_MsgBxMsg04),
                            Language.WINCTRL_MdxEdtrCtrl_ToDsgnCpt, System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // Analysis must be a PlayerReport, or this cast throws
                            // InvalidCastException. The current code is kept under
                            // "mdx_source_designer" before the mode becomes "editor".
                            Analysis.Settings["mdx_source_designer"] = ((PlayerReport)Analysis).QueryCommand.Code;
                            Analysis.Settings["mdx_source"] = "editor";

                            if (Parent != null)
                                if (Parent.Parent != null)
                                {
                                    // These are exact type comparisons, so a subclass of
                                    // SimpleDockingTab or TabControl matches neither branch and no
                                    // tab is switched. Page index 1 is selected when entering
                                    // editor mode.
                                    if (Parent.Parent.GetType() == typeof(SimpleDockingTab))
                                    {
                                        SimpleDockingTab sdt = (SimpleDockingTab)Parent.Parent;
                                        sdt.SelectedTab = sdt.TabPages[1];
                                    }
                                    else if (Parent.Parent.GetType().FullName == "System.Windows.Forms.TabControl")
                                    {
                                        // Failures here, such as a control with fewer than two
                                        // pages, are swallowed; the mode change still stands
                                        // without a tab switch.
                                        try
                                        {
                                            TabControl tc = (TabControl)Parent.Parent;
                                            tc.SelectedTab = tc.TabPages[1];
                                        }
                                        catch { }
                                    }

                                }
                        }
                        break;
                    case "editor":

                        if (MessageBox.Show(this, string.Format("{0}\r\n{1}",
                            Language.WINCTRL_MdxEdtrCtrl_ToDsgnMsg1,
                            Language.WINCTRL_MdxEdtrCtrl_ToDsgnMsg2),
                            Language.WINCTRL_MdxEdtrCtrl_ToDsgnCpt, System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // Mirrors the branch above: the code is saved under
                            // "mdx_source_editor", the mode becomes "designer" and page 0 is
                            // selected.
                            Analysis.Settings["mdx_source_editor"] = ((PlayerReport)Analysis).QueryCommand.Code;
                            Analysis.Settings["mdx_source"] = "designer";

                            if (Parent != null)
                                if (Parent.Parent != null)
                                {
                                    if (Parent.Parent.GetType() == typeof(SimpleDockingTab))
                                    {
                                        SimpleDockingTab sdt = (SimpleDockingTab)Parent.Parent;
                                        sdt.SelectedTab = sdt.TabPages[0];
                                    }
                                    else if (Parent.Parent.GetType().FullName == "System.Windows.Forms.TabControl")
                                    {
                                        try
                                        {
                                            TabControl tc = (TabControl)Parent.Parent;
                                            tc.SelectedTab = tc.TabPages[0];
                                        }
                                        catch { }
                                    }

                                }
                        }
                        break;
                }
            }
            else
            {
                // Without an analysis, the editor text is stored on a new Report, and the mode is
                // fixed to "editor" so that the "editor" case below runs.
                IAnalysis tmpRpt = new Report();

                string mdxSource = "editor";

                switch (mdxSource)
                {
                    case "designer":
                    default:

                        if (MessageBox.Show(this, string.Format("{0}\r\n{1},\r\n{2}\r\n{3}",
                            Language.WINCTRL_MdxEdtrCtrl_MsgBxMsg01,
                            Language.WINCTRL_MdxEdtrCtrl_MsgBxMsg02,
                            Language.WINCTRL_MdxEdtrCtrl_MsgBxMsg03,
                            Language.WINCTRL_MdxEdtrCtrl_MsgBxMsg04),
                            Language.WINCTRL_MdxEdtrCtrl_ToDsgnCpt, System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            tmpRpt.Settings["mdx_source_designer"] = ((PlayerReport)Analysis).QueryCommand.Code;
                            tmpRpt.Settings["mdx_source"] = "editor";
                        }

                        break;
                    case "editor":

                        ((PlayerReport)tmpRpt).QueryCommand.Code = editor.Text;
                        // Records the copied text under "mdx_source_editor" and marks the report
                        // as "designer", as the branch for an attached analysis does.
                        tmpRpt.Settings["mdx_source_editor"] = ((PlayerReport)tmpRpt).QueryCommand.Code;
                        tmpRpt.Settings["mdx_source"] = "designer";

                        // Shows and enables both the control and the editor after the switch.
                        Visible = true;
                        Enabled = true;
                        editor.Enabled = true;
                        break;
                }
            }
        }


        #region << mdx editor handling plugin methods copied from helper >>

        #region << MDX Helpers >>
        /// <summary>
        /// Collapses runs of a repeated token to one copy. With ",", the text "a,,,b" becomes
        /// "a,,b" after one Replace pass, because matches are taken left to right without overlap,
        /// and "a,b" after the second pass. An empty or null token returns the input unchanged, and
        /// a null input throws NullReferenceException.
        /// </summary>
        private static string StripMultipleTokens(string InputString, string TokenToStrip)
        {
            string returnValue = InputString;

            int removedIntTE = InputString.IndexOf(TokenToStrip + TokenToStrip);

            while (removedIntTE >= 0 && !string.IsNullOrEmpty(TokenToStrip))
            {
                returnValue = returnValue.Replace(TokenToStrip + TokenToStrip, TokenToStrip);

                removedIntTE = returnValue.IndexOf(TokenToStrip + TokenToStrip);
            }
            return returnValue;
        }

        private static string ReplaceIfToken(string InputString, string TokenToFind, string TokenToReplace, bool ReplaceToUppercase = true)
        {
            string NextCharToRight = null;
            string OutputString = "";
            int Pos = 0;

            try
            {

                OutputString = InputString;

                NextCharToRight = "";
                // InStr returns a 1-based position, or 0 when there is no match.
                // CompareMethod.Text makes the search case-insensitive, so "select" matches
                // "SELECT".
                Pos = Microsoft.VisualBasic.Strings.InStr(1, OutputString, TokenToFind, Microsoft.VisualBasic.CompareMethod.Text);

                if (Pos > 0)
                {
                    // The upper bound also ends the loop once a replacement has moved Pos past the
                    // end of the text.
                    while (Pos > 0 & Pos <= Microsoft.VisualBasic.Strings.Len(OutputString))
                    {

                        // Should not count tokens within set brackets {}
                        if (IsOutsideDelimiters(OutputString, Pos, Microsoft.VisualBasic.Strings.Len(TokenToFind), TOKEN_OPENING_SET, TOKEN_CLOSING_SET))
                        {
                            // A match is rewritten only if all four delimiter checks pass: outside
                            // the TOKEN_OPENING_SET/TOKEN_CLOSING_SET pair, the bracket pair,
                            // TOKEN_SINGLE_QUOTE pairs and char34 pairs. Any other match is left
                            // as it is, and the search moves on.
                            if (IsOutsideDelimiters(OutputString, Pos, Microsoft.VisualBasic.Strings.Len(TokenToFind), TOKEN_OPENING_BRACKET, TOKEN_CLOSING_BRACKET))
                            {
                                if (IsOutsideDelimiters(OutputString, Pos, Microsoft.VisualBasic.Strings.Len(TokenToFind), TOKEN_SINGLE_QUOTE, TOKEN_SINGLE_QUOTE))
                                {
                                    if (IsOutsideDelimiters(OutputString, Pos, Microsoft.VisualBasic.Strings.Len(TokenToFind), char34, char34))
                                    {

                                        // The left neighbour is read from Pos-1; at position 1
                                        // there is none, so the match's own first character is
                                        // tested instead.
                                        if (Pos == 1)
                                        {
                                            NextCharToRight = Microsoft.VisualBasic.Strings.Left(OutputString, 1);
                                        }
                                        else
                                        {
                                            NextCharToRight = Microsoft.VisualBasic.Strings.Mid(OutputString, Pos - 1, 1);
                                        }

                                        // An opening parenthesis ignores its left neighbour and is
                                        // replaced unless the character right after it equals
                                        // char34.
                                        if (TokenToFind == "(")
                                        {
                                            // At the end of the text Mid returns an empty string,
                                            // which differs from char34, so a final "(" is still
                                            // replaced.
                                            NextCharToRight = Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind), 1);
                                            if (NextCharToRight != char34)
                                            {
                                                if (ReplaceToUppercase)
                                                {
                                                    OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + Microsoft.VisualBasic.Strings.UCase(TokenToReplace)) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                    // Moves Pos so that the next search, which starts at
                                                    // Pos+1, begins len(replace)-len(find)+1 characters
                                                    // after the start of the match. For example,
                                                    // replacing "x" with "xyz" at position 3 sets Pos to
                                                    // 5, and searching resumes at 6, just past the
                                                    // inserted text.
                                                    Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                                }
                                                else
                                                {
                                                    OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + TokenToReplace) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                    Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                                }
                                            }
                                        }
                                        else if (TokenToFind == ")")
                                        {
                                            // A closing parenthesis is tested only against the
                                            // character on its left.
                                            if (NextCharToRight != char34)
                                            {
                                                if (ReplaceToUppercase)
                                                {
                                                    OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + Microsoft.VisualBasic.Strings.UCase(TokenToReplace)) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                    Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                                }
                                                else
                                                {
                                                    OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + TokenToReplace) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                    Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                                }
                                            }
                                        }
                                        else
                                        {

                                            // Any other token is replaced only when both
                                            // neighbours pass IsValidToken with points and double
                                            // quotes disallowed. For example, "on" inside " on "
                                            // is replaced, while inside "[a].on" or "bond" it is
                                            // not.
                                            if (IsValidToken(NextCharToRight, true, false, true, true, true, false))
                                            {
                                                // Now holds the right neighbour. At the end of the
                                                // text Mid returns an empty string, which
                                                // IsValidToken rejects, so a token that ends the
                                                // text is not replaced.
                                                NextCharToRight = Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind), 1);

                                                if (IsValidToken(NextCharToRight, true, false, true, true, true, false))
                                                {

                                                    if (ReplaceToUppercase)
                                                    {
                                                        OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + Microsoft.VisualBasic.Strings.UCase(TokenToReplace)) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                        Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                                    }
                                                    else
                                                    {
                                                        OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + TokenToReplace) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                        Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // When a match is skipped, Pos is unchanged, and searching from Pos+1
                        // keeps the same occurrence from being found again.
                        Pos = Microsoft.VisualBasic.Strings.InStr(Pos + 1, OutputString, TokenToFind, Microsoft.VisualBasic.CompareMethod.Text);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception above is swallowed, and the text is returned as far as it has been
            // rewritten.
            return OutputString;
        }
        /// <summary>
        /// Works like ReplaceIfToken, except that matches inside the set-bracket pair are still
        /// replaced; only the bracket, TOKEN_SINGLE_QUOTE and char34 pairs are checked.
        /// </summary>
        private static string ReplaceIfTokenSetBracket(string InputString, string TokenToFind, string TokenToReplace, bool ReplaceToUppercase = true)
        {
            string NextCharToRight = null;
            string OutputString = "";
            int Pos = 0;


            try
            {
                OutputString = InputString;

                NextCharToRight = "";
                // Uses the same case-insensitive, 1-based search as ReplaceIfToken.
                Pos = Microsoft.VisualBasic.Strings.InStr(1, OutputString, TokenToFind, Microsoft.VisualBasic.CompareMethod.Text);

                if (Pos > 0)
                {
                    while (Pos > 0 & Pos <= Microsoft.VisualBasic.Strings.Len(OutputString))
                    {
                        if (IsOutsideDelimiters(OutputString, Pos, Microsoft.VisualBasic.Strings.Len(TokenToFind), TOKEN_OPENING_BRACKET, TOKEN_CLOSING_BRACKET))
                        {
                            if (IsOutsideDelimiters(OutputString, Pos, Microsoft.VisualBasic.Strings.Len(TokenToFind), TOKEN_SINGLE_QUOTE, TOKEN_SINGLE_QUOTE))
                            {
                                if (IsOutsideDelimiters(OutputString, Pos, Microsoft.VisualBasic.Strings.Len(TokenToFind), char34, char34))
                                {

                                    if (Pos == 1)
                                    {
                                        NextCharToRight = Microsoft.VisualBasic.Strings.Left(OutputString, 1);
                                    }
                                    else
                                    {
                                        NextCharToRight = Microsoft.VisualBasic.Strings.Mid(OutputString, Pos - 1, 1);
                                    }

                                    if (TokenToFind == "(")
                                    {
                                        NextCharToRight = Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind), 1);
                                        if (NextCharToRight != char34)
                                        {
                                            if (ReplaceToUppercase)
                                            {
                                                OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + Microsoft.VisualBasic.Strings.UCase(TokenToReplace)) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                            }
                                            else
                                            {
                                                OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + TokenToReplace) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                            }
                                        }
                                    }
                                    else if (TokenToFind == ")")
                                    {
                                        if (NextCharToRight != char34)
                                        {
                                            if (ReplaceToUppercase)
                                            {
                                                OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + Microsoft.VisualBasic.Strings.UCase(TokenToReplace)) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                            }
                                            else
                                            {
                                                OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + TokenToReplace) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                            }
                                        }
                                    }
                                    else
                                    {

                                        if (IsValidToken(NextCharToRight, true, false, true, true, true, false))
                                        {
                                            NextCharToRight = Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind), 1);

                                            if (IsValidToken(NextCharToRight, true, false, true, true, true, false))
                                            {

                                                if (ReplaceToUppercase)
                                                {
                                                    OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + Microsoft.VisualBasic.Strings.UCase(TokenToReplace)) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                    Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                                }
                                                else
                                                {
                                                    OutputString = (Microsoft.VisualBasic.Strings.Left(OutputString, Pos - 1) + TokenToReplace) + Microsoft.VisualBasic.Strings.Mid(OutputString, Pos + Microsoft.VisualBasic.Strings.Len(TokenToFind));
                                                    Pos = (Pos + Microsoft.VisualBasic.Strings.Len(TokenToReplace)) - Microsoft.VisualBasic.Strings.Len(TokenToFind);
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }

                        Pos = Microsoft.VisualBasic.Strings.InStr(Pos + 1, OutputString, TokenToFind, Microsoft.VisualBasic.CompareMethod.Text);

                    }
                }
            }
            catch (Exception)
            {
            }
            return OutputString;
        }

        /// <summary>
        /// Builds the result by OR-ing equality tests for characters that are always accepted, then
        /// for each flag either accepting or rejecting the characters it governs.
        /// </summary>
        private static bool IsValidToken(string InputToken, bool AllowCommaSeparator = true, bool AllowPointSeparator = true, bool AllowParenthesis = true, bool AllowSquareBrackets = true, bool AllowSetBrackets = true, bool AllowDoubleQuotes = true)
        {
            //Description : Takes as input a single Mdx special character as token and returns a Boolean value that is True if token matches one of the 
            //              predefined special characters.
            //Inputs      : InputToken - the string constant that contains the single Mdx special character to check.
            //Returns     : Boolean as TRUE   if the input token is an expected special character
            //                              FALSE otherwise

            bool ReturnValue = false;
            ReturnValue = false;

            // These characters pass whatever the flags are: vbCrLf, vbCr, vbLf, vbTab, space, "|"
            // and char39. Any input not listed, such as a letter or an empty string, returns
            // false.
            ReturnValue = ReturnValue | InputToken == vbCrLf;
            ReturnValue = ReturnValue | InputToken == vbCr;
            ReturnValue = ReturnValue | InputToken == vbLf;
            ReturnValue = ReturnValue | InputToken == vbTab;
            //Spaces are valid token for Mdx Syntax. Examples: Select [Product].[Product Family].MEMBERS On Rows ... OR ..., Columns ... OR SELECT {[Gender].[Gender].[F] , [Gender].[Gender].[M]} ON COLUMNS ...
            ReturnValue = ReturnValue | InputToken == " ";
            ReturnValue = ReturnValue | InputToken == "|";
            ReturnValue = ReturnValue | InputToken == char39;

            //comma separator - only between dimension hierarchy levels and within a set.
            if (AllowCommaSeparator)
            {
                ReturnValue = ReturnValue | InputToken == ",";
            }
            else
            {
                // No earlier test accepts a comma, so AND-ing with the inequality makes a
                // disallowed comma return false; the same pattern applies to every other flag. For
                // example, with AllowPointSeparator false, "." gives false.
                ReturnValue = ReturnValue & InputToken != ",";

            }
            if (AllowPointSeparator)
            {
                ReturnValue = ReturnValue | InputToken == ".";
            }
            else
            {
                ReturnValue = ReturnValue & InputToken != ".";
            }
            if (AllowParenthesis)
            {
                ReturnValue = ReturnValue | InputToken == "(";
                ReturnValue = ReturnValue | InputToken == ")";
            }
            else
            {
                ReturnValue = ReturnValue & InputToken != "(";
                ReturnValue = ReturnValue & InputToken != ")";
            }

            if (AllowSquareBrackets)
            {
                ReturnValue = ReturnValue | InputToken == "[";
                ReturnValue = ReturnValue | InputToken == "]";
            }
            else
            {
                ReturnValue = ReturnValue & InputToken != "[";
                ReturnValue = ReturnValue & InputToken != "]";

            }

            if (AllowSetBrackets)
            {
                ReturnValue = ReturnValue | InputToken == "{";
                ReturnValue = ReturnValue | InputToken == "}";
            }
            else
            {
                ReturnValue = ReturnValue & InputToken != "{";
                ReturnValue = ReturnValue & InputToken != "}";
            }

            if (AllowDoubleQuotes)
            {
                // '"' + "" builds the one-character string holding a double quote, because
                // InputToken is compared as a string.
                ReturnValue = ReturnValue | InputToken == '"' + "";
            }
            else
            {
                ReturnValue = ReturnValue & InputToken != '"' + "";
            }




            return ReturnValue;
        }
        /// <summary>
        /// Splits a string into one-character strings in order: "ab" gives {"a","b"}, an empty
        /// string gives an empty array and null throws.
        /// </summary>
        private static string[] ConvertStringToCharArray(string StringToConvert)
        {
            string[] ReturnValue = new string[StringToConvert.Length];
            for (int intCounter = 0; intCounter < StringToConvert.Length; intCounter++)
            {
                ReturnValue[intCounter] = StringToConvert.Substring(intCounter, 1);
            }


            return ReturnValue;
        }
        /// <summary>
        /// Counts occurrences as the number of pieces from VB Split minus one, using a
        /// case-sensitive binary compare. For example, "a,b,,c" with "," gives four pieces with
        /// bounds 0 to 3, so the count is 3; adjacent tokens are counted separately.
        /// </summary>
        public static int CountTokens(string StringToSearch, string TokenToFind)
        {
            string[] TargetArray = null;
            int IntCount = 0;

            TargetArray = Microsoft.VisualBasic.Strings.Split(StringToSearch, TokenToFind, -1, Microsoft.VisualBasic.CompareMethod.Binary);
            IntCount = TargetArray.GetUpperBound(0) - TargetArray.GetLowerBound(0);


            // If the upper bound falls below the lower bound, the count is reported as 0 instead
            // of negative.
            if (IntCount < 0)// If it occurs -1 times
            {
                IntCount = 0;
            }

            return IntCount;
        }
        /// <summary>
        /// Decides whether a match at the 1-based StartPosition, TargetLength characters long, lies
        /// outside a delimiter pair by counting delimiters in the text before it.
        /// </summary>
        private static bool IsOutsideDelimiters(string InputString, int StartPosition, int TargetLength, string TokenLeft, string TokenRight)
        {
            bool returnValue = false;

            int OccurencesLeft = 0;
            int OccurencesRight = 0;

            returnValue = false;

            // The prefix is Left(StartPosition+TargetLength-1), so it ends at the match's last
            // character, and delimiters inside the matched text are counted too.
            OccurencesLeft = CountTokens(Microsoft.VisualBasic.Strings.Left(InputString, (StartPosition + TargetLength) - 1), TokenLeft);
            OccurencesRight = CountTokens(Microsoft.VisualBasic.Strings.Left(InputString, (StartPosition + TargetLength) - 1), TokenRight);

            // When both delimiters are the same, as with quotes, an even count means outside; when
            // they differ, the opening and closing counts must be equal.
            if (TokenLeft == TokenRight ? OccurencesLeft % 2 == 0 : OccurencesLeft == OccurencesRight)
            {
                // The prefix must also hold matching numbers of « and ». In "«a b», b", the first
                // "b" at position 4 sees one « and no », so it is inside; the second "b" sees one
                // of each and passes.
                OccurencesLeft = CountTokens(Microsoft.VisualBasic.Strings.Left(InputString, (StartPosition + TargetLength) - 1), "«");
                OccurencesRight = CountTokens(Microsoft.VisualBasic.Strings.Left(InputString, (StartPosition + TargetLength) - 1), "»");
                if (OccurencesLeft == OccurencesRight)
                {
                    // Finally, the prefix must hold an even number of double quotes.
                    OccurencesLeft = CountTokens(Microsoft.VisualBasic.Strings.Left(InputString, (StartPosition + TargetLength) - 1), '"' + "");
                    OccurencesRight = CountTokens(Microsoft.VisualBasic.Strings.Left(InputString, (StartPosition + TargetLength) - 1), '"' + "");
                    if (OccurencesLeft % 2 == 0)
                    {
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Removes trailing characters listed in MyTokenToStrip, taking one character kind at a
        /// time in the order they are listed. Order matters: for "ab \t " with " \t", the last
        /// space goes, then the tab, leaving "ab ".
        /// </summary>
        public static string StripTrailingTokens(string MyInputString, string MyTokenToStrip)
        {
            string ReturnValue = null;

            int intCounter = 0;

            ReturnValue = MyInputString;
            // Len treats null as length 0, so null or empty input comes back unchanged.
            if (Microsoft.VisualBasic.Strings.Len(MyInputString) > 0)
            {

                for (intCounter = 1; intCounter <= Microsoft.VisualBasic.Strings.Len(MyTokenToStrip); intCounter++)
                {

                    // Asc compares character codes, so the match is exact and case-sensitive.
                    while (Microsoft.VisualBasic.Strings.Len(ReturnValue) > 0 && Microsoft.VisualBasic.Strings.Asc(Microsoft.VisualBasic.Strings.Right(ReturnValue, 1)) == Microsoft.VisualBasic.Strings.Asc(Microsoft.VisualBasic.Strings.Mid(MyTokenToStrip, intCounter, 1)))
                    {
                        ReturnValue = Microsoft.VisualBasic.Strings.Mid(ReturnValue, 1, Microsoft.VisualBasic.Strings.Len(ReturnValue) - 1);
                    }

                }

            }
            return ReturnValue;
        }
        /// <summary>
        /// Leading counterpart of StripTrailingTokens; it reads MyInputString.Length, so null input
        /// throws NullReferenceException. For "  \tx" with "\t ", the tab pass finds a space first
        /// and removes nothing, then the space pass leaves "\tx".
        /// </summary>
        public static string StripLeadingTokens(string MyInputString, string MyTokenToStrip)
        {
            string ReturnValue = null;
            int intCounter = 0;

            ReturnValue = MyInputString;
            if (MyInputString.Length > 0)
            {

                for (intCounter = 1; intCounter <= MyTokenToStrip.Length; intCounter++)
                {

                    while (Microsoft.VisualBasic.Strings.Len(ReturnValue) > 0 && Microsoft.VisualBasic.Strings.Asc(Microsoft.VisualBasic.Strings.Left(ReturnValue, 1)) == Microsoft.VisualBasic.Strings.Asc(Microsoft.VisualBasic.Strings.Mid(MyTokenToStrip, intCounter, 1)))
                    {
                        // Mid from position 2 drops the first character; the loop stops when the
                        // string is empty, so input made only of listed characters returns "".
                        ReturnValue = Microsoft.VisualBasic.Strings.Mid(ReturnValue, 2);
                    }

                }

            }
            return ReturnValue;
        }
        #endregion
        #endregion

    }



}
