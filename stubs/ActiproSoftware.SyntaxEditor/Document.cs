// Stand-in for SyntaxEditor: the document an editor shows (text, lines, positions, line
// indicators such as bookmarks, tokens and outlining) and the modifications made to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace ActiproSoftware.SyntaxEditor
{
    public enum DocumentModificationType
    {
        TextInsert,
        TextDelete,
        TextReplace
    }

    [Flags]
    public enum DocumentModificationOptions
    {
        None = 0,
        /// <summary>The change is made by code, not typed by the user.</summary>
        ProgrammaticTextReplacement = 1
    }

    /// <summary>One change: Length characters at Offset replaced by InsertedText.</summary>
    public class DocumentModification
    {
        public DocumentModification(string name, DocumentModificationType type, int offset, int length, string insertedText)
        {
            Name = name;
            Type = type;
            Offset = offset;
            Length = length;
            InsertedText = insertedText;
        }

        /// <summary>What made the change, e.g. "Typing", "Paste", "Drag/drop".</summary>
        public string Name { get; private set; }
        public DocumentModificationType Type { get; private set; }
        public int Offset { get; private set; }
        public int Length { get; private set; }
        public string InsertedText { get; private set; }
    }

    public class DocumentModificationEventArgs : EventArgs
    {
        public DocumentModificationEventArgs(DocumentModification modification, bool programmatic)
        {
            Modification = modification;
            IsProgrammaticTextReplacement = programmatic;
        }

        public DocumentModification Modification { get; private set; }
        public bool IsProgrammaticTextReplacement { get; private set; }
        /// <summary>Set by a handler of the pre-change event to keep the document as it is.</summary>
        public bool Cancel { get; set; }
    }

    /// <summary>A zero-based line and character.</summary>
    public struct DocumentPosition
    {
        public DocumentPosition(int line, int character)
            : this()
        {
            Line = line;
            Character = character;
        }

        public int Line { get; private set; }
        public int Character { get; private set; }

        public override string ToString()
        {
            return Line + "," + Character;
        }
    }

    /// <summary>The text between two offsets; the start may lie after the end.</summary>
    public struct TextRange
    {
        public TextRange(int startOffset, int endOffset)
            : this()
        {
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public int StartOffset { get; private set; }
        public int EndOffset { get; private set; }
        public int FirstOffset { get { return Math.Min(StartOffset, EndOffset); } }
        public int LastOffset { get { return Math.Max(StartOffset, EndOffset); } }
        public int Length { get { return LastOffset - FirstOffset; } }
    }

    public class Document
    {
        private string text = "";
        private List<int> lineStarts = new List<int> { 0 };
        private readonly DocumentLineCollection lines;
        private readonly DocumentLineIndicatorCollection lineIndicators;
        private SyntaxLanguage language = new DynamicOutliningSyntaxLanguage();

        public Document()
        {
            lines = new DocumentLineCollection(this);
            lineIndicators = new DocumentLineIndicatorCollection(this);
            Outlining = new OutliningManager(this);
            Tokens = new TokenCollection(this, new List<IToken>());
            LexicalParsingEnabled = true;
            SemanticParsingEnabled = true;
        }

        /// <summary>Raised before a change; a handler may cancel it.</summary>
        internal event DocumentModificationEventHandler PreTextChanging;
        /// <summary>Raised after a change.</summary>
        internal event DocumentModificationEventHandler TextChanged;

        public string Text
        {
            get { return text; }
            set { Replace(0, text.Length, value ?? "", "Set text", DocumentModificationType.TextReplace, true); }
        }

        /// <summary>When set, the user cannot change the text; code still can.</summary>
        public bool ReadOnly { get; set; }
        public bool LexicalParsingEnabled { get; set; }
        public bool SemanticParsingEnabled { get; set; }
        /// <summary>Tabs that come in are stored as spaces.</summary>
        public bool AutoConvertTabsToSpaces { get; set; }
        public int TabSize { get { return 4; } }
        public DocumentLineCollection Lines { get { return lines; } }
        public DocumentLineIndicatorCollection LineIndicators { get { return lineIndicators; } }
        public OutliningManager Outlining { get; private set; }
        public TokenCollection Tokens { get; private set; }

        public SyntaxLanguage Language
        {
            get { return language; }
            set
            {
                language = value ?? new DynamicOutliningSyntaxLanguage();
                Reparse(null);
            }
        }

        /// <summary>
        /// Reads a language definition (see DynamicOutliningSyntaxLanguage for the form) and makes
        /// it the document's language.
        /// </summary>
        public void LoadLanguageFromXml(Stream stream, int encryptionKey)
        {
            var loaded = new DynamicOutliningSyntaxLanguage();
            loaded.Load(stream);
            Language = loaded;
        }

        public void InsertText(DocumentModificationType type, int offset, string insertedText, DocumentModificationOptions options)
        {
            Replace(offset, 0, insertedText, "Insert text", type,
                (options & DocumentModificationOptions.ProgrammaticTextReplacement) != 0);
        }

        public string GetTokenText(IToken token)
        {
            return text.Substring(token.StartOffset, token.Length);
        }

        public int PositionToOffset(DocumentPosition position)
        {
            int line = Math.Max(0, Math.Min(position.Line, lineStarts.Count - 1));
            return lineStarts[line] + Math.Max(0, Math.Min(position.Character, LineLength(line)));
        }

        public DocumentPosition OffsetToPosition(int offset)
        {
            offset = Math.Max(0, Math.Min(offset, text.Length));
            int line = lineStarts.BinarySearch(offset);
            if (line < 0)
                line = ~line - 1;
            return new DocumentPosition(line, Math.Min(offset - lineStarts[line], LineLength(line)));
        }

        internal int LineCount { get { return lineStarts.Count; } }

        internal int LineStart(int line)
        {
            return lineStarts[line];
        }

        internal int LineLength(int line)
        {
            int end = line + 1 < lineStarts.Count ? lineStarts[line + 1] : text.Length;
            while (end > lineStarts[line] && (text[end - 1] == '\n' || text[end - 1] == '\r'))
                end--;
            return end - lineStarts[line];
        }

        /// <summary>
        /// Replaces length characters at offset with newText, after the pre-change handlers let
        /// it. A user change is refused while the document is read-only.
        /// </summary>
        internal bool Replace(int offset, int length, string newText, string name, DocumentModificationType type, bool programmatic)
        {
            offset = Math.Max(0, Math.Min(offset, text.Length));
            length = Math.Max(0, Math.Min(length, text.Length - offset));
            if (ReadOnly && !programmatic)
                return false;
            if (AutoConvertTabsToSpaces)
                newText = newText.Replace("\t", new string(' ', TabSize));
            var e = new DocumentModificationEventArgs(new DocumentModification(name, type, offset, length, newText), programmatic);
            if (PreTextChanging != null)
                PreTextChanging(this, e);
            if (e.Cancel)
                return false;

            text = text.Substring(0, offset) + newText + text.Substring(offset + length);
            lineStarts = new List<int> { 0 };
            for (int i = 0; i < text.Length; i++)
                if (text[i] == '\n' || (text[i] == '\r' && (i + 1 == text.Length || text[i + 1] != '\n')))
                    lineStarts.Add(i + 1);
            lineIndicators.Shift(offset, length, newText.Length);
            Reparse(e);
            if (TextChanged != null)
                TextChanged(this, e);
            return true;
        }

        /// <summary>Tokenizes the text with the language and rebuilds automatic outlining.</summary>
        private void Reparse(DocumentModificationEventArgs e)
        {
            Tokens = new TokenCollection(this, LexicalParsingEnabled ? language.Tokenize(text) : new List<IToken>());
            if (Outlining.Mode == OutliningMode.Automatic && SemanticParsingEnabled)
            {
                Outlining.Rebuild();
                if (e != null)
                    language.RaiseAutomaticOutliningComplete(this, e);
            }
        }
    }

    /// <summary>The lines of a document, by zero-based index.</summary>
    public class DocumentLineCollection
    {
        private readonly Document document;

        internal DocumentLineCollection(Document document)
        {
            this.document = document;
        }

        public int Count { get { return document.LineCount; } }

        public DocumentLine this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException("index");
                return new DocumentLine(document, index);
            }
        }
    }

    public class DocumentLine
    {
        private readonly Document document;

        internal DocumentLine(Document document, int index)
        {
            this.document = document;
            Index = index;
        }

        public int Index { get; private set; }
        public int StartOffset { get { return document.LineStart(Index); } }
        public int Length { get { return document.LineLength(Index); } }
        public int EndOffset { get { return StartOffset + Length; } }

        /// <summary>The line without its terminator; setting it replaces the line's text.</summary>
        public string Text
        {
            get { return document.Text.Substring(StartOffset, Length); }
            set { document.Replace(StartOffset, Length, value, "Replace line", DocumentModificationType.TextReplace, false); }
        }

        /// <summary>The indicators (bookmarks) on this line.</summary>
        public LineIndicatorCollection LineIndicators
        {
            get { return new LineIndicatorCollection(document.LineIndicators, Index); }
        }
    }

    /// <summary>A mark on a line, told apart by Name.</summary>
    public abstract class LineIndicator
    {
        protected LineIndicator(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class BookmarkLineIndicator : LineIndicator
    {
        public const string DefaultName = "Bookmark";

        public BookmarkLineIndicator()
            : base(DefaultName)
        {
        }
    }

    /// <summary>All indicators of a document. Each stays on its line as text is added or removed above it.</summary>
    public class DocumentLineIndicatorCollection
    {
        private readonly Document document;
        private readonly List<KeyValuePair<LineIndicator, int>> items = new List<KeyValuePair<LineIndicator, int>>();

        internal DocumentLineIndicatorCollection(Document document)
        {
            this.document = document;
        }

        public int Count { get { return items.Count; } }

        public void Add(LineIndicator indicator, int lineIndex)
        {
            items.Add(new KeyValuePair<LineIndicator, int>(indicator, document.Lines[lineIndex].StartOffset));
        }

        /// <summary>Removes every indicator of that name.</summary>
        public void Clear(string name)
        {
            items.RemoveAll(i => i.Key.Name == name);
        }

        internal void Clear(string name, int lineIndex)
        {
            items.RemoveAll(i => i.Key.Name == name && LineOf(i.Value) == lineIndex);
        }

        /// <summary>The lines that carry an indicator of that name, in order.</summary>
        internal List<int> LinesOf(string name)
        {
            return items.Where(i => name == null || i.Key.Name == name).Select(i => LineOf(i.Value)).Distinct().OrderBy(l => l).ToList();
        }

        private int LineOf(int offset)
        {
            return document.OffsetToPosition(offset).Line;
        }

        internal void Shift(int offset, int removed, int inserted)
        {
            for (int i = 0; i < items.Count; i++)
            {
                int at = items[i].Value;
                if (at > offset)
                    at = at < offset + removed ? offset : at - removed + inserted;
                items[i] = new KeyValuePair<LineIndicator, int>(items[i].Key, at);
            }
        }
    }

    /// <summary>The indicators of one line.</summary>
    public class LineIndicatorCollection
    {
        private readonly DocumentLineIndicatorCollection all;
        private readonly int line;

        internal LineIndicatorCollection(DocumentLineIndicatorCollection all, int line)
        {
            this.all = all;
            this.line = line;
        }

        public bool Contains(string name)
        {
            return all.LinesOf(name).Contains(line);
        }

        public void Clear(string name)
        {
            all.Clear(name, line);
        }
    }
}
