// Stand-in for SyntaxEditor: IntelliPrompt, the completion member list, shown as a popup ListBox
// over the editor's form.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class IntelliPrompt
    {
        internal IntelliPrompt(SyntaxEditor editor)
        {
            MemberList = new IntelliPromptMemberList(editor);
        }

        public IntelliPromptMemberList MemberList { get; private set; }
    }

    /// <summary>One entry of the member list.</summary>
    public class IntelliPromptMemberListItem
    {
        public IntelliPromptMemberListItem(string text, int imageIndex)
            : this(text, imageIndex, null)
        {
        }

        /// <summary>
        /// An entry with empty template texts, which inserts its name (the editor's Enter handler
        /// reads the pre-text as a string).
        /// </summary>
        public IntelliPromptMemberListItem(string text, int imageIndex, string description)
            : this(text, imageIndex, description, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// An entry that inserts preText before the caret and postText after it instead of its
        /// name.
        /// </summary>
        public IntelliPromptMemberListItem(string text, int imageIndex, string description, string autoCompletePreText, string autoCompletePostText)
            : this(text, imageIndex, description, autoCompletePreText, autoCompletePostText, null)
        {
        }

        public IntelliPromptMemberListItem(string text, int imageIndex, string description, string autoCompletePreText, string autoCompletePostText, object tag)
        {
            Text = text;
            ImageIndex = imageIndex;
            Description = description;
            AutoCompletePreText = autoCompletePreText;
            AutoCompletePostText = autoCompletePostText;
            Tag = tag;
        }

        public string Text { get; set; }
        public int ImageIndex { get; set; }
        public string Description { get; set; }
        public string AutoCompletePreText { get; set; }
        public string AutoCompletePostText { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// The completion list. While shown, it follows the word typed from its start offset,
    /// selecting the first entry that begins with it; Enter or Tab (or a double click) puts the
    /// selected entry in place of that word.
    /// </summary>
    public class IntelliPromptMemberList
    {
        private const string DefaultAllowedCharacters = "_";
        private readonly SyntaxEditor editor;
        private readonly List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
        private readonly ListBox box;
        private Form host;
        private int startOffset;

        internal IntelliPromptMemberList(SyntaxEditor editor)
        {
            this.editor = editor;
            box = new ListBox { Visible = false, TabStop = false, DrawMode = DrawMode.OwnerDrawFixed, IntegralHeight = false, Width = 260, Height = 160 };
            box.DrawItem += DrawItem;
            box.DoubleClick += delegate { Complete(); };
            box.MouseUp += delegate { editor.SelectedView.Focus(); };
            ResetAllowedCharacters();
            HideOnParentFormDeactivate = true;
        }

        public int Count { get { return items.Count; } }
        public IntelliPromptMemberListItem this[int index] { get { return items[index]; } }
        public ImageList ImageList { get; set; }
        public bool CaseSensitiveMatch { get; set; }
        /// <summary>Whether the list closes when its form stops being the active one.</summary>
        public bool HideOnParentFormDeactivate { get; set; }
        /// <summary>Characters besides letters and digits that a word being completed may hold.</summary>
        public string AllowedCharacters { get; set; }
        public bool Visible { get; private set; }

        public IntelliPromptMemberListItem SelectedItem
        {
            get { return Visible && box.SelectedIndex >= 0 ? (IntelliPromptMemberListItem) box.Items[box.SelectedIndex] : null; }
        }

        public void ResetAllowedCharacters()
        {
            AllowedCharacters = DefaultAllowedCharacters;
        }

        public void Add(IntelliPromptMemberListItem item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
            if (Visible)
                Abort();
        }

        /// <summary>Shows the list for the word that starts at the caret.</summary>
        public void Show()
        {
            Show(editor.Caret.Offset, 0);
        }

        /// <summary>Shows the list for the text of that length at offset, which the chosen entry replaces.</summary>
        public void Show(int offset, int length)
        {
            if (items.Count == 0)
                return;
            startOffset = offset;
            box.BeginUpdate();
            box.Items.Clear();
            box.Items.AddRange(items.OrderBy(i => i.Text, StringComparer.OrdinalIgnoreCase).ToArray<object>());
            box.EndUpdate();
            box.SelectedIndex = 0;
            Visible = true;
            Place();
            Filter();
        }

        /// <summary>Closes the list without inserting anything.</summary>
        public void Abort()
        {
            Visible = false;
            box.Visible = false;
            if (host != null)
                host.Deactivate -= HostDeactivate;
        }

        internal bool IsAllowed(char c)
        {
            return char.IsLetterOrDigit(c) || AllowedCharacters.IndexOf(c) >= 0;
        }

        /// <summary>Selects the first entry that begins with the typed word; closes when the caret leaves the word.</summary>
        internal void Filter()
        {
            int caret = editor.Caret.Offset;
            if (!Visible)
                return;
            if (caret < startOffset)
            {
                Abort();
                return;
            }
            string typed = editor.Document.Text.Substring(startOffset, caret - startOffset);
            var comparison = CaseSensitiveMatch ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int i = 0; i < box.Items.Count; i++)
                if (((IntelliPromptMemberListItem) box.Items[i]).Text.StartsWith(typed, comparison))
                {
                    box.SelectedIndex = i;
                    return;
                }
        }

        internal void Move(int rows)
        {
            if (box.Items.Count > 0)
                box.SelectedIndex = Math.Max(0, Math.Min(box.Items.Count - 1, box.SelectedIndex + rows));
        }

        /// <summary>Puts the selected entry in place of the typed word and closes the list.</summary>
        internal void Complete()
        {
            IntelliPromptMemberListItem item = SelectedItem;
            Abort();
            if (item == null)
                return;
            string pre = item.AutoCompletePreText ?? "", post = item.AutoCompletePostText ?? "";
            if (pre.Length == 0 && post.Length == 0)
                pre = item.Text;
            int caret = editor.Caret.Offset;
            int start = Math.Min(startOffset, caret);
            if (editor.Document.Replace(start, caret - start, pre + post, "IntelliPrompt member list", DocumentModificationType.TextReplace, false))
                editor.Caret.Offset = start + pre.Length;
        }

        private void Place()
        {
            Form form = editor.FindForm();
            if (form == null)
                return;
            if (host != form)
            {
                if (box.Parent != null)
                    box.Parent.Controls.Remove(box);
                form.Controls.Add(box);
                host = form;
            }
            if (HideOnParentFormDeactivate)
                form.Deactivate += HostDeactivate;
            Point caret = editor.SelectedView.CaretPoint();
            Point at = form.PointToClient(caret);
            box.Location = new Point(Math.Max(0, Math.Min(at.X, form.ClientSize.Width - box.Width)),
                at.Y + box.Height > form.ClientSize.Height ? Math.Max(0, at.Y - box.Height - 20) : at.Y);
            box.Visible = true;
            box.BringToFront();
        }

        private void HostDeactivate(object sender, EventArgs e)
        {
            Abort();
        }

        private void DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            var item = (IntelliPromptMemberListItem) box.Items[e.Index];
            int x = e.Bounds.Left + 2;
            if (ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
                e.Graphics.DrawImage(ImageList.Images[item.ImageIndex], x, e.Bounds.Top);
            x += 18;
            TextRenderer.DrawText(e.Graphics, item.Text, e.Font, new Point(x, e.Bounds.Top), e.ForeColor);
            e.DrawFocusRectangle();
        }
    }
}
