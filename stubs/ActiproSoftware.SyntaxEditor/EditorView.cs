// Stand-in for SyntaxEditor: a view of the document, drawn by a RichTextBox (the text in its
// language's colours) beside a margin showing bookmarks and the current line. Every edit goes
// through the document, which may refuse it; the view is then drawn again from the document.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class EditorView
    {
        private readonly SyntaxEditor editor;
        internal readonly RichTextBox Box;
        private readonly Panel margin;
        internal readonly Panel Host;
        private string shown = "";
        private bool rendering;
        private int anchor, caret;

        internal EditorView(SyntaxEditor editor)
        {
            this.editor = editor;
            Selection = new Selection(this);
            Box = new RichTextBox
            {
                Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, AcceptsTab = true, DetectUrls = false, WordWrap = false,
                HideSelection = false, AllowDrop = true, ShortcutsEnabled = false, Font = new Font(FontFamily.GenericMonospace, 10f),
                BackColor = SystemColors.Window
            };
            margin = new Panel { Dock = DockStyle.Left, Width = 16, BackColor = SystemColors.Control };
            Host = new Panel { Dock = DockStyle.Fill };
            Host.Controls.Add(Box);
            Host.Controls.Add(margin);
            margin.Paint += PaintMargin;
            Box.KeyDown += BoxKeyDown;
            Box.KeyPress += BoxKeyPress;
            Box.TextChanged += BoxTextChanged;
            Box.SelectionChanged += BoxSelectionChanged;
            Box.VScroll += delegate { margin.Invalidate(); };
            Box.GotFocus += delegate { editor.SelectedViewInternal = this; };
            Box.DoubleClick += delegate { editor.RaiseDoubleClick(); };
            Box.DragEnter += BoxDragOver;
            Box.DragOver += BoxDragOver;
            Box.DragDrop += BoxDragDrop;
            Box.ContextMenuStrip = Menu();
        }

        public Selection Selection { get; private set; }

        internal Document Document { get { return editor.Document; } }
        internal int CaretOffset { get { return caret; } }
        internal int AnchorOffset { get { return anchor; } }

        public string SelectedText
        {
            get { return Document.Text.Substring(Math.Min(anchor, caret), Math.Abs(caret - anchor)); }
            set { ReplaceSelection(value ?? "", "Replace selection"); }
        }

        /// <summary>The document line of the caret.</summary>
        public DocumentLine CurrentDocumentLine
        {
            get { return Document.Lines[Document.OffsetToPosition(caret).Line]; }
        }

        /// <summary>The line of the caret as shown (lines are not wrapped, so the document line).</summary>
        public DisplayLine CurrentDisplayLine
        {
            get { return new DisplayLine(CurrentDocumentLine.Text); }
        }

        public void Focus()
        {
            Box.Focus();
        }

        public void CutToClipboard()
        {
            if (anchor == caret)
                return;
            Clipboard.SetText(SelectedText);
            ReplaceSelection("", "Cut");
        }

        public void CopyToClipboard()
        {
            if (anchor != caret)
                Clipboard.SetText(SelectedText);
        }

        /// <summary>Puts the clipboard's text in place of the selection, after PasteDragDrop handlers saw it.</summary>
        public void PasteFromClipboard()
        {
            IDataObject data = Clipboard.GetDataObject();
            var e = new PasteDragDropEventArgs(PasteDragDropSource.Clipboard, data, null, Clipboard.ContainsText() ? Clipboard.GetText() : "");
            editor.RaisePasteDragDrop(e);
            if (!string.IsNullOrEmpty(e.Text))
                ReplaceSelection(e.Text, "Paste");
        }

        /// <summary>Moves the caret to the next line below it that carries an indicator of that name, wrapping to the top.</summary>
        public void GotoNextLineIndicator(string name)
        {
            List<int> lines = Document.LineIndicators.LinesOf(name);
            int current = Document.OffsetToPosition(caret).Line;
            if (lines.Count > 0)
                GoToLine(lines.Where(l => l > current).DefaultIfEmpty(lines[0]).First());
        }

        public void GotoPreviousLineIndicator(string name)
        {
            List<int> lines = Document.LineIndicators.LinesOf(name);
            int current = Document.OffsetToPosition(caret).Line;
            if (lines.Count > 0)
                GoToLine(lines.Where(l => l < current).DefaultIfEmpty(lines[lines.Count - 1]).Last());
        }

        internal void GoToLine(int line)
        {
            int offset = Document.Lines[line].StartOffset;
            SetSelection(offset, offset);
            Box.ScrollToCaret();
        }

        /// <summary>Selects from anchor to caret (document offsets; the anchor may lie after the caret).</summary>
        internal void SetSelection(int newAnchor, int newCaret)
        {
            int length = Document.Text.Length;
            anchor = Math.Max(0, Math.Min(newAnchor, length));
            caret = Math.Max(0, Math.Min(newCaret, length));
            rendering = true;
            int first = ToView(Math.Min(anchor, caret)), last = ToView(Math.Max(anchor, caret));
            Box.Select(first, last - first);
            rendering = false;
            margin.Invalidate();
            editor.RaiseSelectionChanged(new SelectionEventArgs(Selection.TextRange));
        }

        internal bool ReplaceSelection(string text, string name)
        {
            int first = Math.Min(anchor, caret);
            if (!Document.Replace(first, Math.Abs(caret - anchor), text, name, DocumentModificationType.TextReplace, false))
                return false;
            SetSelection(first + text.Length, first + text.Length);
            return true;
        }

        /// <summary>Screen point under the caret's line, where popups go.</summary>
        internal Point CaretPoint()
        {
            Point p = Box.GetPositionFromCharIndex(ToView(caret));
            return Box.PointToScreen(new Point(p.X, p.Y + Box.Font.Height + 2));
        }

        /// <summary>Moves carets past a change and draws the view again from the document.</summary>
        internal void OnDocumentChanged(DocumentModification m)
        {
            anchor = Adjust(anchor, m);
            caret = Adjust(caret, m);
            Render();
        }

        private static int Adjust(int offset, DocumentModification m)
        {
            if (offset >= m.Offset + m.Length && offset > m.Offset)
                return offset - m.Length + m.InsertedText.Length;
            return offset > m.Offset ? m.Offset : offset;
        }

        /// <summary>Draws the document as rich text coloured by its language's tokens.</summary>
        internal void Render()
        {
            Document document = Document;
            string text = document.Text;
            var colors = new List<Color>();
            var body = new StringBuilder();
            int at = 0;
            foreach (IToken token in document.Tokens.All)
            {
                AppendRtf(body, text, at, token.StartOffset);
                bool bold;
                Color? color = document.Language.ForeColorOf(token, out bold);
                if (color != null || bold)
                {
                    int index = 0;
                    if (color != null)
                    {
                        index = colors.IndexOf(color.Value) + 1;
                        if (index == 0)
                        {
                            colors.Add(color.Value);
                            index = colors.Count;
                        }
                    }
                    body.Append(@"\cf").Append(index).Append(bold ? @"\b " : " ");
                    AppendRtf(body, text, token.StartOffset, token.EndOffset);
                    body.Append(bold ? @"\b0\cf0 " : @"\cf0 ");
                }
                else
                    AppendRtf(body, text, token.StartOffset, token.EndOffset);
                at = token.EndOffset;
            }
            AppendRtf(body, text, at, text.Length);
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fmodern " + Box.Font.Name + @";}}{\colortbl ;");
            foreach (Color c in colors)
                rtf.Append(@"\red").Append(c.R).Append(@"\green").Append(c.G).Append(@"\blue").Append(c.B).Append(';');
            rtf.Append(@"}\f0\fs").Append((int) Math.Round(Box.Font.SizeInPoints * 2)).Append(' ').Append(body).Append('}');

            rendering = true;
            int top = Box.TextLength > 0 ? Box.GetCharIndexFromPosition(new Point(1, 1)) : 0;
            Box.Rtf = rtf.ToString();
            shown = text;
            Box.Select(Math.Min(top, Box.TextLength), 0);
            Box.ScrollToCaret();
            int first = ToView(Math.Min(anchor, caret)), last = ToView(Math.Max(anchor, caret));
            Box.Select(first, last - first);
            rendering = false;
            margin.Invalidate();
        }

        private static void AppendRtf(StringBuilder sb, string text, int from, int to)
        {
            for (int i = from; i < to; i++)
            {
                char c = text[i];
                if (c == '\r' && i + 1 < to && text[i + 1] == '\n')
                    continue;
                if (c == '\r' || c == '\n') sb.Append("\\par\n");
                else if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\t') sb.Append("\\tab ");
                else if (c < 128) sb.Append(c);
                else if (c < 256) sb.Append("\\'").Append(((int) c).ToString("x2"));
                else sb.Append("\\u").Append((short) c).Append('?');
            }
        }

        /// <summary>The view's offset of a document offset: a "\r\n" pair is one character in the view.</summary>
        internal int ToView(int offset)
        {
            int view = offset;
            for (int i = 1; i < offset && i < shown.Length; i++)
                if (shown[i] == '\n' && shown[i - 1] == '\r')
                    view--;
            return view;
        }

        internal int ToDocument(int viewOffset)
        {
            int i = 0;
            for (int v = 0; v < viewOffset && i < shown.Length; v++)
                i += shown[i] == '\r' && i + 1 < shown.Length && shown[i + 1] == '\n' ? 2 : 1;
            return i;
        }

        private void BoxSelectionChanged(object sender, EventArgs e)
        {
            if (rendering)
                return;
            int first = ToDocument(Box.SelectionStart), last = ToDocument(Box.SelectionStart + Box.SelectionLength);
            if (first == last)
                anchor = caret = first;
            else if (anchor == last || (anchor != first && caret == last && anchor == caret))
            {
                anchor = last;
                caret = first;
            }
            else
            {
                anchor = first;
                caret = last;
            }
            margin.Invalidate();
            editor.IntelliPrompt.MemberList.Filter();
            editor.RaiseSelectionChanged(new SelectionEventArgs(Selection.TextRange));
        }

        /// <summary>Text the RichTextBox changed by itself (not through a key handled here) goes to the document.</summary>
        private void BoxTextChanged(object sender, EventArgs e)
        {
            if (rendering)
                return;
            string now = Box.Text;
            string was = shown.Replace("\r\n", "\n").Replace('\r', '\n');
            int prefix = 0;
            while (prefix < now.Length && prefix < was.Length && now[prefix] == was[prefix]) prefix++;
            int suffix = 0;
            while (suffix < now.Length - prefix && suffix < was.Length - prefix && now[now.Length - 1 - suffix] == was[was.Length - 1 - suffix]) suffix++;
            int start = ToDocument(prefix), end = ToDocument(was.Length - suffix);
            string inserted = now.Substring(prefix, now.Length - prefix - suffix).Replace("\n", "\r\n");
            if (Document.Replace(start, end - start, inserted, "Typing", DocumentModificationType.TextReplace, false))
                SetSelection(start + inserted.Length, start + inserted.Length);
            else
                Render();
        }

        private void BoxKeyDown(object sender, KeyEventArgs e)
        {
            IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
            bool handled = true;
            if (list.Visible && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
                list.Move(e.KeyCode == Keys.Up ? -1 : 1);
            else if (list.Visible && (e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown))
                list.Move(e.KeyCode == Keys.PageUp ? -8 : 8);
            else if (list.Visible && e.KeyCode == Keys.Escape)
                list.Abort();
            else if (list.Visible && (e.KeyData == Keys.Return || e.KeyData == Keys.Tab))
            {
                var typing = new KeyTypingEventArgs(e.KeyData == Keys.Return ? '\r' : '\t', e.KeyData);
                editor.RaiseKeyTyping(typing);
                if (list.Visible && list.SelectedItem != null)
                    list.Complete();
                else if (!typing.Cancel)
                    TypeKey(typing.KeyChar, e.KeyData, () => ReplaceSelection(e.KeyData == Keys.Return ? "\r\n" : "\t", "Typing"), false);
            }
            else if (e.KeyData == (Keys.Control | Keys.Space))
                TypeKey('\0', e.KeyData, () => true);
            else if (e.KeyData == Keys.Back)
                TypeKey('\b', Keys.Back, () => Delete(-1));
            else if (e.KeyData == Keys.Delete)
                TypeKey('\0', Keys.Delete, () => Delete(1));
            else if (e.KeyData == Keys.Return)
                TypeKey('\r', Keys.Return, () => ReplaceSelection("\r\n", "Typing"));
            else if (e.KeyData == Keys.Tab)
                TypeKey('\t', Keys.Tab, () => ReplaceSelection("\t", "Typing"));
            else if (e.KeyData == (Keys.Control | Keys.X) || e.KeyData == (Keys.Shift | Keys.Delete))
                CutToClipboard();
            else if (e.KeyData == (Keys.Control | Keys.C) || e.KeyData == (Keys.Control | Keys.Insert))
                CopyToClipboard();
            else if (e.KeyData == (Keys.Control | Keys.V) || e.KeyData == (Keys.Shift | Keys.Insert))
                PasteFromClipboard();
            else if (e.KeyData == (Keys.Control | Keys.A))
                Selection.SelectAll();
            else if (e.KeyData == (Keys.Control | Keys.Z) || e.KeyData == (Keys.Control | Keys.Y))
            {
            }
            else
                handled = false;
            if (handled)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void BoxKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            if (e.KeyChar < ' ')
                return;
            IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
            if (list.Visible && !list.IsAllowed(e.KeyChar))
                list.Abort();
            char c = e.KeyChar;
            TypeKey(c, Keys.None, () => AutoReplace(c) | ReplaceSelection(c.ToString(), "Typing"));
        }

        /// <summary>Raises KeyTyping, makes the edit unless cancelled, then raises KeyTyped and any trigger of the key.</summary>
        private void TypeKey(char c, Keys keyData, Func<bool> edit, bool raiseTyping = true)
        {
            if (raiseTyping)
            {
                var typing = new KeyTypingEventArgs(c, keyData);
                editor.RaiseKeyTyping(typing);
                if (typing.Cancel)
                    return;
            }
            edit();
            editor.RaiseKeyTyped(new KeyTypedEventArgs(c, keyData));
            editor.IntelliPrompt.MemberList.Filter();
            if (c >= ' ')
                foreach (KeyPressTrigger trigger in Document.Language.Triggers.OfType<KeyPressTrigger>().Where(t => t.Character == c))
                    editor.RaiseTriggerActivated(new TriggerEventArgs(trigger));
        }

        /// <summary>Before a character that ends a word, replaces the word if the language lists a replacement.</summary>
        private bool AutoReplace(char c)
        {
            if (char.IsLetterOrDigit(c) || c == '_' || anchor != caret)
                return false;
            string text = Document.Text;
            int start = caret;
            while (start > 0 && (char.IsLetterOrDigit(text[start - 1]) || text[start - 1] == '_')) start--;
            string replacement = start < caret ? Document.Language.AutoReplacement(text.Substring(start, caret - start)) : null;
            if (replacement == null)
                return false;
            var e = new AutoReplaceEventArgs(text.Substring(start, caret - start), replacement);
            editor.RaiseAutoReplacePerforming(e);
            if (e.Cancel)
                return false;
            SetSelection(start, caret);
            return ReplaceSelection(e.ReplaceText, "Auto-replace");
        }

        private bool Delete(int direction)
        {
            if (anchor != caret)
                return ReplaceSelection("", "Delete");
            string text = Document.Text;
            int from = caret, to = caret;
            if (direction < 0 && caret > 0)
                from = caret >= 2 && text[caret - 2] == '\r' && text[caret - 1] == '\n' ? caret - 2 : caret - 1;
            else if (direction > 0 && caret < text.Length)
                to = caret + 2 <= text.Length && text[caret] == '\r' && text[caret + 1] == '\n' ? caret + 2 : caret + 1;
            if (from == to)
                return false;
            SetSelection(from, to);
            return ReplaceSelection("", "Delete");
        }

        private void BoxDragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
            int view = Box.GetCharIndexFromPosition(Box.PointToClient(new Point(e.X, e.Y)));
            int offset = ToDocument(view);
            SetSelection(offset, offset);
        }

        /// <summary>A drop: PasteDragDrop handlers may change or take the text; what is left goes in at the drop point.</summary>
        private void BoxDragDrop(object sender, DragEventArgs e)
        {
            string text = e.Data.GetDataPresent(DataFormats.UnicodeText) ? (string) e.Data.GetData(DataFormats.UnicodeText)
                : e.Data.GetDataPresent(DataFormats.Text) ? (string) e.Data.GetData(DataFormats.Text) : "";
            var args = new PasteDragDropEventArgs(PasteDragDropSource.DragAndDrop, e.Data, e, text);
            editor.RaisePasteDragDrop(args);
            if (!string.IsNullOrEmpty(args.Text))
                ReplaceSelection(args.Text, "Drag/drop");
        }

        private ContextMenuStrip Menu()
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add("Cut", null, delegate { CutToClipboard(); });
            menu.Items.Add("Copy", null, delegate { CopyToClipboard(); });
            menu.Items.Add("Paste", null, delegate { PasteFromClipboard(); });
            menu.Items.Add("Select All", null, delegate { Selection.SelectAll(); });
            menu.Items.Add(new ToolStripSeparator());
            foreach (var command in new[] { "ToggleBookmark", "PreviousBookmark", "NextBookmark", "ClearBookmarks" })
            {
                string name = command;
                menu.Items.Add(name, null, delegate { editor.RaiseViewButtonLinkClicked(new EditorViewButtonLinkEventArgs(name)); });
            }
            return menu;
        }

        private void PaintMargin(object sender, PaintEventArgs e)
        {
            int height = Box.Font.Height;
            Func<int, int> top = line => Box.GetPositionFromCharIndex(ToView(Document.LineStart(line))).Y;
            if (editor.CurrentLineHighlightingVisible)
            {
                var rect = new Rectangle(0, top(Document.OffsetToPosition(caret).Line), margin.Width - 1, height);
                using (var back = new SolidBrush(editor.RendererResolved.CurrentLineHighlightBackColor))
                    e.Graphics.FillRectangle(back, rect);
                using (var border = new Pen(editor.RendererResolved.CurrentLineHighlightBorderColor))
                    e.Graphics.DrawRectangle(border, rect);
            }
            foreach (int line in Document.LineIndicators.LinesOf(BookmarkLineIndicator.DefaultName))
                if (line < Document.LineCount)
                    e.Graphics.FillRectangle(Brushes.SteelBlue, 3, top(line) + 2, margin.Width - 6, height - 4);
        }
    }

    /// <summary>The selection of a view, from StartOffset (where it began) to EndOffset (the caret).</summary>
    public class Selection
    {
        private readonly EditorView view;

        internal Selection(EditorView view)
        {
            this.view = view;
        }

        public int StartOffset { get { return view.AnchorOffset; } }
        public int EndOffset { get { return view.CaretOffset; } }
        public DocumentPosition StartEditPosition { get { return view.Document.OffsetToPosition(StartOffset); } }
        public DocumentPosition EndEditPosition { get { return view.Document.OffsetToPosition(EndOffset); } }

        public TextRange TextRange
        {
            get { return new TextRange(StartOffset, EndOffset); }
            set { view.SetSelection(value.StartOffset, value.EndOffset); }
        }

        public void SelectAll()
        {
            view.SetSelection(0, view.Document.Text.Length);
        }
    }

    /// <summary>A line as shown on screen.</summary>
    public class DisplayLine
    {
        internal DisplayLine(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
        public int Length { get { return Text.Length; } }
    }

    public class Caret
    {
        private readonly SyntaxEditor editor;

        internal Caret(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public int Offset
        {
            get { return editor.SelectedView.CaretOffset; }
            set
            {
                editor.SelectedView.SetSelection(value, value);
                editor.SelectedView.Box.ScrollToCaret();
            }
        }

        public DocumentPosition DocumentPosition
        {
            get { return editor.Document.OffsetToPosition(Offset); }
        }

        /// <summary>The caret's character index in its line.</summary>
        public int CharacterColumn
        {
            get { return DocumentPosition.Character; }
        }
    }
}
