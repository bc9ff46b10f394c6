/*
 * Handles the MDX editor's keyboard, bookmark, drag-and-drop, error-list and generator events for
 * an editor that may hold several queries separated by lines reading CPGO. Dropped items and
 * generator output are turned into text. When that text carries a WITH part behind the marker
 * separator, InsertGeneratedMDXcommand puts the main part at the selection and the definitions
 * into the WITH block of the query around the caret. That insert sets insertationPosition and
 * resetItIsDragNdrop, which editor_DocumentPreTextChanging reads to cancel the editor's own drop
 * edit and restore the caret. CheckSyntax parses only the query under the caret, and
 * PopulateErrorsIntoErrorList maps each message back to a line and column of the whole document.
 */
using System;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Forms;


using Calrivex.Lib.Core;
using Calrivex.Orion.Documents;
using Calrivex.Lib.WinControls.Properties;

using Calrivex.Lib;

using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx.Generator;

using ActiproSoftware.SyntaxEditor;
using Calrivex.Lib.Expressions;
using System.Windows.Forms.PropertyGridInternal;
using System.ComponentModel;
using Calrivex.Lib.WinControls.Designer;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    public partial class MdxEditorControl : UserControl, IDocumentWindow
    {
        /// <summary>
        /// Decides whether a typed key should count for IntelliPrompt. The checks run in order and
        /// the first one that returns wins, so their order matters. Example: 'a' with KeyData 0
        /// returns true at the letter-range check. '5' with KeyData 0 passes every early check,
        /// matches no listed punctuation and no KeyData case, and so returns the default true.
        /// </summary>
        public bool IsIntellisenseChar(KeyTypedEventArgs e)
        {
            // Stays true for any key that no rule below turns off.
            bool isIntelliSense = true;

            // A typed space never counts, whatever KeyData holds.
            if (e.KeyChar == ' ') return false;
            

            // 3 CONTROL WITH MODIFIERS
            if (e.KeyData == (Keys.Control | Keys.Space)) return true;

            // Every key value that carries the Shift, Control or Alt modifier bit is above 10000,
            // so any modified key other than Ctrl+Space stops here.
            if ((int)e.KeyData > 10000)
            { 
                return false;
            }

            // Plain characters with codes 65 to 122 inclusive count. That is 'A' through 'z',
            // including the few symbols that lie between 'Z' and 'a'.
            if ((int)e.KeyData == 0 && ((e.KeyChar > 64 && e.KeyChar < 123)))

            {
                return true;
            }

            // Key codes 112 to 123 are F1 to F12. Because && binds tighter than ||, the second
            // half only applies to plain characters (KeyData 0) with a code above 300.
            if ((int)e.KeyData >= 112 && (int)e.KeyData <= 123 || (int)e.KeyData <= 10000 && (int)e.KeyData == 0 && (e.KeyChar > 300))
            {
                return false;
            }

            // These punctuation characters are rejected whatever KeyData holds.
            switch (e.KeyChar)
            {
                case '!':
                case '"':
                case '#':
                case '$':
                case '\'':
                case '+':
                case ',':
                case '/':
                case ';':
                case '<':
                case '>':
                case '@':
                case '\\':
                case '|':
                case '§':
                case '€':
                    return false;
            }

            // Return, caps lock, space, arrows, Home/End and the listed modifier values switch the
            // prompt off. Prior, Next and any unlisted key keep the default true.
            switch (e.KeyData)
            {
                case Keys.Return:
                case Keys.Capital:
                case Keys.Space:
                    isIntelliSense = false;
                    break;  
                case Keys.Prior:
                    break;
                case Keys.Next:
                    break;
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.NumLock:
                case Keys.Shift:
                case Keys.ShiftKey | Keys.Shift:
                case Keys.LButton | Keys.RButton | Keys.Space | Keys.Shift:
                case Keys.MButton | Keys.Space | Keys.Shift:
                case Keys.Control:
                case Keys.LButton | Keys.ShiftKey | Keys.Control:
                    isIntelliSense = false;
                    break;
                case Keys.Space | Keys.Control:
                    break;
                case Keys.Alt:
                    isIntelliSense = false;
                    break;
                default:
                    break;
            }

            return isIntelliSense;
        }

        /// <summary>
        /// Removes the bookmark indicators from the whole document, not just the current line. It
        /// then refocuses the editor so typing continues there after a toolbar click.
        /// </summary>
        private void bookmarkClearButton_Click(object sender, System.EventArgs e)
        {
            // Clear all bookmarks by clearing their whole line indicator collection

            editor.Document.LineIndicators.Clear(BookmarkLineIndicator.DefaultName);

            // Focus
            editor.Focus();
        }

        /// <summary>
        /// Moves the caret in the selected view to the next line that carries a bookmark indicator,
        /// then refocuses the editor.
        /// </summary>
        private void bookmarkNextButton_Click(object sender, System.EventArgs e)
        {
            // Move to the next bookmark
            editor.SelectedView.GotoNextLineIndicator(BookmarkLineIndicator.DefaultName);

            // Focus
            editor.Focus();
        }
        /// <summary>
        /// Moves the caret to the previous bookmarked line, then returns focus to the editor.
        /// </summary>
        private void bookmarkPreviousButton_Click(object sender, System.EventArgs e)
        {
            // Move to the previous bookmark
            editor.SelectedView.GotoPreviousLineIndicator(BookmarkLineIndicator.DefaultName);

            // Focus
            editor.Focus();
        }
        /// <summary>
        /// The presence test and removal use the selected view's current document line. The new
        /// bookmark is added at the caret's document line.
        /// </summary>
        private void bookmarkToggleButton_Click(object sender, System.EventArgs e)
        {
            // Determine whether the current line contains a bookmark

            // Remove the bookmark if one is present on the current line
            if (editor.SelectedView.CurrentDocumentLine.LineIndicators.Contains(BookmarkLineIndicator.DefaultName))
                editor.SelectedView.CurrentDocumentLine.LineIndicators.Clear(BookmarkLineIndicator.DefaultName);

                // Otherwise, add the bookmark
            else
                editor.Document.LineIndicators.Add(new BookmarkLineIndicator(), editor.Caret.DocumentPosition.Line);

            // Focus
            editor.Focus();
        }
        /// <summary>
        /// Routes view-button link commands by name to the matching bookmark handler. Names not
        /// listed do nothing, and the event args are passed on as plain EventArgs.
        /// </summary>
        void editor_ViewButtonLinkClicked(object sender, EditorViewButtonLinkEventArgs e)
        {
            // Handle each application-specific command as a command may have been added to 
            //    a collection without all commands being being considered
            switch (e.Link.Command.Name)
            {
                case "PreviousBookmark":
                    this.bookmarkPreviousButton_Click(sender, e);

                    break;
                case "NextBookmark":
                    this.bookmarkNextButton_Click(sender, e);

                    break;
                case "ToggleBookmark":
                    this.bookmarkToggleButton_Click(sender, e);

                    break;
                case "ClearBookmarks":
                    this.bookmarkClearButton_Click(sender, e);

                    break;
            }
        }

        private void editor_DragEnter(object sender, DragEventArgs e)
        {
            int a = 0;
        }

        private void editor1_DragDrop(object sender, DragEventArgs e)
        {
            int a = 0;
        }

        private void editor_DragOver(object sender, DragEventArgs e)
        {
            int a = 0;
        }

        /// <summary>
        /// Turns dropped data into insertable text. It returns at once, without refocusing the
        /// editor, when there is no drag data. Every format is tested in order, and each recognised
        /// one overwrites e.Text, so the last recognised format reported by GetFormats decides the
        /// result.
        /// </summary>
        private void editor_PasteDragDrop(object sender, PasteDragDropEventArgs e)
        {
            if (e.DragEventArgs == null) return;

            string[] mydragdropFormats = e.DragEventArgs.Data.GetFormats();

            // Both strings are declared outside the format loop, so they accumulate across
            // everything the ListView branch adds.
            string MergedText = "";
            string MergedTextWithCode = "";
            MdxDesignElement fe;
            foreach (string lv in mydragdropFormats)
            {
                switch (lv)
                {
                    case "System.Windows.Forms.ListView+SelectedListViewItemCollection":
                        System.Windows.Forms.ListView.SelectedListViewItemCollection myListViewItemCollection =
                                        (System.Windows.Forms.ListView.SelectedListViewItemCollection)e.DataObject.GetData("System.Windows.Forms.ListView+SelectedListViewItemCollection");

                        if (myListViewItemCollection == null)
                        {
                            e.Text = "";
                            break;
                        };

                        // Only items whose Tag is exactly MdxDesignElement contribute. The check
                        // compares types exactly, so a derived type is skipped.
                        foreach (System.Windows.Forms.ListViewItem dd in myListViewItemCollection)
                        {
                            if (dd != null)
                            {
                                if (dd.Tag != null)
                                {
                                    if (dd.Tag.GetType() == typeof (MdxDesignElement))
                                    {
                                        fe = (MdxDesignElement) dd.Tag;
                                        
                                        // Each code gets a leading ", " and a trailing line break.
                                        // Codes A and B give ", A\r\n, B\r\n".
                                        MergedText = MergedText + ", " + fe.Code + "\r\n";

                                        if (!string.IsNullOrEmpty(fe.WithCode))
                                            MergedTextWithCode = MergedTextWithCode + fe.WithCode + "\r\n";
                                    }
                                }
                            }
                        }

                        // Drops the first two characters, so the example becomes "A\r\n, B\r\n".
                        if (MergedText.Length >= 2)
                            MergedText = MergedText.Substring(2, MergedText.Length - 2);
                        // When the collected WITH text is longer than five characters, its final
                        // line break is cut and it is appended behind the marker.
                        // InsertGeneratedMDXcommand later splits the text on that same marker.
                        if (!string.IsNullOrEmpty(MergedTextWithCode) && MergedTextWithCode.Length > 5)
                        {
                            MergedTextWithCode = MergedTextWithCode.Substring(0, MergedTextWithCode.Length - 2);
                            MergedText = MergedText + "|€1|€2|€3|€4|||||€1|€2|€3|€4|" + MergedTextWithCode;
                        }
                        e.Text = MergedText;
                    break;
                        // Level, member, hierarchy, dimension, measure and set payloads all drop
                        // as their UniqueName. A null payload gives empty text, which the
                        // drag-and-drop branch below then skips.
                        case "Calrivex.Lib.Olap.Structure.Level":
                        var level = (Level)e.DataObject.GetData("Calrivex.Lib.Olap.Structure.Level");
                        if (level != null)
                        {
                            e.Text = level.UniqueName;
                        }
                        else
                        {
                            e.Text = "";
                        }
                        break;
                        case "Calrivex.Lib.Olap.Structure.Member":
                        var member = (Member)e.DataObject.GetData("Calrivex.Lib.Olap.Structure.Member");
                        if (member != null)
                        {
                            e.Text = member.UniqueName;
                        }
                        else
                        {
                            e.Text = "";
                        }
                        break;
                    case "Calrivex.Lib.Olap.Structure.Hierarchy":
                        var hierarchy = (Hierarchy)e.DataObject.GetData("Calrivex.Lib.Olap.Structure.Hierarchy");
                        if (hierarchy != null)
                        {
                            e.Text = hierarchy.UniqueName;
                        }
                        else
                        {
                            e.Text = "";
                        }
                        break;
                    case "Calrivex.Lib.Olap.Structure.Dimension":
                        var dimension = (Dimension)e.DataObject.GetData("Calrivex.Lib.Olap.Structure.Dimension");
                        if (dimension != null)
                        {
                            e.Text = dimension.UniqueName;
                        }
                        else
                        {
                            e.Text = "";
                        }
                        break;
                    case "Calrivex.Lib.Olap.Structure.Measure":
                        var measure = (Measure)e.DataObject.GetData("Calrivex.Lib.Olap.Structure.Measure");
                        if (measure != null)
                        {
                            e.Text = measure.UniqueName;
                        }
                        else
                        {
                            e.Text = "";
                        }
                        break;
                    case "Calrivex.Lib.Olap.Structure.Set":
                        var olapSet = (Set)e.DataObject.GetData("Calrivex.Lib.Olap.Structure.Set");
                        if (olapSet != null)
                        {
                            e.Text = olapSet.UniqueName;
                        }
                        else
                        {
                            e.Text = "";
                        }
                        break;
                        // KPI and design-element payloads drop as their Code rather than a unique
                        // name.
                        case "Calrivex.Lib.Olap.Structure.KeyPerformanceIndicator":
                        var kpi = (KeyPerformanceIndicator)e.DataObject.GetData("Calrivex.Lib.Olap.Structure.KeyPerformanceIndicator");
                        if (kpi != null)
                        {
                            e.Text = kpi.Code;
                        }
                        else
                        {
                            e.Text = "";
                        }
                        break;
                    case "Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement":
                        MdxDesignElement kpi2 = (MdxDesignElement)e.DataObject.GetData("Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement");
                        if (kpi2 != null)
                        {
                            e.Text = kpi2.Code;
                        }
                        else
                        {
                            e.Text = "";
                        }
                        break;
                    
                    default:
                        break;
                }

            }

            // Only a drag-and-drop source is acted on here. For every other source, e.Text is left
            // for the editor to use.
            switch (e.Source)
            {
                case PasteDragDropSource.Clipboard:
                    break;
                case PasteDragDropSource.CommandProcessor:
                    break;
                case PasteDragDropSource.DragAndDrop:
                    // If the message is not null or empty, let's COMMAND IT!! ^^
                    if (!string.IsNullOrEmpty(e.Text))
                    {
                        // A selection made backwards has its start after its end, so the smaller
                        // offset is kept as the insertion point.
                        int ss = editor.SelectedView.Selection.StartOffset;
                        int se = editor.SelectedView.Selection.EndOffset ;

                        insertationPosition = ss;
                        if (ss > se) insertationPosition = se;         
                        // The text is inserted by this control itself rather than by the editor.
                        this.InsertGeneratedMDXcommand(e.Text);
                        // Tells editor_DocumentPreTextChanging to cancel the editor's own
                        // "Drag/drop" change, which would otherwise insert e.Text a second time.
                        resetItIsDragNdrop = true;
                    }
                    
                    break;
                case PasteDragDropSource.Ide:
                    break;
                case PasteDragDropSource.Web:
                    break;
            }
            
            editor.Focus();
        }

        
        /// <summary>
        /// Inserts generated text at the selection. If the text holds the marker and splits into
        /// exactly two parts, the part after the marker is also placed as definitions into the WITH
        /// block of the current query, or a new WITH block is created. It first works out which
        /// query the caret is in and records its bounds in the shared current fields.
        /// </summary>
        private void InsertGeneratedMDXcommand(string Text)
        {

            string[] code_s =null;
            string[] code_s2 = null;

            string[] selector = new string[]{ "SELECT" };
            string[] wither = new string[] { "WITH" };
            // The same separator that editor_PasteDragDrop and
            // mdxElementListView1_OnGenerateRequested put between the main code and its WITH
            // definitions.
            string[] formatwith = new string[] { "|€1|€2|€3|€4|||||€1|€2|€3|€4|" };

            string mdxFragment = Text;
            string axisText = Text;
            string w1Text = Text;

            // IS THIS A "CPGO STYLED" QUERY
            string[] lines_w_cpgo;
            // More than one non-empty piece means the word CPGO occurs between text. The fragment
            // search below, though, only splits on CPGO followed by a line break.
            lines_w_cpgo = editor.Text.Split(new string[] { "CPGO" }, StringSplitOptions.RemoveEmptyEntries);

            // Clears the shared fragment state so values from an earlier call are not reused.
            currentMDXstart = -1;
            currentMDXsend = -1;
            currentMDXFragment = "";
            currentDoWeCPGO = false;

            // check hmmmm, which fragment in cpgo style are you in?
            if (lines_w_cpgo.Length > 1)
            {
                string mdxString = null;
                int fragmentStart = 0;
                string _text = editor.Text;

                string cpgo = "CPGO\r\n";
                bool isCpgoQueryString = false;
                string[] cpgo_s = null;

                string numberBlock = _text;

                int fragmentPosition = editor.Caret.Offset;

                int ge1 = 0;
                int ge2 = 0;
                int ge3 = 0;
                int ge3a = 0;
                int z = 0;

                if (String.IsNullOrEmpty(_text))
                {
                    lvErrors.Items.Clear();
                    lvErrors_Resize(this, new System.EventArgs());
                    mdxString = "My.Resources.CubePlayerLocalization.Z00068_ERRORS_NO";
                    return;
                }

                // If CPGO never appears with a following line break, the fragment stays empty and
                // the start stays -1. Neither the WITH nor the SELECT branch below can then match.
                if (_text.Contains(cpgo))
                {

                    isCpgoQueryString = true;
                    currentDoWeCPGO = true;

                    cpgo_s= _text.Split(new string[] { cpgo }, StringSplitOptions.None);

                    if (cpgo_s.Length > 0)
                    {
                        // ge1 becomes the end offset of fragment xy. Each fragment after the first
                        // also adds the six characters of the separator that precedes it.
                        for (int xy = 0; xy <= cpgo_s.Length-1; xy++)
                        {
                            if (xy == 0)
                            {
                                ge1 = ge1 + cpgo_s[xy].Length;
                            }
                            else
                            {
                                ge1 = ge1 + cpgo_s[xy].Length + cpgo.Length;
                            }

                            // Chooses the first fragment whose end offset is not before the caret.
                            // For "Q1\r\nCPGO\r\nQ2" the ends are 4 and 12; with the caret at 11,
                            // fragment 1 is chosen and its start is 12 - 2 = 10. A caret at
                            // exactly 4 still picks fragment 0.
                            if (!(fragmentPosition > ge1))
                            {
                                numberBlock = cpgo_s[xy];

                                currentMDXFragment = numberBlock;
                                lvErrors.Items.Clear();
                                lvErrors_Resize(this, new System.EventArgs());

                                // End minus length gives the offset just after the preceding
                                // separator, where this fragment begins.
                                ge2 = ge1 - cpgo_s[xy].Length;
                                currentMDXstart = ge2;
                                fragmentStart = ge2;
                                
                                ge3 = ge1;
                                z = xy;
                                break;
                            }
                        }
                        
                    }
                }

                mdxString = numberBlock;

                if(isCpgoQueryString)
                {
                    ge2 = fragmentStart;
                    ge3a = ge3;

                    currentMDXstart = fragmentStart;
                    currentMDXsend = ge3;
                }
                else
                {
                    ge2 = 0;
                    ge3a = _text.Length - 1;
                }
                                
                bool actually_cpgo_styled = isCpgoQueryString;
            }
            else
            {
                // Without separators, the whole document is the fragment, from offset 0 to its
                // last index.
                currentMDXFragment = editor.Text;
                currentMDXstart = 0;
                currentMDXsend = editor.Text.Length-1;
            }

            // if the mdx statement contains something that descibes WHERE to insert and HOW
            // we are doing a smart insert
            if (Text.Contains("|€1|€2|€3|€4|||||€1|€2|€3|€4|"))
            {
                // Empty pieces are dropped, and the smart insert only proceeds when exactly the
                // main part and the WITH part remain.
                code_s = Text.Split(formatwith, StringSplitOptions.RemoveEmptyEntries);
                    
                if (code_s.Length == 2)
                {
                    mdxFragment = code_s[0];
                    w1Text = code_s[1];

                    // The trimmed main part replaces the selection, or goes in at the caret when
                    // nothing is selected.
                    if (!String.IsNullOrEmpty(editor.SelectedView.SelectedText))
                        editor.SelectedView.SelectedText = mdxFragment.Trim();
                    else
                        editor.SelectedView.SelectedText = mdxFragment.Trim();

                    axisText = editor.Text;
                    Text = "";

                    // Only a fragment that begins with WITH (in any case) gets its definitions
                    // placed after the existing WITH block. The split below looks for the word
                    // SELECT in any case.
                    if (currentMDXFragment.ToUpper().Trim().StartsWith("WITH"))
                    {
                        // Splits on the first SELECT anywhere in the upper-cased fragment,
                        // including inside a name. The length of the first piece is the number of
                        // characters before that SELECT.
                        code_s2 = currentMDXFragment.ToUpperInvariant().Split(selector, StringSplitOptions.RemoveEmptyEntries);

                        if (code_s2.Length > 1)
                        {
                            int withFragment = code_s2[0].Length;
                            string context2 = editor.Document.Text.Substring(0, currentMDXstart + withFragment);
                            // currentMDXstart now holds the document offset of that SELECT.
                            currentMDXstart += withFragment;
                            int ofs3 = 0;
                            int ofs4 = 0;
                            // Walks whole lines, counting two extra characters per line for a CRLF
                            // break, until the running offset reaches the SELECT offset. With
                            // lines "WITH", "MEMBER x" and "SELECT" at 0, 6 and 16, the walk stops
                            // with ofs4 = 2, the SELECT line.
                            for (int i = 0; i < editor.Document.Lines.Count; i++)
                            {
                                if (ofs3 >= currentMDXstart)
                                {
                                    break;
                                }

                                DocumentLine dm = editor.Document.Lines[i];
                                ofs3 = ofs3 + dm.Length + 2;
                                ofs4++;
                            }

                            DocumentPosition dps;
                            // When SELECT begins its line, the definitions land right above it,
                            // after a blank line. When SELECT sits mid-line, the walk passes that
                            // line and the insert goes at the start of the next one.
                            dps = new DocumentPosition(ofs4, 0);
                            int insertPosition = editor.Document.PositionToOffset(dps);
                            editor.Document.InsertText(DocumentModificationType.TextInsert, insertPosition, "\r\n" + w1Text + "\r\n", DocumentModificationOptions.ProgrammaticTextReplacement);
                            // The caret and insertationPosition move to the start of the inserted
                            // block. editor_DocumentPreTextChanging returns the caret there after
                            // cancelling a drop.
                            editor.Caret.Offset = insertPosition;

                            this.insertationPosition = insertPosition;
                        }
                    }
                    else if (currentMDXFragment.ToUpper().Trim().StartsWith("SELECT"))
                    {
                        string context2 = editor.Document.Text.Substring(0, currentMDXstart);
                        
                        int ofs3 = 0;
                        int ofs4 = 0;
                        // Uses the same CRLF line walk, this time up to the fragment start.
                        for (int i = 0; i < editor.Document.Lines.Count; i++)
                        {
                            if (ofs3 >= currentMDXstart)
                            {
                                break;
                            }

                            DocumentLine dm = editor.Document.Lines[i];
                            ofs3 = ofs3 + dm.Length + 2;
                            ofs4++;
                        }

                        DocumentPosition dps;
                        dps = new DocumentPosition(ofs4, 0);
                        int insertPosition = editor.Document.PositionToOffset(dps);
                        editor.Document.InsertText(DocumentModificationType.TextInsert, insertPosition, "WITH\r\n" + w1Text + "\r\n", DocumentModificationOptions.ProgrammaticTextReplacement);
                        editor.Caret.Offset = insertPosition;

                        this.insertationPosition = insertPosition;   
                    }
                                        
                    // Returns after any two-part split, even when neither branch matched, so the
                    // fallback below never runs for it.
                    return;
                }                
            }

            // Reached when the marker is absent or the split does not give exactly two parts. The
            // whole incoming text, trimmed and with any marker still in it, replaces the
            // selection.
            editor.SelectedView.SelectedText = mdxFragment.Trim();
            Text = "";
        }

        /// <summary>
        /// The override is empty and does not call the base method, so the control's own DragDrop
        /// event is not raised.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
        }

        /// <summary>
        /// LastSelected is updated only while the IntelliPrompt member list is hidden, so moving
        /// through the list does not replace it.
        /// </summary>
        private void editor_SelectionChanged(object sender, SelectionEventArgs e)
        {
            int a = 0;
            if (!editor.IntelliPrompt.MemberList.Visible)
            {
                LastSelected = editor.SelectedView.SelectedText;
            }
        }

        private void editor_AutoReplacePerforming(object sender, AutoReplaceEventArgs e)
        {
        }

        /// <summary>
        /// When a double-clicked word is framed by the characters with codes 171 and 187, the
        /// selection is widened by one character on each side so both framing characters are
        /// included.
        /// </summary>
        private void editor_DoubleClick(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(editor.SelectedView.SelectedText))
            {
                int ssp = editor.SelectedView.Selection.StartEditPosition.Character;
                int sep = editor.SelectedView.Selection.EndEditPosition.Character;
                int seL = editor.SelectedView.Selection.StartEditPosition.Line;

                // Needs at least one character before the selection and one after it on the
                // current display line, so reading at ssp - 1 and sep stays in range.
                if (ssp > 0 && sep < editor.SelectedView.CurrentDisplayLine.Length)
                {
                    try
                    {
                        if (editor.SelectedView.CurrentDisplayLine.Text[ssp - 1] == 171 && editor.SelectedView.CurrentDisplayLine.Text[sep] == 187)
                        {
                            editor.SuspendLayout();
                            editor.SelectedView.Selection.TextRange = new TextRange(editor.SelectedView.Selection.StartOffset - 1,
                                                                                    editor.SelectedView.Selection.EndOffset + 1);
                            editor.UpdateLayout();
                        }
                    }
                    catch (Exception sw)
                    {
                        RENDARA.DispatchException(sw, true);
                    }
                }
            }
        }

        /// <summary>
        /// Besides storing the flag, showing or hiding the bottom panel and error list keeps them
        /// in step with whether CheckSyntax fills the list.
        /// </summary>
        public bool AutoCheckSyntax
        {
            get
            {
                return autoCheckSyntax;
            }
            set
            {
                autoCheckSyntax = value;
                pnlBottom.Visible = autoCheckSyntax;
                lvErrors.Visible = autoCheckSyntax;
            }
        }

        /// <summary>
        /// Parses the query under the caret and refills the error list. With clearList true, or
        /// with an empty document, it only empties the list. The fragment search matches
        /// InsertGeneratedMDXcommand, but it keeps the fragment start locally instead of in the
        /// shared fields.
        /// </summary>
        private void CheckSyntax(bool clearList)
        {
            try
            {
                string mdxString = null;
                  //newline to store a Nr that stands for newlines in editor until now.
                int newline = 0;

                string _text = editor.Text;

                string cpgo = "CPGO\r\n";
                bool isFragmented = false;
                string[] mdx_queries = null;

                string numberBlock = _text;

                int fragmentPosition = editor.Caret.Offset;

                
                int ge1 = 0;
                int ge2 = 0;
                int ge3 = 0;
                int ge3a = 0;
                int z = 0;

                // if WE DROP something, we are doing a simple BOOOM Copy/Paste operation, we don't check 
                if (clearList)
                {
                    lvErrors.Items.Clear();
                    lvErrors_Resize(this, new System.EventArgs());

                    mdxString = "My.Resources.CubePlayerLocalization.Z00068_ERRORS_STOPPED";
                    return;
                }

                if (String.IsNullOrEmpty(_text))
                {
                    lvErrors.Items.Clear();
                    lvErrors_Resize(this, new System.EventArgs());
                    mdxString = "My.Resources.CubePlayerLocalization.Z00068_ERRORS_NO";
                    return;
                }

                if (_text.Contains(cpgo))
                {
                    isFragmented = true;

                    mdx_queries = _text.Split(new string[] { cpgo }, StringSplitOptions.None);

                    if (mdx_queries.Length > 0)
                    {
                        for (int ii = 0; ii <= mdx_queries.Length-1; ii++)
                        {
                            if (ii == 0)
                            {
                                ge1 = ge1 + mdx_queries[ii].Length;
                            }
                            else
                            {
                                ge1 = ge1 + mdx_queries[ii].Length + cpgo.Length;
                            }

                            // Same choice rule: the first fragment whose end offset is not before
                            // the caret. newline keeps that fragment's start offset in the
                            // document.
                            if (!(fragmentPosition > ge1))
                            {
                                numberBlock = mdx_queries[ii];

                                lvErrors.Items.Clear();
                                lvErrors_Resize(this, new System.EventArgs());

                                ge2 = ge1 - mdx_queries[ii].Length;
                                newline = ge2;
                                ge3 = ge1;
                                z = ii;
                                break;
                            }
                        }
                    }
                }

                mdxString =  numberBlock;

                // ge2 is the document offset where the parsed text begins, or 0 without
                // separators. It lets message positions, which are relative to the parsed text, be
                // mapped back to the document.
                if (isFragmented)
                {
                    ge2 = newline;
                    ge3a = ge3;
                }
                else
                {
                    ge2 = 0;
                    ge3a = _text.Length - 1;
                }

                
                bool fragmented = isFragmented;

                if (autoCheckSyntax)
                {
                    // Updates are suspended while the list is cleared and refilled, so it shows
                    // only the current fragment's messages.
                    lvErrors.BeginUpdate();
                    lvErrors.Items.Clear();
                    lvErrors_Resize(this, new System.EventArgs());

                    // With pretty error text for describing current error or warning


                    try
                    {
                        var documentExpression = new Calrivex.Lib.Expressions.MDXDocumentExpression();
                        // Only the chosen fragment is parsed, not the whole document.
                        documentExpression.Load(mdxString);

                        // Each message category is added only when it is non-null and has entries.
                        if (documentExpression.DocumentRuleSet.Errors != null && documentExpression.DocumentRuleSet.Errors.Count > 0)
                            this.PopulateErrorsIntoErrorList(ge2, documentExpression.DocumentRuleSet.Errors, "Error");

                        if (documentExpression.DocumentRuleSet.Warnings != null && documentExpression.DocumentRuleSet.Warnings.Count > 0)
                            this.PopulateErrorsIntoErrorList(ge2, documentExpression.DocumentRuleSet.Warnings, "Warning");

                        if (documentExpression.DocumentRuleSet.Information != null && documentExpression.DocumentRuleSet.Information.Count > 0)
                            this.PopulateErrorsIntoErrorList(ge2, documentExpression.DocumentRuleSet.Information, "Information");
                        
                        if (lvErrors.Items.Count > 0)
                        {
                            mdxString = "My.Resources.CubePlayerLocalization.Z00068_ERRORS (" + lvErrors.Items.Count.ToString() + ")";
                        }
                        else
                        {
                            mdxString = "My.Resources.CubePlayerLocalization.Z00068_ERRORS_NO";
                        }
                    }
                    catch (Exception ex)
                    {
                        RENDARA.DispatchException(ex, true);
                    }

                    lvErrors.EndUpdate();
                }
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
        }

        /// <summary>
        /// Adds one row per parser message with its text, line, column and type label.
        /// ErrorStartCounter is the document offset of the parsed fragment, added to each message's
        /// CharIndex.
        /// </summary>
        private void PopulateErrorsIntoErrorList(int ErrorStartCounter, Messages MyErrors, string errorTypeString)
        {
            ListViewItem lvi = null;
            System.Drawing.Point myerrorPoint = new System.Drawing.Point();

            lvErrors.SmallImageList = imageList;

            foreach (ParserMessage myError in MyErrors)
            {
                lvi = lvErrors.Items.Add(myError.Message);

                // The label is decided per message from its runtime type: ErrorDuplicateName gives
                // "Warning", any other type gives "Error".
                errorTypeString = "Error";
                if (myError.GetType() == typeof(ErrorDuplicateName))
                    errorTypeString = "Warning";

                // Error rows use image 40 of imageList, and warning or information rows use image
                // 41.
                if ((errorTypeString == "Error"))
                {
                    lvi.ImageIndex = 40;
                }
                else if ((errorTypeString == "Warning"))
                {
                    lvi.ImageIndex = 41;
                }
                else if ((errorTypeString == "Information"))
                {
                    lvi.ImageIndex = 41;
                }

                lvi.Tag = myError;

                string hh = "";

                // Takes the document text up to the message's document offset, or the whole text
                // when the offset is too close to the end.
                if (editor.Text.Length > ErrorStartCounter + myError.CharIndex + 1)
                {
                    hh = editor.Text.Substring(0, ErrorStartCounter + myError.CharIndex);
                }
                else
                {
                    hh = editor.Text;
                }

                int countNrLineSubstitutionNotCounted = (hh.Length - hh.Replace("\r\n", "").Length)/2;

                string[] charNewLines = new string[] { "\r\n" };
                string[] characterIndexedNew = hh.Split(charNewLines, StringSplitOptions.None);

                if (characterIndexedNew.Length > 0)
                {
                    lvi.SubItems.Add((characterIndexedNew.Length).ToString());
                    int cic = characterIndexedNew[characterIndexedNew.Length - 1].Length;
                    lvi.SubItems.Add(cic.ToString());
                }
                else
                {
                    myerrorPoint = GetUserRowAndColumnFromCharIndex(ErrorStartCounter, myError.CharIndex);
                    lvi.SubItems.Add((myerrorPoint.X).ToString());
                    lvi.SubItems.Add(myerrorPoint.Y.ToString());
                }

                // Sub-items follow the column order message, line, column, type, which
                // lvErrors_Resize relies on for columns 0 to 3.
                lvi.SubItems.Add(errorTypeString);
                
            }
        }
        
        /// <summary>
        /// Exposes the element list control to code in the same assembly.
        /// </summary>
        internal MdxElementListView elementsListView()
        {
            return this.elementsCtrl;
        }

        /// <summary>
        /// Converts a fragment-relative index to an editor line and character, returned as X and Y.
        /// A negative index gives Point.Empty.
        /// </summary>
        private System.Drawing.Point GetUserRowAndColumnFromCharIndex(int ErrorStartCounter, int charIndex)
        {
            if (!(charIndex < 0))
            {
                // Steps back one character. With a fragment start of 10 and an index of 5, the
                // offset looked up is 14.
                int o = ErrorStartCounter + charIndex - 1; //-> WE MUST BE 1 CHARACTER BEFORE

                var EditPosition = editor.Document.OffsetToPosition(o);

                return new System.Drawing.Point(EditPosition.Line, EditPosition.Character);
            }
            else
                return System.Drawing.Point.Empty;
        }

        private void lvErrors_Resize(object sender, EventArgs e)
        {
            try
            {
                // The message column takes all width left by the other three columns, minus 10.
                // For a width of 600 and columns of 60, 60 and 80, it becomes 390.
                lvErrors.Columns[0].Width = Convert.ToInt32(lvErrors.Width - (lvErrors.Columns[1].Width + lvErrors.Columns[2].Width + lvErrors.Columns[3].Width) - 10);
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
        }

        /// <summary>
        /// Cancels the editor's own drop edit after this control inserted the dropped text itself.
        /// For other edits, it marks the analysis MDX as coming from the editor.
        /// </summary>
        private void editor_DocumentPreTextChanging(object sender, DocumentModificationEventArgs e)
        {
             if (this.resetItIsDragNdrop && e.Modification.Name == "Drag/drop" && insertationPosition > -1)
            {
                this.resetItIsDragNdrop = false;
                // Cancelling and resetting the flag and position makes this happen only for the
                // first drop modification after the insert.
                e.Cancel = true;
                if(insertationPosition > -1) editor.Caret.Offset = insertationPosition;
                insertationPosition = -1;
            }
            else
            {
                // Only user edits change the source. Programmatic replacements, such as the smart
                // insert's own insertions, skip straight to SyncMenu.
                if (!e.IsProgrammaticTextReplacement)
                {
                    bool chn = true;

                    if (Analysis == null)
                        chn = true;
                    else
                        chn = Analysis.Settings.GetValue<string>("mdx_source", "designer") == "editor";

                    // With no Analysis, or when the source is already "editor", the method returns
                    // before SyncMenu. Only the first user edit that switches the source refreshes
                    // the menu.
                    if (chn)
                        return;

                    Analysis.Settings["mdx_source_editor"] = this.editor.Text;
                    // The setting defaults to "designer" when absent. After this, further user
                    // edits take the early return above.
                    Analysis.Settings["mdx_source"] = "editor";
                }

                this.SyncMenu();
            }
        }

        /// <summary>
        /// Builds MDX from the elements chosen in the element list and inserts it into the editor.
        /// A null axis collection does nothing.
        /// </summary>
        private void mdxElementListView1_OnGenerateRequested(object sender, IMdxDesignCollection axisElements, IMdxDesignCollection axisFunctions, IMdxDesignCollection hierarchyFunctions)
        {
            try
            {
                
                if (axisElements == null)
                    return;

                // Tidying Up - FOR EDITOR - BECAUSE IN EDITOR WE WANT CLEAN RESULTS
                // WE WILL BE SETTING NON EMPTY OFF!!!!
                generateAxisForEditor = true;

                // Turns NON EMPTY off and names the axis "1" in the collection's properties before
                // the factory builds from it.
                axisElements.ExtendedProperties["select_non_empty"] = false;
                axisElements.ExtendedProperties["name"] = (1).ToString();

                var factoryInstance = new MdxFactory(null);
                // The result must provide both a "with" and a "fragment" entry, which are read
                // right after.
                MdxDesignCollection fragmentDesign = factoryInstance.BuildFragment(axisElements, axisFunctions, hierarchyFunctions, generateAxisForEditor);

                string headerCode = fragmentDesign["with"].Code;
                string mdxcode = fragmentDesign["fragment"].Code;

                if (!string.IsNullOrEmpty(headerCode))
                {
                    // clippings WITH - as we add to try to be smart

                    if (headerCode.Trim().ToUpper().StartsWith("WITH"))
                        headerCode = headerCode.Substring(4, headerCode.Length - 4);

                    // Joins the code and definitions with the shared marker so
                    // InsertGeneratedMDXcommand can split them again.
                    string editorAddCommand = mdxcode + "|€1|€2|€3|€4|||||€1|€2|€3|€4|" + headerCode;

                    InsertGeneratedMDXcommand(editorAddCommand);
                }
                else
                {
                    // Without definitions, the fragment goes straight into the selection,
                    // untrimmed.
                    editor.SelectedView.SelectedText = mdxcode;
                }
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }

            // Placed after the try/catch, so the flag is cleared after a failed build too, once
            // the dispatch call returns.
            generateAxisForEditor = false;
        }
    }
}
