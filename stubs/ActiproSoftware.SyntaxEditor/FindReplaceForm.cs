// Stand-in for SyntaxEditor: the find/replace form and the go-to-line form.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class FindReplaceOptions
    {
        public string FindText { get; set; }
        public string ReplaceText { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool SearchUp { get; set; }
    }

    public enum FindReplaceStatusChangeType
    {
        /// <summary>The form is waiting for a search.</summary>
        Ready,
        /// <summary>A match was found and selected.</summary>
        Find,
        /// <summary>The search ran past the end (or start) of the document.</summary>
        PastDocumentEnd,
        /// <summary>Text was replaced.</summary>
        Replace
    }

    public class FindReplaceStatusChangeEventArgs : EventArgs
    {
        public FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType changeType, FindReplaceOptions options)
        {
            ChangeType = changeType;
            Options = options;
        }

        public FindReplaceStatusChangeType ChangeType { get; private set; }
        public FindReplaceOptions Options { get; private set; }
    }

    /// <summary>
    /// A modeless form that finds and replaces text in an editor's document. Closing it only
    /// hides it, so it can be shown again with its options.
    /// </summary>
    public class FindReplaceForm : Form
    {
        private readonly SyntaxEditor editor;
        private readonly FindReplaceOptions options;
        private readonly TextBox findBox = new TextBox(), replaceBox = new TextBox();
        private readonly CheckBox matchCase = new CheckBox { Text = "Match case", AutoSize = true };
        private readonly CheckBox wholeWord = new CheckBox { Text = "Match whole word", AutoSize = true };
        private readonly CheckBox searchUp = new CheckBox { Text = "Search up", AutoSize = true };

        public FindReplaceForm(SyntaxEditor editor, FindReplaceOptions options)
        {
            this.editor = editor;
            this.options = options;
            Text = "Find and Replace";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 150);
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            findBox.Dock = replaceBox.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = "Find what:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(findBox, 1, 0);
            layout.Controls.Add(Button("Find Next", delegate { FindNext(); }), 2, 0);
            layout.Controls.Add(new Label { Text = "Replace with:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(replaceBox, 1, 1);
            layout.Controls.Add(Button("Replace", delegate { Replace(); }), 2, 1);
            var checks = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            checks.Controls.AddRange(new Control[] { matchCase, wholeWord, searchUp });
            layout.Controls.Add(checks, 0, 2);
            layout.SetColumnSpan(checks, 2);
            layout.Controls.Add(Button("Replace All", delegate { ReplaceAll(); }), 2, 2);
            layout.Controls.Add(Button("Close", delegate { Hide(); }), 2, 3);
            Controls.Add(layout);
            AcceptButton = (Button) layout.GetControlFromPosition(2, 0);
            findBox.Text = options.FindText ?? "";
            replaceBox.Text = options.ReplaceText ?? "";
            matchCase.Checked = options.MatchCase;
            wholeWord.Checked = options.MatchWholeWord;
            searchUp.Checked = options.SearchUp;
        }

        public event FindReplaceStatusChangeEventHandler StatusChanged;

        public FindReplaceOptions Options { get { return options; } }

        private static Button Button(string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true, Dock = DockStyle.Fill };
            button.Click += click;
            return button;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                if (!string.IsNullOrEmpty(editor.SelectedView.SelectedText) && editor.SelectedView.SelectedText.IndexOf('\n') < 0)
                    findBox.Text = editor.SelectedView.SelectedText;
                Raise(FindReplaceStatusChangeType.Ready);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void ReadOptions()
        {
            if (!IsDisposed && (Visible || findBox.Text.Length > 0))
            {
                options.FindText = findBox.Text;
                options.ReplaceText = replaceBox.Text;
                options.MatchCase = matchCase.Checked;
                options.MatchWholeWord = wholeWord.Checked;
                options.SearchUp = searchUp.Checked;
            }
        }

        /// <summary>Selects the next match after the selection (or before it, searching up), wrapping round once.</summary>
        public bool FindNext()
        {
            ReadOptions();
            if (string.IsNullOrEmpty(options.FindText))
                return false;
            EditorView view = editor.SelectedView;
            int first = Math.Min(view.AnchorOffset, view.CaretOffset), last = Math.Max(view.AnchorOffset, view.CaretOffset);
            int found = Search(options.SearchUp ? first - 1 : last);
            if (found < 0)
            {
                Raise(FindReplaceStatusChangeType.PastDocumentEnd);
                found = Search(options.SearchUp ? editor.Document.Text.Length : 0);
                if (found < 0)
                    return false;
            }
            view.SetSelection(found, found + options.FindText.Length);
            view.Box.ScrollToCaret();
            Raise(FindReplaceStatusChangeType.Find);
            return true;
        }

        /// <summary>Replaces the selection if it is a match, then finds the next one.</summary>
        public bool Replace()
        {
            ReadOptions();
            EditorView view = editor.SelectedView;
            int first = Math.Min(view.AnchorOffset, view.CaretOffset);
            bool replaced = false;
            if (!string.IsNullOrEmpty(options.FindText) && Search(first) == first && view.SelectedText.Length == options.FindText.Length)
            {
                replaced = view.ReplaceSelection(options.ReplaceText ?? "", "Replace");
                if (replaced)
                    Raise(FindReplaceStatusChangeType.Replace);
            }
            FindNext();
            return replaced;
        }

        /// <summary>Replaces every match in the document and tells how many there were.</summary>
        public int ReplaceAll()
        {
            ReadOptions();
            if (string.IsNullOrEmpty(options.FindText))
                return 0;
            int count = 0;
            bool up = options.SearchUp;
            options.SearchUp = false;
            for (int at = Search(0); at >= 0; at = Search(at + (options.ReplaceText ?? "").Length))
            {
                if (!editor.Document.Replace(at, options.FindText.Length, options.ReplaceText ?? "", "Replace", DocumentModificationType.TextReplace, false))
                    break;
                count++;
            }
            options.SearchUp = up;
            if (count > 0)
                Raise(FindReplaceStatusChangeType.Replace);
            return count;
        }

        /// <summary>The offset of the first match from offset on (or the last one before it, searching up), or -1.</summary>
        private int Search(int offset)
        {
            string text = editor.Document.Text, find = options.FindText;
            var comparison = options.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            while (true)
            {
                int at;
                if (options.SearchUp)
                    at = offset < 0 ? -1 : text.LastIndexOf(find, Math.Min(offset + find.Length - 1, text.Length - 1), comparison);
                else
                    at = offset > text.Length ? -1 : text.IndexOf(find, offset, comparison);
                if (at < 0 || !options.MatchWholeWord || IsWholeWord(text, at, find.Length))
                    return at;
                offset = options.SearchUp ? at - 1 : at + 1;
            }
        }

        private static bool IsWholeWord(string text, int at, int length)
        {
            Func<int, bool> word = i => i >= 0 && i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_');
            return !word(at - 1) && !word(at + length);
        }

        private void Raise(FindReplaceStatusChangeType type)
        {
            if (StatusChanged != null)
                StatusChanged(this, new FindReplaceStatusChangeEventArgs(type, options));
        }
    }

    /// <summary>Asks for a line number between 1 and the document's line count.</summary>
    internal class GoToLineForm : Form
    {
        private readonly NumericUpDown number;

        public GoToLineForm(int lineCount, int current)
        {
            Text = "Go To Line";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 90);
            Controls.Add(new Label { Text = "Line number (1 - " + lineCount + "):", AutoSize = true, Location = new Point(10, 10) });
            number = new NumericUpDown { Minimum = 1, Maximum = Math.Max(1, lineCount), Value = Math.Max(1, Math.Min(current, lineCount)), Location = new Point(10, 30), Width = 240 };
            Controls.Add(number);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(94, 60) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(175, 60) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public int LineNumber { get { return (int) number.Value; } }
    }
}
