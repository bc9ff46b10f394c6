using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Forms;

namespace Calrivex.Lib.WinControls.Designer
{
    /// <summary>
    /// The element designer of a report whose query is generated from design elements: one list
    /// each for the columns, the rows and the filter. Cube elements dropped on a list, or items
    /// moved between the lists (or onto Delete), change the query's structure; Run (or Auto Run
    /// after each change) queries the report again.
    /// </summary>
    [ToolboxItem(false)]
    public class MdxElementListControl : UserControl, ITranslatable
    {
        private ToolStrip tsDesigner;
        private ToolStripLabel tlDesigner;
        private ToolStripButton tbRun;
        private ToolStripButton tbAutoRun;
        private ToolStripButton tiDelete;
        private MdxElementListView axis0Ctrl;
        private MdxElementListView axis1Ctrl;
        private MdxElementListView whereCtrl;
        private IAnalysisProvider provider;
        private IAnalysis analysis;

        public MdxElementListControl()
        {
            tsDesigner = new ToolStrip() { GripStyle = ToolStripGripStyle.Hidden, AllowDrop = true };
            tlDesigner = new ToolStripLabel();
            tbRun = new ToolStripButton();
            tbAutoRun = new ToolStripButton() { CheckOnClick = true, Checked = true };
            tiDelete = new ToolStripButton() { Name = "tiDelete", Alignment = ToolStripItemAlignment.Right };
            tsDesigner.Items.AddRange(new ToolStripItem[] { tlDesigner, tbRun, tbAutoRun, tiDelete });
            tbRun.Click += (s, e) => Run();
            axis0Ctrl = new MdxElementListView() { Dock = DockStyle.Top };
            axis1Ctrl = new MdxElementListView() { Dock = DockStyle.Fill };
            whereCtrl = new MdxElementListView() { Dock = DockStyle.Bottom };
            foreach (MdxElementListView v in new[] { axis0Ctrl, axis1Ctrl, whereCtrl })
            {
                v.List.DragEnter += list_DragOver;
                v.List.DragOver += list_DragOver;
                v.List.DragDrop += list_DragDrop;
                v.OnElementsChanged += (s, elements) => Changed();
                v.OnManageFunctions += list_OnManageFunctions;
            }
            tsDesigner.DragEnter += list_DragOver;
            tsDesigner.DragOver += list_DragOver;
            tsDesigner.DragDrop += list_DragDrop;
            Controls.Add(axis1Ctrl);
            Controls.Add(new Splitter() { Dock = DockStyle.Bottom });
            Controls.Add(whereCtrl);
            Controls.Add(new Splitter() { Dock = DockStyle.Top });
            Controls.Add(axis0Ctrl);
            Controls.Add(tsDesigner);
            Resize += (s, e) => axis0Ctrl.Height = whereCtrl.Height = Math.Max(40, (Height - tsDesigner.Height) / 3);
            ApplyTranslations();
            Clear();
        }

        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new System.Globalization.CultureInfo(regionCode);
            tlDesigner.Text = Language.WINCTRL_MdxEleLstCtrl_tsDesignerTxt;
            tbRun.Text = Language.WINCTRL_MdxEleLstCtrl_tbRunTxt;
            tbRun.ToolTipText = Language.WINCTRL_MdxEleLstCtrl_tbRunToolTip;
            tbAutoRun.Text = Language.WINCTRL_MdxEleLstCtrl_tbAutoRnTxt;
            tiDelete.Text = Language.GLBL_Delete;
            axis0Ctrl.Caption = Language.GLBL_Columns;
            axis1Ctrl.Caption = Language.GLBL_Rows;
            whereCtrl.Caption = Language.GLBL_Filter;
            foreach (MdxElementListView v in new[] { axis0Ctrl, axis1Ctrl, whereCtrl })
                v.ApplyTranslations(regionCode);
        }

        #region Properties

        public MdxElementListView Axis0Ctrl
        {
            get { return axis0Ctrl; }
        }

        public MdxElementListView Axis1Ctrl
        {
            get { return axis1Ctrl; }
        }

        public MdxElementListView WhereCtrl
        {
            get { return whereCtrl; }
        }

        /// <summary>
        /// The lists follow the provider's selected analysis.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysisProvider AnalysisProvider
        {
            get { return provider; }
            set
            {
                if (provider != null)
                    provider.OnSelectedAnalysisChanged -= provider_OnSelectedAnalysisChanged;
                provider = value;
                if (provider != null)
                {
                    provider.OnSelectedAnalysisChanged += provider_OnSelectedAnalysisChanged;
                    provider_OnSelectedAnalysisChanged(provider, provider.SelectedAnalysis);
                }
            }
        }

        /// <summary>
        /// The analysis designed here. Setting a window that provides analyses follows it instead.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IExecutableObject Executable
        {
            get { return analysis; }
            set
            {
                if (value is IAnalysisProvider)
                    AnalysisProvider = (IAnalysisProvider)value;
                else
                    Initialize(value as IAnalysis);
            }
        }

