using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    /// <summary>
    /// Edits the arguments of one design function (caption, measure, value, operator or order,
    /// and the level or members its generator reads from its tuple) and builds it again through
    /// MdxFactory.GenerateFunction, raising OnFunctionChanged with the new function.
    /// </summary>
    [ToolboxItem(false)]
    public class MdxFunctionEditorControl : UserControl, ITranslatable
    {
        public delegate void FunctionChangedDelegate(MdxDesignElement function);

        public event FunctionChangedDelegate OnFunctionChanged;

        /// <summary>
        /// The function being edited, as it was handed in.
        /// </summary>
        public MdxDesignElement fTemplate;

        /// <summary>
        /// When set, the function is built on the axis set instead of a "{Set}" placeholder.
        /// </summary>
        public bool generateSetForEditPurpose;

        private static readonly string[] filterOperators = { "=", "<>", ">", "<", ">=", "<=" };
        private static readonly string[] orderDirections = { "BDESC", "BASC", "DESC", "ASC" };
        // The functions whose generators read a level, or members, of the hierarchy from the tuple.
        private static readonly MdxDesignElementTypeEnum[] levelFunctions = { MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate,
            MdxDesignElementTypeEnum.ElementFunctionParallelPeriods, MdxDesignElementTypeEnum.ElementParalleTimeElements, MdxDesignElementTypeEnum.HierarchyParalleTimeElements,
            MdxDesignElementTypeEnum.ElementFunctionDescendants, MdxDesignElementTypeEnum.ElementFunctionDrillDownLevel, MdxDesignElementTypeEnum.HierarchyDrillDownLevel,
            MdxDesignElementTypeEnum.ElementFunctionMeasureParallelInTime };
        private static readonly MdxDesignElementTypeEnum[] removeFunctions = { MdxDesignElementTypeEnum.AxisRemoveMembers,
            MdxDesignElementTypeEnum.HierarchyRemoveMembers, MdxDesignElementTypeEnum.ElementRemoveMembers };
        private static readonly MdxDesignElementTypeEnum[] memberFunctions = removeFunctions.Concat(new[] { MdxDesignElementTypeEnum.AxisIsolateMembers,
            MdxDesignElementTypeEnum.HierarchyIsolateMembers, MdxDesignElementTypeEnum.ElementIsolateMembers }).ToArray();

        private MdxDesignElement function;
        private IOlapElement initiator;
        private IAnalysisProvider provider;
        private IMdxDesignCollection axisElements;
        private Label lblFunction;
        private Label lblCaption;
        private TextBox tbCaption;
        private Label lblMeasure;
        private ComboBox cbMeasure;
        private Label lblValue;
        private NumericUpDown nudValue;
        private Label lblOperator;
        private ComboBox cbOperator;
        private Label lblLevel;
        private ComboBox cbLevel;
        private Label lblMembers;
        private CheckedListBox clbMembers;
        private Button btnApply;

        public MdxFunctionEditorControl()
        {
            InitializeComponent();
            ApplyTranslations();
            Enabled = false;
        }

        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new System.Globalization.CultureInfo(regionCode);
            lblCaption.Text = Language.WINCTRL_MdxFuncEdtrCtrl_Cptn;
            lblMeasure.Text = Language.WINCTRL_MdxFuncEdtrCtrl_Msr;
            lblValue.Text = Language.WINCTRL_MdxFuncEdtrCtrl_Val;
            lblOperator.Text = Language.WINCTRL_MdxFuncEdtrCtrl_Oprtr;
            lblLevel.Text = Language.WINCTRL_ElmntFndr_Lvls;
            lblMembers.Text = Language.WINCTRL_MdxFuncEdtrCtrl_Mmbrs;
            btnApply.Text = Language.WINCTRL_MdxFuncEdtrCtrl_Slct;
            ShowFunctionKind();
        }

        /// <summary>
        /// The function as last built, or as handed in when nothing was changed.
        /// </summary>
        [Browsable(false)]
        public MdxDesignElement Function
        {
            get { return function; }
        }

        /// <summary>
        /// Shows the function's arguments; without a function the editor is disabled.
        /// </summary>
        public void InitFunc(IOlapElement initiator, MdxDesignElement function, IAnalysisProvider provider, IMdxDesignCollection axisElements)
        {
            this.initiator = initiator;
            this.fTemplate = this.function = function;
            this.provider = provider;
            this.axisElements = axisElements;
            FillMeasures();
            FillLevelsAndMembers();
            Enabled = function != null;
            if (function == null)
            {
                tbCaption.Text = string.Empty;
                lblFunction.Text = string.Empty;
                return;
            }
            tbCaption.Text = function.Caption;
            decimal value = function.ExtendedProperties.GetValue<decimal>("value", 10m);
            nudValue.Value = Math.Max(nudValue.Minimum, Math.Min(nudValue.Maximum, value));
            bool order = IsOrder(function.Type);
            cbOperator.Items.Clear();
            cbOperator.Items.AddRange(order ? orderDirections : filterOperators);
            string op = function.ExtendedProperties.GetValue<string>(order ? "order_expression" : "filter_expression", null);
            cbOperator.SelectedItem = op != null && cbOperator.Items.Contains(op) ? op : cbOperator.Items[0];
            ShowFunctionKind();
        }

        /// <summary>
        /// Same as InitFunc, then builds the function at once, so an edit left on the previous tree
        /// selection is written back.
        /// </summary>
        public void InitFuncEditTreeViewSelection(IOlapElement initiator, MdxDesignElement function, IAnalysisProvider provider, IMdxDesignCollection axisElements)
        {
            InitFunc(initiator, function, provider, axisElements);
            UpdateFunction();
        }

        /// <summary>
        /// Builds the function again from the edited arguments and hands it on.
        /// </summary>
        public void UpdateFunction()
        {
            if (fTemplate == null || axisElements == null)
                return;
            Measure m = cbMeasure.SelectedItem as Measure;
            string op = cbOperator.SelectedItem as string;
            bool order = IsOrder(fTemplate.Type);
            MdxDesignCollection tuple = new MdxDesignCollection();
            if (levelFunctions.Contains(fTemplate.Type) && cbLevel.SelectedItem != null)
                tuple.Add(new MdxDesignElement((Level)cbLevel.SelectedItem));
            foreach (Member member in clbMembers.CheckedItems)
                tuple.Add(new MdxDesignElement(member));
            // Remove writes "CurrentMember IS" for every element of its tuple, the measure's too, so
            // it is handed the chosen members alone.
            if (m != null && (!removeFunctions.Contains(fTemplate.Type) || tuple.Count == 0))
                tuple.Add(new MdxDesignElement(m));
            MdxFactory factory = new MdxFactory(initiator);
            MdxDesignElement fx = factory.GenerateFunction(generateSetForEditPurpose, fTemplate.Type, axisElements, tuple, nudValue.Value,
                order ? op : "BDESC", order ? "=" : op, HierarchyUniqueName, null, null);
            if (fx == null)
                return;
            if (!string.IsNullOrEmpty(tbCaption.Text) && tbCaption.Text != fTemplate.Caption)
                fx.Caption = tbCaption.Text;
            function = fx;
            if (OnFunctionChanged != null)
                OnFunctionChanged(fx);
        }

        /// <summary>
        /// The unique name of the function's hierarchy.
        /// </summary>
        private string HierarchyUniqueName
        {
            get { return initiator != null && initiator.Hierarchy != null ? initiator.Hierarchy.UniqueName : fTemplate.ExtendedProperties.GetValue<string>("hierarchy_un", null); }
        }

        private static bool IsOrder(MdxDesignElementTypeEnum t)
        {
            return t == MdxDesignElementTypeEnum.AxisOrder || t == MdxDesignElementTypeEnum.AxisOrderByHierarchy
                || t == MdxDesignElementTypeEnum.HierarchyOrder || t == MdxDesignElementTypeEnum.HierarchyOrderByHierarchy || t == MdxDesignElementTypeEnum.HierarchyOrderByAlphabet
                || t == MdxDesignElementTypeEnum.ElementOrder || t == MdxDesignElementTypeEnum.ElementOrderByHierarchy || t == MdxDesignElementTypeEnum.ElementOrderByAlphabet;
        }

        private void ShowFunctionKind()
        {
            if (fTemplate == null)
                return;
            string kind = fTemplate.Type < MdxDesignElementTypeEnum.HierarchyFunction ? Language.WINCTRL_MdxFuncEdtrCtrl_AxsFunIs
                : fTemplate.Type < MdxDesignElementTypeEnum.ElementFunction ? Language.WINCTRL_MdxFuncEdtrCtrl_HrcFunIs
                : Language.WINCTRL_MdxFuncEdtrCtrl_ElmFunIs;
            lblFunction.Text = string.Format("{0} {1}", kind, fTemplate.Caption);
        }

        private PlayerReport Report
        {
            get { return provider != null ? provider.ActiveAnalysis as PlayerReport : null; }
        }

        private Cube Cube
        {
            get { IOlapStructure structure = Report != null ? Report.DataStructure as IOlapStructure : null; return structure != null ? structure.Cube : null; }
        }

        /// <summary>
        /// The measures of the cube behind the provider's analysis; the one the function uses, or
        /// else the first, is selected.
        /// </summary>
        private void FillMeasures()
        {
            cbMeasure.Items.Clear();
            if (Cube == null)
                return;
            foreach (Measure m in Cube.Measures)
                cbMeasure.Items.Add(m);
            MdxDesignElement numeric = function != null ? function.ExtendedProperties.GetValue<MdxDesignElement>("numeric_expression", null) : null;
            string used = numeric != null ? numeric.Code : null;
            foreach (Measure m in cbMeasure.Items)
                if (used != null && used.Contains(m.UniqueName))
                    cbMeasure.SelectedItem = m;
            if (cbMeasure.SelectedItem == null && cbMeasure.Items.Count > 0)
                cbMeasure.SelectedIndex = 0;
        }

        /// <summary>
        /// For the functions that read them, the levels of the function's hierarchy (of the cube's
        /// Time dimension for a measure, of the axis' hierarchies for an axis function) or the
        /// members of its levels, found as the cube browser finds them; those in the function's
        /// tuple are selected.
        /// </summary>
        private void FillLevelsAndMembers()
        {
            cbLevel.Items.Clear();
            clbMembers.Items.Clear();
            bool levels = function != null && levelFunctions.Contains(function.Type), members = function != null && memberFunctions.Contains(function.Type);
            lblLevel.Visible = cbLevel.Visible = levels;
            lblMembers.Visible = clbMembers.Visible = members;
            if (!levels && !members || Cube == null)
                return;
            IEnumerable<Hierarchy> hierarchies = function.Type == MdxDesignElementTypeEnum.ElementFunctionMeasureParallelInTime
                ? Cube.Dimensions.Where(d => d.Type == DimensionTypeEnum.Time).SelectMany(d => d.Hierarchies)
                : (function.Type < MdxDesignElementTypeEnum.HierarchyFunction ? axisElements.Select(e => e.Hierarchy.UniqueName).Distinct() : new[] { HierarchyUniqueName }).Select(Cube.FindHierarchyByUniqueName);
            IMdxDesignCollection tuple = function.ExtendedProperties.GetValue<IMdxDesignCollection>("numeric_set_tuple", null);
            List<string> chosen = tuple != null ? tuple.Select(e => e.UniqueName).ToList() : new List<string>();
            foreach (Level l in hierarchies.Where(h => h != null).SelectMany(h => h.Levels))
                if (levels)
                {
                    cbLevel.Items.Add(l);
                    if (chosen.Contains(l.UniqueName))
                        cbLevel.SelectedItem = l;
                }
                else
                    foreach (Member member in Report.Query.Provider.Find(ElementFinderView.Members, ElementFinderFunction.All, "1000", string.Empty, QueryParameterItemType.MemberUniqueName, l).OfType<Member>())
                        clbMembers.Items.Add(member, chosen.Contains(member.UniqueName));
        }

        private void InitializeComponent()
        {
            lblFunction = new Label() { Location = new Point(8, 8), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            lblCaption = new Label() { Location = new Point(8, 40), AutoSize = true };
            tbCaption = new TextBox() { Location = new Point(100, 37), Width = 220 };
            lblMeasure = new Label() { Location = new Point(8, 70), AutoSize = true };
            cbMeasure = new ComboBox() { Location = new Point(100, 67), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Caption" };
            lblValue = new Label() { Location = new Point(8, 100), AutoSize = true };
            nudValue = new NumericUpDown() { Location = new Point(100, 97), Width = 100, Minimum = -1000000000, Maximum = 1000000000, DecimalPlaces = 2 };
            lblOperator = new Label() { Location = new Point(8, 130), AutoSize = true };
            cbOperator = new ComboBox() { Location = new Point(100, 127), Width = 100, DropDownStyle = ComboBoxStyle.DropDownList };
            lblLevel = new Label() { Location = new Point(340, 40), AutoSize = true };
            cbLevel = new ComboBox() { Location = new Point(340, 57), Width = 210, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Caption" };
            lblMembers = new Label() { Location = new Point(340, 90), AutoSize = true };
            clbMembers = new CheckedListBox() { Location = new Point(340, 107), Size = new Size(210, 150), CheckOnClick = true, DisplayMember = "Caption" };
            btnApply = new Button() { Location = new Point(100, 160), Width = 100 };
            btnApply.Click += (s, e) => UpdateFunction();
            Controls.AddRange(new Control[] { lblFunction, lblCaption, tbCaption, lblMeasure, cbMeasure, lblValue, nudValue, lblOperator, cbOperator, lblLevel, cbLevel, lblMembers, clbMembers, btnApply });
            BackColor = Color.White;
            Size = new Size(340, 200);
        }
    }
}
