namespace Calrivex.Lib.WinControls.Finders
{
    partial class ElementFinder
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
            if (disposing) allElements.Clear();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementFinder));
            this.ts = new System.Windows.Forms.ToolStrip();
            this.tbResetAll = new System.Windows.Forms.ToolStripButton();
            this.tbReset = new System.Windows.Forms.ToolStripButton();
            this.tbAccept = new System.Windows.Forms.ToolStripButton();
            this.tbDimension = new System.Windows.Forms.ToolStripButton();
            this.tbHierarchy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbLevels = new System.Windows.Forms.ToolStripButton();
            this.tbMembers = new System.Windows.Forms.ToolStripButton();
            this.tbFunctions = new System.Windows.Forms.ToolStripButton();
            this.tssView = new System.Windows.Forms.ToolStripSeparator();
            this.tbFunction = new System.Windows.Forms.ToolStripSplitButton();
            this.tbAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tbFirst = new System.Windows.Forms.ToolStripMenuItem();
            this.tbLast = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbBegins = new System.Windows.Forms.ToolStripMenuItem();
            this.tbContains = new System.Windows.Forms.ToolStripMenuItem();
            this.tbEnds = new System.Windows.Forms.ToolStripMenuItem();
            this.tbEqual = new System.Windows.Forms.ToolStripMenuItem();
            this.tbLess = new System.Windows.Forms.ToolStripMenuItem();
            this.tbGreater = new System.Windows.Forms.ToolStripMenuItem();
            this.tssCriteria = new System.Windows.Forms.ToolStripSeparator();
            this.tslCriteria = new System.Windows.Forms.ToolStripLabel();
            this.tbcCriteriaValue = new Calrivex.Lib.WinControls.Buttons.HandledToolStripComboBox();
            this.tssLimit = new System.Windows.Forms.ToolStripSeparator();
            this.tslLimit = new System.Windows.Forms.ToolStripLabel();
            this.tbcLimit = new System.Windows.Forms.ToolStripComboBox();
            this.tssSearch = new System.Windows.Forms.ToolStripSeparator();
            this.tsbExecuteSearch = new System.Windows.Forms.ToolStripButton();
            this.tssMove = new System.Windows.Forms.ToolStripSeparator();
            this.lv = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.tsListView = new System.Windows.Forms.ToolStrip();
            this.tbCheckAll = new System.Windows.Forms.ToolStripButton();
            this.tbUncheckAll = new System.Windows.Forms.ToolStripButton();
            this.tbMoveUp = new System.Windows.Forms.ToolStripButton();
            this.tbMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ts.SuspendLayout();
            this.tsListView.SuspendLayout();
            this.SuspendLayout();
            // 
            // ts
            // 
            this.ts.BackColor = System.Drawing.Color.White;
            this.ts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbResetAll,
            this.tbReset,
            this.tbAccept,
            this.tbDimension,
            this.tbHierarchy,
            this.toolStripSeparator1,
            this.tbLevels,
            this.tbMembers,
            this.tbFunctions,
            this.tssView,
            this.tbFunction,
            this.tssCriteria,
            this.tslCriteria,
            this.tbcCriteriaValue,
            this.tssLimit,
            this.tslLimit,
            this.tbcLimit,
            this.tssSearch,
            this.tsbExecuteSearch});
            this.ts.Location = new System.Drawing.Point(0, 0);
            this.ts.Name = "ts";
            this.ts.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.ts.Size = new System.Drawing.Size(685, 25);
            this.ts.TabIndex = 0;
            this.ts.Text = "toolStrip1";
            // 
            // tbResetAll
            // 
            this.tbResetAll.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbResetAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbResetAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbResetAll.Name = "tbResetAll";
            this.tbResetAll.Size = new System.Drawing.Size(39, 22);
            this.tbResetAll.Text = "Reset";
            this.tbResetAll.Click += new System.EventHandler(this.tbResetAll_Click);
            // 
            // tbReset
            // 
            this.tbReset.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbReset.Name = "tbReset";
            this.tbReset.Size = new System.Drawing.Size(23, 22);
            this.tbReset.Text = "toolStripButton1";
            this.tbReset.Visible = false;
            this.tbReset.Click += new System.EventHandler(this.tbReset_Click);
            // 
            // tbAccept
            // 
            this.tbAccept.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbAccept.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAccept.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAccept.Name = "tbAccept";
            this.tbAccept.Size = new System.Drawing.Size(23, 22);
            this.tbAccept.Text = "toolStripButton2";
            this.tbAccept.Visible = false;
            this.tbAccept.Click += new System.EventHandler(this.tbAccept_Click);
            // 
            // tbDimension
            // 
            this.tbDimension.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDimension.Enabled = false;
            this.tbDimension.Image = ((System.Drawing.Image)(resources.GetObject("tbDimension.Image")));
            this.tbDimension.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDimension.Name = "tbDimension";
            this.tbDimension.Size = new System.Drawing.Size(23, 22);
            this.tbDimension.Text = "Dimension";
            this.tbDimension.Visible = false;
            this.tbDimension.Click += new System.EventHandler(this.tbDimension_Click);
            // 
            // tbHierarchy
            // 
            this.tbHierarchy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbHierarchy.Enabled = false;
            this.tbHierarchy.Image = ((System.Drawing.Image)(resources.GetObject("tbHierarchy.Image")));
            this.tbHierarchy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbHierarchy.Name = "tbHierarchy";
            this.tbHierarchy.Size = new System.Drawing.Size(23, 22);
            this.tbHierarchy.Text = "Hierarchy";
            this.tbHierarchy.Visible = false;
            this.tbHierarchy.Click += new System.EventHandler(this.tbHierarchy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Visible = false;
            // 
            // tbLevels
            // 
            this.tbLevels.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbLevels.BackgroundImage")));
            this.tbLevels.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tbLevels.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbLevels.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbLevels.Name = "tbLevels";
            this.tbLevels.Size = new System.Drawing.Size(23, 22);
            this.tbLevels.Text = "Levels";
            this.tbLevels.Click += new System.EventHandler(this.tbLevels_Click);
            // 
            // tbMembers
            // 
            this.tbMembers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbMembers.BackgroundImage")));
            this.tbMembers.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tbMembers.Checked = true;
            this.tbMembers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbMembers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMembers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMembers.Name = "tbMembers";
            this.tbMembers.Size = new System.Drawing.Size(23, 22);
            this.tbMembers.Text = "Members";
            this.tbMembers.Click += new System.EventHandler(this.tbMembers_Click);
            // 
            // tbFunctions
            // 
            this.tbFunctions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbFunctions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbFunctions.Name = "tbFunctions";
            this.tbFunctions.Size = new System.Drawing.Size(23, 22);
            this.tbFunctions.Text = "Functions";
            this.tbFunctions.ToolTipText = "Functions";
            // 
            // tssView
            // 
            this.tssView.Name = "tssView";
            this.tssView.Size = new System.Drawing.Size(6, 25);
            // 
            // tbFunction
            // 
            this.tbFunction.AutoSize = false;
            this.tbFunction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbAll,
            this.tbFirst,
            this.tbLast,
            this.toolStripSeparator2,
            this.tbBegins,
            this.tbContains,
            this.tbEnds,
            this.tbEqual,
            this.tbLess,
            this.tbGreater});
            this.tbFunction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbFunction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbFunction.Name = "tbFunction";
            this.tbFunction.Size = new System.Drawing.Size(100, 22);
            this.tbFunction.Text = "(Funkcija)";
            this.tbFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbFunction.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbFunction_MouseDown);
            // 
            // tbAll
            // 
            this.tbAll.Name = "tbAll";
            this.tbAll.Size = new System.Drawing.Size(128, 22);
            this.tbAll.Tag = "All";
            this.tbAll.Text = "All";
            this.tbAll.Click += new System.EventHandler(this.tbFunction_Click);
            // 
            // tbFirst
            // 
            this.tbFirst.Name = "tbFirst";
            this.tbFirst.Size = new System.Drawing.Size(128, 22);
            this.tbFirst.Tag = "First";
            this.tbFirst.Text = "First";
            this.tbFirst.Click += new System.EventHandler(this.tbFunction_Click);
            // 
            // tbLast
            // 
            this.tbLast.Name = "tbLast";
            this.tbLast.Size = new System.Drawing.Size(128, 22);
            this.tbLast.Tag = "Last";
            this.tbLast.Text = "Last";
            this.tbLast.Click += new System.EventHandler(this.tbFunction_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(125, 6);
            // 
            // tbBegins
            // 
            this.tbBegins.Name = "tbBegins";
            this.tbBegins.Size = new System.Drawing.Size(128, 22);
            this.tbBegins.Tag = "Begins";
            this.tbBegins.Text = "Begins with";
            this.tbBegins.Click += new System.EventHandler(this.tbFunction_Click);
            // 
            // tbContains
            // 
            this.tbContains.Name = "tbContains";
            this.tbContains.Size = new System.Drawing.Size(128, 22);
            this.tbContains.Tag = "Contains";
            this.tbContains.Text = "Contains";
            this.tbContains.Click += new System.EventHandler(this.tbFunction_Click);
            // 
            // tbEnds
            // 
            this.tbEnds.Name = "tbEnds";
            this.tbEnds.Size = new System.Drawing.Size(128, 22);
            this.tbEnds.Tag = "Ends";
            this.tbEnds.Text = "Ends with";
            this.tbEnds.Click += new System.EventHandler(this.tbFunction_Click);
            // 
            // tbEqual
            // 
            this.tbEqual.Name = "tbEqual";
            this.tbEqual.Size = new System.Drawing.Size(128, 22);
            this.tbEqual.Tag = "Equal";
            this.tbEqual.Text = "Equal";
            this.tbEqual.Click += new System.EventHandler(this.tbFunction_Click);
            // 
            // tbLess
            // 
            this.tbLess.Name = "tbLess";
            this.tbLess.Size = new System.Drawing.Size(128, 22);
            this.tbLess.Tag = "Less";
            this.tbLess.Text = "Less";
            this.tbLess.Click += new System.EventHandler(this.tbFunction_Click);
            // 
            // tbGreater
            // 
            this.tbGreater.Name = "tbGreater";
            this.tbGreater.Size = new System.Drawing.Size(128, 22);
            this.tbGreater.Tag = "Greater";
            this.tbGreater.Text = "Greater";
            this.tbGreater.Click += new System.EventHandler(this.tbFunction_Click);
            // 
            // tssCriteria
            // 
            this.tssCriteria.AutoSize = false;
            this.tssCriteria.BackColor = System.Drawing.Color.Transparent;
            this.tssCriteria.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.tssCriteria.Name = "tssCriteria";
            this.tssCriteria.Size = new System.Drawing.Size(6, 15);
            this.tssCriteria.Visible = false;
            // 
            // tslCriteria
            // 
            this.tslCriteria.Name = "tslCriteria";
            this.tslCriteria.Size = new System.Drawing.Size(46, 22);
            this.tslCriteria.Text = "Criteria:";
            this.tslCriteria.Visible = false;
            // 
            // tbcCriteriaValue
            // 
            this.tbcCriteriaValue.BackColor = System.Drawing.Color.Beige;
            this.tbcCriteriaValue.Name = "tbcCriteriaValue";
            this.tbcCriteriaValue.Size = new System.Drawing.Size(150, 25);
            this.tbcCriteriaValue.Visible = false;
            this.tbcCriteriaValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbcCriteriaValue_KeyDown);
            // 
            // tssLimit
            // 
            this.tssLimit.AutoSize = false;
            this.tssLimit.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.tssLimit.Name = "tssLimit";
            this.tssLimit.Size = new System.Drawing.Size(6, 15);
            // 
            // tslLimit
            // 
            this.tslLimit.Name = "tslLimit";
            this.tslLimit.Size = new System.Drawing.Size(32, 22);
            this.tslLimit.Text = "Limit:";
            // 
            // tbcLimit
            // 
            this.tbcLimit.BackColor = System.Drawing.Color.Beige;
            this.tbcLimit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tbcLimit.IntegralHeight = false;
            this.tbcLimit.Name = "tbcLimit";
            this.tbcLimit.Size = new System.Drawing.Size(80, 25);
            this.tbcLimit.SelectedIndexChanged += new System.EventHandler(this.tbcLimit_SelectedIndexChanged);
            // 
            // tssSearch
            // 
            this.tssSearch.AutoSize = false;
            this.tssSearch.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.tssSearch.Name = "tssSearch";
            this.tssSearch.Size = new System.Drawing.Size(6, 15);
            this.tssSearch.Visible = false;
            // 
            // tsbExecuteSearch
            // 
            this.tsbExecuteSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsbExecuteSearch.BackgroundImage")));
            this.tsbExecuteSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsbExecuteSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExecuteSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExecuteSearch.Name = "tsbExecuteSearch";
            this.tsbExecuteSearch.Size = new System.Drawing.Size(23, 22);
            this.tsbExecuteSearch.Click += new System.EventHandler(this.tsExecuteSearch_Click);
            // 
            // tssMove
            // 
            this.tssMove.AutoSize = false;
            this.tssMove.Name = "tssMove";
            this.tssMove.Size = new System.Drawing.Size(22, 6);
            // 
            // lv
            // 
            this.lv.BackColor = System.Drawing.Color.White;
            this.lv.BackgroundImageTiled = true;
            this.lv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lv.CheckBoxes = true;
            this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv.FullRowSelect = true;
            this.lv.GridLines = true;
            this.lv.Location = new System.Drawing.Point(0, 25);
            this.lv.MultiSelect = false;
            this.lv.Name = "lv";
            this.lv.ShowItemToolTips = true;
            this.lv.Size = new System.Drawing.Size(662, 163);
            this.lv.TabIndex = 12;
            this.lv.UseCompatibleStateImageBehavior = false;
            this.lv.View = System.Windows.Forms.View.Details;
            this.lv.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lv_ItemChecked);
            this.lv.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
            this.lv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lv_KeyDown);
            this.lv.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lv_MouseClick);
            this.lv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_MouseDoubleClick);
            this.lv.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lv_MouseDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Member(s)";
            this.columnHeader1.Width = 437;
            // 
            // tsListView
            // 
            this.tsListView.BackColor = System.Drawing.Color.White;
            this.tsListView.Dock = System.Windows.Forms.DockStyle.Right;
            this.tsListView.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbCheckAll,
            this.tbUncheckAll,
            this.tssMove,
            this.tbMoveUp,
            this.tbMoveDown});
            this.tsListView.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.tsListView.Location = new System.Drawing.Point(662, 25);
            this.tsListView.Name = "tsListView";
            this.tsListView.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsListView.Size = new System.Drawing.Size(23, 163);
            this.tsListView.Stretch = true;
            this.tsListView.TabIndex = 13;
            this.tsListView.Text = "toolStrip1";
            // 
            // tbCheckAll
            // 
            this.tbCheckAll.AutoSize = false;
            this.tbCheckAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbCheckAll.BackgroundImage")));
            this.tbCheckAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tbCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCheckAll.Margin = new System.Windows.Forms.Padding(0);
            this.tbCheckAll.Name = "tbCheckAll";
            this.tbCheckAll.Size = new System.Drawing.Size(20, 20);
            this.tbCheckAll.Text = "Select all";
            this.tbCheckAll.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.tbCheckAll.Click += new System.EventHandler(this.tbCheckAll_Click);
            // 
            // tbUncheckAll
            // 
            this.tbUncheckAll.AutoSize = false;
            this.tbUncheckAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbUncheckAll.BackgroundImage")));
            this.tbUncheckAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tbUncheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbUncheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbUncheckAll.Margin = new System.Windows.Forms.Padding(0);
            this.tbUncheckAll.Name = "tbUncheckAll";
            this.tbUncheckAll.Size = new System.Drawing.Size(20, 20);
            this.tbUncheckAll.Text = "Remove all selections";
            this.tbUncheckAll.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.tbUncheckAll.Click += new System.EventHandler(this.tbUncheckAll_Click);
            // 
            // tbMoveUp
            // 
            this.tbMoveUp.AutoSize = false;
            this.tbMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMoveUp.Margin = new System.Windows.Forms.Padding(0);
            this.tbMoveUp.Name = "tbMoveUp";
            this.tbMoveUp.Size = new System.Drawing.Size(20, 20);
            this.tbMoveUp.Text = "Move up";
            this.tbMoveUp.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.tbMoveUp.Click += new System.EventHandler(this.tbMoveUp_Click);
            // 
            // tbMoveDown
            // 
            this.tbMoveDown.AutoSize = false;
            this.tbMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMoveDown.Margin = new System.Windows.Forms.Padding(0);
            this.tbMoveDown.Name = "tbMoveDown";
            this.tbMoveDown.Size = new System.Drawing.Size(20, 20);
            this.tbMoveDown.Text = "Move down";
            this.tbMoveDown.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            this.tbMoveDown.Click += new System.EventHandler(this.tbMoveDown_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(21, 6);
            // 
            // ElementFinder
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lv);
            this.Controls.Add(this.tsListView);
            this.Controls.Add(this.ts);
            this.DoubleBuffered = true;
            this.Name = "ElementFinder";
            this.Size = new System.Drawing.Size(685, 188);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ElementFinder_PreviewKeyDown);
            this.Resize += new System.EventHandler(this.ElementFinder_Resize);
            this.ts.ResumeLayout(false);
            this.ts.PerformLayout();
            this.tsListView.ResumeLayout(false);
            this.tsListView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStrip ts;
        private System.Windows.Forms.ToolStripSplitButton tbFunction;
        private System.Windows.Forms.ToolStripMenuItem tbFirst;
        private System.Windows.Forms.ToolStripMenuItem tbLast;
        private System.Windows.Forms.ToolStripMenuItem tbAll;
        private Calrivex.Lib.WinControls.Buttons.HandledToolStripComboBox tbcCriteriaValue;
        private System.Windows.Forms.ToolStripButton tsbExecuteSearch;
        private System.Windows.Forms.ToolStripSeparator tssMove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tbBegins;
        private System.Windows.Forms.ToolStripMenuItem tbContains;
        private System.Windows.Forms.ToolStripMenuItem tbEnds;
        private System.Windows.Forms.ToolStripMenuItem tbEqual;
        private System.Windows.Forms.ToolStripMenuItem tbLess;
        private System.Windows.Forms.ToolStripMenuItem tbGreater;
        private System.Windows.Forms.ToolStripLabel tslCriteria;
        private System.Windows.Forms.ToolStripLabel tslLimit;
        private System.Windows.Forms.ToolStripSeparator tssCriteria;
        private System.Windows.Forms.ToolStripSeparator tssLimit;
        private System.Windows.Forms.ToolStripSeparator tssSearch;
        private System.Windows.Forms.ListView lv;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ToolStripComboBox tbcLimit;
        private System.Windows.Forms.ToolStripButton tbLevels;
        private System.Windows.Forms.ToolStripButton tbMembers;
        private System.Windows.Forms.ToolStripSeparator tssView;
        private System.Windows.Forms.ToolStrip tsListView;
        private System.Windows.Forms.ToolStripButton tbCheckAll;
        private System.Windows.Forms.ToolStripButton tbUncheckAll;
        private System.Windows.Forms.ToolStripButton tbMoveUp;
        private System.Windows.Forms.ToolStripButton tbMoveDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tbReset;
        private System.Windows.Forms.ToolStripButton tbAccept;
        private System.Windows.Forms.ToolStripButton tbFunctions;
        private System.Windows.Forms.ToolStripButton tbResetAll;
        private System.Windows.Forms.ToolStripButton tbDimension;
        private System.Windows.Forms.ToolStripButton tbHierarchy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
