// Stand-in for Microsoft SQL Server Analysis Services: the MDX parser for the subset of MDX the
// program sends (SELECT ... ON axes FROM cube WHERE slicer, WITH MEMBER/SET, CELL and DIMENSION
// PROPERTIES, set and tuple literals, names, functions and operators).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace OlapServer
{
    /// <summary>An MDX error, answered as an XMLA error.</summary>
    public class MdxException : Exception
    {
        public MdxException(string message) : base(message) { }
    }

    public enum Tk { Id, Name, Key, Number, String, Sym, End }

    public class Token
    {
        public Tk Kind;
        public string Text;
        public int Pos;
        public bool Is(string sym) { return (Kind == Tk.Sym || Kind == Tk.Id) && string.Equals(Text, sym, StringComparison.OrdinalIgnoreCase); }
    }

    public abstract class Node { public int Pos; }
    public class Literal : Node { public object Value; }
    public class SetNode : Node { public List<Node> Items = new List<Node>(); }
    public class TupleNode : Node { public List<Node> Items = new List<Node>(); }
    /// <summary>One part of a dotted name: a [name], an &amp;[key] or a plain word.</summary>
    public class Seg { public Tk Kind; public string Text; }
    public class PathNode : Node { public List<Seg> Segs = new List<Seg>(); }
    /// <summary>A function call, or with a Target a method call (x.Item(0)) or property (x.Children).</summary>
    public class CallNode : Node { public string Name; public Node Target; public List<Node> Args = new List<Node>(); }
    public class OpNode : Node { public string Op; public Node Left, Right; }

    public class AxisSpec
    {
        public Node Set;
        public bool NonEmpty;
        public int Number;
        public List<string> Properties = new List<string>();
    }

    public class WithItem
    {
        public bool IsSet;
        public PathNode Name;
        public Node Expression;
        public Dictionary<string, Node> Properties = new Dictionary<string, Node>(StringComparer.OrdinalIgnoreCase);
    }

    public class SelectStatement
    {
        public List<WithItem> With = new List<WithItem>();
        public List<AxisSpec> Axes = new List<AxisSpec>();
        public string Cube;
        public Node Where;
        public List<string> CellProperties;
    }

    public class MdxParser
    {
        private readonly string text;
        private readonly List<Token> tokens = new List<Token>();
        private int p;

        public MdxParser(string text)
        {
            this.text = text;
            Tokenize();
        }

        private Token Cur { get { return tokens[p]; } }
        private Token Next() { return tokens[p++]; }

        public MdxException Error(int pos, string message)
        {
            int line = 1, col = 1;
            for (int i = 0; i < pos && i < text.Length; i++)
            {
                if (text[i] == '\n') { line++; col = 1; }
                else if (text[i] != '\r') col++;
            }
            return new MdxException(string.Format("Query ({0}, {1}) {2}", line, col, message));
        }

        private MdxException Syntax(Token t)
        {
            return Error(t.Pos, t.Kind == Tk.End
                ? "Parser: The end of the input was reached."
                : string.Format("Parser: The syntax for '{0}' is incorrect.", t.Text));
        }

        private void Expect(string sym)
        {
            if (!Cur.Is(sym)) throw Syntax(Cur);
            p++;
        }

        private bool Accept(string sym)
        {
            if (!Cur.Is(sym)) return false;
            p++;
            return true;
        }

        private void Tokenize()
        {
            int i = 0, n = text.Length;
            while (true)
            {
                while (i < n && char.IsWhiteSpace(text[i])) i++;
                if (i + 1 < n && (text.Substring(i, 2) == "--" || text.Substring(i, 2) == "//"))
                {
                    while (i < n && text[i] != '\n') i++;
                    continue;
                }
                if (i + 1 < n && text.Substring(i, 2) == "/*")
                {
                    int e = text.IndexOf("*/", i + 2);
                    i = e < 0 ? n : e + 2;
                    continue;
                }
                Token t = new Token { Pos = i };
                if (i >= n) { t.Kind = Tk.End; t.Text = ""; tokens.Add(t); return; }
                char c = text[i];
                if (c == '[' || (c == '&' && i + 1 < n && text[i + 1] == '['))
                {
                    t.Kind = c == '&' ? Tk.Key : Tk.Name;
                    if (c == '&') i++;
                    StringBuilder sb = new StringBuilder();
                    for (i++; ; i++)
                    {
                        if (i >= n) throw Error(t.Pos, "Parser: The end of the input was reached.");
                        if (text[i] == ']')
                        {
                            if (i + 1 < n && text[i + 1] == ']') { sb.Append(']'); i++; continue; }
                            i++;
                            break;
                        }
                        sb.Append(text[i]);
                    }
                    t.Text = sb.ToString();
                }
                else if (c == '"' || c == '\'')
                {
                    t.Kind = Tk.String;
                    StringBuilder sb = new StringBuilder();
                    for (i++; ; i++)
                    {
                        if (i >= n) throw Error(t.Pos, "Parser: The end of the input was reached.");
                        if (text[i] == c)
                        {
                            if (i + 1 < n && text[i + 1] == c) { sb.Append(c); i++; continue; }
                            i++;
                            break;
                        }
                        sb.Append(text[i]);
                    }
                    t.Text = sb.ToString();
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(text[i + 1])))
                {
                    int s = i;
                    while (i < n && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                    t.Kind = Tk.Number;
                    t.Text = text.Substring(s, i - s);
                }
                else if (char.IsLetter(c) || c == '_' || c == '$')
                {
                    int s = i;
                    while (i < n && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '$')) i++;
                    t.Kind = Tk.Id;
                    t.Text = text.Substring(s, i - s);
                }
                else
                {
                    t.Kind = Tk.Sym;
                    string two = i + 1 < n ? text.Substring(i, 2) : "";
                    if (two == "<=" || two == ">=" || two == "<>") { t.Text = two; i += 2; }
                    else if ("(){},.*+-/=<>:".IndexOf(c) >= 0) { t.Text = c.ToString(); i++; }
                    else throw Error(i, string.Format("Parser: The syntax for '{0}' is incorrect.", c));
                }
                tokens.Add(t);
            }
        }

        public SelectStatement ParseStatement()
        {
            SelectStatement s = new SelectStatement();
            if (Accept("WITH"))
            {
                while (Cur.Is("MEMBER") || Cur.Is("SET"))
                    s.With.Add(ParseWithItem());
            }
            Expect("SELECT");
            if (!Cur.Is("FROM"))
            {
                do s.Axes.Add(ParseAxis()); while (Accept(","));
            }
            Expect("FROM");
            if (Cur.Kind == Tk.Name || Cur.Kind == Tk.Id) s.Cube = Next().Text;
            else throw Syntax(Cur);
            if (Accept("WHERE")) s.Where = ParseExpression();
            if (Cur.Is("CELL") || Cur.Is("PROPERTIES"))
            {
                Accept("CELL");
                Expect("PROPERTIES");
                s.CellProperties = new List<string>();
                do
                {
                    if (Cur.Kind != Tk.Id) throw Syntax(Cur);
                    s.CellProperties.Add(Next().Text.ToUpperInvariant());
                } while (Accept(","));
            }
            if (Cur.Kind != Tk.End) throw Syntax(Cur);
            return s;
        }

        public Node ParseExpressionOnly()
        {
            Node n = ParseExpression();
            if (Cur.Kind != Tk.End) throw Syntax(Cur);
            return n;
        }

        private WithItem ParseWithItem()
        {
            WithItem w = new WithItem { IsSet = Next().Is("SET") };
            Node name = ParsePostfix();
            if (!(name is PathNode)) throw Syntax(Cur);
            w.Name = (PathNode)name;
            Expect("AS");
            if (Cur.Kind == Tk.String)
            {
                Token t = Next();
                try { w.Expression = new MdxParser(t.Text).ParseExpressionOnly(); }
                catch (MdxException e) { throw Error(t.Pos, e.Message.Substring(e.Message.IndexOf(')') + 2)); }
            }
            else w.Expression = ParseExpression();
            while (Accept(","))
            {
                if (Cur.Kind != Tk.Id) throw Syntax(Cur);
                string prop = Next().Text;
                Expect("=");
                w.Properties[prop] = ParseExpression();
            }
            return w;
        }

        private AxisSpec ParseAxis()
        {
            AxisSpec a = new AxisSpec();
            if (Cur.Is("NON"))
            {
                p++;
                Expect("EMPTY");
                a.NonEmpty = true;
            }
            a.Set = ParseExpression();
            if (Cur.Is("DIMENSION") || Cur.Is("PROPERTIES"))
            {
                Accept("DIMENSION");
                Expect("PROPERTIES");
                do
                {
                    Token t = Next();
                    if (t.Kind != Tk.Id && t.Kind != Tk.Name) throw Syntax(t);
                    a.Properties.Add(t.Text.ToUpperInvariant());
                } while (Accept(","));
            }
            Expect("ON");
            Token n = Next();
            if (n.Kind == Tk.Number) a.Number = int.Parse(n.Text, CultureInfo.InvariantCulture);
            else if (n.Is("COLUMNS")) a.Number = 0;
            else if (n.Is("ROWS")) a.Number = 1;
            else if (n.Is("PAGES")) a.Number = 2;
            else if (n.Is("AXIS"))
            {
                Expect("(");
                Token num = Next();
                if (num.Kind != Tk.Number) throw Syntax(num);
                a.Number = int.Parse(num.Text, CultureInfo.InvariantCulture);
                Expect(")");
            }
            else throw Syntax(n);
            return a;
        }

        public Node ParseExpression()
        {
            Node l = ParseAnd();
            while (Cur.Is("OR") || Cur.Is("XOR"))
            {
                Token t = Next();
                l = new OpNode { Op = t.Text.ToUpperInvariant(), Left = l, Right = ParseAnd(), Pos = t.Pos };
            }
            return l;
        }

        private Node ParseAnd()
        {
            Node l = ParseNot();
            while (Cur.Is("AND"))
            {
                Token t = Next();
                l = new OpNode { Op = "AND", Left = l, Right = ParseNot(), Pos = t.Pos };
            }
            return l;
        }

        private Node ParseNot()
        {
            if (Cur.Is("NOT"))
            {
                Token t = Next();
                return new OpNode { Op = "NOT", Left = ParseNot(), Pos = t.Pos };
            }
            return ParseCompare();
        }

        private Node ParseCompare()
        {
            Node l = ParseAdd();
            while ((Cur.Kind == Tk.Sym && (Cur.Text == "=" || Cur.Text == "<>" || Cur.Text == "<" || Cur.Text == ">" || Cur.Text == "<=" || Cur.Text == ">=")) || (Cur.Kind == Tk.Id && Cur.Is("IS")))
            {
                Token t = Next();
                l = new OpNode { Op = t.Text.ToUpperInvariant(), Left = l, Right = ParseAdd(), Pos = t.Pos };
            }
            return l;
        }

        private Node ParseAdd()
        {
            Node l = ParseMul();
            while (Cur.Is("+") || Cur.Is("-"))
            {
                Token t = Next();
                l = new OpNode { Op = t.Text, Left = l, Right = ParseMul(), Pos = t.Pos };
            }
            return l;
        }

        private Node ParseMul()
        {
            Node l = ParseUnary();
            while (Cur.Is("*") || Cur.Is("/"))
            {
                Token t = Next();
                l = new OpNode { Op = t.Text, Left = l, Right = ParseUnary(), Pos = t.Pos };
            }
            return l;
        }

        private Node ParseUnary()
        {
            if (Cur.Is("-"))
            {
                Token t = Next();
                return new OpNode { Op = "NEG", Left = ParseUnary(), Pos = t.Pos };
            }
            return ParseRange();
        }

        private Node ParseRange()
        {
            Node l = ParsePostfix();
            if (Cur.Is(":"))
            {
                Token t = Next();
                return new OpNode { Op = ":", Left = l, Right = ParsePostfix(), Pos = t.Pos };
            }
            return l;
        }

        private Node ParsePostfix()
        {
            Node n = ParsePrimary();
            while (Cur.Is("."))
            {
                p++;
                Token t = Next();
                if (t.Kind == Tk.Name || t.Kind == Tk.Key || (t.Kind == Tk.Id && !Cur.Is("(")))
                {
                    if (n is PathNode) { ((PathNode)n).Segs.Add(new Seg { Kind = t.Kind, Text = t.Text }); continue; }
                    if (t.Kind != Tk.Id) throw Syntax(t);
                    n = new CallNode { Name = t.Text, Target = n, Pos = t.Pos };
                }
                else if (t.Kind == Tk.Id)
                {
                    CallNode c = new CallNode { Name = t.Text, Target = n, Pos = t.Pos };
                    ParseArgs(c.Args);
                    n = c;
                }
                else throw Syntax(t);
            }
            return n;
        }

        private void ParseArgs(List<Node> args)
        {
            Expect("(");
            if (Accept(")")) return;
            do args.Add(ParseExpression()); while (Accept(","));
            Expect(")");
        }

        private Node ParsePrimary()
        {
            Token t = Cur;
            switch (t.Kind)
            {
                case Tk.Number:
                    p++;
                    return new Literal { Value = double.Parse(t.Text, CultureInfo.InvariantCulture), Pos = t.Pos };
                case Tk.String:
                    p++;
                    return new Literal { Value = t.Text, Pos = t.Pos };
                case Tk.Name:
                case Tk.Key:
                    p++;
                    return Path(t);
                case Tk.Id:
                    p++;
                    if (Cur.Is("("))
                    {
                        CallNode c = new CallNode { Name = t.Text, Pos = t.Pos };
                        ParseArgs(c.Args);
                        return c;
                    }
                    if (t.Is("NULL")) return new Literal { Value = null, Pos = t.Pos };
                    return Path(t);
                case Tk.Sym:
                    if (t.Text == "{")
                    {
                        p++;
                        SetNode s = new SetNode { Pos = t.Pos };
                        if (!Accept("}"))
                        {
                            do s.Items.Add(ParseExpression()); while (Accept(","));
                            Expect("}");
                        }
                        return s;
                    }
                    if (t.Text == "(")
                    {
                        p++;
                        TupleNode tn = new TupleNode { Pos = t.Pos };
                        do tn.Items.Add(ParseExpression()); while (Accept(","));
                        Expect(")");
                        return tn.Items.Count == 1 ? tn.Items[0] : tn;
                    }
                    break;
            }
            throw Syntax(t);
        }

        private static PathNode Path(Token t)
        {
            PathNode n = new PathNode { Pos = t.Pos };
            n.Segs.Add(new Seg { Kind = t.Kind, Text = t.Text });
            return n;
        }
    }
}
