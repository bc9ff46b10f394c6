using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Finders
{
    /// <summary>
    /// Tree of the cube behind the provider's selected analysis: measures, time and standard
    /// dimensions with their hierarchies and levels, members loaded when a level or member is
    /// opened, and named sets. Which kinds show is set by BrowsableTypes. Nodes can be dragged
    /// (as their element) onto the designer lists and the MDX editor.
    /// </summary>
    [ToolboxItem(false)]
    public class CubeBrowserControl : UserControl, ITranslatable
    {
        private const string LimitMembers = "1000";

        public event ElementSelected OnElementSelected;
        public event ElementDoubleClick OnElementDoubleClick;

        private ToolStrip ts;
        private ToolStripLabel tlCaption;
        private ToolStripButton tbReload;
        private TreeView tree;
        private BrowsabeElemetTypeEnum browsableTypes = BrowsabeElemetTypeEnum.All;
        private IAnalysisProvider provider;
        private Hierarchy onlyHierarchy;
        private bool onlyTimes;
        private bool removeUsedHierarchies;

        public CubeBrowserControl()
        {
            ts = new ToolStrip() { GripStyle = ToolStripGripStyle.Hidden };
            tlCaption = new ToolStripLabel();
            tbReload = new ToolStripButton() { Alignment = ToolStripItemAlignment.Right };
            ts.Items.AddRange(new ToolStripItem[] { tlCaption, tbReload });
            tbReload.Click += (s, e) => Reload();
            tree = new TreeView() { Dock = DockStyle.Fill, HideSelection = false };
            tree.BeforeExpand += tree_BeforeExpand;
            tree.AfterSelect += (s, e) => RaiseElementSelected();
            tree.AfterCheck += (s, e) => RaiseElementSelected();
            tree.NodeMouseDoubleClick += (s, e) => { if (OnElementDoubleClick != null && e.Node.Tag is IOlapElement) OnElementDoubleClick((IOlapElement)e.Node.Tag); };
            tree.ItemDrag += (s, e) => { TreeNode n = (TreeNode)e.Item; if (n.Tag is IOlapElement) tree.DoDragDrop(n.Tag, DragDropEffects.Copy | DragDropEffects.Move); };
            Controls.Add(tree);
            Controls.Add(ts);
            ApplyTranslations();
            Clear();
        }

        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new System.Globalization.CultureInfo(regionCode);
            tlCaption.Text = Language.WINCTRL_CbBrwsCtrl_TlStrpTxt;
            tbReload.Text = Language.WINCTRL_CbBrwsCtrl_RldCbSch;
        }

        #region Properties

        /// <summary>
        /// The kinds of elements the tree shows.
        /// </summary>
        public BrowsabeElemetTypeEnum BrowsableTypes
        {
            get { return browsableTypes; }
            set { browsableTypes = value; }
        }

        /// <summary>
        /// The checked elements, then the selected one, which therefore comes last.
        /// </summary>
        [Browsable(false)]
        public List<IOlapElement> SelectedElements
        {
            get
            {
                List<IOlapElement> l = new List<IOlapElement>();
                CollectChecked(tree.Nodes, l);
                if (tree.SelectedNode != null && tree.SelectedNode.Tag is IOlapElement)
                {
                    IOlapElement e = (IOlapElement)tree.SelectedNode.Tag;
                    l.Remove(e);
                    l.Add(e);
                }
                return l;
            }
        }

        #endregion

        #region Showing the structure

        public void ShowStructure(IAnalysisProvider provider, BrowsabeElemetTypeEnum types)
        {
            Show(provider, types, null, false, false);
        }

        /// <summary>
        /// Shows only the given hierarchy (all of it when null).
        /// </summary>
        public void ShowStructure(IAnalysisProvider provider, BrowsabeElemetTypeEnum types, Hierarchy hierarchy)
        {
            Show(provider, types, hierarchy, false, false);
        }

        /// <summary>
        /// Leaves out the hierarchies the report already has on its axes.
        /// </summary>
        public void ShowStructureRemoveHierachies(IAnalysisProvider provider, BrowsabeElemetTypeEnum types)
        {
            Show(provider, types, null, false, true);
        }

        /// <summary>
        /// Shows only the time dimensions, or only the given hierarchy when there is one.
        /// </summary>
        public void ShowStructureTimes(IAnalysisProvider provider, BrowsabeElemetTypeEnum types, Hierarchy hierarchy)
        {
            Show(provider, types, hierarchy, true, false);
        }

        public void Clear()
        {
            tree.Nodes.Clear();
            tree.Nodes.Add(Language.WINCTRL_CbBrwsCtrl_NthngToDsly);
        }

        private void Show(IAnalysisProvider provider, BrowsabeElemetTypeEnum types, Hierarchy hierarchy, bool times, bool removeUsed)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => Show(provider, types, hierarchy, times, removeUsed)));
                return;
            }
            this.provider = provider;
            this.browsableTypes = types;
            this.onlyHierarchy = hierarchy;
            this.onlyTimes = times;
            this.removeUsedHierarchies = removeUsed;
            Fill();
        }

        private void Reload()
        {
            Report report = Report;
            if (report != null)
                report.CubeSchema = null;
            Fill();
        }

        private Report Report
        {
            get
            {
                if (provider == null)
                    return null;
                return (provider.SelectedAnalysis ?? provider.ActiveAnalysis) as Report;
            }
        }

        private bool Has(BrowsabeElemetTypeEnum t)
        {
            return (browsableTypes & t) == t;
        }

        /// <summary>
        /// Builds the tree from the structure of the report's last result, or from the cube schema
        /// when it has not run yet. A report with no connection (a new dashboard panel) has no cube.
        /// </summary>
        private void Fill()
        {
            Report report = Report;
            if (report == null || report.Connection == null)
            {
                Clear();
                return;
            }
            Cube cube = null;
            IOlapStructure structure = ((PlayerReport)report).DataStructure as IOlapStructure;
            try
            {
                cube = structure != null && structure.Cube != null && structure.Cube.Dimensions.Count > 0 ? structure.Cube : new CubeFactory().CreateCube(report);
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            if (cube == null)
            {
                Clear();
                return;
            }

            List<string> used = new List<string>();
            if (removeUsedHierarchies && structure != null)
                foreach (Coords axis in new[] { structure.Axis0Hierarchies, structure.Axis1Hierarchies })
                    if (axis != null)
                        foreach (Coord c in axis)
                            used.Add(c.Hierarchy);

            tree.BeginUpdate();
            tree.Nodes.Clear();
            tree.CheckBoxes = false;
            if (Has(BrowsabeElemetTypeEnum.Measure) && onlyHierarchy == null && !onlyTimes)
            {
                TreeNode measures = tree.Nodes.Add(Language.WINCTRL_CbBrwsCtrl_Msrs);
                foreach (Measure m in cube.Measures)
                    measures.Nodes.Add(NodeOf(m));
                tree.CheckBoxes = browsableTypes == BrowsabeElemetTypeEnum.Measure;
            }
            if (Has(BrowsabeElemetTypeEnum.Dimension) || Has(BrowsabeElemetTypeEnum.Hierarchy))
            {
                TreeNode time = new TreeNode(Language.WINCTRL_CbBrwsCtrl_TmDim);
                TreeNode standard = new TreeNode(Language.WINCTRL_CbBrwsCtrl_StdDim);
                foreach (Dimension d in cube.Dimensions)
                {
                    if (d.Type == DimensionTypeEnum.Measure)
                        continue;
                    if (onlyTimes && onlyHierarchy == null && d.Type != DimensionTypeEnum.Time)
                        continue;
                    TreeNode dn = NodeOf(d);
                    foreach (Hierarchy h in d.Hierarchies)
                    {
                        if (used.Contains(h.UniqueName))
                            continue;
                        if (onlyHierarchy != null && h.UniqueName != onlyHierarchy.UniqueName)
                            continue;
                        TreeNode hn = NodeOf(h);
                        if (Has(BrowsabeElemetTypeEnum.Level))
                            foreach (Level l in h.Levels)
                            {
                                TreeNode ln = NodeOf(l);
                                if (Has(BrowsabeElemetTypeEnum.Member) || Has(BrowsabeElemetTypeEnum.MemberOnExpand))
                                    ln.Nodes.Add(new TreeNode(Language.WINCTRL_CbBrwsCtrl_LdMem));
                                hn.Nodes.Add(ln);
                            }
                        dn.Nodes.Add(hn);
                    }
                    if (dn.Nodes.Count > 0)
                        (d.Type == DimensionTypeEnum.Time ? time : standard).Nodes.Add(dn);
                }
                if (time.Nodes.Count > 0)
                    tree.Nodes.Add(time);
                if (standard.Nodes.Count > 0)
                    tree.Nodes.Add(standard);
            }
            if (Has(BrowsabeElemetTypeEnum.Cube) && cube.Sets != null && cube.Sets.Count > 0 && onlyHierarchy == null && !onlyTimes)
            {
                TreeNode sets = tree.Nodes.Add(Language.WINCTRL_CbBrwsCtrl_NmStInnQry);
                foreach (Set s in cube.Sets)
                    sets.Nodes.Add(NodeOf(s));
            }
            if (tree.Nodes.Count == 0)
                tree.Nodes.Add(Language.WINCTRL_CbBrwsCtrl_NthngToDsly);
            else
                tree.Nodes[0].Expand();
            tree.EndUpdate();
        }

        private static TreeNode NodeOf(IOlapElement e)
        {
            return new TreeNode(string.IsNullOrEmpty(e.Caption) ? e.Name : e.Caption) { Tag = e, ToolTipText = e.UniqueName };
        }

        /// <summary>
        /// The members of a level, or the children of a member, are read from the report's data
        /// provider the first time the node opens.
        /// </summary>
        private void tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode node = e.Node;
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null || !(node.Tag is Level || node.Tag is Member))
                return;
            Report report = Report;
            if (report == null)
                return;
            Cursor = Cursors.WaitCursor;
            try
            {
                IDataProvider dp = ((PlayerReport)report).Query.Provider;
                List<ISubParticle> members = node.Tag is Level
                    ? dp.Find(ElementFinderView.Members, ElementFinderFunction.All, LimitMembers, string.Empty, QueryParameterItemType.MemberUniqueName, node.Tag)
                    : dp.FindChildren(ElementFinderView.Members, ElementFinderFunction.All, LimitMembers, string.Empty, QueryParameterItemType.ChildMemberUniqueName, node.Tag);
                node.Nodes.Clear();
                if (members != null)
                    foreach (ISubParticle p in members)
                    {
                        Member m = p as Member;
                        if (m == null)
                            continue;
                        TreeNode mn = NodeOf(m);
                        if (m.ChildCount > 0)
                            mn.Nodes.Add(new TreeNode(Language.WINCTRL_CbBrwsCtrl_LdChldrn));
                        node.Nodes.Add(mn);
                    }
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion

        private static void CollectChecked(TreeNodeCollection nodes, List<IOlapElement> l)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Checked && n.Tag is IOlapElement)
                    l.Add((IOlapElement)n.Tag);
                CollectChecked(n.Nodes, l);
            }
        }

        private void RaiseElementSelected()
        {
            if (OnElementSelected != null)
                OnElementSelected();
        }
    }
}
