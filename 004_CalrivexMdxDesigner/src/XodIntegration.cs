using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Olap;
using CP3 = Calrivex.Lib.CP3;

// The XOD ("Visual Studio") variant of the designer: the XOD document it edits in the host's MDX
// editor tool window, the parts of that document the toolbar reads, and the add-in plumbing of
// the host. ReportDesignerControl's SetWindows, SetupControl, InvokeMethod and WndProc use them.

namespace Calrivex.MdxDesigner.XodIntegrationElements
{
    /// <summary>
    /// The kind of report a designer is set up for.
    /// </summary>
    public enum ReportDesignerTypeEnum
    {
        RD_TABLE,
        RD_DASH_BOARD
    }

    /// <summary>
    /// The control of the MDX editor tool window (created by its ProgId); it holds the XOD
    /// document editor.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Calrivex.MdxDesigner.MdxEditorControl")]
    public class MdxEditorControl : UserControl
    {
        public MdxEditorControl()
        {
            ParentControl = new XodDocumentEditor();
            ParentControl.Dock = DockStyle.Fill;
            Controls.Add(ParentControl);
        }

        public XodDocumentEditor ParentControl { get; private set; }
    }

    /// <summary>
    /// Editor of a XOD document: its MDX text, its tree of elements with the selected one, and
    /// the map shown for it.
    /// </summary>
    public class XodDocumentEditor : UserControl
    {
        readonly TextBox mdxText = new TextBox() { Multiline = true, Dock = DockStyle.Fill };

        /// <summary>The designer the document belongs to.</summary>
        public ReportDesignerControl parent;

        public XodDocumentEditor()
        {
            Root = new XodElement("document");
            Controls.Add(mdxText);
        }

        public XodElement Root { get; private set; }

        public XodElement SelectedNode { get; set; }

        public MapControl Map { get; set; }

        public XodElement GetSelectedNode()
        {
            return SelectedNode;
        }

        public TextBox GetMDXEditorControl()
        {
            return mdxText;
        }

        public C1ChartConfiguration GetConfigOfCurrentNode()
        {
            return SelectedNode.Config;
        }

        /// <summary>
        /// The node itself or its nearest ancestor of type T; null when there is none.
        /// </summary>
        public T GetParentOf<T>(XodElement node) where T : XodElement
        {
            for (XodElement n = node; n != null; n = n.Parent)
                if (n is T)
                    return (T)n;
            return null;
        }

        /// <summary>
        /// The members listed by the members element with the given id.
        /// </summary>
        public MemberId[] GetMemberIdFromGuid(string id)
        {
            MembersElement members = Root.Descendants().OfType<MembersElement>().FirstOrDefault(m => m.Id == id);
            return members == null ? new MemberId[0] : members.Members.ToArray();
        }

        public void InsertNodeAfter(XodElement node, XmlElement element)
        {
            XodElement parentNode = node.Parent ?? Root;
            parentNode.Children.Insert(parentNode.Children.IndexOf(node) + 1, XodElement.FromXml(element, parentNode));
        }

        public void MoveCaretTo(int position)
        {
            mdxText.SelectionStart = position;
            mdxText.SelectionLength = 0;
        }

        public Control getMapControl()
        {
            return Map;
        }
    }
}

namespace Calrivex.MdxDesigner
{
    /// <summary>
    /// An element of a XOD document: its name, attributes, children and the chart configuration
    /// the toolbar writes for it.
    /// </summary>
    public class XodElement
    {
        C1ChartConfiguration config;

        public XodElement(string name)
        {
            Name = name;
            Attributes = new Dictionary<string, string>();
            Children = new List<XodElement>();
        }

        public string Name { get; set; }
        public XodElement Parent { get; set; }
        public List<XodElement> Children { get; private set; }
        public Dictionary<string, string> Attributes { get; private set; }

        public C1ChartConfiguration Config
        {
            get { return config ?? (config = new C1ChartConfiguration()); }
        }

        public string this[string attribute]
        {
            get { string value; return Attributes.TryGetValue(attribute, out value) ? value : null; }
            set { Attributes[attribute] = value; }
        }

        public IEnumerable<XodElement> Descendants()
        {
            foreach (XodElement child in Children)
            {
                yield return child;
                foreach (XodElement d in child.Descendants())
                    yield return d;
            }
        }

