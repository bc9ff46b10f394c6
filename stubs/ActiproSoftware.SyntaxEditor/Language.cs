// Stand-in for SyntaxEditor: languages (a tokenizer read from an XML definition), tokens, triggers
// and outlining (foldable regions).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor
{
    public abstract class SyntaxLanguage
    {
        protected SyntaxLanguage(string key)
        {
            Key = key;
        }

        public string Key { get; protected set; }

        internal abstract List<IToken> Tokenize(string text);
        internal abstract Color? ForeColorOf(IToken token, out bool bold);
        internal abstract IEnumerable<Trigger> Triggers { get; }
        internal abstract string AutoReplacement(string word);
        internal abstract void RaiseAutomaticOutliningComplete(Document document, DocumentModificationEventArgs e);
        internal abstract void RaiseTriggerActivated(SyntaxEditor editor, TriggerEventArgs e);
        internal abstract OutliningNodeAction OutliningActionOf(TokenStream stream, out string key);
        internal abstract void SetCollapsedText(OutliningNode node);
    }

    public interface IToken
    {
        string Key { get; }
        int StartOffset { get; }
        int EndOffset { get; }
        int Length { get; }
        /// <summary>The token's text as the language spells it (a keyword's own case).</summary>
        string AutoCaseCorrectText { get; }
    }

    internal class Token : IToken
    {
        public string Key { get; set; }
        public int StartOffset { get; set; }
        public int Length { get; set; }
        public int EndOffset { get { return StartOffset + Length; } }
        public string AutoCaseCorrectText { get; set; }
        public string Style { get; set; }
    }

    /// <summary>The tokens of a document, in order.</summary>
    public class TokenCollection
    {
        private readonly List<IToken> tokens;

        internal TokenCollection(Document document, List<IToken> tokens)
        {
            Document = document;
            this.tokens = tokens;
        }

        public Document Document { get; private set; }
        public int Count { get { return tokens.Count; } }
        public IToken this[int index] { get { return tokens[index]; } }

        /// <summary>The index of the token that holds the offset, or -1.</summary>
        public int IndexOf(int offset)
        {
            int low = 0, high = tokens.Count - 1;
            while (low <= high)
            {
                int mid = (low + high) / 2;
                if (offset < tokens[mid].StartOffset) high = mid - 1;
                else if (offset >= tokens[mid].EndOffset) low = mid + 1;
                else return mid;
            }
            return -1;
        }

        internal IEnumerable<IToken> All { get { return tokens; } }
    }

    /// <summary>Reads through tokens; Peek gives the current one.</summary>
    public class TokenStream
    {
        private readonly TokenCollection tokens;

        internal TokenStream(TokenCollection tokens)
        {
            this.tokens = tokens;
        }

        public int Position { get; set; }

        public IToken Peek()
        {
            return Position < tokens.Count ? tokens[Position] : null;
        }

        public IToken Read()
        {
            IToken token = Peek();
            Position++;
            return token;
        }
    }

    public abstract class Trigger
    {
        protected Trigger(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    /// <summary>Activated when its character is typed.</summary>
    public class KeyPressTrigger : Trigger
    {
        public KeyPressTrigger(string key, char character)
            : base(key)
        {
            Character = character;
        }

        public char Character { get; private set; }
    }

    public enum OutliningMode
    {
        None,
        Manual,
        Automatic
    }

    public enum OutliningNodeAction
    {
        None,
        Start,
        End
    }

    /// <summary>The foldable regions of a document, rebuilt from the tokens in automatic mode.</summary>
    public class OutliningManager
    {
        private readonly Document document;

        internal OutliningManager(Document document)
        {
            this.document = document;
            RootNode = new OutliningNode(document, null, 0);
        }

        public OutliningMode Mode { get; set; }
        public OutliningNode RootNode { get; private set; }

        /// <summary>
        /// Pairs each start token with the next end token of the same key. A region that was
        /// folded before keeps its state when it starts at the same place.
        /// </summary>
        internal void Rebuild()
        {
            var folded = new HashSet<string>();
            CollectFolded(RootNode, folded);
            var root = new OutliningNode(document, null, 0) { EndOffset = document.Text.Length };
            var open = new List<OutliningNode> { root };
            var stream = new TokenStream(document.Tokens);
            for (stream.Position = 0; stream.Position < document.Tokens.Count; stream.Position++)
            {
                IToken token = stream.Peek();
                string key;
                OutliningNodeAction action = document.Language.OutliningActionOf(stream, out key);
                if (action == OutliningNodeAction.Start)
                    open.Add(new OutliningNode(document, key, token.StartOffset) { ParentNode = open[open.Count - 1] });
                else if (action == OutliningNodeAction.End)
                {
                    int at = open.FindLastIndex(n => n.Key == key && n != root);
                    if (at < 0)
                        continue;
                    open.RemoveRange(at + 1, open.Count - at - 1);
                    var node = open[at];
                    open.RemoveAt(at);
                    node.EndOffset = token.EndOffset;
                    node.Expanded = !folded.Contains(node.Key + "@" + node.StartOffset);
                    node.ParentNode.Children.Add(node);
                    document.Language.SetCollapsedText(node);
                }
            }
            RootNode = root;
        }

        private static void CollectFolded(OutliningNode node, HashSet<string> folded)
        {
            foreach (var child in node.Children)
            {
                if (!child.Expanded)
                    folded.Add(child.Key + "@" + child.StartOffset);
                CollectFolded(child, folded);
            }
        }
    }

    /// <summary>A foldable region; the root node holds the top-level ones.</summary>
    public class OutliningNode
    {
        internal readonly List<OutliningNode> Children = new List<OutliningNode>();

        internal OutliningNode(Document document, string key, int startOffset)
        {
            Document = document;
            Key = key;
            StartOffset = startOffset;
            Expanded = true;
            CollapsedText = "...";
        }

        public Document Document { get; private set; }
        public string Key { get; private set; }
        public int StartOffset { get; private set; }
        public int EndOffset { get; internal set; }
        public OutliningNode ParentNode { get; internal set; }
        public bool Expanded { get; set; }
        /// <summary>The text shown for the region while it is folded.</summary>
        public string CollapsedText { get; set; }
        public int Count { get { return Children.Count; } }
        public OutliningNode this[int index] { get { return Children[index]; } }

        /// <summary>The innermost region under this node that holds the offset, or null.</summary>
        public OutliningNode FindNodeRecursive(int offset)
        {
            foreach (var child in Children)
                if (offset >= child.StartOffset && offset < child.EndOffset)
                    return child.FindNodeRecursive(offset) ?? child;
            return null;
        }

        public void CollapseDescendants()
        {
            SetDescendants(null, false);
        }

        /// <summary>Folds the regions under this node whose key is outliningKey.</summary>
        public void CollapseDescendants(string outliningKey)
        {
            SetDescendants(outliningKey, false);
        }

        public void ExpandDescendants()
        {
            SetDescendants(null, true);
        }

        private void SetDescendants(string key, bool expanded)
        {
            foreach (var child in Children)
            {
                if (key == null || child.Key == key)
                    child.Expanded = expanded;
                child.SetDescendants(key, expanded);
            }
        }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
    /// <summary>
    /// A language read from an XML definition of this form (all parts optional):
    /// <code>
    /// &lt;SyntaxLanguage Key="MDX" LineCommentDelimiter="--"&gt;
    ///   &lt;Style Key="ReservedWordStyle" ForeColor="Blue" Bold="true"/&gt;
    ///   &lt;Keywords TokenKey="ReservedWordToken" Style="ReservedWordStyle"&gt;SELECT FROM WHERE&lt;/Keywords&gt;
    ///   &lt;Token Key="OpenCurlyBraceToken" Text="{" Outlining="Start" OutliningKey="CodeBlock"/&gt;
    ///   &lt;Trigger Key="MemberListTrigger" Character="."/&gt;
    ///   &lt;AutoReplace Find="teh" Replace="the"/&gt;
    /// &lt;/SyntaxLanguage&gt;
    /// </code>
    /// Keywords match whole words in any case. Besides them the text is split into
    /// LineTerminatorToken, WhitespaceToken, LineCommentToken (CommentStyle), the three
    /// MultiLineComment{Start,Text,End}Token parts of /* */ (CommentStyle), StringToken
    /// (StringStyle), BracketedIdentifierToken for [..] (BracketedIdentifierStyle), NumberToken
    /// (NumberStyle), IdentifierToken (IdentifierStyle), the Token texts, and OperatorToken
    /// (OperatorStyle) for any other character. A Keywords or Token entry may give Outlining
    /// ("Start" or "End") and OutliningKey, which GetTokenOutliningAction reports.
    /// </summary>
    public class DynamicOutliningSyntaxLanguage : SyntaxLanguage
    {
        private class TokenRule
        {
            public string Key, Style, OutliningKey, Text;
            public OutliningNodeAction Outlining;
        }

        private readonly Dictionary<string, TokenRule> keywords = new Dictionary<string, TokenRule>(StringComparer.OrdinalIgnoreCase);
        private readonly List<TokenRule> texts = new List<TokenRule>();
        private readonly Dictionary<string, KeyValuePair<Color, bool>> styles = new Dictionary<string, KeyValuePair<Color, bool>>();
        private readonly List<Trigger> triggers = new List<Trigger>();
        private readonly Dictionary<string, string> autoReplace = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public DynamicOutliningSyntaxLanguage()
            : base("PlainText")
        {
            ResetLineCommentDelimiter();
        }

        public DynamicOutliningSyntaxLanguage(string key, bool secure)
            : base(key)
        {
            ResetLineCommentDelimiter();
        }

        /// <summary>The text that starts a comment running to the end of the line.</summary>
        public string LineCommentDelimiter { get; set; }

        public virtual void ResetLineCommentDelimiter()
        {
            LineCommentDelimiter = "//";
        }

        public virtual bool ShouldSerializeLineCommentDelimiter()
        {
            return LineCommentDelimiter != "//";
        }

        internal void Load(Stream stream)
        {
            var xml = new XmlDocument();
            xml.Load(stream);
            XmlElement root = xml.DocumentElement;
            if (root.HasAttribute("Key"))
                Key = root.GetAttribute("Key");
            if (root.HasAttribute("LineCommentDelimiter"))
                LineCommentDelimiter = root.GetAttribute("LineCommentDelimiter");
            foreach (XmlElement e in root.ChildNodes.OfType<XmlElement>())
            {
                switch (e.Name)
                {
                    case "Style":
                        styles[e.GetAttribute("Key")] = new KeyValuePair<Color, bool>(
                            e.HasAttribute("ForeColor") ? ColorTranslator.FromHtml(e.GetAttribute("ForeColor")) : Color.Empty,
                            string.Equals(e.GetAttribute("Bold"), "true", StringComparison.OrdinalIgnoreCase));
                        break;
                    case "Keywords":
                        foreach (string word in e.InnerText.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            TokenRule rule = Rule(e, "ReservedWordToken", "ReservedWordStyle");
                            rule.Text = word;
                            keywords[word] = rule;
                        }
                        break;
                    case "Token":
                        TokenRule token = Rule(e, "OperatorToken", "OperatorStyle");
                        token.Text = e.GetAttribute("Text");
                        if (token.Text.Length > 0)
                            texts.Add(token);
                        break;
                    case "Trigger":
                        triggers.Add(new KeyPressTrigger(e.GetAttribute("Key"), e.GetAttribute("Character")[0]));
                        break;
                    case "AutoReplace":
                        autoReplace[e.GetAttribute("Find")] = e.GetAttribute("Replace");
                        break;
                }
            }
            texts.Sort((a, b) => b.Text.Length.CompareTo(a.Text.Length));
        }

        private static TokenRule Rule(XmlElement e, string key, string style)
        {
            return new TokenRule
            {
                Key = e.HasAttribute("TokenKey") ? e.GetAttribute("TokenKey") : e.HasAttribute("Key") ? e.GetAttribute("Key") : key,
                Style = e.HasAttribute("Style") ? e.GetAttribute("Style") : style,
                OutliningKey = e.GetAttribute("OutliningKey"),
                Outlining = e.GetAttribute("Outlining") == "Start" ? OutliningNodeAction.Start
                    : e.GetAttribute("Outlining") == "End" ? OutliningNodeAction.End : OutliningNodeAction.None
            };
        }

        /// <summary>Tells whether the current token of the stream starts or ends a region, and under which key.</summary>
        public virtual void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
            IToken token = tokenStream.Peek();
            TokenRule rule = RuleOf(token);
            if (rule != null && rule.Outlining != OutliningNodeAction.None)
            {
                outliningKey = rule.OutliningKey;
                tokenAction = rule.Outlining;
            }
        }

        /// <summary>Called after automatic outlining was rebuilt for a change.</summary>
        protected internal virtual void OnDocumentAutomaticOutliningComplete(Document document, DocumentModificationEventArgs e)
        {
        }

        /// <summary>Called when a trigger of this language fires in an editor.</summary>
        protected internal virtual void OnSyntaxEditorTriggerActivated(SyntaxEditor syntaxEditor, TriggerEventArgs e)
        {
        }

        /// <summary>Sets the text a region shows while folded.</summary>
        public virtual void SetOutliningNodeCollapsedText(OutliningNode node)
        {
            node.CollapsedText = "...";
        }

        private TokenRule RuleOf(IToken token)
        {
            var t = token as Token;
            if (t == null)
                return null;
            TokenRule rule;
            if (keywords.TryGetValue(t.AutoCaseCorrectText ?? "", out rule) && rule.Key == t.Key)
                return rule;
            return texts.FirstOrDefault(r => r.Key == t.Key && r.Text == t.AutoCaseCorrectText);
        }

        internal override OutliningNodeAction OutliningActionOf(TokenStream stream, out string key)
        {
            key = null;
            var action = OutliningNodeAction.None;
            GetTokenOutliningAction(stream, ref key, ref action);
            return action;
        }

        internal override void SetCollapsedText(OutliningNode node)
        {
            SetOutliningNodeCollapsedText(node);
        }

        internal override void RaiseAutomaticOutliningComplete(Document document, DocumentModificationEventArgs e)
        {
            OnDocumentAutomaticOutliningComplete(document, e);
        }

        internal override void RaiseTriggerActivated(SyntaxEditor editor, TriggerEventArgs e)
        {
            OnSyntaxEditorTriggerActivated(editor, e);
        }

        internal override IEnumerable<Trigger> Triggers { get { return triggers; } }

        internal override string AutoReplacement(string word)
        {
            string replacement;
            return autoReplace.TryGetValue(word, out replacement) ? replacement : null;
        }

        internal override Color? ForeColorOf(IToken token, out bool bold)
        {
            KeyValuePair<Color, bool> style;
            bold = false;
            var t = token as Token;
            if (t == null || t.Style == null || !styles.TryGetValue(t.Style, out style))
                return null;
            bold = style.Value;
            return style.Key.IsEmpty ? (Color?) null : style.Key;
        }

        internal override List<IToken> Tokenize(string text)
        {
            var tokens = new List<IToken>();
            int i = 0;
            while (i < text.Length)
            {
                int start = i;
                char c = text[i];
                string key, style = null, spelled = null;
                if (c == '\r' || c == '\n')
                {
                    i += c == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? 2 : 1;
                    key = "LineTerminatorToken";
                }
                else if (c == ' ' || c == '\t')
                {
                    while (i < text.Length && (text[i] == ' ' || text[i] == '\t')) i++;
                    key = "WhitespaceToken";
                }
                else if (At(text, i, LineCommentDelimiter) || At(text, i, "//"))
                {
                    while (i < text.Length && text[i] != '\r' && text[i] != '\n') i++;
                    key = "LineCommentToken";
                    style = "CommentStyle";
                }
                else if (At(text, i, "/*"))
                {
                    tokens.Add(new Token { Key = "MultiLineCommentStartToken", StartOffset = i, Length = 2, Style = "CommentStyle", AutoCaseCorrectText = "/*" });
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    int textEnd = end < 0 ? text.Length : end;
                    if (textEnd > i + 2)
                        tokens.Add(new Token { Key = "MultiLineCommentTextToken", StartOffset = i + 2, Length = textEnd - i - 2, Style = "CommentStyle" });
                    if (end < 0)
                        break;
                    start = end;
                    i = end + 2;
                    key = "MultiLineCommentEndToken";
                    style = "CommentStyle";
                }
                else if (c == '"' || c == '\'')
                {
                    i++;
                    while (i < text.Length && text[i] != c) i++;
                    i = Math.Min(i + 1, text.Length);
                    key = "StringToken";
                    style = "StringStyle";
                }
                else if (c == '[')
                {
                    i++;
                    while (i < text.Length && (text[i] != ']' || (i + 1 < text.Length && text[i + 1] == ']' && ++i > 0))) i++;
                    i = Math.Min(i + 1, text.Length);
                    key = "BracketedIdentifierToken";
                    style = "BracketedIdentifierStyle";
                }
                else if (char.IsDigit(c))
                {
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                    key = "NumberToken";
                    style = "NumberStyle";
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '$')
                {
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '@' || text[i] == '$')) i++;
                    TokenRule rule;
                    if (keywords.TryGetValue(text.Substring(start, i - start), out rule))
                    {
                        key = rule.Key;
                        style = rule.Style;
                        spelled = rule.Text;
                    }
                    else
                    {
                        key = "IdentifierToken";
                        style = "IdentifierStyle";
                    }
                }
                else
                {
                    TokenRule rule = texts.FirstOrDefault(r => At(text, i, r.Text));
                    i += rule == null ? 1 : rule.Text.Length;
                    key = rule == null ? "OperatorToken" : rule.Key;
                    style = rule == null ? "OperatorStyle" : rule.Style;
                    spelled = rule == null ? null : rule.Text;
                }
                tokens.Add(new Token { Key = key, StartOffset = start, Length = i - start, Style = style, AutoCaseCorrectText = spelled ?? text.Substring(start, i - start) });
            }
            return tokens;
        }

        private static bool At(string text, int index, string what)
        {
            return !string.IsNullOrEmpty(what) && string.CompareOrdinal(text, index, what, 0, what.Length) == 0;
        }
    }
}
