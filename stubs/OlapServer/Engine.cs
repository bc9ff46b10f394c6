// Stand-in for Microsoft SQL Server Analysis Services: evaluates a parsed MDX SELECT against the
// sample cube and writes the result in the XMLA MDDataSet format (OlapInfo, Axes, CellData).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace OlapServer
{
    public class TupleValue { public Member[] Members; }

    public class SetValue
    {
        public List<Hierarchy> Hierarchies;
        public List<Member[]> Tuples = new List<Member[]>();
    }

    /// <summary>A dimension named in a path before its hierarchy.</summary>
    public class DimensionRef { public Hierarchy Hierarchy; }

    public class Engine
    {
        public const string MdNs = "urn:schemas-microsoft-com:xml-analysis:mddataset";
        private const string EngineNs = "http://schemas.microsoft.com/analysisservices/2003/engine";
        private static readonly CultureInfo Culture = CultureInfo.GetCultureInfo("en-US");
        private static readonly string[] Properties = { "CHILDREN", "MEMBERS", "ALLMEMBERS", "CURRENTMEMBER", "DEFAULTMEMBER", "NAME", "UNIQUENAME", "CAPTION", "PARENT", "FIRSTCHILD", "LASTCHILD", "LEVEL", "HIERARCHY", "DIMENSION", "COUNT", "PREVMEMBER", "NEXTMEMBER", "SIBLINGS", "FIRSTSIBLING", "LASTSIBLING", "ORDINAL", "VALUE" };

        private readonly Cube cube;
        private readonly MdxParser parser;
        private readonly List<Member> calculated = new List<Member>();
        private readonly Dictionary<string, SetValue> sets = new Dictionary<string, SetValue>(StringComparer.OrdinalIgnoreCase);
        private int depth;

        public Engine(Cube cube, MdxParser parser)
        {
            this.cube = cube;
            this.parser = parser;
        }

        private Member[] DefaultContext()
        {
            return cube.Hierarchies.Select(h => h.Default).ToArray();
        }

        private static Member[] Override(Member[] ctx, IEnumerable<Member> ms)
        {
            Member[] r = (Member[])ctx.Clone();
            foreach (Member m in ms) r[m.Hierarchy.Ordinal] = m;
            return r;
        }

        #region Statement

        public void Execute(SelectStatement s, XmlWriter w)
        {
            if (!string.Equals(s.Cube, cube.Name, StringComparison.OrdinalIgnoreCase))
                throw new MdxException(string.Format("Query (1, 1) The cube either does not exist or has not been processed: [{0}].", s.Cube));
            foreach (WithItem wi in s.With) Define(wi);

            // The axes, numbered 0..n-1 without gaps, each with its own hierarchies.
            List<AxisSpec> specs = s.Axes.OrderBy(a => a.Number).ToList();
            for (int i = 0; i < specs.Count; i++)
                if (specs[i].Number != i)
                    throw new MdxException("Query (1, 1) Axis numbers specified in a query must be sequentially specified, and cannot contain gaps.");
            Member[] ctx = DefaultContext();

            // The slicer: a member or tuple sets the context; a set of several tuples is aggregated.
            // The axes are evaluated in its context.
            Member[] slicer = ctx;
            List<Member> slicerMembers = new List<Member>();
            SetValue ws = null;
            if (s.Where != null)
            {
                ws = ToSet(Eval(s.Where, ctx), s.Where);
                if (ws.Tuples.Count == 1)
                    slicerMembers.AddRange(ws.Tuples[0]);
                else if (ws.Tuples.Count > 1)
                {
                    Member agg = new Member { Hierarchy = ws.Hierarchies[0], Level = ws.Hierarchies[0].Levels[0], Name = "Aggregate", UniqueName = ws.Hierarchies[0].UniqueName + ".[Aggregate]", SolveOrder = int.MinValue };
                    agg.Formula = new CallNode { Name = "Aggregate", Args = { new Literal { Value = ws } } };
                    slicerMembers.Add(agg);
                }
                slicer = Override(ctx, slicerMembers);
            }
            List<SetValue> axes = specs.Select(a => ToSet(Eval(a.Set, slicer), a.Set)).ToList();
            HashSet<Hierarchy> used = new HashSet<Hierarchy>();
            for (int i = 0; i < axes.Count; i++)
                foreach (Hierarchy h in axes[i].Hierarchies)
                    if (!used.Add(h))
                        throw new MdxException(string.Format("Query (1, 1) The {0} hierarchy already appears in the Axis{1} axis.", h.UniqueName, axes.FindIndex(a => a.Hierarchies.Contains(h))));
            if (ws != null)
                foreach (Hierarchy h in ws.Hierarchies)
                    if (used.Contains(h))
                        throw new MdxException(string.Format("Query (1, 1) The {0} hierarchy already appears in the Axis{1} axis.", h.UniqueName, axes.FindIndex(a => a.Hierarchies.Contains(h))));

            for (int i = 0; i < axes.Count; i++)
                if (specs[i].NonEmpty) axes[i] = NonEmpty(axes, i, slicer);

            List<string> cellProps = s.CellProperties ?? new List<string> { "VALUE", "FORMATTED_VALUE", "CELL_ORDINAL" };
            foreach (string cp in cellProps)
                if (!CellPropertyElement.ContainsKey(cp))
                    throw new MdxException(string.Format("Query (1, 1) The '{0}' cell property is not valid.", cp));
            foreach (AxisSpec a in specs)
                foreach (string mp in a.Properties)
                    if (!MemberPropertyNames.Contains(mp))
                        throw new MdxException(string.Format("Query (1, 1) The '{0}' intrinsic member property is not valid.", mp));

            List<Hierarchy> slicerHierarchies = cube.Hierarchies.Where(h => !used.Contains(h)).ToList();
            w.WriteStartElement("root", MdNs);
            w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
            WriteOlapInfo(w, axes, specs, slicerHierarchies, cellProps);
            w.WriteStartElement("Axes");
            for (int i = 0; i < axes.Count; i++)
                WriteAxis(w, "Axis" + i, axes[i].Tuples, specs[i].Properties);
            Member[] slicerTuple = slicerHierarchies.Select(h => slicer[h.Ordinal].Formula == null ? slicer[h.Ordinal] : h.Default).ToArray();
            WriteAxis(w, "SlicerAxis", new List<Member[]> { slicerTuple }, new List<string>());
            w.WriteEndElement();
            WriteCells(w, axes, slicer, cellProps);
            w.WriteEndElement();
        }

        private void Define(WithItem wi)
        {
            List<Seg> segs = wi.Name.Segs;
            string name = segs[segs.Count - 1].Text;
            if (wi.IsSet)
            {
                sets[name] = ToSet(Eval(wi.Expression, DefaultContext()), wi.Expression);
                return;
            }
            object parent = segs.Count > 1 ? Resolve(new PathNode { Segs = segs.Take(segs.Count - 1).ToList(), Pos = wi.Name.Pos }, DefaultContext()) : null;
            if (parent is DimensionRef) parent = ((DimensionRef)parent).Hierarchy;
            Hierarchy h = parent is Hierarchy ? (Hierarchy)parent : parent is Member ? ((Member)parent).Hierarchy : null;
            if (h == null)
                throw parser.Error(wi.Name.Pos, string.Format("The dimension '{0}' was not found in the cube when the string, {0}, was parsed.", Cube.Bracket(name)));
            Member m = new Member { Hierarchy = h, Parent = parent as Member, Name = name, Formula = wi.Expression };
            m.Level = m.Parent != null ? h.Levels[Math.Min(m.Parent.Level.Number + 1, h.Levels.Count - 1)] : h.Levels[0];
            m.UniqueName = (m.Parent != null ? m.Parent.UniqueName : h.UniqueName) + "." + Cube.Bracket(name);
            Node fs;
            if (wi.Properties.TryGetValue("FORMAT_STRING", out fs)) m.FormatString = Convert.ToString(Value(fs, DefaultContext()), CultureInfo.InvariantCulture);
            if (wi.Properties.TryGetValue("SOLVE_ORDER", out fs)) m.SolveOrder = Convert.ToInt32(Value(fs, DefaultContext()), CultureInfo.InvariantCulture);
            calculated.RemoveAll(c => c.UniqueName == m.UniqueName);
            calculated.Add(m);
        }

        private SetValue NonEmpty(List<SetValue> axes, int k, Member[] slicer)
        {
            SetValue r = new SetValue { Hierarchies = axes[k].Hierarchies };
            List<List<Member[]>> others = axes.Where((a, i) => i != k).Select(a => a.Tuples).ToList();
            foreach (Member[] t in axes[k].Tuples)
            {
                Member[] ctx = Override(slicer, t);
                if (AnyValue(ctx, others, 0)) r.Tuples.Add(t);
            }
            return r;
        }

        private bool AnyValue(Member[] ctx, List<List<Member[]>> others, int i)
        {
            if (i == others.Count) return CellValue(ctx) != null;
            foreach (Member[] t in others[i])
                if (AnyValue(Override(ctx, t), others, i + 1)) return true;
            return false;
        }

        #endregion

        #region Writing

        private static readonly Dictionary<string, string> CellPropertyElement = new Dictionary<string, string>
        {
            { "VALUE", "Value" }, { "FORMATTED_VALUE", "FmtValue" }, { "FORMAT_STRING", "FormatString" },
            { "CELL_ORDINAL", "CellOrdinal" }, { "BACK_COLOR", "BackColor" }, { "FORE_COLOR", "ForeColor" }
        };
        private static readonly string[] MemberPropertyNames = { "MEMBER_NAME", "MEMBER_KEY", "MEMBER_CAPTION", "MEMBER_UNIQUE_NAME", "MEMBER_TYPE", "PARENT_UNIQUE_NAME", "PARENT_LEVEL", "LEVEL_UNIQUE_NAME", "LEVEL_NUMBER", "CHILDREN_CARDINALITY" };

        private void WriteOlapInfo(XmlWriter w, List<SetValue> axes, List<AxisSpec> specs, List<Hierarchy> slicer, List<string> cellProps)
        {
            w.WriteStartElement("OlapInfo");
            w.WriteStartElement("CubeInfo");
            w.WriteStartElement("Cube");
            w.WriteElementString("CubeName", cube.Name);
            w.WriteElementString("LastDataUpdate", EngineNs, cube.Updated.ToString("s"));
            w.WriteElementString("LastSchemaUpdate", EngineNs, cube.Updated.ToString("s"));
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteStartElement("AxesInfo");
            for (int i = 0; i < axes.Count; i++)
                WriteAxisInfo(w, "Axis" + i, axes[i].Hierarchies, specs[i].Properties);
            WriteAxisInfo(w, "SlicerAxis", slicer, new List<string>());
            w.WriteEndElement();
            w.WriteStartElement("CellInfo");
            foreach (string cp in cellProps)
            {
                w.WriteStartElement(CellPropertyElement[cp]);
                w.WriteAttributeString("name", cp);
                if (cp == "CELL_ORDINAL") w.WriteAttributeString("type", "xsd:unsignedInt");
                else if (cp != "VALUE") w.WriteAttributeString("type", cp.EndsWith("COLOR") ? "xsd:unsignedInt" : "xsd:string");
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
        }

        private static void WriteAxisInfo(XmlWriter w, string name, List<Hierarchy> hierarchies, List<string> props)
        {
            w.WriteStartElement("AxisInfo");
            w.WriteAttributeString("name", name);
            foreach (Hierarchy h in hierarchies)
            {
                w.WriteStartElement("HierarchyInfo");
                w.WriteAttributeString("name", h.UniqueName);
                string[][] info = { new[] { "UName", "MEMBER_UNIQUE_NAME", "xsd:string" }, new[] { "Caption", "MEMBER_CAPTION", "xsd:string" }, new[] { "LName", "LEVEL_UNIQUE_NAME", "xsd:string" }, new[] { "LNum", "LEVEL_NUMBER", "xsd:int" }, new[] { "DisplayInfo", "DISPLAY_INFO", "xsd:unsignedInt" } };
                foreach (string[] i in info.Concat(props.Select(p => new[] { p, p, p.EndsWith("LEVEL") || p.EndsWith("NUMBER") || p.EndsWith("CARDINALITY") || p == "MEMBER_TYPE" ? "xsd:unsignedInt" : "xsd:string" })))
                {
                    w.WriteStartElement(i[0]);
                    w.WriteAttributeString("name", h.UniqueName + ".[" + i[1] + "]");
                    w.WriteAttributeString("type", i[2]);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private void WriteAxis(XmlWriter w, string name, List<Member[]> tuples, List<string> props)
        {
            w.WriteStartElement("Axis");
            w.WriteAttributeString("name", name);
            w.WriteStartElement("Tuples");
            for (int t = 0; t < tuples.Count; t++)
            {
                w.WriteStartElement("Tuple");
                for (int i = 0; i < tuples[t].Length; i++)
                {
                    Member m = tuples[t][i];
                    // DISPLAY_INFO: the child count in the low 16 bits, 0x10000 when the next tuple
                    // holds a child of this member, 0x20000 when the previous one has the same parent.
                    int display = Math.Min(ChildrenOf(m).Count, 0xFFFF);
                    if (t + 1 < tuples.Count && tuples[t + 1][i].Parent == m) display |= 0x10000;
                    if (t > 0 && m.Parent != null && tuples[t - 1][i].Parent == m.Parent) display |= 0x20000;
                    w.WriteStartElement("Member");
                    w.WriteAttributeString("Hierarchy", m.Hierarchy.UniqueName);
                    w.WriteElementString("UName", m.UniqueName);
                    w.WriteElementString("Caption", m.Name);
                    w.WriteElementString("LName", m.Level.UniqueName);
                    w.WriteElementString("LNum", m.Level.Number.ToString(CultureInfo.InvariantCulture));
                    w.WriteElementString("DisplayInfo", display.ToString(CultureInfo.InvariantCulture));
                    foreach (string p in props)
                        w.WriteElementString(p, MemberProperty(m, p));
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
        }

        public static string MemberProperty(Member m, string p)
        {
            switch (p)
            {
                case "MEMBER_NAME": case "MEMBER_CAPTION": return m.Name;
                case "MEMBER_KEY": return m.Key ?? m.Name;
                case "MEMBER_UNIQUE_NAME": return m.UniqueName;
                case "MEMBER_TYPE": return m.MemberType.ToString(CultureInfo.InvariantCulture);
                case "PARENT_UNIQUE_NAME": return m.Parent == null ? "" : m.Parent.UniqueName;
                case "PARENT_LEVEL": return m.Parent == null ? "0" : m.Parent.Level.Number.ToString(CultureInfo.InvariantCulture);
                case "LEVEL_UNIQUE_NAME": return m.Level.UniqueName;
                case "LEVEL_NUMBER": return m.Level.Number.ToString(CultureInfo.InvariantCulture);
                default: return m.Children.Count.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void WriteCells(XmlWriter w, List<SetValue> axes, Member[] slicer, List<string> cellProps)
        {
            w.WriteStartElement("CellData");
            int count = 1;
            foreach (SetValue a in axes) count *= a.Tuples.Count;
            for (int ordinal = 0; ordinal < count; ordinal++)
            {
                // Axis 0 varies fastest: ordinal = i0 + n0 * (i1 + n1 * (i2 ...)).
                Member[] ctx = slicer;
                int rest = ordinal;
                foreach (SetValue a in axes)
                {
                    ctx = Override(ctx, a.Tuples[rest % a.Tuples.Count]);
                    rest /= a.Tuples.Count;
                }
                object value = CellValue(ctx);
                if (value == null) continue;
                string format = FormatStringOf(ctx);
                w.WriteStartElement("Cell");
                w.WriteAttributeString("CellOrdinal", ordinal.ToString(CultureInfo.InvariantCulture));
                foreach (string cp in cellProps)
                {
                    switch (cp)
                    {
                        case "VALUE":
                            w.WriteStartElement("Value");
                            w.WriteAttributeString("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance", XsdType(value));
                            w.WriteString(Convert.ToString(value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture) : value, CultureInfo.InvariantCulture));
                            w.WriteEndElement();
                            break;
                        case "FORMATTED_VALUE":
                            w.WriteElementString("FmtValue", Format(value, format));
                            break;
                        case "FORMAT_STRING":
                            w.WriteElementString("FormatString", format);
                            break;
                    }
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private static string XsdType(object v)
        {
            if (v is int) return "xsd:int";
            if (v is double) return "xsd:double";
            if (v is bool) return "xsd:boolean";
            return "xsd:string";
        }

        private string FormatStringOf(Member[] ctx)
        {
            Member calc = ctx.Where(m => m.Formula != null && m.FormatString != null).OrderBy(m => m.SolveOrder).LastOrDefault();
            if (calc != null) return calc.FormatString;
            return ctx[0].FormatString ?? "";
        }

        public static string Format(object value, string format)
        {
            if (value is string) return (string)value;
            switch ((format ?? "").ToLowerInvariant())
            {
                case "": return Convert.ToString(value, Culture);
                case "standard": format = "#,##0.00"; break;
                case "currency": format = "C"; break;
                case "percent": format = "0.00%"; break;
            }
            if (value is int) return ((int)value).ToString(format, Culture);
            if (value is double) return ((double)value).ToString(format, Culture);
            return Convert.ToString(value, Culture);
        }

        #endregion

        #region Cell values

        /// <summary>
        /// The value of a cell: the calculated member of the highest solve order evaluated in the
        /// cell's context, otherwise the sum of the fact rows under the coordinates.
        /// </summary>
        public object CellValue(Member[] ctx)
        {
            Member calc = null;
            foreach (Member m in ctx)
                if (m.Formula != null && (calc == null || m.SolveOrder >= calc.SolveOrder)) calc = m;
            if (calc == null) return cube.Sum(ctx);
            if (++depth > 64)
            {
                depth = 0;
                throw new MdxException("Infinite recursion detected. The loop of dependencies is: " + calc.UniqueName + " -> " + calc.UniqueName + ".");
            }
            try { return Value(calc.Formula, ctx); }
            finally { depth = Math.Max(0, depth - 1); }
        }

        private object Value(Node n, Member[] ctx)
        {
            return Scalar(Eval(n, ctx), n, ctx);
        }

        private object Scalar(object v, Node n, Member[] ctx)
        {
            if (v is Member) return CellValue(Override(ctx, new[] { (Member)v }));
            if (v is TupleValue) return CellValue(Override(ctx, ((TupleValue)v).Members));
            if (v is SetValue || v is Level || v is Hierarchy || v is DimensionRef)
                throw parser.Error(n.Pos, "The function expects a string or numeric expression for the argument. A " + (v is SetValue ? "tuple set" : "level or hierarchy") + " expression was used.");
            return v;
        }

        #endregion

        #region Expressions

        public object Eval(Node n, Member[] ctx)
        {
            if (n is Literal) return ((Literal)n).Value;
            if (n is PathNode) return Resolve((PathNode)n, ctx);
            if (n is SetNode)
            {
                SetValue r = new SetValue();
                foreach (Node i in ((SetNode)n).Items)
                {
                    object v = Eval(i, ctx);
                    if (v != null) Append(r, ToSet(v, i), i); // a member that does not exist (null) adds nothing
                }
                if (r.Hierarchies == null) r.Hierarchies = new List<Hierarchy>();
                return r;
            }
            if (n is TupleNode)
            {
                List<Member> ms = new List<Member>();
                foreach (Node i in ((TupleNode)n).Items)
                {
                    object v = Eval(i, ctx);
                    if (v == null) return null; // a member that does not exist makes the tuple empty
                    if (v is TupleValue) ms.AddRange(((TupleValue)v).Members);
                    else ms.Add(ToMember(v, i));
                }
                if (ms.Select(m => m.Hierarchy).Distinct().Count() != ms.Count)
                    throw parser.Error(n.Pos, "The tuple contains more than one member of the same hierarchy.");
                return new TupleValue { Members = ms.ToArray() };
            }
            if (n is OpNode) return Operator((OpNode)n, ctx);
            CallNode c = (CallNode)n;
            if (c.Target != null) return Method(Eval(c.Target, ctx), c.Name, c, ctx);
            return Function(c, ctx);
        }

        private void Append(SetValue r, SetValue s, Node n)
        {
            if (r.Hierarchies == null) r.Hierarchies = s.Hierarchies;
            else if (s.Tuples.Count > 0 && r.Tuples.Count > 0 && !r.Hierarchies.SequenceEqual(s.Hierarchies))
                throw parser.Error(n.Pos, "Members, tuples or sets must use the same hierarchies in the  function.");
            if (r.Tuples.Count == 0 && s.Tuples.Count > 0) r.Hierarchies = s.Hierarchies;
            r.Tuples.AddRange(s.Tuples);
        }

        private SetValue ToSet(object v, Node n)
        {
            if (v is SetValue) return (SetValue)v;
            if (v is DimensionRef) v = ((DimensionRef)v).Hierarchy;
            if (v is Hierarchy) v = ((Hierarchy)v).Default;
            if (v is Member) return new SetValue { Hierarchies = new List<Hierarchy> { ((Member)v).Hierarchy }, Tuples = { new[] { (Member)v } } };
            if (v is TupleValue)
            {
                Member[] ms = ((TupleValue)v).Members;
                return new SetValue { Hierarchies = ms.Select(m => m.Hierarchy).ToList(), Tuples = { ms } };
            }
            throw parser.Error(n.Pos, "The function expects a tuple set expression for the argument. A " + (v is Level ? "level" : v == null ? "null" : "string or numeric") + " expression was used.");
        }

        private Member ToMember(object v, Node n)
        {
            if (v is DimensionRef) v = ((DimensionRef)v).Hierarchy;
            if (v is Hierarchy) return ((Hierarchy)v).Default;
            if (v is Member) return (Member)v;
            if (v is TupleValue && ((TupleValue)v).Members.Length == 1) return ((TupleValue)v).Members[0];
            throw parser.Error(n.Pos, "The function expects a member expression for the argument. A " + (v is SetValue ? "tuple set" : "string or numeric") + " expression was used.");
        }

        private Level ToLevel(object v, Node n)
        {
            if (v is Level) return (Level)v;
            throw parser.Error(n.Pos, "The function expects a level expression for the argument. A " + (v is SetValue ? "tuple set" : v is Member ? "member" : "string or numeric") + " expression was used.");
        }

        /// <summary>The member's ancestor on the level (itself on its own level); null above it.</summary>
        private static Member AncestorAt(Member m, Level l)
        {
            while (m != null && m.Level != l) m = m.Parent;
            return m;
        }

        private static SetValue SetOf(Hierarchy h, IEnumerable<Member> ms)
        {
            SetValue r = new SetValue { Hierarchies = new List<Hierarchy> { h } };
            foreach (Member m in ms) r.Tuples.Add(new[] { m });
            return r;
        }

        private List<Member> ChildrenOf(Member m)
        {
            return m.Children.Concat(calculated.Where(c => c.Parent == m)).ToList();
        }

        private object Resolve(PathNode n, Member[] ctx)
        {
            Seg first = n.Segs[0];
            object cur = null;
            SetValue named;
            if (first.Kind != Tk.Key && sets.TryGetValue(first.Text, out named)) cur = named;
            else if (first.Kind != Tk.Key && cube.Sets.Any(s => string.Equals(s.Name, first.Text, StringComparison.OrdinalIgnoreCase)))
                cur = ToSet(Eval(cube.Sets.First(s => string.Equals(s.Name, first.Text, StringComparison.OrdinalIgnoreCase)).Parsed, ctx), n);
            else
            {
                Hierarchy h = cube.Hierarchies.FirstOrDefault(x => string.Equals(x.DimensionName, first.Text, StringComparison.OrdinalIgnoreCase));
                if (h == null || first.Kind == Tk.Key)
                    throw parser.Error(n.Pos, string.Format("The dimension '{0}' was not found in the cube when the string, {1}, was parsed.", Cube.Bracket(first.Text), PathText(n)));
                cur = h.IsMeasures ? (object)h : new DimensionRef { Hierarchy = h };
            }
            for (int i = 1; i < n.Segs.Count; i++)
            {
                Seg s = n.Segs[i];
                if (s.Kind == Tk.Id && Properties.Contains(s.Text.ToUpperInvariant()))
                    cur = Method(cur, s.Text, new CallNode { Name = s.Text, Pos = n.Pos }, ctx);
                else
                    cur = Child(cur, s, n);
            }
            return cur;
        }

        private static string PathText(PathNode n)
        {
            return string.Join(".", n.Segs.Select(s => s.Kind == Tk.Id ? s.Text : (s.Kind == Tk.Key ? "&" : "") + Cube.Bracket(s.Text)));
        }

        private object Child(object cur, Seg s, PathNode n)
        {
            Func<Member, bool> match = m => s.Kind == Tk.Key ? m.Key == s.Text : string.Equals(m.Name, s.Text, StringComparison.OrdinalIgnoreCase);
            object r = null;
            if (cur is DimensionRef)
            {
                Hierarchy h = ((DimensionRef)cur).Hierarchy;
                if (s.Kind != Tk.Key && string.Equals(h.Name, s.Text, StringComparison.OrdinalIgnoreCase)) return h;
                cur = h;
            }
            if (cur is Hierarchy)
            {
                Hierarchy h = (Hierarchy)cur;
                if (s.Kind != Tk.Key) r = h.Levels.FirstOrDefault(l => string.Equals(l.Name, s.Text, StringComparison.OrdinalIgnoreCase));
                if (r == null) r = calculated.FirstOrDefault(c => c.Hierarchy == h && c.Parent == null && match(c));
                if (r == null) r = h.Members.FirstOrDefault(match);
            }
            else if (cur is Level)
                r = ((Level)cur).Members.FirstOrDefault(match);
            else if (cur is Member)
                r = ChildrenOf((Member)cur).FirstOrDefault(match);
            if (r == null)
                throw parser.Error(n.Pos, string.Format("The member '{0}' was not found in the cube when the string, {1}, was parsed.", (s.Kind == Tk.Key ? "&" : "") + Cube.Bracket(s.Text), PathText(n)));
            return r;
        }

        private object Method(object target, string name, CallNode c, Member[] ctx)
        {
            string u = name.ToUpperInvariant();
            if (target is DimensionRef) target = ((DimensionRef)target).Hierarchy;
            object arg0 = c.Args.Count > 0 ? Value(c.Args[0], ctx) : null;
            if (target is Hierarchy)
            {
                Hierarchy h = (Hierarchy)target;
                switch (u)
                {
                    case "MEMBERS": return SetOf(h, h.Members);
                    case "ALLMEMBERS": return SetOf(h, h.Members.Concat(calculated.Where(m => m.Hierarchy == h)));
                    case "CURRENTMEMBER": return ctx[h.Ordinal];
                    case "DEFAULTMEMBER": return h.Default;
                    case "NAME": case "CAPTION": return h.Name;
                    case "UNIQUENAME": return h.UniqueName;
                    case "HIERARCHY": case "DIMENSION": return h;
                }
            }
            else if (target is Level)
            {
                Level l = (Level)target;
                switch (u)
                {
                    case "MEMBERS": return SetOf(l.Hierarchy, l.Members);
                    case "ALLMEMBERS": return SetOf(l.Hierarchy, l.Members.Concat(calculated.Where(m => m.Level == l)));
                    case "NAME": case "CAPTION": return l.Name;
                    case "UNIQUENAME": return l.UniqueName;
                    case "ORDINAL": return (double)l.Number;
                    case "HIERARCHY": case "DIMENSION": return l.Hierarchy;
                }
            }
            else if (target is Member)
            {
                Member m = (Member)target;
                List<Member> level = m.Level.Members;
                int at = level.IndexOf(m);
                switch (u)
                {
                    case "CHILDREN": return SetOf(m.Hierarchy, ChildrenOf(m));
                    case "SIBLINGS": return SetOf(m.Hierarchy, m.Parent == null ? level : ChildrenOf(m.Parent));
                    case "PARENT": return m.Parent;
                    case "FIRSTCHILD": return m.Children.FirstOrDefault();
                    case "LASTCHILD": return m.Children.LastOrDefault();
                    case "FIRSTSIBLING": return m.Parent == null ? level[0] : m.Parent.Children[0];
                    case "LASTSIBLING": return m.Parent == null ? level[level.Count - 1] : m.Parent.Children[m.Parent.Children.Count - 1];
                    case "PREVMEMBER": return at > 0 ? level[at - 1] : null;
                    case "NEXTMEMBER": return at >= 0 && at + 1 < level.Count ? level[at + 1] : null;
                    case "LAG": case "LEAD":
                        int k = at + (u == "LAG" ? -1 : 1) * Convert.ToInt32(arg0, CultureInfo.InvariantCulture);
                        return at >= 0 && k >= 0 && k < level.Count ? level[k] : null;
                    case "NAME": case "CAPTION": return m.Name;
                    case "UNIQUENAME": return m.UniqueName;
                    case "LEVEL": return m.Level;
                    case "HIERARCHY": case "DIMENSION": return m.Hierarchy;
                    case "ORDINAL": return (double)m.Ordinal;
                    case "VALUE": return CellValue(Override(ctx, new[] { m }));
                    case "ITEM": return m;
                }
            }
            else if (target is TupleValue)
            {
                TupleValue t = (TupleValue)target;
                switch (u)
                {
                    case "ITEM": return Index(t.Members.Select(x => (object)x).ToList(), arg0, c);
                    case "COUNT": return (double)t.Members.Length;
                    case "VALUE": return CellValue(Override(ctx, t.Members));
                }
            }
            else if (target is SetValue)
            {
                SetValue s = (SetValue)target;
                switch (u)
                {
                    case "ITEM":
                        Member[] t = (Member[])Index(s.Tuples.Select(x => (object)x).ToList(), arg0, c);
                        if (t == null) return null;
                        return t.Length == 1 ? (object)t[0] : new TupleValue { Members = t };
                    case "COUNT": return (double)s.Tuples.Count;
                }
            }
            if (target == null)
                throw parser.Error(c.Pos, string.Format("The {0} function was applied to an empty member.", name));
            throw parser.Error(c.Pos, string.Format("The '{0}' function does not exist.", name));
        }

        private object Index(List<object> items, object arg, CallNode c)
        {
            int i = Convert.ToInt32(arg, CultureInfo.InvariantCulture);
            return i >= 0 && i < items.Count ? items[i] : null;
        }

        private object Function(CallNode c, Member[] ctx)
        {
            string u = c.Name.ToUpperInvariant();
            List<Node> a = c.Args;
            Func<int, SetValue> set = i => ToSet(Eval(a[i], ctx), a[i]);
            Func<int, object> scalar = i => Value(a[i], ctx);
            // A member argument; the time hierarchy's current member where it is left out.
            Func<int, Member> member = i => a.Count > i ? ToMember(Eval(a[i], ctx), a[i]) : ctx[cube.Hierarchies.First(h => h.DimensionType == 1).Ordinal];
            Action<int> count = k => { if (a.Count < k) throw parser.Error(c.Pos, string.Format("The {0} function expects {1} arguments.", c.Name, k)); };
            switch (u)
            {
                case "CROSSJOIN":
                    count(2);
                    SetValue r = set(0);
                    for (int i = 1; i < a.Count; i++) r = Cross(r, set(i), a[i]);
                    return r;
                case "HEAD":
                case "TAIL":
                    {
                        count(1);
                        SetValue s = set(0);
                        int n = a.Count > 1 ? Convert.ToInt32(scalar(1), CultureInfo.InvariantCulture) : 1;
                        n = Math.Max(0, Math.Min(n, s.Tuples.Count));
                        return new SetValue { Hierarchies = s.Hierarchies, Tuples = u == "HEAD" ? s.Tuples.Take(n).ToList() : s.Tuples.Skip(s.Tuples.Count - n).ToList() };
                    }
                case "FILTER":
                    {
                        count(2);
                        SetValue s = set(0);
                        return new SetValue { Hierarchies = s.Hierarchies, Tuples = s.Tuples.Where(t => Truth(Value(a[1], Override(ctx, t)))).ToList() };
                    }
                case "ORDER":
                    {
                        count(2);
                        SetValue s = set(0);
                        string flag = a.Count > 2 && a[2] is PathNode ? ((PathNode)a[2]).Segs[0].Text.ToUpperInvariant() : "ASC";
                        bool desc = flag.EndsWith("DESC");
                        // ASC/DESC keep the hierarchy: a member follows its ancestors, and members
                        // under different ones go by the value of their ancestors below the one they
                        // share; BASC/BDESC break it, the tuple's value alone.
                        Func<Member[], List<KeyValuePair<Member, object>>> path = t =>
                        {
                            List<KeyValuePair<Member, object>> p = new List<KeyValuePair<Member, object>>();
                            for (Member m = t[0]; m != null && (m == t[0] || !flag.StartsWith("B")); m = m.Parent)
                                p.Insert(0, new KeyValuePair<Member, object>(m, Value(a[1], Override(Override(ctx, t), new[] { m }))));
                            return p;
                        };
                        return new SetValue { Hierarchies = s.Hierarchies, Tuples = s.Tuples.OrderBy(path, Comparer<List<KeyValuePair<Member, object>>>.Create((x, y) =>
                        {
                            int i = 0;
                            while (i < x.Count - 1 && i < y.Count - 1 && x[i].Key == y[i].Key) i++;
                            if (x[i].Key == y[i].Key && x.Count != y.Count) return x.Count.CompareTo(y.Count);
                            return (desc ? -1 : 1) * Compare(x[i].Value, y[i].Value);
                        })).ToList() };
                    }
                case "HIERARCHIZE":
                    {
                        count(1);
                        SetValue s = set(0);
                        List<Member[]> l = s.Tuples.ToList();
                        l.Sort((x, y) => { for (int i = 0; i < x.Length; i++) { int d = x[i].Ordinal.CompareTo(y[i].Ordinal); if (d != 0) return d; } return 0; });
                        return new SetValue { Hierarchies = s.Hierarchies, Tuples = l };
                    }
                case "AGGREGATE":
                case "SUM":
                case "AVG":
                    {
                        // Avg: the total over the tuples with a value, divided by their number.
                        count(1);
                        SetValue s = set(0);
                        object total = null;
                        int values = 0;
                        foreach (Member[] t in s.Tuples)
                        {
                            Member[] tc = Override(ctx, t);
                            object v = a.Count > 1 ? Value(a[1], tc) : CellValue(tc);
                            if (v == null) continue;
                            values++;
                            total = total == null ? v : (total is int && v is int ? (object)((int)total + (int)v) : Number(total) + Number(v));
                        }
                        return u == "AVG" && total != null ? Number(total) / values : total;
                    }
                case "COUNT":
                    count(1);
                    return (double)set(0).Tuples.Count;
                case "DESCENDANTS":
                    {
                        // The members of the level (a level, or a distance below the member) under
                        // the member, or under each member of a set; the member's own level when
                        // none is given. The flag (SELF, AFTER...) is read as SELF.
                        count(1);
                        SetValue s = set(0);
                        object lv = a.Count > 1 ? Eval(a[1], ctx) : null;
                        Func<Member, int> depth = m => lv is Level ? ((Level)lv).Number : lv == null ? m.Level.Number : m.Level.Number + Convert.ToInt32(Scalar(lv, a[1], ctx), CultureInfo.InvariantCulture);
                        return new SetValue { Hierarchies = s.Hierarchies, Tuples = s.Tuples.SelectMany(t => t[0].Hierarchy.Members.Where(x => x.Level.Number == depth(t[0]) && t[0].IsSelfOrAncestorOf(x))).Select(x => new[] { x }).ToList() };
                    }
                case "ASCENDANTS":
                    {
                        // The member and its ancestors up to the top, the member first.
                        count(1);
                        List<Member> up = new List<Member>();
                        for (Member m = member(0); m != null; m = m.Parent) up.Add(m);
                        return SetOf(up[0].Hierarchy, up);
                    }
                case "ANCESTOR":
                    {
                        // The ancestor on the level, or the distance above the member.
                        count(2);
                        Member m = member(0);
                        object lv = Eval(a[1], ctx);
                        if (lv is Level) return AncestorAt(m, (Level)lv);
                        for (int k = Convert.ToInt32(Scalar(lv, a[1], ctx), CultureInfo.InvariantCulture); k > 0 && m != null; k--) m = m.Parent;
                        return m;
                    }
                case "ISANCESTOR":
                    {
                        count(2);
                        Member m = member(0), of = member(1);
                        return m != of && m.IsSelfOrAncestorOf(of);
                    }
                case "TOPCOUNT":
                case "BOTTOMCOUNT":
                case "TOPPERCENT":
                case "BOTTOMPERCENT":
                case "TOPSUM":
                case "BOTTOMSUM":
                    {
                        // The tuples by the numeric value (an empty one as 0), the highest first for
                        // Top, the lowest for Bottom, breaking the hierarchy; Count takes n of them
                        // (in the set's order without a numeric value), Sum and Percent as many as
                        // bring the running total up to the value or to that percent of the total.
                        count(u.EndsWith("COUNT") ? 2 : 3);
                        SetValue s = set(0);
                        double n = Number(scalar(1));
                        List<KeyValuePair<Member[], double>> keyed = s.Tuples.Select(t => new KeyValuePair<Member[], double>(t, a.Count > 2 ? Number(Value(a[2], Override(ctx, t))) : 0)).ToList();
                        if (a.Count > 2) keyed = (u.StartsWith("TOP") ? keyed.OrderByDescending(k => k.Value) : keyed.OrderBy(k => k.Value)).ToList();
                        if (u.EndsWith("COUNT")) keyed = keyed.Take((int)n).ToList();
                        else
                        {
                            double limit = u.EndsWith("PERCENT") ? keyed.Sum(k => k.Value) * n / 100 : n, run = 0;
                            keyed = keyed.TakeWhile(k => { bool below = run < limit; run += k.Value; return below; }).ToList();
                        }
                        return new SetValue { Hierarchies = s.Hierarchies, Tuples = keyed.Select(k => k.Key).ToList() };
                    }
                case "NONEMPTY":
                    {
                        // The tuples of the first set with a value at some tuple of the second set
                        // (in the current context when there is none).
                        count(1);
                        SetValue s = set(0);
                        List<List<Member[]>> with = new List<List<Member[]>> { a.Count > 1 ? set(1).Tuples : new List<Member[]> { new Member[0] } };
                        return new SetValue { Hierarchies = s.Hierarchies, Tuples = s.Tuples.Where(t => AnyValue(Override(ctx, t), with, 0)).ToList() };
                    }
                case "VISUALTOTALS":
                    {
                        // Each member of the set with descendants in the set shows the aggregate of
                        // the lowest of them, its caption the pattern with * for its name and **
                        // for an asterisk; the other members stay as they are.
                        count(1);
                        SetValue s = set(0);
                        string pattern = a.Count > 1 ? Convert.ToString(scalar(1), CultureInfo.InvariantCulture) : "*";
                        List<Member> ms = s.Tuples.Select(t => t[0]).ToList();
                        return SetOf(s.Hierarchies[0], ms.Select(m =>
                        {
                            List<Member> below = ms.Where(x => x != m && m.IsSelfOrAncestorOf(x) && !ms.Any(y => y != x && x.IsSelfOrAncestorOf(y))).ToList();
                            if (below.Count == 0) return m;
                            return new Member
                            {
                                Hierarchy = m.Hierarchy, Level = m.Level, Parent = m.Parent, Children = m.Children, Key = m.Key, UniqueName = m.UniqueName, Ordinal = m.Ordinal,
                                Name = string.Join("*", pattern.Split(new[] { "**" }, StringSplitOptions.None).Select(p => p.Replace("*", m.Name))),
                                Formula = new CallNode { Name = "Aggregate", Args = { new Literal { Value = SetOf(m.Hierarchy, below) } } }
                            };
                        }));
                    }
                case "PARALLELPERIOD":
                    {
                        // The member at the same place as the member (the time hierarchy's current
                        // member) under its ancestor on the level (its parent's level) that lies
                        // the index (1) back on that level; null where there is none.
                        Member m = member(2);
                        Member up = AncestorAt(m, a.Count > 0 ? ToLevel(Eval(a[0], ctx), a[0]) : m.Parent == null ? null : m.Parent.Level);
                        int back = up == null ? -1 : up.Level.Members.IndexOf(up) - (a.Count > 1 ? Convert.ToInt32(scalar(1), CultureInfo.InvariantCulture) : 1);
                        if (back < 0 || back >= up.Level.Members.Count) return null;
                        Member then = up.Level.Members[back];
                        List<Member> now = m.Level.Members.Where(x => up.IsSelfOrAncestorOf(x)).ToList(), past = m.Level.Members.Where(x => then.IsSelfOrAncestorOf(x)).ToList();
                        return now.IndexOf(m) < past.Count ? past[now.IndexOf(m)] : null;
                    }
                case "PERIODSTODATE":
                case "YTD":
                case "QTD":
                case "MTD":
                case "WTD":
                    {
                        // The members of the member's level (the time hierarchy's current member)
                        // from the first under its ancestor on the level up to the member; the
                        // level is the member's parent's, for Ytd/Qtd/Mtd/Wtd the one of the level
                        // type years (20), quarters (68), months (132) or weeks (260). Empty when
                        // the member lies above the level.
                        int at = u == "PERIODSTODATE" ? 1 : 0, type = u == "YTD" ? 20 : u == "QTD" ? 68 : u == "MTD" ? 132 : 260;
                        Member m = member(at);
                        Level l = at == 0 ? m.Hierarchy.Levels.FirstOrDefault(x => x.Type == type) : a.Count > 0 ? ToLevel(Eval(a[0], ctx), a[0]) : m.Parent == null ? null : m.Parent.Level;
                        if (at == 0 && l == null) throw parser.Error(c.Pos, string.Format("The {0} function expects a hierarchy with a level of its time type.", c.Name));
                        Member up = AncestorAt(m, l);
                        return SetOf(m.Hierarchy, up == null ? new List<Member>() : m.Level.Members.Where(x => up.IsSelfOrAncestorOf(x) && x.Ordinal <= m.Ordinal));
                    }
                case "LASTPERIODS":
                    {
                        // The n members of the member's level (the time hierarchy's current member)
                        // up to the member; from the member on for a negative n.
                        count(1);
                        int n = Convert.ToInt32(scalar(0), CultureInfo.InvariantCulture);
                        Member m = member(1);
                        int at = m.Level.Members.IndexOf(m);
                        return SetOf(m.Hierarchy, m.Level.Members.Where((x, i) => n > 0 ? i > at - n && i <= at : i >= at && i < at - n));
                    }
                case "IIF":
                    count(3);
                    return Eval(a[Truth(scalar(0)) ? 1 : 2], ctx);
                case "EXTRACT":
                    {
                        // The distinct tuples of the set reduced to the given hierarchies, in order.
                        count(2);
                        SetValue s = set(0);
                        List<Hierarchy> hs = a.Skip(1).Select(x => { object v = Eval(x, ctx); return v is DimensionRef ? ((DimensionRef)v).Hierarchy : (Hierarchy)v; }).ToList();
                        List<int> at = hs.Select(h => s.Hierarchies.IndexOf(h)).ToList();
                        if (at.Contains(-1)) throw parser.Error(c.Pos, "The Extract function was given a hierarchy the set does not have.");
                        SetValue e = new SetValue { Hierarchies = hs };
                        foreach (Member[] t in s.Tuples)
                        {
                            Member[] p = at.Select(i => t[i]).ToArray();
                            if (!e.Tuples.Any(x => x.SequenceEqual(p))) e.Tuples.Add(p);
                        }
                        return e;
                    }
                case "GENERATE":
                    {
                        // The second set evaluated for each tuple of the first, joined without
                        // repeats.
                        count(2);
                        SetValue all = new SetValue();
                        foreach (Member[] t in set(0).Tuples)
                        {
                            SetValue g = ToSet(Eval(a[1], Override(ctx, t)), a[1]);
                            SetValue fresh = new SetValue { Hierarchies = g.Hierarchies, Tuples = g.Tuples.Where(x => !all.Tuples.Any(y => y.SequenceEqual(x))).ToList() };
                            Append(all, fresh, a[1]);
                        }
                        if (all.Hierarchies == null) all.Hierarchies = new List<Hierarchy>();
                        return all;
                    }
                case "LEFT":
                case "RIGHT":
                    {
                        count(2);
                        string s = Convert.ToString(scalar(0), CultureInfo.InvariantCulture);
                        int n = Math.Max(0, Math.Min(s.Length, Convert.ToInt32(scalar(1), CultureInfo.InvariantCulture)));
                        return u == "LEFT" ? s.Substring(0, n) : s.Substring(s.Length - n);
                    }
                case "LEN":
                    count(1);
                    return (double)Convert.ToString(scalar(0), CultureInfo.InvariantCulture).Length;
                case "INSTR":
                    {
                        count(2);
                        int start = a.Count > 2 ? Convert.ToInt32(scalar(0), CultureInfo.InvariantCulture) : 1;
                        string s1 = Convert.ToString(scalar(a.Count > 2 ? 1 : 0), CultureInfo.InvariantCulture);
                        string s2 = Convert.ToString(scalar(a.Count > 2 ? 2 : 1), CultureInfo.InvariantCulture);
                        return (double)(s1.IndexOf(s2, Math.Max(0, Math.Min(s1.Length, start - 1)), StringComparison.Ordinal) + 1);
                    }
            }
            throw parser.Error(c.Pos, string.Format("Parser: The '{0}' function does not exist.", c.Name));
        }

        private SetValue Cross(SetValue x, SetValue y, Node n)
        {
            if (x.Hierarchies.Intersect(y.Hierarchies).Any())
                throw parser.Error(n.Pos, "The " + x.Hierarchies.Intersect(y.Hierarchies).First().UniqueName + " hierarchy is used more than once in the Crossjoin function.");
            SetValue r = new SetValue { Hierarchies = x.Hierarchies.Concat(y.Hierarchies).ToList() };
            foreach (Member[] a in x.Tuples)
                foreach (Member[] b in y.Tuples)
                    r.Tuples.Add(a.Concat(b).ToArray());
            return r;
        }

        private object Operator(OpNode o, Member[] ctx)
        {
            switch (o.Op)
            {
                case "NOT": return !Truth(Value(o.Left, ctx));
                case "NEG": return -Number(Value(o.Left, ctx));
                case "AND": return Truth(Value(o.Left, ctx)) && Truth(Value(o.Right, ctx));
                case "OR": return Truth(Value(o.Left, ctx)) || Truth(Value(o.Right, ctx));
                case "XOR": return Truth(Value(o.Left, ctx)) ^ Truth(Value(o.Right, ctx));
                case "IS": return ToMember(Eval(o.Left, ctx), o.Left) == ToMember(Eval(o.Right, ctx), o.Right);
                case ":":
                    {
                        // null at one end stands for the first or the last member of the other end's level
                        object x = Eval(o.Left, ctx), y = Eval(o.Right, ctx);
                        Member f = x == null ? null : ToMember(x, o.Left), t = y == null ? null : ToMember(y, o.Right);
                        f = f ?? t.Level.Members[0];
                        t = t ?? f.Level.Members[f.Level.Members.Count - 1];
                        if (f.Level != t.Level) throw parser.Error(o.Pos, "The members of a range must be on the same level.");
                        int i = f.Level.Members.IndexOf(f), j = f.Level.Members.IndexOf(t);
                        return SetOf(f.Hierarchy, f.Level.Members.Skip(Math.Min(i, j)).Take(Math.Abs(j - i) + 1));
                    }
            }
            object l = Eval(o.Left, ctx), r = Eval(o.Right, ctx);
            if ((l is SetValue || r is SetValue) && (o.Op == "+" || o.Op == "*" || o.Op == "-"))
            {
                SetValue ls = ToSet(l, o.Left), rs = ToSet(r, o.Right);
                if (o.Op == "*") return Cross(ls, rs, o);
                SetValue res = new SetValue { Hierarchies = ls.Hierarchies };
                if (o.Op == "+") { Append(res, ls, o.Left); Append(res, rs, o.Right); }
                else res.Tuples.AddRange(ls.Tuples.Where(t => !rs.Tuples.Any(x => x.SequenceEqual(t))));
                return res;
            }
            l = Scalar(l, o.Left, ctx);
            r = Scalar(r, o.Right, ctx);
            switch (o.Op)
            {
                case "+":
                    if (l is string || r is string) return Convert.ToString(l, CultureInfo.InvariantCulture) + Convert.ToString(r, CultureInfo.InvariantCulture);
                    if (l == null && r == null) return null;
                    return Number(l) + Number(r);
                case "-":
                    if (l == null && r == null) return null;
                    return Number(l) - Number(r);
                case "*":
                    if (l == null || r == null) return null;
                    return Number(l) * Number(r);
                case "/":
                    if (l == null) return null;
                    return Number(l) / Number(r);
                case "=": return Compare(l, r) == 0;
                case "<>": return Compare(l, r) != 0;
                case "<": return Compare(l, r) < 0;
                case ">": return Compare(l, r) > 0;
                case "<=": return Compare(l, r) <= 0;
                case ">=": return Compare(l, r) >= 0;
            }
            throw parser.Error(o.Pos, string.Format("Parser: The syntax for '{0}' is incorrect.", o.Op));
        }

        private static double Number(object v)
        {
            if (v == null) return 0;
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is string)
            {
                double d;
                if (!double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    throw new MdxException(string.Format("The '{0}' string cannot be converted to the double type.", v));
                return d;
            }
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        private static bool Truth(object v)
        {
            if (v == null) return false;
            if (v is bool) return (bool)v;
            return Number(v) != 0;
        }

        private static int Compare(object x, object y)
        {
            if (x is string || y is string)
                return string.Compare(Convert.ToString(x, CultureInfo.InvariantCulture), Convert.ToString(y, CultureInfo.InvariantCulture), StringComparison.InvariantCultureIgnoreCase);
            if (x == null && y == null) return 0;
            return Number(x).CompareTo(Number(y));
        }

        #endregion
    }
}
