namespace Calrivex.Lib.WinControls.Chart.Mini
{
    partial class MiniGraphConfiguration : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiniGraphConfiguration));
            this.tbCtrlMGSettings = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.grpbxGraphSpec = new System.Windows.Forms.GroupBox();
            this.grpbxPin = new System.Windows.Forms.GroupBox();
            this.ckbxRelativeSize = new System.Windows.Forms.CheckBox();
            this.grpbxNumeric = new System.Windows.Forms.GroupBox();
            this.rbtnSum = new System.Windows.Forms.RadioButton();
            this.rbtnLast = new System.Windows.Forms.RadioButton();
            this.rbtnFirst = new System.Windows.Forms.RadioButton();
            this.grpbxDataBar = new System.Windows.Forms.GroupBox();
            this.ckbxValAndPercent = new System.Windows.Forms.CheckBox();
            this.grpbxInformation = new System.Windows.Forms.GroupBox();
            this.ckbxShowExceptions = new System.Windows.Forms.CheckBox();
            this.ckbxMinMaxDots = new System.Windows.Forms.CheckBox();
            this.ckbxShowNegative = new System.Windows.Forms.CheckBox();
            this.grpbxPresentation = new System.Windows.Forms.GroupBox();
            this.ckbxInvertAxis = new System.Windows.Forms.CheckBox();
            this.ckbxSpread = new System.Windows.Forms.CheckBox();
            this.ckbxStacked = new System.Windows.Forms.CheckBox();
            this.grpbxBehavior = new System.Windows.Forms.GroupBox();
            this.ckbxMergeColumns = new System.Windows.Forms.CheckBox();
            this.ckbxMaxY = new System.Windows.Forms.CheckBox();
            this.ckbxMergeRows = new System.Windows.Forms.CheckBox();
            this.grpbxMain = new System.Windows.Forms.GroupBox();
            this.csSingleSerieColor = new Calrivex.Lib.WinControls.Chart.Mini.ColorSelector();
            this.cbxGraphType = new System.Windows.Forms.ComboBox();
            this.ckbxSingleSerieColor = new System.Windows.Forms.CheckBox();
            this.lblGraphType = new System.Windows.Forms.Label();
            this.tpClrGrd = new System.Windows.Forms.TabPage();
            this.grpbxMisc = new System.Windows.Forms.GroupBox();
            this.ckbxKTrans3 = new System.Windows.Forms.CheckBox();
            this.ckbxFirstLast = new System.Windows.Forms.CheckBox();
            this.ckbxGrayscale = new System.Windows.Forms.CheckBox();
            this.ckbxMinMaxVal = new System.Windows.Forms.CheckBox();
            this.ckbxAvgVal = new System.Windows.Forms.CheckBox();
            this.grpbxAxiCtrl = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.grpbxYAxis = new System.Windows.Forms.GroupBox();
            this.ckbxShowNumbers = new System.Windows.Forms.CheckBox();
            this.ckbxShowYAxis = new System.Windows.Forms.CheckBox();
            this.nudYTxtRot = new System.Windows.Forms.NumericUpDown();
            this.lblFntSizeY = new System.Windows.Forms.Label();
            this.nudYAxisFntSize = new System.Windows.Forms.NumericUpDown();
            this.lblTxtRotationY = new System.Windows.Forms.Label();
            this.grpbxXAxis = new System.Windows.Forms.GroupBox();
            this.ckbxShowLbls = new System.Windows.Forms.CheckBox();
            this.nudXTxtRot = new System.Windows.Forms.NumericUpDown();
            this.nudXAxisFntSize = new System.Windows.Forms.NumericUpDown();
            this.ckbxShowXAxis = new System.Windows.Forms.CheckBox();
            this.lblTxtRotX = new System.Windows.Forms.Label();
            this.lblFntSizeX = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.ckbxKTrans1 = new System.Windows.Forms.CheckBox();
            this.ckbxKTrans2 = new System.Windows.Forms.CheckBox();
            this.grpbxDisplay = new System.Windows.Forms.GroupBox();
            this.nudLegWidth = new System.Windows.Forms.NumericUpDown();
            this.nudFntSize = new System.Windows.Forms.NumericUpDown();
            this.ckbxShwLegends = new System.Windows.Forms.CheckBox();
            this.lblLegWdth = new System.Windows.Forms.Label();
            this.lblFntSize = new System.Windows.Forms.Label();
            this.grpbxAppearance = new System.Windows.Forms.GroupBox();
            this.lblGraphTheme = new System.Windows.Forms.Label();
            this.lblBackgroundTheme = new System.Windows.Forms.Label();
            this.cbxGraphTheme = new System.Windows.Forms.ComboBox();
            this.cbxBackgroundTheme = new System.Windows.Forms.ComboBox();
            this.ckbxShowOutline = new System.Windows.Forms.CheckBox();
            this.ckbxBckwrdDiagnl = new System.Windows.Forms.CheckBox();
            this.ckbxBckWht = new System.Windows.Forms.CheckBox();
            this.ckbxFwdDiagn = new System.Windows.Forms.CheckBox();
            this.ckbxVertical = new System.Windows.Forms.CheckBox();
            this.ckbxHorizontal = new System.Windows.Forms.CheckBox();
            this.tpOther = new System.Windows.Forms.TabPage();
            this.grpbxCellBarSize = new System.Windows.Forms.GroupBox();
            this.lblSinglBarSizePfx = new System.Windows.Forms.Label();
            this.ckbxMesRowsHeightAuto = new System.Windows.Forms.CheckBox();
            this.lblSinglBarSizeSfx = new System.Windows.Forms.Label();
            this.ckbxMesWdthAutomatic = new System.Windows.Forms.CheckBox();
            this.lblbarWillCvrPfx = new System.Windows.Forms.Label();
            this.nudMesHgth = new System.Windows.Forms.NumericUpDown();
            this.lblBarWillCvrSfx = new System.Windows.Forms.Label();
            this.nudBarCoverPrcnt = new System.Windows.Forms.NumericUpDown();
            this.lblMeasureWidth = new System.Windows.Forms.Label();
            this.nudMesWdth = new System.Windows.Forms.NumericUpDown();
            this.lblRowsHeight = new System.Windows.Forms.Label();
            this.nudSngBarSize = new System.Windows.Forms.NumericUpDown();
            this.grpbxForecast = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.nudForecastPeriod = new System.Windows.Forms.NumericUpDown();
            this.grpbxTransformations = new System.Windows.Forms.GroupBox();
            this.cbxFourier = new System.Windows.Forms.CheckBox();
            this.ckbxPolynom = new System.Windows.Forms.CheckBox();
            this.cbxExponent = new System.Windows.Forms.CheckBox();
            this.grpbxTrend = new System.Windows.Forms.GroupBox();
            this.csMovingAverage = new Calrivex.Lib.WinControls.Chart.Mini.ColorSelector();
            this.csAverage = new Calrivex.Lib.WinControls.Chart.Mini.ColorSelector();
            this.ckbxMovingAvg = new System.Windows.Forms.CheckBox();
            this.csMaximum = new Calrivex.Lib.WinControls.Chart.Mini.ColorSelector();
            this.csMinimum = new Calrivex.Lib.WinControls.Chart.Mini.ColorSelector();
            this.ckbxAverage = new System.Windows.Forms.CheckBox();
            this.ckbxMaximum = new System.Windows.Forms.CheckBox();
            this.ckbxMinimum = new System.Windows.Forms.CheckBox();
            this.btnLoadConfiguration = new System.Windows.Forms.Button();
            this.btnSaveConfiguration = new System.Windows.Forms.Button();
            this.gpbxPrev = new System.Windows.Forms.GroupBox();
            this.pbxPreview = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tbCtrlMGSettings.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.grpbxGraphSpec.SuspendLayout();
            this.grpbxPin.SuspendLayout();
            this.grpbxNumeric.SuspendLayout();
            this.grpbxDataBar.SuspendLayout();
            this.grpbxInformation.SuspendLayout();
            this.grpbxPresentation.SuspendLayout();
            this.grpbxBehavior.SuspendLayout();
            this.grpbxMain.SuspendLayout();
            this.tpClrGrd.SuspendLayout();
            this.grpbxMisc.SuspendLayout();
            this.grpbxAxiCtrl.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.grpbxYAxis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudYTxtRot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudYAxisFntSize)).BeginInit();
            this.grpbxXAxis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudXTxtRot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudXAxisFntSize)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.grpbxDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLegWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFntSize)).BeginInit();
            this.grpbxAppearance.SuspendLayout();
            this.tpOther.SuspendLayout();
            this.grpbxCellBarSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMesHgth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBarCoverPrcnt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMesWdth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSngBarSize)).BeginInit();
            this.grpbxForecast.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudForecastPeriod)).BeginInit();
            this.grpbxTransformations.SuspendLayout();
            this.grpbxTrend.SuspendLayout();
            this.gpbxPrev.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbCtrlMGSettings
            // 
            this.tbCtrlMGSettings.Controls.Add(this.tpGeneral);
            this.tbCtrlMGSettings.Controls.Add(this.tpClrGrd);
            this.tbCtrlMGSettings.Controls.Add(this.tpOther);
            this.tbCtrlMGSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbCtrlMGSettings.Location = new System.Drawing.Point(3, 3);
            this.tbCtrlMGSettings.Name = "tbCtrlMGSettings";
            this.tbCtrlMGSettings.SelectedIndex = 0;
            this.tbCtrlMGSettings.Size = new System.Drawing.Size(497, 473);
            this.tbCtrlMGSettings.TabIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.BackColor = System.Drawing.Color.White;
            this.tpGeneral.Controls.Add(this.grpbxGraphSpec);
            this.tpGeneral.Controls.Add(this.grpbxInformation);
            this.tpGeneral.Controls.Add(this.grpbxPresentation);
            this.tpGeneral.Controls.Add(this.grpbxBehavior);
            this.tpGeneral.Controls.Add(this.grpbxMain);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(489, 447);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            // 
            // grpbxGraphSpec
            // 
            this.grpbxGraphSpec.Controls.Add(this.grpbxPin);
            this.grpbxGraphSpec.Controls.Add(this.grpbxNumeric);
            this.grpbxGraphSpec.Controls.Add(this.grpbxDataBar);
            this.grpbxGraphSpec.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxGraphSpec.Location = new System.Drawing.Point(3, 339);
            this.grpbxGraphSpec.Name = "grpbxGraphSpec";
            this.grpbxGraphSpec.Size = new System.Drawing.Size(483, 105);
            this.grpbxGraphSpec.TabIndex = 2;
            this.grpbxGraphSpec.TabStop = false;
            this.grpbxGraphSpec.Text = "Graph specific";
            // 
            // grpbxPin
            // 
            this.grpbxPin.Controls.Add(this.ckbxRelativeSize);
            this.grpbxPin.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpbxPin.Location = new System.Drawing.Point(294, 16);
            this.grpbxPin.Name = "grpbxPin";
            this.grpbxPin.Size = new System.Drawing.Size(183, 86);
            this.grpbxPin.TabIndex = 0;
            this.grpbxPin.TabStop = false;
            this.grpbxPin.Text = "Pin";
            // 
            // ckbxRelativeSize
            // 
            this.ckbxRelativeSize.AutoSize = true;
            this.ckbxRelativeSize.Location = new System.Drawing.Point(6, 21);
            this.ckbxRelativeSize.Name = "ckbxRelativeSize";
            this.ckbxRelativeSize.Size = new System.Drawing.Size(140, 17);
            this.ckbxRelativeSize.TabIndex = 0;
            this.ckbxRelativeSize.Text = "Relative Size (step 25%)";
            this.ckbxRelativeSize.UseVisualStyleBackColor = true;
            // 
            // grpbxNumeric
            // 
            this.grpbxNumeric.Controls.Add(this.rbtnSum);
            this.grpbxNumeric.Controls.Add(this.rbtnLast);
            this.grpbxNumeric.Controls.Add(this.rbtnFirst);
            this.grpbxNumeric.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpbxNumeric.Location = new System.Drawing.Point(162, 16);
            this.grpbxNumeric.Name = "grpbxNumeric";
            this.grpbxNumeric.Size = new System.Drawing.Size(132, 86);
            this.grpbxNumeric.TabIndex = 1;
            this.grpbxNumeric.TabStop = false;
            this.grpbxNumeric.Text = "Numeric";
            // 
            // rbtnSum
            // 
            this.rbtnSum.AutoSize = true;
            this.rbtnSum.Location = new System.Drawing.Point(6, 63);
            this.rbtnSum.Name = "rbtnSum";
            this.rbtnSum.Size = new System.Drawing.Size(46, 17);
            this.rbtnSum.TabIndex = 0;
            this.rbtnSum.TabStop = true;
            this.rbtnSum.Text = "Sum";
            this.rbtnSum.UseVisualStyleBackColor = true;
            // 
            // rbtnLast
            // 
            this.rbtnLast.AutoSize = true;
            this.rbtnLast.Location = new System.Drawing.Point(6, 40);
            this.rbtnLast.Name = "rbtnLast";
            this.rbtnLast.Size = new System.Drawing.Size(45, 17);
            this.rbtnLast.TabIndex = 0;
            this.rbtnLast.TabStop = true;
            this.rbtnLast.Text = "Last";
            this.rbtnLast.UseVisualStyleBackColor = true;
            // 
            // rbtnFirst
            // 
            this.rbtnFirst.AutoSize = true;
            this.rbtnFirst.Location = new System.Drawing.Point(6, 19);
            this.rbtnFirst.Name = "rbtnFirst";
            this.rbtnFirst.Size = new System.Drawing.Size(44, 17);
            this.rbtnFirst.TabIndex = 0;
            this.rbtnFirst.TabStop = true;
            this.rbtnFirst.Text = "First";
            this.rbtnFirst.UseVisualStyleBackColor = true;
            // 
            // grpbxDataBar
            // 
            this.grpbxDataBar.Controls.Add(this.ckbxValAndPercent);
            this.grpbxDataBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpbxDataBar.Location = new System.Drawing.Point(3, 16);
            this.grpbxDataBar.Name = "grpbxDataBar";
            this.grpbxDataBar.Size = new System.Drawing.Size(159, 86);
            this.grpbxDataBar.TabIndex = 0;
            this.grpbxDataBar.TabStop = false;
            this.grpbxDataBar.Text = "Data bar";
            // 
            // ckbxValAndPercent
            // 
            this.ckbxValAndPercent.AutoSize = true;
            this.ckbxValAndPercent.Location = new System.Drawing.Point(10, 21);
            this.ckbxValAndPercent.Name = "ckbxValAndPercent";
            this.ckbxValAndPercent.Size = new System.Drawing.Size(131, 17);
            this.ckbxValAndPercent.TabIndex = 0;
            this.ckbxValAndPercent.Text = "Value and percentage";
            this.ckbxValAndPercent.UseVisualStyleBackColor = true;
            // 
            // grpbxInformation
            // 
            this.grpbxInformation.Controls.Add(this.ckbxShowExceptions);
            this.grpbxInformation.Controls.Add(this.ckbxMinMaxDots);
            this.grpbxInformation.Controls.Add(this.ckbxShowNegative);
            this.grpbxInformation.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxInformation.Location = new System.Drawing.Point(3, 251);
            this.grpbxInformation.Name = "grpbxInformation";
            this.grpbxInformation.Size = new System.Drawing.Size(483, 88);
            this.grpbxInformation.TabIndex = 0;
            this.grpbxInformation.TabStop = false;
            this.grpbxInformation.Text = "Information";
            // 
            // ckbxShowExceptions
            // 
            this.ckbxShowExceptions.AutoSize = true;
            this.ckbxShowExceptions.Location = new System.Drawing.Point(13, 65);
            this.ckbxShowExceptions.Name = "ckbxShowExceptions";
            this.ckbxShowExceptions.Size = new System.Drawing.Size(107, 17);
            this.ckbxShowExceptions.TabIndex = 0;
            this.ckbxShowExceptions.Text = "Show exceptions";
            this.ckbxShowExceptions.UseVisualStyleBackColor = true;
            // 
            // ckbxMinMaxDots
            // 
            this.ckbxMinMaxDots.AutoSize = true;
            this.ckbxMinMaxDots.Location = new System.Drawing.Point(13, 19);
            this.ckbxMinMaxDots.Name = "ckbxMinMaxDots";
            this.ckbxMinMaxDots.Size = new System.Drawing.Size(109, 17);
            this.ckbxMinMaxDots.TabIndex = 0;
            this.ckbxMinMaxDots.Text = "Min and max dots";
            this.ckbxMinMaxDots.UseVisualStyleBackColor = true;
            // 
            // ckbxShowNegative
            // 
            this.ckbxShowNegative.AutoSize = true;
            this.ckbxShowNegative.Location = new System.Drawing.Point(13, 42);
            this.ckbxShowNegative.Name = "ckbxShowNegative";
            this.ckbxShowNegative.Size = new System.Drawing.Size(248, 17);
            this.ckbxShowNegative.TabIndex = 0;
            this.ckbxShowNegative.Text = "Show negative values in red (single series only)";
            this.ckbxShowNegative.UseVisualStyleBackColor = true;
            // 
            // grpbxPresentation
            // 
            this.grpbxPresentation.Controls.Add(this.ckbxInvertAxis);
            this.grpbxPresentation.Controls.Add(this.ckbxSpread);
            this.grpbxPresentation.Controls.Add(this.ckbxStacked);
            this.grpbxPresentation.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxPresentation.Location = new System.Drawing.Point(3, 163);
            this.grpbxPresentation.Name = "grpbxPresentation";
            this.grpbxPresentation.Size = new System.Drawing.Size(483, 88);
            this.grpbxPresentation.TabIndex = 0;
            this.grpbxPresentation.TabStop = false;
            this.grpbxPresentation.Text = "Presentation";
            // 
            // ckbxInvertAxis
            // 
            this.ckbxInvertAxis.AutoSize = true;
            this.ckbxInvertAxis.Location = new System.Drawing.Point(13, 65);
            this.ckbxInvertAxis.Name = "ckbxInvertAxis";
            this.ckbxInvertAxis.Size = new System.Drawing.Size(74, 17);
            this.ckbxInvertAxis.TabIndex = 0;
            this.ckbxInvertAxis.Text = "Invert axis";
            this.ckbxInvertAxis.UseVisualStyleBackColor = true;
            // 
            // ckbxSpread
            // 
            this.ckbxSpread.AutoSize = true;
            this.ckbxSpread.Location = new System.Drawing.Point(13, 19);
            this.ckbxSpread.Name = "ckbxSpread";
            this.ckbxSpread.Size = new System.Drawing.Size(95, 17);
            this.ckbxSpread.TabIndex = 0;
            this.ckbxSpread.Text = "Spread (100%)";
            this.ckbxSpread.UseVisualStyleBackColor = true;
            // 
            // ckbxStacked
            // 
            this.ckbxStacked.AutoSize = true;
            this.ckbxStacked.Location = new System.Drawing.Point(13, 42);
            this.ckbxStacked.Name = "ckbxStacked";
            this.ckbxStacked.Size = new System.Drawing.Size(66, 17);
            this.ckbxStacked.TabIndex = 0;
            this.ckbxStacked.Text = "Stacked";
            this.ckbxStacked.UseVisualStyleBackColor = true;
            // 
            // grpbxBehavior
            // 
            this.grpbxBehavior.Controls.Add(this.ckbxMergeColumns);
            this.grpbxBehavior.Controls.Add(this.ckbxMaxY);
            this.grpbxBehavior.Controls.Add(this.ckbxMergeRows);
            this.grpbxBehavior.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxBehavior.Location = new System.Drawing.Point(3, 72);
            this.grpbxBehavior.Name = "grpbxBehavior";
            this.grpbxBehavior.Size = new System.Drawing.Size(483, 91);
            this.grpbxBehavior.TabIndex = 0;
            this.grpbxBehavior.TabStop = false;
            this.grpbxBehavior.Text = "Behavior";
            // 
            // ckbxMergeColumns
            // 
            this.ckbxMergeColumns.AutoSize = true;
            this.ckbxMergeColumns.Location = new System.Drawing.Point(13, 65);
            this.ckbxMergeColumns.Name = "ckbxMergeColumns";
            this.ckbxMergeColumns.Size = new System.Drawing.Size(98, 17);
            this.ckbxMergeColumns.TabIndex = 0;
            this.ckbxMergeColumns.Text = "Merge columns";
            this.ckbxMergeColumns.UseVisualStyleBackColor = true;
            // 
            // ckbxMaxY
            // 
            this.ckbxMaxY.AutoSize = true;
            this.ckbxMaxY.Location = new System.Drawing.Point(13, 19);
            this.ckbxMaxY.Name = "ckbxMaxY";
            this.ckbxMaxY.Size = new System.Drawing.Size(80, 17);
            this.ckbxMaxY.TabIndex = 0;
            this.ckbxMaxY.Text = "Maximum Y";
            this.ckbxMaxY.UseVisualStyleBackColor = true;
            // 
            // ckbxMergeRows
            // 
            this.ckbxMergeRows.AutoSize = true;
            this.ckbxMergeRows.Location = new System.Drawing.Point(13, 42);
            this.ckbxMergeRows.Name = "ckbxMergeRows";
            this.ckbxMergeRows.Size = new System.Drawing.Size(81, 17);
            this.ckbxMergeRows.TabIndex = 0;
            this.ckbxMergeRows.Text = "Merge rows";
            this.ckbxMergeRows.UseVisualStyleBackColor = true;
            // 
            // grpbxMain
            // 
            this.grpbxMain.BackColor = System.Drawing.Color.White;
            this.grpbxMain.Controls.Add(this.csSingleSerieColor);
            this.grpbxMain.Controls.Add(this.cbxGraphType);
            this.grpbxMain.Controls.Add(this.ckbxSingleSerieColor);
            this.grpbxMain.Controls.Add(this.lblGraphType);
            this.grpbxMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxMain.Location = new System.Drawing.Point(3, 3);
            this.grpbxMain.Name = "grpbxMain";
            this.grpbxMain.Size = new System.Drawing.Size(483, 69);
            this.grpbxMain.TabIndex = 0;
            this.grpbxMain.TabStop = false;
            this.grpbxMain.Text = "Main";
            // 
            // csSingleSerieColor
            // 
            this.csSingleSerieColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.csSingleSerieColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.csSingleSerieColor.FormattingEnabled = true;
            this.csSingleSerieColor.Location = new System.Drawing.Point(122, 38);
            this.csSingleSerieColor.Name = "csSingleSerieColor";
            this.csSingleSerieColor.Size = new System.Drawing.Size(146, 21);
            this.csSingleSerieColor.TabIndex = 7;
            // 
            // cbxGraphType
            // 
            this.cbxGraphType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGraphType.FormattingEnabled = true;
            this.cbxGraphType.Location = new System.Drawing.Point(74, 13);
            this.cbxGraphType.Name = "cbxGraphType";
            this.cbxGraphType.Size = new System.Drawing.Size(194, 21);
            this.cbxGraphType.TabIndex = 6;
            // 
            // ckbxSingleSerieColor
            // 
            this.ckbxSingleSerieColor.AutoSize = true;
            this.ckbxSingleSerieColor.Location = new System.Drawing.Point(10, 40);
            this.ckbxSingleSerieColor.Name = "ckbxSingleSerieColor";
            this.ckbxSingleSerieColor.Size = new System.Drawing.Size(106, 17);
            this.ckbxSingleSerieColor.TabIndex = 4;
            this.ckbxSingleSerieColor.Text = "Single serie color";
            this.ckbxSingleSerieColor.UseVisualStyleBackColor = true;
            // 
            // lblGraphType
            // 
            this.lblGraphType.AutoSize = true;
            this.lblGraphType.Location = new System.Drawing.Point(6, 16);
            this.lblGraphType.Name = "lblGraphType";
            this.lblGraphType.Size = new System.Drawing.Size(62, 13);
            this.lblGraphType.TabIndex = 3;
            this.lblGraphType.Text = "Graph type:";
            // 
            // tpClrGrd
            // 
            this.tpClrGrd.BackColor = System.Drawing.Color.White;
            this.tpClrGrd.Controls.Add(this.grpbxMisc);
            this.tpClrGrd.Controls.Add(this.grpbxAxiCtrl);
            this.tpClrGrd.Controls.Add(this.grpbxDisplay);
            this.tpClrGrd.Controls.Add(this.grpbxAppearance);
            this.tpClrGrd.Location = new System.Drawing.Point(4, 22);
            this.tpClrGrd.Name = "tpClrGrd";
            this.tpClrGrd.Padding = new System.Windows.Forms.Padding(3);
            this.tpClrGrd.Size = new System.Drawing.Size(489, 447);
            this.tpClrGrd.TabIndex = 1;
            this.tpClrGrd.Text = "Color and Grid";
            // 
            // grpbxMisc
            // 
            this.grpbxMisc.BackColor = System.Drawing.Color.White;
            this.grpbxMisc.Controls.Add(this.ckbxKTrans3);
            this.grpbxMisc.Controls.Add(this.ckbxFirstLast);
            this.grpbxMisc.Controls.Add(this.ckbxGrayscale);
            this.grpbxMisc.Controls.Add(this.ckbxMinMaxVal);
            this.grpbxMisc.Controls.Add(this.ckbxAvgVal);
            this.grpbxMisc.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxMisc.Location = new System.Drawing.Point(3, 326);
            this.grpbxMisc.Name = "grpbxMisc";
            this.grpbxMisc.Size = new System.Drawing.Size(483, 87);
            this.grpbxMisc.TabIndex = 0;
            this.grpbxMisc.TabStop = false;
            this.grpbxMisc.Text = "Misc.";
            // 
            // ckbxKTrans3
            // 
            this.ckbxKTrans3.AutoSize = true;
            this.ckbxKTrans3.Location = new System.Drawing.Point(6, 65);
            this.ckbxKTrans3.Name = "ckbxKTrans3";
            this.ckbxKTrans3.Size = new System.Drawing.Size(93, 17);
            this.ckbxKTrans3.TabIndex = 0;
            this.ckbxKTrans3.Text = "1.000 = 1.00K";
            this.ckbxKTrans3.UseVisualStyleBackColor = true;
            // 
            // ckbxFirstLast
            // 
            this.ckbxFirstLast.AutoSize = true;
            this.ckbxFirstLast.Location = new System.Drawing.Point(209, 42);
            this.ckbxFirstLast.Name = "ckbxFirstLast";
            this.ckbxFirstLast.Size = new System.Drawing.Size(99, 17);
            this.ckbxFirstLast.TabIndex = 1;
            this.ckbxFirstLast.Text = "FirstLast values";
            this.ckbxFirstLast.UseVisualStyleBackColor = true;
            // 
            // ckbxGrayscale
            // 
            this.ckbxGrayscale.AutoSize = true;
            this.ckbxGrayscale.Location = new System.Drawing.Point(209, 19);
            this.ckbxGrayscale.Name = "ckbxGrayscale";
            this.ckbxGrayscale.Size = new System.Drawing.Size(73, 17);
            this.ckbxGrayscale.TabIndex = 1;
            this.ckbxGrayscale.Text = "Grayscale";
            this.ckbxGrayscale.UseVisualStyleBackColor = true;
            this.ckbxGrayscale.Visible = false;
            // 
            // ckbxMinMaxVal
            // 
            this.ckbxMinMaxVal.AutoSize = true;
            this.ckbxMinMaxVal.Location = new System.Drawing.Point(6, 19);
            this.ckbxMinMaxVal.Name = "ckbxMinMaxVal";
            this.ckbxMinMaxVal.Size = new System.Drawing.Size(97, 17);
            this.ckbxMinMaxVal.TabIndex = 1;
            this.ckbxMinMaxVal.Text = "Min/Max value";
            this.ckbxMinMaxVal.UseVisualStyleBackColor = true;
            // 
            // ckbxAvgVal
            // 
            this.ckbxAvgVal.AutoSize = true;
            this.ckbxAvgVal.Location = new System.Drawing.Point(6, 42);
            this.ckbxAvgVal.Name = "ckbxAvgVal";
            this.ckbxAvgVal.Size = new System.Drawing.Size(74, 17);
            this.ckbxAvgVal.TabIndex = 1;
            this.ckbxAvgVal.Text = "Avg value";
            this.ckbxAvgVal.UseVisualStyleBackColor = true;
            // 
            // grpbxAxiCtrl
            // 
            this.grpbxAxiCtrl.Controls.Add(this.tableLayoutPanel3);
            this.grpbxAxiCtrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxAxiCtrl.Location = new System.Drawing.Point(3, 170);
            this.grpbxAxiCtrl.Name = "grpbxAxiCtrl";
            this.grpbxAxiCtrl.Size = new System.Drawing.Size(483, 156);
            this.grpbxAxiCtrl.TabIndex = 0;
            this.grpbxAxiCtrl.TabStop = false;
            this.grpbxAxiCtrl.Text = "Axis control";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.flowLayoutPanel2, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(477, 137);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.grpbxYAxis, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.grpbxXAxis, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(471, 101);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // grpbxYAxis
            // 
            this.grpbxYAxis.Controls.Add(this.ckbxShowNumbers);
            this.grpbxYAxis.Controls.Add(this.ckbxShowYAxis);
            this.grpbxYAxis.Controls.Add(this.nudYTxtRot);
            this.grpbxYAxis.Controls.Add(this.lblFntSizeY);
            this.grpbxYAxis.Controls.Add(this.nudYAxisFntSize);
            this.grpbxYAxis.Controls.Add(this.lblTxtRotationY);
            this.grpbxYAxis.Location = new System.Drawing.Point(238, 3);
            this.grpbxYAxis.Name = "grpbxYAxis";
            this.grpbxYAxis.Size = new System.Drawing.Size(230, 91);
            this.grpbxYAxis.TabIndex = 0;
            this.grpbxYAxis.TabStop = false;
            this.grpbxYAxis.Text = "Y Axis";
            // 
            // ckbxShowNumbers
            // 
            this.ckbxShowNumbers.AutoSize = true;
            this.ckbxShowNumbers.Location = new System.Drawing.Point(98, 18);
            this.ckbxShowNumbers.Name = "ckbxShowNumbers";
            this.ckbxShowNumbers.Size = new System.Drawing.Size(96, 17);
            this.ckbxShowNumbers.TabIndex = 0;
            this.ckbxShowNumbers.Text = "Show numbers";
            this.ckbxShowNumbers.UseVisualStyleBackColor = true;
            // 
            // ckbxShowYAxis
            // 
            this.ckbxShowYAxis.AutoSize = true;
            this.ckbxShowYAxis.Location = new System.Drawing.Point(6, 19);
            this.ckbxShowYAxis.Name = "ckbxShowYAxis";
            this.ckbxShowYAxis.Size = new System.Drawing.Size(85, 17);
            this.ckbxShowYAxis.TabIndex = 0;
            this.ckbxShowYAxis.Text = "Show Y Axis";
            this.ckbxShowYAxis.UseVisualStyleBackColor = true;
            // 
            // nudYTxtRot
            // 
            this.nudYTxtRot.Location = new System.Drawing.Point(93, 63);
            this.nudYTxtRot.Name = "nudYTxtRot";
            this.nudYTxtRot.Size = new System.Drawing.Size(120, 20);
            this.nudYTxtRot.TabIndex = 2;
            // 
            // lblFntSizeY
            // 
            this.lblFntSizeY.AutoSize = true;
            this.lblFntSizeY.Location = new System.Drawing.Point(6, 41);
            this.lblFntSizeY.Name = "lblFntSizeY";
            this.lblFntSizeY.Size = new System.Drawing.Size(52, 13);
            this.lblFntSizeY.TabIndex = 0;
            this.lblFntSizeY.Text = "Font size:";
            // 
            // nudYAxisFntSize
            // 
            this.nudYAxisFntSize.Location = new System.Drawing.Point(93, 41);
            this.nudYAxisFntSize.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudYAxisFntSize.Name = "nudYAxisFntSize";
            this.nudYAxisFntSize.Size = new System.Drawing.Size(120, 20);
            this.nudYAxisFntSize.TabIndex = 2;
            this.nudYAxisFntSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblTxtRotationY
            // 
            this.lblTxtRotationY.AutoSize = true;
            this.lblTxtRotationY.Location = new System.Drawing.Point(6, 63);
            this.lblTxtRotationY.Name = "lblTxtRotationY";
            this.lblTxtRotationY.Size = new System.Drawing.Size(75, 13);
            this.lblTxtRotationY.TabIndex = 0;
            this.lblTxtRotationY.Text = "Tekst rotation:";
            // 
            // grpbxXAxis
            // 
            this.grpbxXAxis.Controls.Add(this.ckbxShowLbls);
            this.grpbxXAxis.Controls.Add(this.nudXTxtRot);
            this.grpbxXAxis.Controls.Add(this.nudXAxisFntSize);
            this.grpbxXAxis.Controls.Add(this.ckbxShowXAxis);
            this.grpbxXAxis.Controls.Add(this.lblTxtRotX);
            this.grpbxXAxis.Controls.Add(this.lblFntSizeX);
            this.grpbxXAxis.Location = new System.Drawing.Point(3, 3);
            this.grpbxXAxis.Name = "grpbxXAxis";
            this.grpbxXAxis.Size = new System.Drawing.Size(229, 91);
            this.grpbxXAxis.TabIndex = 0;
            this.grpbxXAxis.TabStop = false;
            this.grpbxXAxis.Text = "X Axis";
            // 
            // ckbxShowLbls
            // 
            this.ckbxShowLbls.AutoSize = true;
            this.ckbxShowLbls.Location = new System.Drawing.Point(97, 19);
            this.ckbxShowLbls.Name = "ckbxShowLbls";
            this.ckbxShowLbls.Size = new System.Drawing.Size(83, 17);
            this.ckbxShowLbls.TabIndex = 0;
            this.ckbxShowLbls.Text = "Show labels";
            this.ckbxShowLbls.UseVisualStyleBackColor = true;
            // 
            // nudXTxtRot
            // 
            this.nudXTxtRot.Location = new System.Drawing.Point(93, 61);
            this.nudXTxtRot.Name = "nudXTxtRot";
            this.nudXTxtRot.Size = new System.Drawing.Size(120, 20);
            this.nudXTxtRot.TabIndex = 2;
            // 
            // nudXAxisFntSize
            // 
            this.nudXAxisFntSize.Location = new System.Drawing.Point(93, 39);
            this.nudXAxisFntSize.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudXAxisFntSize.Name = "nudXAxisFntSize";
            this.nudXAxisFntSize.Size = new System.Drawing.Size(120, 20);
            this.nudXAxisFntSize.TabIndex = 2;
            this.nudXAxisFntSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // ckbxShowXAxis
            // 
            this.ckbxShowXAxis.AutoSize = true;
            this.ckbxShowXAxis.Location = new System.Drawing.Point(6, 19);
            this.ckbxShowXAxis.Name = "ckbxShowXAxis";
            this.ckbxShowXAxis.Size = new System.Drawing.Size(85, 17);
            this.ckbxShowXAxis.TabIndex = 0;
            this.ckbxShowXAxis.Text = "Show X Axis";
            this.ckbxShowXAxis.UseVisualStyleBackColor = true;
            // 
            // lblTxtRotX
            // 
            this.lblTxtRotX.AutoSize = true;
            this.lblTxtRotX.Location = new System.Drawing.Point(6, 61);
            this.lblTxtRotX.Name = "lblTxtRotX";
            this.lblTxtRotX.Size = new System.Drawing.Size(75, 13);
            this.lblTxtRotX.TabIndex = 0;
            this.lblTxtRotX.Text = "Tekst rotation:";
            // 
            // lblFntSizeX
            // 
            this.lblFntSizeX.AutoSize = true;
            this.lblFntSizeX.Location = new System.Drawing.Point(6, 39);
            this.lblFntSizeX.Name = "lblFntSizeX";
            this.lblFntSizeX.Size = new System.Drawing.Size(52, 13);
            this.lblFntSizeX.TabIndex = 0;
            this.lblFntSizeX.Text = "Font size:";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.ckbxKTrans1);
            this.flowLayoutPanel2.Controls.Add(this.ckbxKTrans2);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 110);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(471, 24);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // ckbxKTrans1
            // 
            this.ckbxKTrans1.AutoSize = true;
            this.ckbxKTrans1.Location = new System.Drawing.Point(3, 3);
            this.ckbxKTrans1.Name = "ckbxKTrans1";
            this.ckbxKTrans1.Size = new System.Drawing.Size(93, 17);
            this.ckbxKTrans1.TabIndex = 0;
            this.ckbxKTrans1.Text = "1.000 = 1.00K";
            this.ckbxKTrans1.UseVisualStyleBackColor = true;
            // 
            // ckbxKTrans2
            // 
            this.ckbxKTrans2.AutoSize = true;
            this.ckbxKTrans2.Location = new System.Drawing.Point(102, 3);
            this.ckbxKTrans2.Name = "ckbxKTrans2";
            this.ckbxKTrans2.Size = new System.Drawing.Size(78, 17);
            this.ckbxKTrans2.TabIndex = 0;
            this.ckbxKTrans2.Text = "1.000 = 1K";
            this.ckbxKTrans2.UseVisualStyleBackColor = true;
            // 
            // grpbxDisplay
            // 
            this.grpbxDisplay.Controls.Add(this.nudLegWidth);
            this.grpbxDisplay.Controls.Add(this.nudFntSize);
            this.grpbxDisplay.Controls.Add(this.ckbxShwLegends);
            this.grpbxDisplay.Controls.Add(this.lblLegWdth);
            this.grpbxDisplay.Controls.Add(this.lblFntSize);
            this.grpbxDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxDisplay.Location = new System.Drawing.Point(3, 94);
            this.grpbxDisplay.Name = "grpbxDisplay";
            this.grpbxDisplay.Size = new System.Drawing.Size(483, 76);
            this.grpbxDisplay.TabIndex = 0;
            this.grpbxDisplay.TabStop = false;
            this.grpbxDisplay.Text = "Display";
            // 
            // nudLegWidth
            // 
            this.nudLegWidth.Location = new System.Drawing.Point(190, 44);
            this.nudLegWidth.Name = "nudLegWidth";
            this.nudLegWidth.Size = new System.Drawing.Size(120, 20);
            this.nudLegWidth.TabIndex = 2;
            // 
            // nudFntSize
            // 
            this.nudFntSize.Location = new System.Drawing.Point(190, 19);
            this.nudFntSize.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudFntSize.Name = "nudFntSize";
            this.nudFntSize.Size = new System.Drawing.Size(120, 20);
            this.nudFntSize.TabIndex = 2;
            this.nudFntSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // ckbxShwLegends
            // 
            this.ckbxShwLegends.AutoSize = true;
            this.ckbxShwLegends.Location = new System.Drawing.Point(6, 19);
            this.ckbxShwLegends.Name = "ckbxShwLegends";
            this.ckbxShwLegends.Size = new System.Drawing.Size(92, 17);
            this.ckbxShwLegends.TabIndex = 1;
            this.ckbxShwLegends.Text = "Show Legend";
            this.ckbxShwLegends.UseVisualStyleBackColor = true;
            // 
            // lblLegWdth
            // 
            this.lblLegWdth.AutoSize = true;
            this.lblLegWdth.Location = new System.Drawing.Point(111, 46);
            this.lblLegWdth.Name = "lblLegWdth";
            this.lblLegWdth.Size = new System.Drawing.Size(74, 13);
            this.lblLegWdth.TabIndex = 0;
            this.lblLegWdth.Text = "Legend width:";
            // 
            // lblFntSize
            // 
            this.lblFntSize.AutoSize = true;
            this.lblFntSize.Location = new System.Drawing.Point(111, 20);
            this.lblFntSize.Name = "lblFntSize";
            this.lblFntSize.Size = new System.Drawing.Size(52, 13);
            this.lblFntSize.TabIndex = 0;
            this.lblFntSize.Text = "Font size:";
            // 
            // grpbxAppearance
            // 
            this.grpbxAppearance.Controls.Add(this.lblGraphTheme);
            this.grpbxAppearance.Controls.Add(this.lblBackgroundTheme);
            this.grpbxAppearance.Controls.Add(this.cbxGraphTheme);
            this.grpbxAppearance.Controls.Add(this.cbxBackgroundTheme);
            this.grpbxAppearance.Controls.Add(this.ckbxShowOutline);
            this.grpbxAppearance.Controls.Add(this.ckbxBckwrdDiagnl);
            this.grpbxAppearance.Controls.Add(this.ckbxBckWht);
            this.grpbxAppearance.Controls.Add(this.ckbxFwdDiagn);
            this.grpbxAppearance.Controls.Add(this.ckbxVertical);
            this.grpbxAppearance.Controls.Add(this.ckbxHorizontal);
            this.grpbxAppearance.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxAppearance.Location = new System.Drawing.Point(3, 3);
            this.grpbxAppearance.Name = "grpbxAppearance";
            this.grpbxAppearance.Size = new System.Drawing.Size(483, 91);
            this.grpbxAppearance.TabIndex = 0;
            this.grpbxAppearance.TabStop = false;
            this.grpbxAppearance.Text = "Appearance";
            // 
            // lblGraphTheme
            // 
            this.lblGraphTheme.AutoSize = true;
            this.lblGraphTheme.Location = new System.Drawing.Point(250, 43);
            this.lblGraphTheme.Name = "lblGraphTheme";
            this.lblGraphTheme.Size = new System.Drawing.Size(71, 13);
            this.lblGraphTheme.TabIndex = 3;
            this.lblGraphTheme.Text = "Graph theme:";
            // 
            // lblBackgroundTheme
            // 
            this.lblBackgroundTheme.AutoSize = true;
            this.lblBackgroundTheme.Location = new System.Drawing.Point(250, 20);
            this.lblBackgroundTheme.Name = "lblBackgroundTheme";
            this.lblBackgroundTheme.Size = new System.Drawing.Size(100, 13);
            this.lblBackgroundTheme.TabIndex = 3;
            this.lblBackgroundTheme.Text = "Background theme:";
            // 
            // cbxGraphTheme
            // 
            this.cbxGraphTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGraphTheme.FormattingEnabled = true;
            this.cbxGraphTheme.Location = new System.Drawing.Point(356, 40);
            this.cbxGraphTheme.Name = "cbxGraphTheme";
            this.cbxGraphTheme.Size = new System.Drawing.Size(118, 21);
            this.cbxGraphTheme.TabIndex = 2;
            this.cbxGraphTheme.SelectedIndexChanged += new System.EventHandler(this.cbxGraphTheme_SelectedIndexChanged);
            // 
            // cbxBackgroundTheme
            // 
            this.cbxBackgroundTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxBackgroundTheme.FormattingEnabled = true;
            this.cbxBackgroundTheme.Location = new System.Drawing.Point(356, 17);
            this.cbxBackgroundTheme.Name = "cbxBackgroundTheme";
            this.cbxBackgroundTheme.Size = new System.Drawing.Size(118, 21);
            this.cbxBackgroundTheme.TabIndex = 2;
            this.cbxBackgroundTheme.SelectedIndexChanged += new System.EventHandler(this.cbxBackgroundTheme_SelectedIndexChanged);
            // 
            // ckbxShowOutline
            // 
            this.ckbxShowOutline.AutoSize = true;
            this.ckbxShowOutline.Location = new System.Drawing.Point(114, 19);
            this.ckbxShowOutline.Name = "ckbxShowOutline";
            this.ckbxShowOutline.Size = new System.Drawing.Size(59, 17);
            this.ckbxShowOutline.TabIndex = 1;
            this.ckbxShowOutline.Text = "Outline";
            this.ckbxShowOutline.UseVisualStyleBackColor = true;
            // 
            // ckbxBckwrdDiagnl
            // 
            this.ckbxBckwrdDiagnl.AutoSize = true;
            this.ckbxBckwrdDiagnl.Location = new System.Drawing.Point(114, 65);
            this.ckbxBckwrdDiagnl.Name = "ckbxBckwrdDiagnl";
            this.ckbxBckwrdDiagnl.Size = new System.Drawing.Size(127, 17);
            this.ckbxBckwrdDiagnl.TabIndex = 1;
            this.ckbxBckwrdDiagnl.Text = "Background diagonal";
            this.ckbxBckwrdDiagnl.UseVisualStyleBackColor = true;
            // 
            // ckbxBckWht
            // 
            this.ckbxBckWht.AutoSize = true;
            this.ckbxBckWht.Location = new System.Drawing.Point(6, 19);
            this.ckbxBckWht.Name = "ckbxBckWht";
            this.ckbxBckWht.Size = new System.Drawing.Size(102, 17);
            this.ckbxBckWht.TabIndex = 1;
            this.ckbxBckWht.Text = "Backward white";
            this.ckbxBckWht.UseVisualStyleBackColor = true;
            // 
            // ckbxFwdDiagn
            // 
            this.ckbxFwdDiagn.AutoSize = true;
            this.ckbxFwdDiagn.Location = new System.Drawing.Point(114, 42);
            this.ckbxFwdDiagn.Name = "ckbxFwdDiagn";
            this.ckbxFwdDiagn.Size = new System.Drawing.Size(107, 17);
            this.ckbxFwdDiagn.TabIndex = 1;
            this.ckbxFwdDiagn.Text = "Forward diagonal";
            this.ckbxFwdDiagn.UseVisualStyleBackColor = true;
            // 
            // ckbxVertical
            // 
            this.ckbxVertical.AutoSize = true;
            this.ckbxVertical.Location = new System.Drawing.Point(6, 65);
            this.ckbxVertical.Name = "ckbxVertical";
            this.ckbxVertical.Size = new System.Drawing.Size(61, 17);
            this.ckbxVertical.TabIndex = 1;
            this.ckbxVertical.Text = "Vertical";
            this.ckbxVertical.UseVisualStyleBackColor = true;
            // 
            // ckbxHorizontal
            // 
            this.ckbxHorizontal.AutoSize = true;
            this.ckbxHorizontal.Location = new System.Drawing.Point(6, 42);
            this.ckbxHorizontal.Name = "ckbxHorizontal";
            this.ckbxHorizontal.Size = new System.Drawing.Size(73, 17);
            this.ckbxHorizontal.TabIndex = 1;
            this.ckbxHorizontal.Text = "Horizontal";
            this.ckbxHorizontal.UseVisualStyleBackColor = true;
            // 
            // tpOther
            // 
            this.tpOther.BackColor = System.Drawing.Color.White;
            this.tpOther.Controls.Add(this.grpbxCellBarSize);
            this.tpOther.Controls.Add(this.grpbxForecast);
            this.tpOther.Controls.Add(this.grpbxTransformations);
            this.tpOther.Controls.Add(this.grpbxTrend);
            this.tpOther.Location = new System.Drawing.Point(4, 22);
            this.tpOther.Name = "tpOther";
            this.tpOther.Padding = new System.Windows.Forms.Padding(3);
            this.tpOther.Size = new System.Drawing.Size(489, 447);
            this.tpOther.TabIndex = 3;
            this.tpOther.Text = "Other";
            // 
            // grpbxCellBarSize
            // 
            this.grpbxCellBarSize.Controls.Add(this.lblSinglBarSizePfx);
            this.grpbxCellBarSize.Controls.Add(this.ckbxMesRowsHeightAuto);
            this.grpbxCellBarSize.Controls.Add(this.lblSinglBarSizeSfx);
            this.grpbxCellBarSize.Controls.Add(this.ckbxMesWdthAutomatic);
            this.grpbxCellBarSize.Controls.Add(this.lblbarWillCvrPfx);
            this.grpbxCellBarSize.Controls.Add(this.nudMesHgth);
            this.grpbxCellBarSize.Controls.Add(this.lblBarWillCvrSfx);
            this.grpbxCellBarSize.Controls.Add(this.nudBarCoverPrcnt);
            this.grpbxCellBarSize.Controls.Add(this.lblMeasureWidth);
            this.grpbxCellBarSize.Controls.Add(this.nudMesWdth);
            this.grpbxCellBarSize.Controls.Add(this.lblRowsHeight);
            this.grpbxCellBarSize.Controls.Add(this.nudSngBarSize);
            this.grpbxCellBarSize.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxCellBarSize.Location = new System.Drawing.Point(3, 263);
            this.grpbxCellBarSize.Name = "grpbxCellBarSize";
            this.grpbxCellBarSize.Size = new System.Drawing.Size(483, 117);
            this.grpbxCellBarSize.TabIndex = 4;
            this.grpbxCellBarSize.TabStop = false;
            this.grpbxCellBarSize.Text = "Cell and bar size";
            // 
            // lblSinglBarSizePfx
            // 
            this.lblSinglBarSizePfx.AutoSize = true;
            this.lblSinglBarSizePfx.Location = new System.Drawing.Point(6, 21);
            this.lblSinglBarSizePfx.Name = "lblSinglBarSizePfx";
            this.lblSinglBarSizePfx.Size = new System.Drawing.Size(78, 13);
            this.lblSinglBarSizePfx.TabIndex = 0;
            this.lblSinglBarSizePfx.Text = "Single bar size:";
            // 
            // ckbxMesRowsHeightAuto
            // 
            this.ckbxMesRowsHeightAuto.AutoSize = true;
            this.ckbxMesRowsHeightAuto.Location = new System.Drawing.Point(243, 88);
            this.ckbxMesRowsHeightAuto.Name = "ckbxMesRowsHeightAuto";
            this.ckbxMesRowsHeightAuto.Size = new System.Drawing.Size(73, 17);
            this.ckbxMesRowsHeightAuto.TabIndex = 2;
            this.ckbxMesRowsHeightAuto.Text = "Automatic";
            this.ckbxMesRowsHeightAuto.UseVisualStyleBackColor = true;
            // 
            // lblSinglBarSizeSfx
            // 
            this.lblSinglBarSizeSfx.AutoSize = true;
            this.lblSinglBarSizeSfx.Location = new System.Drawing.Point(240, 21);
            this.lblSinglBarSizeSfx.Name = "lblSinglBarSizeSfx";
            this.lblSinglBarSizeSfx.Size = new System.Drawing.Size(18, 13);
            this.lblSinglBarSizeSfx.TabIndex = 0;
            this.lblSinglBarSizeSfx.Text = "px";
            // 
            // ckbxMesWdthAutomatic
            // 
            this.ckbxMesWdthAutomatic.AutoSize = true;
            this.ckbxMesWdthAutomatic.Location = new System.Drawing.Point(243, 64);
            this.ckbxMesWdthAutomatic.Name = "ckbxMesWdthAutomatic";
            this.ckbxMesWdthAutomatic.Size = new System.Drawing.Size(73, 17);
            this.ckbxMesWdthAutomatic.TabIndex = 2;
            this.ckbxMesWdthAutomatic.Text = "Automatic";
            this.ckbxMesWdthAutomatic.UseVisualStyleBackColor = true;
            // 
            // lblbarWillCvrPfx
            // 
            this.lblbarWillCvrPfx.AutoSize = true;
            this.lblbarWillCvrPfx.Location = new System.Drawing.Point(6, 42);
            this.lblbarWillCvrPfx.Name = "lblbarWillCvrPfx";
            this.lblbarWillCvrPfx.Size = new System.Drawing.Size(73, 13);
            this.lblbarWillCvrPfx.TabIndex = 0;
            this.lblbarWillCvrPfx.Text = "Bar will cover:";
            // 
            // nudMesHgth
            // 
            this.nudMesHgth.Location = new System.Drawing.Point(114, 87);
            this.nudMesHgth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudMesHgth.Name = "nudMesHgth";
            this.nudMesHgth.Size = new System.Drawing.Size(120, 20);
            this.nudMesHgth.TabIndex = 1;
            // 
            // lblBarWillCvrSfx
            // 
            this.lblBarWillCvrSfx.AutoSize = true;
            this.lblBarWillCvrSfx.Location = new System.Drawing.Point(240, 42);
            this.lblBarWillCvrSfx.Name = "lblBarWillCvrSfx";
            this.lblBarWillCvrSfx.Size = new System.Drawing.Size(107, 13);
            this.lblBarWillCvrSfx.TabIndex = 0;
            this.lblBarWillCvrSfx.Text = "% of defined bar area";
            // 
            // nudBarCoverPrcnt
            // 
            this.nudBarCoverPrcnt.Location = new System.Drawing.Point(114, 40);
            this.nudBarCoverPrcnt.Name = "nudBarCoverPrcnt";
            this.nudBarCoverPrcnt.Size = new System.Drawing.Size(120, 20);
            this.nudBarCoverPrcnt.TabIndex = 1;
            this.nudBarCoverPrcnt.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // lblMeasureWidth
            // 
            this.lblMeasureWidth.AutoSize = true;
            this.lblMeasureWidth.Location = new System.Drawing.Point(6, 65);
            this.lblMeasureWidth.Name = "lblMeasureWidth";
            this.lblMeasureWidth.Size = new System.Drawing.Size(76, 13);
            this.lblMeasureWidth.TabIndex = 0;
            this.lblMeasureWidth.Text = "Measure width";
            // 
            // nudMesWdth
            // 
            this.nudMesWdth.Location = new System.Drawing.Point(114, 63);
            this.nudMesWdth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudMesWdth.Name = "nudMesWdth";
            this.nudMesWdth.Size = new System.Drawing.Size(120, 20);
            this.nudMesWdth.TabIndex = 1;
            // 
            // lblRowsHeight
            // 
            this.lblRowsHeight.AutoSize = true;
            this.lblRowsHeight.Location = new System.Drawing.Point(6, 89);
            this.lblRowsHeight.Name = "lblRowsHeight";
            this.lblRowsHeight.Size = new System.Drawing.Size(66, 13);
            this.lblRowsHeight.TabIndex = 0;
            this.lblRowsHeight.Text = "Rows height";
            // 
            // nudSngBarSize
            // 
            this.nudSngBarSize.Location = new System.Drawing.Point(114, 19);
            this.nudSngBarSize.Name = "nudSngBarSize";
            this.nudSngBarSize.Size = new System.Drawing.Size(120, 20);
            this.nudSngBarSize.TabIndex = 1;
            // 
            // grpbxForecast
            // 
            this.grpbxForecast.Controls.Add(this.label14);
            this.grpbxForecast.Controls.Add(this.nudForecastPeriod);
            this.grpbxForecast.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxForecast.Location = new System.Drawing.Point(3, 216);
            this.grpbxForecast.Name = "grpbxForecast";
            this.grpbxForecast.Size = new System.Drawing.Size(483, 47);
            this.grpbxForecast.TabIndex = 0;
            this.grpbxForecast.TabStop = false;
            this.grpbxForecast.Text = "Forecast";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 18);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(83, 13);
            this.label14.TabIndex = 1;
            this.label14.Text = "Forecast period:";
            // 
            // nudForecastPeriod
            // 
            this.nudForecastPeriod.Location = new System.Drawing.Point(114, 16);
            this.nudForecastPeriod.Name = "nudForecastPeriod";
            this.nudForecastPeriod.Size = new System.Drawing.Size(139, 20);
            this.nudForecastPeriod.TabIndex = 0;
            // 
            // grpbxTransformations
            // 
            this.grpbxTransformations.Controls.Add(this.cbxFourier);
            this.grpbxTransformations.Controls.Add(this.ckbxPolynom);
            this.grpbxTransformations.Controls.Add(this.cbxExponent);
            this.grpbxTransformations.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxTransformations.Location = new System.Drawing.Point(3, 127);
            this.grpbxTransformations.Name = "grpbxTransformations";
            this.grpbxTransformations.Size = new System.Drawing.Size(483, 89);
            this.grpbxTransformations.TabIndex = 0;
            this.grpbxTransformations.TabStop = false;
            this.grpbxTransformations.Text = "Transformations";
            // 
            // cbxFourier
            // 
            this.cbxFourier.AutoSize = true;
            this.cbxFourier.Location = new System.Drawing.Point(6, 19);
            this.cbxFourier.Name = "cbxFourier";
            this.cbxFourier.Size = new System.Drawing.Size(58, 17);
            this.cbxFourier.TabIndex = 0;
            this.cbxFourier.Text = "Fourier";
            this.cbxFourier.UseVisualStyleBackColor = true;
            // 
            // ckbxPolynom
            // 
            this.ckbxPolynom.AutoSize = true;
            this.ckbxPolynom.Location = new System.Drawing.Point(6, 65);
            this.ckbxPolynom.Name = "ckbxPolynom";
            this.ckbxPolynom.Size = new System.Drawing.Size(66, 17);
            this.ckbxPolynom.TabIndex = 0;
            this.ckbxPolynom.Text = "Polynom";
            this.ckbxPolynom.UseVisualStyleBackColor = true;
            // 
            // cbxExponent
            // 
            this.cbxExponent.AutoSize = true;
            this.cbxExponent.Location = new System.Drawing.Point(6, 42);
            this.cbxExponent.Name = "cbxExponent";
            this.cbxExponent.Size = new System.Drawing.Size(71, 17);
            this.cbxExponent.TabIndex = 0;
            this.cbxExponent.Text = "Exponent";
            this.cbxExponent.UseVisualStyleBackColor = true;
            // 
            // grpbxTrend
            // 
            this.grpbxTrend.Controls.Add(this.csMovingAverage);
            this.grpbxTrend.Controls.Add(this.csAverage);
            this.grpbxTrend.Controls.Add(this.ckbxMovingAvg);
            this.grpbxTrend.Controls.Add(this.csMaximum);
            this.grpbxTrend.Controls.Add(this.csMinimum);
            this.grpbxTrend.Controls.Add(this.ckbxAverage);
            this.grpbxTrend.Controls.Add(this.ckbxMaximum);
            this.grpbxTrend.Controls.Add(this.ckbxMinimum);
            this.grpbxTrend.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpbxTrend.Location = new System.Drawing.Point(3, 3);
            this.grpbxTrend.Name = "grpbxTrend";
            this.grpbxTrend.Size = new System.Drawing.Size(483, 124);
            this.grpbxTrend.TabIndex = 0;
            this.grpbxTrend.TabStop = false;
            this.grpbxTrend.Text = "Trend";
            // 
            // csMovingAverage
            // 
            this.csMovingAverage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.csMovingAverage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.csMovingAverage.FormattingEnabled = true;
            this.csMovingAverage.Location = new System.Drawing.Point(119, 86);
            this.csMovingAverage.Name = "csMovingAverage";
            this.csMovingAverage.Size = new System.Drawing.Size(150, 21);
            this.csMovingAverage.TabIndex = 8;
            // 
            // csAverage
            // 
            this.csAverage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.csAverage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.csAverage.FormattingEnabled = true;
            this.csAverage.Location = new System.Drawing.Point(119, 63);
            this.csAverage.Name = "csAverage";
            this.csAverage.Size = new System.Drawing.Size(150, 21);
            this.csAverage.TabIndex = 8;
            // 
            // ckbxMovingAvg
            // 
            this.ckbxMovingAvg.AutoSize = true;
            this.ckbxMovingAvg.Location = new System.Drawing.Point(6, 88);
            this.ckbxMovingAvg.Name = "ckbxMovingAvg";
            this.ckbxMovingAvg.Size = new System.Drawing.Size(107, 17);
            this.ckbxMovingAvg.TabIndex = 0;
            this.ckbxMovingAvg.Text = "Moving Average:";
            this.ckbxMovingAvg.UseVisualStyleBackColor = true;
            // 
            // csMaximum
            // 
            this.csMaximum.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.csMaximum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.csMaximum.FormattingEnabled = true;
            this.csMaximum.Location = new System.Drawing.Point(119, 40);
            this.csMaximum.Name = "csMaximum";
            this.csMaximum.Size = new System.Drawing.Size(150, 21);
            this.csMaximum.TabIndex = 8;
            // 
            // csMinimum
            // 
            this.csMinimum.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.csMinimum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.csMinimum.FormattingEnabled = true;
            this.csMinimum.Location = new System.Drawing.Point(119, 17);
            this.csMinimum.Name = "csMinimum";
            this.csMinimum.Size = new System.Drawing.Size(150, 21);
            this.csMinimum.TabIndex = 8;
            // 
            // ckbxAverage
            // 
            this.ckbxAverage.AutoSize = true;
            this.ckbxAverage.Location = new System.Drawing.Point(6, 65);
            this.ckbxAverage.Name = "ckbxAverage";
            this.ckbxAverage.Size = new System.Drawing.Size(66, 17);
            this.ckbxAverage.TabIndex = 0;
            this.ckbxAverage.Text = "Average";
            this.ckbxAverage.UseVisualStyleBackColor = true;
            // 
            // ckbxMaximum
            // 
            this.ckbxMaximum.AutoSize = true;
            this.ckbxMaximum.Location = new System.Drawing.Point(6, 42);
            this.ckbxMaximum.Name = "ckbxMaximum";
            this.ckbxMaximum.Size = new System.Drawing.Size(70, 17);
            this.ckbxMaximum.TabIndex = 0;
            this.ckbxMaximum.Text = "Maximum";
            this.ckbxMaximum.UseVisualStyleBackColor = true;
            // 
            // ckbxMinimum
            // 
            this.ckbxMinimum.AutoSize = true;
            this.ckbxMinimum.Location = new System.Drawing.Point(6, 19);
            this.ckbxMinimum.Name = "ckbxMinimum";
            this.ckbxMinimum.Size = new System.Drawing.Size(67, 17);
            this.ckbxMinimum.TabIndex = 0;
            this.ckbxMinimum.Text = "Minimum";
            this.ckbxMinimum.UseVisualStyleBackColor = true;
            // 
            // btnLoadConfiguration
            // 
            this.btnLoadConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnLoadConfiguration.Location = new System.Drawing.Point(3, 3);
            this.btnLoadConfiguration.Name = "btnLoadConfiguration";
            this.btnLoadConfiguration.Size = new System.Drawing.Size(123, 34);
            this.btnLoadConfiguration.TabIndex = 1;
            this.btnLoadConfiguration.Text = "Load configuration";
            this.btnLoadConfiguration.UseVisualStyleBackColor = true;
            this.btnLoadConfiguration.Click += new System.EventHandler(this.btnLoadConfiguration_Click);
            // 
            // btnSaveConfiguration
            // 
            this.btnSaveConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSaveConfiguration.Location = new System.Drawing.Point(132, 3);
            this.btnSaveConfiguration.Name = "btnSaveConfiguration";
            this.btnSaveConfiguration.Size = new System.Drawing.Size(123, 34);
            this.btnSaveConfiguration.TabIndex = 1;
            this.btnSaveConfiguration.Text = "Save configuration";
            this.btnSaveConfiguration.UseVisualStyleBackColor = true;
            this.btnSaveConfiguration.Click += new System.EventHandler(this.btnSaveConfiguration_Click);
            // 
            // gpbxPrev
            // 
            this.gpbxPrev.Controls.Add(this.pbxPreview);
            this.gpbxPrev.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpbxPrev.Location = new System.Drawing.Point(3, 3);
            this.gpbxPrev.Name = "gpbxPrev";
            this.gpbxPrev.Size = new System.Drawing.Size(258, 250);
            this.gpbxPrev.TabIndex = 2;
            this.gpbxPrev.TabStop = false;
            this.gpbxPrev.Text = "Preview";
            // 
            // pbxPreview
            // 
            this.pbxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxPreview.Location = new System.Drawing.Point(3, 16);
            this.pbxPreview.Name = "pbxPreview";
            this.pbxPreview.Size = new System.Drawing.Size(252, 231);
            this.pbxPreview.TabIndex = 0;
            this.pbxPreview.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.07115F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.92885F));
            this.tableLayoutPanel1.Controls.Add(this.tbCtrlMGSettings, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(773, 479);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel5, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.gpbxPrev, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(506, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 54.33404F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.66596F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(264, 473);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.Location = new System.Drawing.Point(3, 43);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(123, 34);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnApply
            // 
            this.btnApply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnApply.Location = new System.Drawing.Point(132, 43);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(123, 34);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.btnApply, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.btnClose, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.btnSaveConfiguration, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnLoadConfiguration, 0, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 390);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(258, 80);
            this.tableLayoutPanel5.TabIndex = 2;
            // 
            // MiniGraphConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(773, 479);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MiniGraphConfiguration";
            this.Text = "MiniGraphConfiguration";
            this.VisualStyleHolder = (C1.Win.C1Ribbon.VisualStyle)5;
            this.tbCtrlMGSettings.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.grpbxGraphSpec.ResumeLayout(false);
            this.grpbxPin.ResumeLayout(false);
            this.grpbxPin.PerformLayout();
            this.grpbxNumeric.ResumeLayout(false);
            this.grpbxNumeric.PerformLayout();
            this.grpbxDataBar.ResumeLayout(false);
            this.grpbxDataBar.PerformLayout();
            this.grpbxInformation.ResumeLayout(false);
            this.grpbxInformation.PerformLayout();
            this.grpbxPresentation.ResumeLayout(false);
            this.grpbxPresentation.PerformLayout();
            this.grpbxBehavior.ResumeLayout(false);
            this.grpbxBehavior.PerformLayout();
            this.grpbxMain.ResumeLayout(false);
            this.grpbxMain.PerformLayout();
            this.tpClrGrd.ResumeLayout(false);
            this.grpbxMisc.ResumeLayout(false);
            this.grpbxMisc.PerformLayout();
            this.grpbxAxiCtrl.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.grpbxYAxis.ResumeLayout(false);
            this.grpbxYAxis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudYTxtRot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudYAxisFntSize)).EndInit();
            this.grpbxXAxis.ResumeLayout(false);
            this.grpbxXAxis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudXTxtRot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudXAxisFntSize)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.grpbxDisplay.ResumeLayout(false);
            this.grpbxDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLegWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFntSize)).EndInit();
            this.grpbxAppearance.ResumeLayout(false);
            this.grpbxAppearance.PerformLayout();
            this.tpOther.ResumeLayout(false);
            this.grpbxCellBarSize.ResumeLayout(false);
            this.grpbxCellBarSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMesHgth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBarCoverPrcnt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMesWdth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSngBarSize)).EndInit();
            this.grpbxForecast.ResumeLayout(false);
            this.grpbxForecast.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudForecastPeriod)).EndInit();
            this.grpbxTransformations.ResumeLayout(false);
            this.grpbxTransformations.PerformLayout();
            this.grpbxTrend.ResumeLayout(false);
            this.grpbxTrend.PerformLayout();
            this.gpbxPrev.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tbCtrlMGSettings;
        private System.Windows.Forms.TabPage tpGeneral;
        private System.Windows.Forms.TabPage tpClrGrd;
        private System.Windows.Forms.TabPage tpOther;
        private System.Windows.Forms.Button btnLoadConfiguration;
        private System.Windows.Forms.Button btnSaveConfiguration;
        private System.Windows.Forms.GroupBox gpbxPrev;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox grpbxGraphSpec;
        private System.Windows.Forms.CheckBox ckbxValAndPercent;
        private System.Windows.Forms.GroupBox grpbxPin;
        private System.Windows.Forms.CheckBox ckbxRelativeSize;
        private System.Windows.Forms.GroupBox grpbxInformation;
        private System.Windows.Forms.CheckBox ckbxShowExceptions;
        private System.Windows.Forms.CheckBox ckbxMinMaxDots;
        private System.Windows.Forms.CheckBox ckbxShowNegative;
        private System.Windows.Forms.GroupBox grpbxPresentation;
        private System.Windows.Forms.CheckBox ckbxInvertAxis;
        private System.Windows.Forms.CheckBox ckbxSpread;
        private System.Windows.Forms.CheckBox ckbxStacked;
        private System.Windows.Forms.GroupBox grpbxBehavior;
        private System.Windows.Forms.CheckBox ckbxMergeColumns;
        private System.Windows.Forms.CheckBox ckbxMaxY;
        private System.Windows.Forms.CheckBox ckbxMergeRows;
        private System.Windows.Forms.GroupBox grpbxMain;
        private System.Windows.Forms.GroupBox grpbxMisc;
        private System.Windows.Forms.GroupBox grpbxAxiCtrl;
        private System.Windows.Forms.GroupBox grpbxDisplay;
        private System.Windows.Forms.NumericUpDown nudLegWidth;
        private System.Windows.Forms.NumericUpDown nudFntSize;
        private System.Windows.Forms.CheckBox ckbxShwLegends;
        private System.Windows.Forms.Label lblLegWdth;
        private System.Windows.Forms.Label lblFntSize;
        private System.Windows.Forms.GroupBox grpbxAppearance;
        private System.Windows.Forms.CheckBox ckbxShowOutline;
        private System.Windows.Forms.CheckBox ckbxBckwrdDiagnl;
        private System.Windows.Forms.CheckBox ckbxBckWht;
        private System.Windows.Forms.CheckBox ckbxFwdDiagn;
        private System.Windows.Forms.CheckBox ckbxVertical;
        private System.Windows.Forms.CheckBox ckbxHorizontal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.GroupBox grpbxXAxis;
        private System.Windows.Forms.CheckBox ckbxShowLbls;
        private System.Windows.Forms.NumericUpDown nudXTxtRot;
        private System.Windows.Forms.NumericUpDown nudXAxisFntSize;
        private System.Windows.Forms.CheckBox ckbxKTrans1;
        private System.Windows.Forms.CheckBox ckbxShowXAxis;
        private System.Windows.Forms.Label lblTxtRotX;
        private System.Windows.Forms.Label lblFntSizeX;
        private System.Windows.Forms.GroupBox grpbxYAxis;
        private System.Windows.Forms.CheckBox ckbxShowNumbers;
        private System.Windows.Forms.CheckBox ckbxShowYAxis;
        private System.Windows.Forms.NumericUpDown nudYTxtRot;
        private System.Windows.Forms.Label lblFntSizeY;
        private System.Windows.Forms.NumericUpDown nudYAxisFntSize;
        private System.Windows.Forms.Label lblTxtRotationY;
        private System.Windows.Forms.CheckBox ckbxKTrans2;
        private System.Windows.Forms.CheckBox ckbxMinMaxVal;
        private System.Windows.Forms.CheckBox ckbxAvgVal;
        private System.Windows.Forms.GroupBox grpbxForecast;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown nudForecastPeriod;
        private System.Windows.Forms.GroupBox grpbxTransformations;
        private System.Windows.Forms.CheckBox ckbxMovingAvg;
        private System.Windows.Forms.CheckBox cbxFourier;
        private System.Windows.Forms.CheckBox ckbxPolynom;
        private System.Windows.Forms.CheckBox cbxExponent;
        private System.Windows.Forms.GroupBox grpbxTrend;
        private System.Windows.Forms.CheckBox ckbxAverage;
        private System.Windows.Forms.CheckBox ckbxMaximum;
        private System.Windows.Forms.CheckBox ckbxMinimum;
        private System.Windows.Forms.GroupBox grpbxNumeric;
        private System.Windows.Forms.ComboBox cbxGraphType;
        private Calrivex.Lib.WinControls.Chart.Mini.ColorSelector csSingleSerieColor;
        private System.Windows.Forms.CheckBox ckbxSingleSerieColor;
        private System.Windows.Forms.Label lblGraphType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.CheckBox ckbxKTrans3;
        private System.Windows.Forms.GroupBox grpbxDataBar;
        private System.Windows.Forms.RadioButton rbtnSum;
        private System.Windows.Forms.RadioButton rbtnLast;
        private System.Windows.Forms.RadioButton rbtnFirst;
        private System.Windows.Forms.CheckBox ckbxGrayscale;
        private System.Windows.Forms.CheckBox ckbxFirstLast;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox grpbxCellBarSize;
        private System.Windows.Forms.Label lblSinglBarSizePfx;
        private System.Windows.Forms.CheckBox ckbxMesRowsHeightAuto;
        private System.Windows.Forms.Label lblSinglBarSizeSfx;
        private System.Windows.Forms.CheckBox ckbxMesWdthAutomatic;
        private System.Windows.Forms.Label lblbarWillCvrPfx;
        private System.Windows.Forms.NumericUpDown nudMesHgth;
        private System.Windows.Forms.Label lblBarWillCvrSfx;
        private System.Windows.Forms.NumericUpDown nudBarCoverPrcnt;
        private System.Windows.Forms.Label lblMeasureWidth;
        private System.Windows.Forms.NumericUpDown nudMesWdth;
        private System.Windows.Forms.Label lblRowsHeight;
        private System.Windows.Forms.NumericUpDown nudSngBarSize;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.PictureBox pbxPreview;
        private System.Windows.Forms.Label lblGraphTheme;
        private System.Windows.Forms.Label lblBackgroundTheme;
        private System.Windows.Forms.ComboBox cbxGraphTheme;
        private System.Windows.Forms.ComboBox cbxBackgroundTheme;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private Calrivex.Lib.WinControls.Chart.Mini.ColorSelector csMovingAverage;
        private Calrivex.Lib.WinControls.Chart.Mini.ColorSelector csAverage;
        private Calrivex.Lib.WinControls.Chart.Mini.ColorSelector csMaximum;
        private Calrivex.Lib.WinControls.Chart.Mini.ColorSelector csMinimum;
    }
}
