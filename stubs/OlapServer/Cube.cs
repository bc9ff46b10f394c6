// Stand-in for Microsoft SQL Server Analysis Services: the sample cube (structure, members, facts)
// read from SampleCube.xml, and the sums of the fact rows for a cell's coordinates.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace OlapServer
{
    public class Level
    {
        public Hierarchy Hierarchy;
        public string Name, UniqueName;
        public int Number, Type;
        public List<Member> Members = new List<Member>();
    }

    public class Member
    {
        public Hierarchy Hierarchy;
        public Level Level;
        public Member Parent;
        public List<Member> Children = new List<Member>();
        public string Key, Name, UniqueName;
        public int Ordinal;
        /// <summary>Measure members: index of the measure; -1 otherwise.</summary>
        public int Measure = -1;
        /// <summary>Calculated members (WITH MEMBER): the formula and its properties.</summary>
        public Node Formula;
        public string FormatString;
        public int SolveOrder;
        public bool IsAll { get { return Level != null && Level.Type == 1 && Formula == null; } }
        public int MemberType { get { return Formula != null ? 4 : IsAll ? 2 : Measure >= 0 ? 3 : 1; } }

        public bool IsSelfOrAncestorOf(Member m)
        {
            for (; m != null; m = m.Parent)
                if (m == this) return true;
            return false;
        }
    }

    public class Hierarchy
    {
        public string DimensionName, DimensionUniqueName, Name, UniqueName;
        public int DimensionType, Ordinal;
        public List<Level> Levels = new List<Level>();
        public List<Member> Members = new List<Member>();
        public Member All, Default;
        public bool IsMeasures { get { return DimensionType == 2; } }
    }

    public class MeasureDef
    {
        public string Name, Type, Format;
        public bool IsInteger { get { return Type == "int"; } }
    }

    public class NamedSet
    {
        public string Name, Expression;
        public Node Parsed;
    }

    public class Cube
    {
        public string Catalog, CatalogDescription, Name, Description;
        public DateTime Updated;
        public List<MeasureDef> Measures = new List<MeasureDef>();
        public List<Hierarchy> Hierarchies = new List<Hierarchy>();
        public List<NamedSet> Sets = new List<NamedSet>();
        /// <summary>Per fact: the leaf member of each hierarchy (measures slot unused) and the measure values.</summary>
        public List<Member[]> FactMembers = new List<Member[]>();
        public List<double[]> FactValues = new List<double[]>();

        public Hierarchy MeasuresHierarchy { get { return Hierarchies[0]; } }

        public static Cube Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement cat = doc.DocumentElement;
            XmlElement c = (XmlElement)cat.SelectSingleNode("Cube");
            Cube cube = new Cube();
            cube.Catalog = cat.GetAttribute("Name");
            cube.CatalogDescription = cat.GetAttribute("Description");
            cube.Name = c.GetAttribute("Name");
            cube.Description = c.GetAttribute("Description");
            cube.Updated = DateTime.Parse(c.GetAttribute("Updated"), CultureInfo.InvariantCulture);

            Hierarchy mh = new Hierarchy { DimensionName = "Measures", DimensionUniqueName = "[Measures]", Name = "Measures", UniqueName = "[Measures]", DimensionType = 2 };
            Level ml = new Level { Hierarchy = mh, Name = "MeasuresLevel", UniqueName = "[Measures].[MeasuresLevel]" };
            mh.Levels.Add(ml);
            foreach (XmlElement m in c.SelectNodes("Measure"))
            {
                MeasureDef md = new MeasureDef { Name = m.GetAttribute("Name"), Type = m.GetAttribute("Type"), Format = m.GetAttribute("Format") };
                Member mm = new Member { Hierarchy = mh, Level = ml, Key = md.Name, Name = md.Name, UniqueName = "[Measures].[" + md.Name + "]", Measure = cube.Measures.Count, FormatString = md.Format };
                cube.Measures.Add(md);
                ml.Members.Add(mm);
                mh.Members.Add(mm);
            }
            mh.Default = mh.Members[0];
            cube.Hierarchies.Add(mh);

            foreach (XmlElement d in c.SelectNodes("Dimension"))
            {
                Hierarchy h = new Hierarchy { DimensionName = d.GetAttribute("Name"), Name = d.GetAttribute("Hierarchy"), DimensionType = int.Parse(d.GetAttribute("Type")), Ordinal = cube.Hierarchies.Count };
                h.DimensionUniqueName = Bracket(h.DimensionName);
                h.UniqueName = h.DimensionUniqueName + "." + Bracket(h.Name);
                h.Levels.Add(new Level { Hierarchy = h, Name = "(All)", UniqueName = h.UniqueName + ".[(All)]", Type = 1 });
                foreach (XmlElement l in d.SelectNodes("Level"))
                    h.Levels.Add(new Level { Hierarchy = h, Name = l.GetAttribute("Name"), UniqueName = h.UniqueName + "." + Bracket(l.GetAttribute("Name")), Number = h.Levels.Count, Type = int.Parse(l.GetAttribute("Type")) });
                h.All = new Member { Hierarchy = h, Level = h.Levels[0], Key = "All", Name = "All", UniqueName = h.UniqueName + ".[All]" };
                h.Default = h.All;
                Add(h, h.All);
                AddChildren(h, h.All, d);
                cube.Hierarchies.Add(h);
            }

            foreach (XmlElement s in c.SelectNodes("Set"))
                cube.Sets.Add(new NamedSet { Name = s.GetAttribute("Name"), Expression = s.GetAttribute("Expression") });

            foreach (XmlElement f in c.SelectNodes("Fact"))
            {
                Member[] ms = new Member[cube.Hierarchies.Count];
                for (int i = 1; i < ms.Length; i++)
                {
                    Hierarchy h = cube.Hierarchies[i];
                    string key = f.GetAttribute(h.DimensionName);
                    ms[i] = h.Levels[h.Levels.Count - 1].Members.FirstOrDefault(m => m.Key == key);
                    if (ms[i] == null) throw new Exception("Fact names an unknown " + h.DimensionName + " member: " + key);
                }
                cube.FactMembers.Add(ms);
                cube.FactValues.Add(cube.Measures.Select(m => double.Parse(f.GetAttribute(m.Name), CultureInfo.InvariantCulture)).ToArray());
            }
            foreach (NamedSet s in cube.Sets)
                s.Parsed = new MdxParser(s.Expression).ParseExpressionOnly();
            return cube;
        }

        private static void AddChildren(Hierarchy h, Member parent, XmlElement e)
        {
            foreach (XmlElement me in e.SelectNodes("M"))
            {
                Level l = h.Levels[parent.Level.Number + 1];
                string key = me.GetAttribute("Key");
                Member m = new Member { Hierarchy = h, Level = l, Parent = parent, Key = key, Name = me.HasAttribute("Name") ? me.GetAttribute("Name") : key };
                m.UniqueName = l.UniqueName + ".&" + Bracket(key);
                parent.Children.Add(m);
                Add(h, m);
                AddChildren(h, m, me);
            }
        }

        private static void Add(Hierarchy h, Member m)
        {
            m.Ordinal = h.Members.Count;
            h.Members.Add(m);
            m.Level.Members.Add(m);
        }

        public static string Bracket(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The sum of the fact rows whose members lie under the given coordinates (one regular member
        /// per hierarchy, the measure in slot 0); null when no fact row matches.
        /// </summary>
        public object Sum(Member[] coords)
        {
            int measure = coords[0].Measure;
            double sum = 0;
            bool any = false;
            for (int f = 0; f < FactMembers.Count; f++)
            {
                bool match = true;
                for (int i = 1; i < coords.Length && match; i++)
                    match = coords[i].IsSelfOrAncestorOf(FactMembers[f][i]);
                if (!match) continue;
                any = true;
                sum += FactValues[f][measure];
            }
            if (!any) return null;
            if (Measures[measure].IsInteger) return (int)sum;
            return sum;
        }
    }
}
