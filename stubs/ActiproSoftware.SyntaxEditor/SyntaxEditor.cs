// Stand-in for SyntaxEditor: the editor control. It shows its document in one view, or in two or
// three when split, and raises the key, selection, paste/drop, trigger and document events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class SyntaxEditor : UserControl
    {
        private static ImageList reflectionImageList;
        private Document document;
        private readonly List<EditorView> views = new List<EditorView>();
        private EditorView selectedView;
        private bool horizontalSplit, verticalSplit, currentLineHighlighting;

        public SyntaxEditor()
        {
            IntelliPrompt = new IntelliPrompt(this);
            PrintSettings = new PrintSettings();
            RendererResolved = new Renderer();
            Caret = new Caret(this);
            views.Add(new EditorView(this));
            Document = new Document();
            ArrangeViews();
        }

        /// <summary>The images of the member list's code kinds; blank here.</summary>
        public static ImageList ReflectionImageList
        {
            get { return reflectionImageList ?? (reflectionImageList = new ImageList()); }
        }

        public event KeyTypedEventHandler KeyTyped;
        public event KeyTypingEventHandler KeyTyping;
        public event EditorViewButtonLinkEventHandler ViewButtonLinkClicked;
        public event PasteDragDropEventHandler PasteDragDrop;
        public event SelectionEventHandler SelectionChanged;
        public event AutoReplaceEventHandler AutoReplacePerforming;
        /// <summary>Raised before the document changes; setting Cancel keeps it as it is.</summary>
        public event DocumentModificationEventHandler DocumentPreTextChanging;
        public event TriggerEventHandler TriggerActivated;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Document Document
        {
            get { return document; }
            set
            {
                if (document != null)
                {
                    document.PreTextChanging -= DocumentPreChange;
                    document.TextChanged -= DocumentChange;
                }
                document = value ?? new Document();
                document.PreTextChanging += DocumentPreChange;
                document.TextChanged += DocumentChange;
                foreach (EditorView view in views)
                    view.Render();
            }
        }

        /// <summary>The document's text; setting it is a change made by code.</summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return document.Text; }
            set { document.Text = value; }
        }

        [Browsable(false)]
        public EditorView SelectedView { get { return selectedView ?? views[0]; } }

        internal EditorView SelectedViewInternal
        {
            set { selectedView = value; }
        }

        [Browsable(false)]
        public Caret Caret { get; private set; }
        [Browsable(false)]
        public IntelliPrompt IntelliPrompt { get; private set; }
        [Browsable(false)]
        public PrintSettings PrintSettings { get; private set; }
        [Browsable(false)]
        public Renderer RendererResolved { get; private set; }

        /// <summary>Marks the caret's line in the margin with the renderer's highlight colours.</summary>
        public bool CurrentLineHighlightingVisible
        {
            get { return currentLineHighlighting; }
            set
            {
                currentLineHighlighting = value;
                UpdateLayout();
            }
        }

        /// <summary>A second view of the document below the first.</summary>
        public bool HasHorizontalSplit
        {
            get { return horizontalSplit; }
            set
            {
                horizontalSplit = value;
                ArrangeViews();
            }
        }

        /// <summary>A further view of the document to the right.</summary>
        public bool HasVerticalSplit
        {
            get { return verticalSplit; }
            set
            {
                verticalSplit = value;
                ArrangeViews();
            }
        }

        /// <summary>Lays the control out again and draws its views.</summary>
        public void UpdateLayout()
        {
            ResumeLayout(true);
            foreach (EditorView view in views)
                view.Render();
        }

        /// <summary>Asks for a line number and moves the caret to the start of that line.</summary>
        public void ShowGoToLineForm(IWin32Window owner)
        {
            using (var form = new GoToLineForm(document.Lines.Count, Caret.DocumentPosition.Line + 1))
            {
                if (form.ShowDialog(owner) == DialogResult.OK)
                    SelectedView.GoToLine(form.LineNumber - 1);
            }
            SelectedView.Focus();
        }

        /// <summary>Shows the document as printed pages, headed by PrintSettings.DocumentTitle.</summary>
        public void PrintPreview()
        {
            using (var dialog = new PrintPreviewDialog { Document = CreatePrintDocument() })
                dialog.ShowDialog(FindForm());
        }

        internal PrintDocument CreatePrintDocument()
        {
            var print = new PrintDocument { DocumentName = PrintSettings.DocumentTitle ?? "" };
            int line = 0;
            print.BeginPrint += delegate { line = 0; };
            print.PrintPage += (sender, e) =>
            {
                Font font = SelectedView.Box.Font;
                float y = e.MarginBounds.Top;
                if (!string.IsNullOrEmpty(PrintSettings.DocumentTitle))
                {
                    using (var bold = new Font(font, FontStyle.Bold))
                        e.Graphics.DrawString(PrintSettings.DocumentTitle, bold, Brushes.Black, e.MarginBounds.Left, y);
                    y += font.GetHeight(e.Graphics) * 2;
                }
                for (; line < document.Lines.Count && y + font.GetHeight(e.Graphics) <= e.MarginBounds.Bottom; line++)
                {
                    e.Graphics.DrawString(document.Lines[line].Text, font, Brushes.Black, e.MarginBounds.Left, y);
                    y += font.GetHeight(e.Graphics);
                }
                e.HasMorePages = line < document.Lines.Count;
            };
            return print;
        }

        private void ArrangeViews()
        {
            int wanted = 1 + (horizontalSplit ? 1 : 0) + (verticalSplit ? 1 : 0);
            while (views.Count < wanted)
            {
                var view = new EditorView(this);
                views.Add(view);
                if (document != null)
                    view.Render();
            }
            while (views.Count > wanted)
            {
                if (selectedView == views[views.Count - 1])
                    selectedView = null;
                views.RemoveAt(views.Count - 1);
            }
            Control content = views[0].Host;
            int next = 1;
            if (horizontalSplit)
                content = Split(content, views[next++].Host, Orientation.Horizontal);
            if (verticalSplit)
                content = Split(content, views[next].Host, Orientation.Vertical);
            SuspendLayout();
            Controls.Clear();
            Controls.Add(content);
            ResumeLayout(true);
        }

        private static Control Split(Control first, Control second, Orientation orientation)
        {
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = orientation };
            split.Panel1.Controls.Add(first);
            split.Panel2.Controls.Add(second);
            return split;
        }

        private void DocumentPreChange(object sender, DocumentModificationEventArgs e)
        {
            if (DocumentPreTextChanging != null)
                DocumentPreTextChanging(this, e);
        }

        private void DocumentChange(object sender, DocumentModificationEventArgs e)
        {
            foreach (EditorView view in views)
                view.OnDocumentChanged(e.Modification);
            OnTextChanged(EventArgs.Empty);
        }

        internal void RaiseKeyTyping(KeyTypingEventArgs e)
        {
            if (KeyTyping != null)
                KeyTyping(this, e);
        }

        internal void RaiseKeyTyped(KeyTypedEventArgs e)
        {
            if (KeyTyped != null)
                KeyTyped(this, e);
        }

        internal void RaiseSelectionChanged(SelectionEventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        internal void RaisePasteDragDrop(PasteDragDropEventArgs e)
        {
            if (PasteDragDrop != null)
                PasteDragDrop(this, e);
        }

        internal void RaiseAutoReplacePerforming(AutoReplaceEventArgs e)
        {
            if (AutoReplacePerforming != null)
                AutoReplacePerforming(this, e);
        }

        internal void RaiseViewButtonLinkClicked(EditorViewButtonLinkEventArgs e)
        {
            if (ViewButtonLinkClicked != null)
                ViewButtonLinkClicked(this, e);
        }

        internal void RaiseTriggerActivated(TriggerEventArgs e)
        {
            if (TriggerActivated != null)
                TriggerActivated(this, e);
            document.Language.RaiseTriggerActivated(this, e);
        }

        internal void RaiseDoubleClick()
        {
            OnDoubleClick(EventArgs.Empty);
        }
    }

    public class PrintSettings
    {
        public string DocumentTitle { get; set; }
    }

    /// <summary>Colours the editor draws with.</summary>
    public class Renderer
    {
        public Renderer()
        {
            CurrentLineHighlightBackColor = Color.LightYellow;
            CurrentLineHighlightBorderColor = Color.Khaki;
        }

        public Color CurrentLineHighlightBackColor { get; set; }
        public Color CurrentLineHighlightBorderColor { get; set; }
    }
}