        public static XodElement FromXml(XmlElement element, XodElement parent)
        {
            XodElement node = new XodElement(element.Name) { Parent = parent };
            foreach (XmlAttribute a in element.Attributes)
                node.Attributes[a.Name] = a.Value;
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
                node.Children.Add(FromXml(child, node));
            return node;
        }
    }

    /// <summary>
    /// An element that applies a calculation ("math") to its data: one of the CP3.Table* kinds.
    /// </summary>
    public class AttributeItemElement : XodElement
    {
        public AttributeItemElement(string name) : base(name)
        {
        }

        public object math;
    }

    /// <summary>
    /// A list of members picked in the document; Status 1 selects them, -1 selects the visible
    /// ones, anything else unselects.
    /// </summary>
    public class MembersElement : XodElement
    {
        public MembersElement(string id) : base("members")
        {
            Id = id;
            Members = new List<MemberId>();
        }

        public string Id { get; set; }
        public int Status { get; set; }
        public List<MemberId> Members { get; private set; }
    }

    /// <summary>
    /// A member named in a XOD document: its hierarchy and unique name.
    /// </summary>
    public class MemberId
    {
        public MemberId(string hierarchy, string uniqueName)
        {
            Hierarchy = hierarchy;
            UniqueName = uniqueName;
        }

        public string Hierarchy { get; private set; }
        public string UniqueName { get; private set; }

        public override bool Equals(object obj)
        {
            MemberId other = obj as MemberId;
            return other != null && other.Hierarchy == Hierarchy && other.UniqueName == UniqueName;
        }

        public override int GetHashCode()
        {
            return (Hierarchy ?? "").GetHashCode() ^ (UniqueName ?? "").GetHashCode();
        }
    }

    /// <summary>
    /// What the selected element of a XOD document asks for, read from its configuration: the
    /// legend (the "legend_position" value "side,layout", "(v)" for variable layouts, or "off"),
    /// a trend, and whether it is a table or a graph.
    /// </summary>
    public class Arguments
    {
        public XodIntegrationElements.XodDocumentEditor Document;
        public AttributeItemElement Element;

        string Legend
        {
            get { return Element == null ? null : Element.Config.GetValue<string>("legend_position"); }
        }

        string LegendPart(int i)
        {
            string[] parts = (Legend ?? "").Split(',');
            return parts.Length > i ? parts[i] : "";
        }

        public bool is_legend_hit { get { return !string.IsNullOrEmpty(Legend); } }
        public bool is_legend_off { get { return Legend == "off"; } }
        public bool is_legend_position_north { get { return LegendPart(0) == "north"; } }
        public bool is_legend_position_south { get { return LegendPart(0) == "south"; } }
        public bool is_legend_position_east { get { return LegendPart(0) == "east"; } }
        public bool is_legend_position_west { get { return LegendPart(0) == "west"; } }
        public bool is_legend_auto { get { return LegendPart(1) == "automatic"; } }
        public bool is_legend_vertical { get { return LegendPart(1) == "vertical"; } }
        public bool is_legend_horizontal { get { return LegendPart(1) == "horizontal"; } }
        public bool is_legend_vertical_variabel { get { return LegendPart(1) == "vertical(v)"; } }
        public bool is_legend_horizontal_variabel { get { return LegendPart(1) == "horizontal(v)"; } }
        public bool is_trend_hit { get { return Element != null && !string.IsNullOrEmpty(Element.Config.GetValue<string>("trend")); } }
        public bool is_table_hit { get { return Element != null && Element.Name == "table"; } }
        public bool is_graph_hit { get { return Element != null && Element.Name == "graph"; } }

        public EssbaseArgs asEssbaseArgs()
        {
            return new EssbaseArgs() { ServerFormat = (Element == null ? null : Element["server_format"]) ?? "" };
        }

        /// <summary>
        /// Makes the selected element a table (normal view) unless it already is one.
        /// </summary>
        public void ConvertToTable()
        {
            if (Element == null || is_table_hit)
                return;
            Element.Name = "table";
            if (!(Element.math is CP3.Args))
                Element.math = new CP3.TableNormal();
        }
    }

    /// <summary>
    /// Arguments of an Essbase connection: the server format code ("0" server, "1" local, "2"
    /// local short, "3" local short with decimals).
    /// </summary>
    public class EssbaseArgs
    {
        public string ServerFormat = "";
    }

    /// <summary>
    /// Settings common to every tabular element.
    /// </summary>
    public enum CommonProp
    {
        ConnectionInfo
    }

    /// <summary>
    /// A tabular element's settings, kept in its math arguments.
    /// </summary>
    public class TabularConfiguration
    {
        readonly CP3.Args args;

