namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class MdxEditorControl
    {
        /// <summary>
        /// Lays out the toolbar, the editor with the element list below it, and the error list at
        /// the bottom. SyncMenu reaches the editor as the third child of pnlTopMain inside pnlTop,
        /// the first child of pnlMain.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tsDesigner = new System.Windows.Forms.ToolStrip();
            this.tbOpen = new System.Windows.Forms.ToolStripButton();
            this.tbSave = new System.Windows.Forms.ToolStripButton();
            this.tbPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tbCut = new System.Windows.Forms.ToolStripButton();
            this.tbCopy = new System.Windows.Forms.ToolStripButton();
            this.tbPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbApplyToAnalysis = new System.Windows.Forms.ToolStripButton();
            this.tbExecute = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsButtonF1 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF2 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF3 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF4 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF5 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF6 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF7 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsButtonF9 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF9V = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF10 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF11 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonF12 = new System.Windows.Forms.ToolStripButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlTopMain = new System.Windows.Forms.Panel();
            this.elementsCtrl = new Calrivex.Lib.WinControls.Designer.MdxElementListView();
            this.simpleSplitter1 = new Calrivex.Lib.WinControls.Containers.SimpleSplitter();
            this.editor = new Calrivex.Lib.WinControls.Editors.Mdx.MdxEditorBase();
            this.simpleSplitter2 = new Calrivex.Lib.WinControls.Containers.SimpleSplitter();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lvErrors = new System.Windows.Forms.ListView();
            this.CHName = new System.Windows.Forms.ColumnHeader();
            this.CHRow = new System.Windows.Forms.ColumnHeader();
            this.CHColumn = new System.Windows.Forms.ColumnHeader();
            this.CHType = new System.Windows.Forms.ColumnHeader();
            this.tsDesigner.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlTopMain.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList: blank placeholders for the member-list and error-list images (0-47)
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            for (int i = 0; i < 48; i++)
                this.imageList.Images.Add(new Bitmap(16, 16));
            // 
            // tsDesigner
            // 
            this.tsDesigner.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsDesigner.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbOpen,
            this.tbSave,
            this.tbPrint,
            this.toolStripSeparator,
            this.tbCut,
            this.tbCopy,
            this.tbPaste,
            this.toolStripSeparator1,
            this.tbApplyToAnalysis,
            this.tbExecute,
            this.toolStripSeparator3,
            this.tsButtonF1,
            this.tsButtonF2,
            this.tsButtonF3,
            this.tsButtonF4,
            this.tsButtonF5,
            this.tsButtonF6,
            this.tsButtonF7,
            this.tsButtonF8,
            this.toolStripSeparator4,
            this.tsButtonF9,
            this.tsButtonF9V,
            this.tsButtonF10,
            this.tsButtonF11,
            this.tsButtonF12});
            this.tsDesigner.Location = new System.Drawing.Point(0, 0);
            this.tsDesigner.Name = "tsDesigner";
            this.tsDesigner.Size = new System.Drawing.Size(600, 25);
            this.tsDesigner.TabIndex = 0;
            foreach (ToolStripItem item in new ToolStripItem[] { this.tbOpen, this.tbSave, this.tbPrint, this.tbCut, this.tbCopy, this.tbPaste, this.tbApplyToAnalysis, this.tbExecute })
            {
                item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                item.Click += new System.EventHandler(this.HandleMenuCommand);
            }
            foreach (ToolStripItem item in new ToolStripItem[] { this.tsButtonF1, this.tsButtonF2, this.tsButtonF3, this.tsButtonF4, this.tsButtonF5, this.tsButtonF6, this.tsButtonF7, this.tsButtonF8, this.tsButtonF9, this.tsButtonF9V, this.tsButtonF10, this.tsButtonF11, this.tsButtonF12 })
                item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbOpen.Name = "tbOpen";
            this.tbSave.Name = "tbSave";
            this.tbPrint.Name = "tbPrint";
            this.tbCut.Name = "tbCut";
            this.tbCopy.Name = "tbCopy";
            this.tbPaste.Name = "tbPaste";
            this.tbApplyToAnalysis.Name = "tbApplyToAnalysis";
            this.tbExecute.Name = "tbExecute";
            this.tsButtonF1.Name = "tsButtonF1";
            this.tsButtonF1.Click += new System.EventHandler(this.tsButtonF1_Click);
            this.tsButtonF2.Name = "tsButtonF2";
            this.tsButtonF2.Click += new System.EventHandler(this.tsButtonF2_Click);
            this.tsButtonF3.Name = "tsButtonF3";
            this.tsButtonF3.Click += new System.EventHandler(this.tsButtonF3_Click);
            this.tsButtonF4.Name = "tsButtonF4";
            this.tsButtonF4.Click += new System.EventHandler(this.tsButtonF4_Click);
            this.tsButtonF5.Name = "tsButtonF5";
            this.tsButtonF5.Click += new System.EventHandler(this.tsButtonF5_Click);
            this.tsButtonF6.Name = "tsButtonF6";
            this.tsButtonF6.Click += new System.EventHandler(this.tsButtonF6_Click);
            this.tsButtonF7.Name = "tsButtonF7";
            this.tsButtonF7.Click += new System.EventHandler(this.tsButtonF7_Click);
            this.tsButtonF8.Name = "tsButtonF8";
            this.tsButtonF8.Click += new System.EventHandler(this.tsButtonF8_Click);
            this.tsButtonF9.Name = "tsButtonF9";
            this.tsButtonF9.Click += new System.EventHandler(this.tsButtonF9_Click);
            this.tsButtonF9V.Name = "tsButtonF9V";
            this.tsButtonF9V.Click += new System.EventHandler(this.tsButtonF9V_Click);
            this.tsButtonF10.Name = "tsButtonF10";
            this.tsButtonF10.Click += new System.EventHandler(this.tsButtonF10_Click);
            this.tsButtonF11.Name = "tsButtonF11";
            this.tsButtonF11.Click += new System.EventHandler(this.tsButtonF11_Click);
            this.tsButtonF12.Name = "tsButtonF12";
            this.tsButtonF12.Click += new System.EventHandler(this.tsButtonF12_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlTop);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.TabIndex = 1;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.pnlTopMain);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Name = "pnlTop";
            // 
            // pnlTopMain: the element list fills what the editor (docked top, or filling the panel
            // while the list is hidden) and its splitter leave.
            // 
            this.pnlTopMain.Controls.Add(this.elementsCtrl);
            this.pnlTopMain.Controls.Add(this.simpleSplitter1);
            this.pnlTopMain.Controls.Add(this.editor);
            this.pnlTopMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTopMain.Name = "pnlTopMain";
            this.pnlTopMain.Resize += new System.EventHandler(this.pnlTopMain_Resize);
            // 
            // elementsCtrl
            // 
            this.elementsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementsCtrl.Name = "elementsCtrl";
            this.elementsCtrl.VisibleChanged += new System.EventHandler(this.pnlTopMain_Resize);
            this.elementsCtrl.OnGenerateRequested += new Calrivex.Lib.WinControls.AxisChanged(this.mdxElementListView1_OnGenerateRequested);
            // 
            // simpleSplitter1
            // 
            this.simpleSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.simpleSplitter1.Name = "simpleSplitter1";
            this.simpleSplitter1.Size = new System.Drawing.Size(600, 5);
            // 
            // editor
            // 
            this.editor.AllowDrop = true;
            this.editor.Dock = System.Windows.Forms.DockStyle.Top;
            this.editor.Name = "editor";
            this.editor.Size = new System.Drawing.Size(600, 240);
            this.editor.KeyTyped += new ActiproSoftware.SyntaxEditor.KeyTypedEventHandler(this.editor_KeyTyped);
            this.editor.KeyTyping += new ActiproSoftware.SyntaxEditor.KeyTypingEventHandler(this.editor_KeyTyping);
            this.editor.ViewButtonLinkClicked += new ActiproSoftware.SyntaxEditor.EditorViewButtonLinkEventHandler(this.editor_ViewButtonLinkClicked);
            this.editor.PasteDragDrop += new ActiproSoftware.SyntaxEditor.PasteDragDropEventHandler(this.editor_PasteDragDrop);
            this.editor.SelectionChanged += new ActiproSoftware.SyntaxEditor.SelectionEventHandler(this.editor_SelectionChanged);
            this.editor.AutoReplacePerforming += new ActiproSoftware.SyntaxEditor.AutoReplaceEventHandler(this.editor_AutoReplacePerforming);
            this.editor.DocumentPreTextChanging += new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(this.editor_DocumentPreTextChanging);
            this.editor.TextChanged += new System.EventHandler(this.editor_TextChanged);
            this.editor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editor_KeyPress);
            this.editor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.editor_MouseClick);
            this.editor.DoubleClick += new System.EventHandler(this.editor_DoubleClick);
            this.editor.DragEnter += new System.Windows.Forms.DragEventHandler(this.editor_DragEnter);
            this.editor.DragOver += new System.Windows.Forms.DragEventHandler(this.editor_DragOver);
            this.editor.DragDrop += new System.Windows.Forms.DragEventHandler(this.editor1_DragDrop);
            // 
            // simpleSplitter2
            // 
            this.simpleSplitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.simpleSplitter2.Name = "simpleSplitter2";
            this.simpleSplitter2.Size = new System.Drawing.Size(600, 5);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lvErrors);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(600, 90);
            // 
            // lvErrors
            // 
            this.lvErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CHName,
            this.CHRow,
            this.CHColumn,
            this.CHType});
            this.lvErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvErrors.FullRowSelect = true;
            this.lvErrors.Name = "lvErrors";
            this.lvErrors.SmallImageList = this.imageList;
            this.lvErrors.UseCompatibleStateImageBehavior = false;
            this.lvErrors.View = System.Windows.Forms.View.Details;
            this.lvErrors.DoubleClick += new System.EventHandler(this.lvErrors_DoubleClick);
            this.lvErrors.Resize += new System.EventHandler(this.lvErrors_Resize);
            this.CHRow.Width = 50;
            this.CHColumn.Width = 50;
            this.CHType.Width = 80;
            // 
            // MdxEditorControl
            // 
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.simpleSplitter2);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.tsDesigner);
            this.Name = "MdxEditorControl";
            this.Size = new System.Drawing.Size(600, 450);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MdxEditorControl_KeyPress);
            this.tsDesigner.ResumeLayout(false);
            this.tsDesigner.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTopMain.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The editor fills the panel while the element list is hidden.
        /// </summary>
        private void pnlTopMain_Resize(object sender, EventArgs e)
        {
            DockStyle dock = elementsCtrl.Visible ? DockStyle.Top : DockStyle.Fill;
            if (editor.Dock != dock)
                editor.Dock = dock;
            simpleSplitter1.Visible = elementsCtrl.Visible;
        }
    }
}