        private GeneratedMdx Query
        {
            get
            {
                IQueryCommandProvider p = analysis as IQueryCommandProvider;
                return p != null ? p.QueryCommand as GeneratedMdx : null;
            }
        }

        #endregion

        private void provider_OnSelectedAnalysisChanged(object sender, IAnalysis a)
        {
            if (InvokeRequired)
                BeginInvoke(new SelectedAnalysisChanged(provider_OnSelectedAnalysisChanged), sender, a);
            else
                Initialize(a);
        }

        /// <summary>
        /// Lists the design elements of the analysis's query; a query that is not designed from
        /// elements leaves the lists empty and disabled.
        /// </summary>
        public void Initialize(IAnalysis a)
        {
            analysis = a;
            GeneratedMdx q = Query;
            if (q == null || q.Structure == null)
            {
                Clear();
                analysis = a;
                return;
            }
            axis0Ctrl.Elements = q.Structure.Axis0;
            axis0Ctrl.AxisFunctions = q.Structure.Axis0Functions;
            axis0Ctrl.HierarchyFunctions = q.Structure.Axis0HierarchyFunctions;
            axis1Ctrl.Elements = q.Structure.Axis1;
            axis1Ctrl.AxisFunctions = q.Structure.Axis1Functions;
            axis1Ctrl.HierarchyFunctions = q.Structure.Axis1HierarchyFunctions;
            whereCtrl.Elements = q.Structure.Where;
            whereCtrl.AxisFunctions = q.Structure.WhereFunctions;
            whereCtrl.HierarchyFunctions = q.Structure.WhereHierarchyFunctions;
            Enabled = true;
        }

        public void Clear()
        {
            analysis = null;
            foreach (MdxElementListView v in new[] { axis0Ctrl, axis1Ctrl, whereCtrl })
            {
                v.Elements = null;
                v.AxisFunctions = null;
                v.HierarchyFunctions = null;
            }
            Enabled = false;
        }

        #region Drag and drop

        private void list_DragOver(object sender, DragEventArgs e)
        {
            MdxElementListOperationCalculator calc = new MdxElementListOperationCalculator(this, sender, e);
            e.Effect = calc.DragEffect;
        }

        /// <summary>
        /// Carries out what the calculator worked out for the drop: add, move or reorder, or
        /// delete for a drop on the toolbar.
        /// </summary>
        private void list_DragDrop(object sender, DragEventArgs e)
        {
            MdxElementListOperationCalculator calc = new MdxElementListOperationCalculator(this, sender, e);
            if (Query == null || calc.OperationType == MdxElementListOperationCalculator.OperationTypeEnum.None || calc.DragEffect == DragDropEffects.None)
                return;

            List<IOlapElement> dragged = calc.SourceElements_Dragged;
            MdxElementListView source = calc.SourceListView != null ? calc.SourceListView.Parent as MdxElementListView : null;
            MdxElementListView destination = calc.DestinationMdxElementListView;

            if (calc.OperationType != MdxElementListOperationCalculator.OperationTypeEnum.AddFromExternal && source != null)
                source.Remove(dragged);

            if (destination != null)
            {
                int index = calc.DestinationIndex;
                if (index >= 0 && calc.DropPosition == MdxElementListOperationCalculator.DropPositionEnum.After)
                    index++;
                if (source == destination && calc.SourceIndexes.Count > 0 && calc.SourceIndexes[0] < index)
                    index -= dragged.Count;
                destination.Insert(Math.Min(index, destination.Elements.Count), dragged);
            }
            Changed();
        }

        #endregion

        /// <summary>
        /// Edits the functions of a list's axis in the functions window, as the MDX editor's element
        /// list does; true when the window is confirmed.
        /// </summary>
        private bool list_OnManageFunctions(MdxElementListView sender, IOlapElement initiator)
        {
            MdxStructure structure = new MdxStructure();
            structure.Axis1 = sender.Elements;
            structure.Axis1Functions = sender.AxisFunctions;
            structure.Axis1HierarchyFunctions = sender.HierarchyFunctions;
            FrmManageMdxFunctions frm = new FrmManageMdxFunctions(provider, initiator, structure, true);
            return frm.ShowDialog(sender) == DialogResult.OK;
        }

        private void Changed()
        {
            if (tbAutoRun.Checked)
                Run();
        }

        /// <summary>
        /// Queries the analysis again with its changed structure, in the window of the provider.
        /// </summary>
        public void Run()
        {
            if (analysis == null || Query == null)
                return;
            if (axis0Ctrl.Elements.Count == 0)
            {
                MessageBox.Show(this, Language.WINCTRL_MdxEleLstCtrl_Msg02, Language.WINCTRL_MdxEleLstCtrl_MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            analysis.Settings["mdx_source"] = "designer";
            RENDARA.Enqueue(new RequeryCommand(analysis, provider));
        }
    }
}