        TabularConfiguration(CP3.Args args)
        {
            this.args = args;
        }

        public static TabularConfiguration FromArgs(CP3.Args args)
        {
            return new TabularConfiguration(args);
        }

        public bool IsUnset(CommonProp property)
        {
            return !args.Values.ContainsKey(property.ToString());
        }

        public object this[CommonProp property]
        {
            get { object value; return args.Values.TryGetValue(property.ToString(), out value) ? value : null; }
            set { args.Values[property.ToString()] = value; }
        }
    }

    /// <summary>
    /// A report parameter as the XOD document stores it.
    /// </summary>
    public class Parameter
    {
        public enum ValueTypeEnum { SINGLE, COMPLEX }
        public enum ParameterClassEnum { GLOBAL, LOCAL }

        readonly ValueTypeEnum valueType;
        readonly string name, title, description, id;
        readonly ParameterClassEnum parameterClass;

        public Parameter(ValueTypeEnum valueType, string name, string title, string description, ParameterClassEnum parameterClass, string id)
        {
            this.valueType = valueType;
            this.name = name;
            this.title = title;
            this.description = description;
            this.parameterClass = parameterClass;
            this.id = id;
        }

        /// <summary>
        /// The parameter as a "parameter" element with one attribute per field.
        /// </summary>
        public XmlElement ToXmlElement()
        {
            XmlElement e = new XmlDocument().CreateElement("parameter");
            e.SetAttribute("id", id);
            e.SetAttribute("name", name);
            e.SetAttribute("title", title);
            e.SetAttribute("description", description);
            e.SetAttribute("value_type", valueType.ToString());
            e.SetAttribute("class", parameterClass.ToString());
            return e;
        }
    }

    /// <summary>
    /// A small dialog asking for one line of text.
    /// </summary>
    public static class InputBox
    {
        /// <summary>
        /// Shows the prompt with the current value; on OK the value is replaced by the text
        /// entered. With required set, OK stays disabled while the text is empty.
        /// </summary>
        public static DialogResult Show(string title, string prompt, ref string value, bool required)
        {
            using (Form form = new Form())
            {
                Label label = new Label() { Text = prompt, Left = 9, Top = 9, AutoSize = true };
                TextBox text = new TextBox() { Text = value, Left = 12, Top = 30, Width = 300 };
                Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, Left = 156, Top = 60 };
                Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 237, Top = 60 };
                if (required)
                {
                    ok.Enabled = text.Text.Length > 0;
                    text.TextChanged += (s, e) => ok.Enabled = text.Text.Length > 0;
                }
                form.Text = title;
                form.ClientSize = new Size(324, 95);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = false;
                form.Controls.AddRange(new Control[] { label, text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                    value = text.Text;
                return result;
            }
        }
    }

    /// <summary>
    /// Whether a map member is to be selected or unselected.
    /// </summary>
    public class GeoMemberEventArgs : EventArgs
    {
        public GeoMemberEventArgs(bool select)
        {
            Select = select;
        }

        public bool Select { get; private set; }
    }

    /// <summary>
    /// A measure shown on the map, with the type of its values.
    /// </summary>
    public class GeoMeasure
    {
        public GeoMeasure(string uniqueName, Type type)
        {
            UniqueName = uniqueName;
            Type = type;
        }

        public string UniqueName { get; private set; }
        public Type Type { get; private set; }
    }

    /// <summary>
    /// A measure of the navigation menu, written as "unique name|type name".
    /// </summary>
    public class NavigationMenuMeasure
    {
        public string UniqueName;
        public string Type;

        public static explicit operator NavigationMenuMeasure(string text)
        {
            string[] parts = text.Split('|');
            return new NavigationMenuMeasure() { UniqueName = parts[0], Type = parts.Length > 1 ? parts[1] : null };
        }
    }

    /// <summary>
    /// The map of a XOD document; RefreshMapData redraws it from the report's geo query.
    /// </summary>
    public class MapControl : UserControl
    {
        public void RefreshMapData()
        {
            Invalidate();
        }
    }

    /// <summary>
    /// Kinds of report a XOD module makes.
    /// </summary>
    public enum OlapReportType
    {
        Table,
        Map
    }

    /// <summary>
    /// A connection of the XOD connection list: its type and connection string.
    /// </summary>
    public class OlapConnectionDataRow : OlapConnectionData
    {
        public static readonly string EssbaseLocal = "EssbaseLocal";

