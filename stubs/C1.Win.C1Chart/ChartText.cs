// Stand-in for ComponentOne C1.Win.C1Chart: the stand-in's own plain text form of a chart
// layout (SaveChartToString / LoadChartFromString). One "Path=value" line per setting, e.g.
// "ChartArea.AxisY.Min=0", "ChartGroups[0].ChartData.SeriesList#=2" (item count) and
// "ChartGroups[0].ChartData.SeriesList[1].Y=1;2.5;3".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace C1.Win.C1Chart
{
    internal static class ChartText
    {
        internal const string Header = "C1Chart layout 1";
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        internal static string Save(IEnumerable<KeyValuePair<string, object>> roots)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Header).Append('\n');
            foreach (KeyValuePair<string, object> root in roots)
                Write(sb, root.Key, root.Value);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, string path, object obj)
        {
            ChartDataArray data = obj as ChartDataArray;
            if (data != null)
            {
                sb.Append(path).Append('=').Append(string.Join(";", data.values.Select(v => v.ToString("R", inv)))).Append('\n');
                return;
            }
            IChartList list = obj as IChartList;
            if (list != null)
            {
                sb.Append(path).Append("#=").Append(list.Count).Append('\n');
                for (int i = 0; i < list.Count; i++)
                    Write(sb, path + "[" + i + "]", list.GetItem(i));
                return;
            }
            ChartGroupsCollection groups = obj as ChartGroupsCollection;
            if (groups != null)
            {
                for (int i = 0; i < groups.Count; i++)
                    Write(sb, path + "[" + i + "]", groups[i]);
                return;
            }
            foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanRead)
                    continue;
                object value = p.GetValue(obj, null);
                if (IsModel(p.PropertyType))
                {
                    if (value != null)
                        Write(sb, path + "." + p.Name, value);
                }
                else if (p.CanWrite && p.GetSetMethod() != null && IsSimple(p.PropertyType))
                    sb.Append(path).Append('.').Append(p.Name).Append('=').Append(Format(value)).Append('\n');
            }
        }

        static bool IsModel(Type t)
        {
            return t.Namespace == typeof(ChartText).Namespace && t.IsClass;
        }

        static bool IsSimple(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Color) || t == typeof(Font)
                || t == typeof(Size) || t == typeof(Point) || t == typeof(double);
        }

        static string Format(object v)
        {
            if (v == null)
                return string.Empty;
            if (v is Color)
            {
                Color c = (Color)v;
                return c.A + "," + c.R + "," + c.G + "," + c.B;
            }
            if (v is Font)
            {
                Font f = (Font)v;
                return (f.OriginalFontName ?? f.FontFamily.Name) + "," + f.SizeInPoints.ToString(inv) + "," + f.Style;
            }
            if (v is Size)
                return ((Size)v).Width + "," + ((Size)v).Height;
            if (v is Point)
                return ((Point)v).X + "," + ((Point)v).Y;
            if (v is double)
                return ((double)v).ToString("R", inv);
            if (v is float)
                return ((float)v).ToString("R", inv);
            if (v is string)
                return ((string)v).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
            return Convert.ToString(v, inv);
        }

        /// <summary>Applies the lines of a saved layout to the (freshly reset) model.</summary>
        internal static void Load(string text, Func<string, object> root)
        {
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            if (lines.Length == 0 || lines[0].Trim() != Header)
                throw new FormatException("Not a chart layout saved by this chart.");
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                int eq = line.IndexOf('=');
                if (eq <= 0)
                    continue;
                string path = line.Substring(0, eq), value = line.Substring(eq + 1);
                bool count = path.EndsWith("#");
                if (count)
                    path = path.Substring(0, path.Length - 1);
                string[] segs = path.Split('.');
                string first = segs[0];
                int rootIndex = -1;
                if (first.EndsWith("]"))
                {
                    int b = first.IndexOf('[');
                    rootIndex = int.Parse(first.Substring(b + 1, first.Length - b - 2), inv);
                    first = first.Substring(0, b);
                }
                object obj = root(first);
                if (rootIndex >= 0)
                    obj = Item(obj, rootIndex);
                PropertyInfo last = null;
                object owner = null;
                for (int s = 1; s < segs.Length && obj != null; s++)
                {
                    string name = segs[s];
                    int index = -1;
                    int br = name.IndexOf('[');
                    if (br >= 0)
                    {
                        index = int.Parse(name.Substring(br + 1, name.Length - br - 2), inv);
                        name = name.Substring(0, br);
                    }
                    last = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                    if (last == null || last.GetIndexParameters().Length > 0)
                    {
                        obj = null;
                        break;
                    }
                    owner = obj;
                    if (s == segs.Length - 1 && index < 0 && !count)
                        break;
                    obj = last.GetValue(owner, null);
                    if (index >= 0)
                        obj = Item(obj, index);
                }
                if (obj == null)
                    continue;
                if (count)
                {
                    IChartList list = obj as IChartList;
                    if (list != null)
                    {
                        list.Clear();
                        for (int n = int.Parse(value, inv); n > 0; n--)
                            list.AddNewItem();
                    }
                }
                else if (last != null && last.PropertyType == typeof(ChartDataArray))
                {
                    ChartDataArray data = (ChartDataArray)last.GetValue(owner, null);
                    data.Clear();
                    foreach (string v in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        data.values.Add(double.Parse(v, inv));
                }
                else if (last != null && last.CanWrite && last.GetSetMethod() != null)
                    last.SetValue(owner, Parse(last.PropertyType, value), null);
            }
        }

        static object Item(object collection, int index)
        {
            IChartList list = collection as IChartList;
            if (list != null)
                return index < list.Count ? list.GetItem(index) : null;
            ChartGroupsCollection groups = collection as ChartGroupsCollection;
            if (groups != null)
                return index < groups.Count ? groups[index] : null;
            return null;
        }

        static object Parse(Type t, string v)
        {
            if (t == typeof(string))
                return Unescape(v);
            if (t.IsEnum)
                return Enum.Parse(t, v);
            if (t == typeof(Color))
            {
                int[] p = v.Split(',').Select(x => int.Parse(x, inv)).ToArray();
                return Color.FromArgb(p[0], p[1], p[2], p[3]);
            }
            if (t == typeof(Font))
            {
                string[] p = v.Split(',');
                FontStyle fs = (FontStyle)Enum.Parse(typeof(FontStyle), string.Join(",", p, 2, p.Length - 2));
                return new Font(p[0], float.Parse(p[1], inv), fs);
            }
            if (t == typeof(Size))
            {
                string[] p = v.Split(',');
                return new Size(int.Parse(p[0], inv), int.Parse(p[1], inv));
            }
            if (t == typeof(Point))
            {
                string[] p = v.Split(',');
                return new Point(int.Parse(p[0], inv), int.Parse(p[1], inv));
            }
            return Convert.ChangeType(v, t, inv);
        }

        static string Unescape(string v)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < v.Length; i++)
            {
                if (v[i] == '\\' && i + 1 < v.Length)
                {
                    i++;
                    sb.Append(v[i] == 'n' ? '\n' : v[i] == 'r' ? '\r' : v[i]);
                }
                else
                    sb.Append(v[i]);
            }
            return sb.ToString();
        }
    }
}
