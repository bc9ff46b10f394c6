using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    /// <summary>
    /// Edits the arguments of one design function (caption, measure, value, operator or order)
    /// and builds it again through MdxFactory.GenerateFunction, raising OnFunctionChanged with the
    /// new function.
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
            string hierarchy = initiator != null && initiator.Hierarchy != null ? initiator.Hierarchy.UniqueName : fTemplate.ExtendedProperties.GetValue<string>("hierarchy_un", null);
            MdxFactory factory = new MdxFactory(initiator);
            MdxDesignElement fx = factory.GenerateFunction(generateSetForEditPurpose, fTemplate.Type, axisElements, m, nudValue.Value,
                order ? op : "BDESC", order ? "=" : op, hierarchy, null);
            if (fx == null)
                return;
            if (!string.IsNullOrEmpty(tbCaption.Text) && tbCaption.Text != fTemplate.Caption)
                fx.Caption = tbCaption.Text;
            function = fx;
            if (OnFunctionChanged != null)
                OnFunctionChanged(fx);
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

        /// <summary>
        /// The measures of the cube behind the provider's analysis; the one the function uses, or
        /// else the first, is selected.
        /// </summary>
        private void FillMeasures()
        {
            cbMeasure.Items.Clear();
            PlayerReport report = provider != null ? provider.ActiveAnalysis as PlayerReport : null;
            IOlapStructure structure = report != null ? report.DataStructure as IOlapStructure : null;
            if (structure == null || structure.Cube == null)
                return;
            foreach (Measure m in structure.Cube.Measures)
                cbMeasure.Items.Add(m);
            MdxDesignElement numeric = function != null ? function.ExtendedProperties.GetValue<MdxDesignElement>("numeric_expression", null) : null;
            string used = numeric != null ? numeric.Code : null;
            foreach (Measure m in cbMeasure.Items)
                if (used != null && used.Contains(m.UniqueName))
                    cbMeasure.SelectedItem = m;
            if (cbMeasure.SelectedItem == null && cbMeasure.Items.Count > 0)
                cbMeasure.SelectedIndex = 0;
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
            btnApply = new Button() { Location = new Point(100, 160), Width = 100 };
            btnApply.Click += (s, e) => UpdateFunction();
            Controls.AddRange(new Control[] { lblFunction, lblCaption, tbCaption, lblMeasure, cbMeasure, lblValue, nudValue, lblOperator, cbOperator, btnApply });
            BackColor = Color.White;
            Size = new Size(340, 200);
        }
    }
}