        public string ConnectionType { get; set; }

        public string ConnectionString
        {
            get { return ConstructConnectionString(); }
        }
    }

    /// <summary>
    /// The query text of a report that changed, for the host's result window.
    /// </summary>
    public class EventArgsSQLQuery : EventArgs
    {
        public string QueryText { get; set; }
    }

    /// <summary>
    /// Actions the host asks of the add-in through InvokeMethod.
    /// </summary>
    public enum ActionsForInvoke
    {
        PING,
        ADDIN_EXIT,
        DESIGNER_CLOSING,
        DthemeColorChanged
    }

    /// <summary>
    /// Window messages the XOD editor sends the designer.
    /// </summary>
    public enum XODVMsgs
    {
        /// <summary>The MDX of the selected element changed (WM_APP + 1).</summary>
        ID_MSG_MDX_CHANGED = 0x8001
    }

    /// <summary>
    /// Add-in settings.
    /// </summary>
    public static class Settings
    {
        /// <summary>True when the add-in runs in Visual Studio 2008 or later, which has output panes.</summary>
        public static bool UseVS2008
        {
            get { return ActionsHandler.DTE != null; }
        }
    }

    /// <summary>
    /// The host and the add-in instance it loaded (set by Connect).
    /// </summary>
    public static class ActionsHandler
    {
        public static EnvDTE80.DTE2 DTE;
        public static EnvDTE.AddIn CalrivexAddInInstance;
    }

    /// <summary>
    /// The host's output window.
    /// </summary>
    public static class VS2008
    {
        /// <summary>
        /// The output pane of the given name, or null when the host has none.
        /// </summary>
        public static EnvDTE.OutputWindowPane GetCalrivexTabOrNull(string name)
        {
            if (ActionsHandler.DTE == null)
                return null;
            foreach (EnvDTE.OutputWindowPane pane in ActionsHandler.DTE.ToolWindows.OutputWindow.OutputWindowPanes)
                if (pane.Name == name)
                    return pane;
            return null;
        }
    }

    /// <summary>
    /// Creates the add-in's tool windows in the host.
    /// </summary>
    public class ToolWindowManager
    {
        static ToolWindowManager instance;

        public static ToolWindowManager GetInstance()
        {
            return instance ?? (instance = new ToolWindowManager());
        }

        /// <summary>
        /// Adds the "Result Window" output pane unless the host already has it.
        /// </summary>
        public void CreateCalrivexOutput()
        {
            if (VS2008.GetCalrivexTabOrNull("Result Window") == null)
                ActionsHandler.DTE.ToolWindows.OutputWindow.OutputWindowPanes.Add("Result Window");
        }
    }

    /// <summary>
    /// Selecting and unselecting a map member from the XOD document.
    /// </summary>
    public static class GeoMemberExtensions
    {
        public static void RaiseSelectMember(this Calrivex.Lib.Map.GeoMember member, GeoMemberEventArgs e)
        {
            member.IsSelected = e.Select;
        }

        public static void UnSelect(this Calrivex.Lib.Map.GeoMember member)
        {
            member.IsSelected = false;
        }
    }
}

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// A XOD module shown in a WinForms host, with its options.
    /// </summary>
    public class ModuleWinForms
    {
        public ModuleWinForms()
        {
            Options = new Dictionary<string, object>();
        }

        public Dictionary<string, object> Options { get; private set; }
    }
}

namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// Arguments of a table calculation of a XOD element; the Table* kinds say which one.
    /// </summary>
    public class Args
    {
        public Args()
        {
            Values = new Dictionary<string, object>();
        }

        public Dictionary<string, object> Values { get; private set; }
    }

    public class TableNormal : Args { }
    public class TableDissipartion : Args { }
    public class TableSum : Args { }
    public class TableSumColumns : Args { }
    public class TableSumRows : Args { }
    public class TablePercentInSerie : Args { }
    public class TableDifference : Args { }
    public class TableSabsent : Args { }
    public class TableRank : Args { }
    public class TableSubTotalRow : Args { }
    public class TablePercentInSet : Args { }
    public class TableMerge : Args { }

    /// <summary>
    /// The measures the map shows.
    /// </summary>
    public class GeoMeasureManager : Calrivex.Lib.Map.Global
    {
        public GeoMeasureManager()
        {
            Measures = new List<Calrivex.MdxDesigner.GeoMeasure>();
        }

        public List<Calrivex.MdxDesigner.GeoMeasure> Measures { get; private set; }
    }
}
