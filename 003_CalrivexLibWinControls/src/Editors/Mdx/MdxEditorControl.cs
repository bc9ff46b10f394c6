/*
 * Hosts an MDX text editor in a Windows Forms user control, alongside a designer toolbar, an error
 * list and an element list. The constructor builds the layout, applies translated captions, loads
 * the MDX language definition from an embedded XML resource, and turns on automatic outlining,
 * parsing and current-line highlighting. Key-press triggers and the intellisense helper both clear
 * and refill the editor's member list before showing it: element functions after a dot, set
 * functions otherwise. The parameter-definition entry points and UnHookReportEvents route an
 * analysis, a report built from an MDX substitution, or null through the same selected-analysis
 * handler.
 */
namespace Calrivex.Lib.WinControls.Editors.Mdx {
    using Calrivex.Lib.Core;
    using global::Calrivex.Orion.Documents;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using ActiproSoftware.SyntaxEditor;
    using Calrivex.Lib.Olap.Mdx.Generator;
    using Calrivex.Lib.Olap.MDX.Generator;
    using Calrivex.Lib.WinControls.Forms;
    using System.Diagnostics.CodeAnalysis;
    using global::Calrivex.Lib.Factory;
    using global::Calrivex.Lib.CP3;
    using global::Calrivex.Lib.Extensions;
    using System.Windows.Forms.VisualStyles;
    using global::Calrivex.i18n;
    using System.Text;
    using Calrivex.Lib.Olap.Mdx.Parameters;

    public partial class MdxEditorControl : System.Windows.Forms.UserControl, IDocumentWindow, IDocumentOperations, IExecutableProvider, IExecutableObject, ISubParticle, IOID, IExecuteProvider, ITranslatable {

        /// <summary>
        /// Backing value for SimpleMode; because the setter returns early on an unchanged value,
        /// SetMode never runs for an initial assignment of false.
        /// </summary>
        private bool simpleMode = false;
        /// <summary>
        /// Backing value for AutoFolding; writing this public field directly skips the AutoFold
        /// call that the property setter makes.
        /// </summary>
        public bool autoFolding = false;
        IAnalysisProvider provider;
        Calrivex.Lib.Olap.Structure.QueryStructure structure;
        private bool manualUpdate;
        IAnalysis lastSelectedAnalysis;
        IAnalysis lastSelectedanalysis = null;
        private string caption = null;
        private IExecutableCommand saveCommand;
        private IExecutableCommand loadCommand;
        private IExecutableCommand deleteCommand;

        private string description;
        FindReplaceForm findReplaceForm;
        private System.Windows.Forms.StatusBarPanel messagePanel;
        private Calrivex.Lib.WinControls.Editors.Mdx.MdxEditorBase editor;
        /// <summary>
        /// Guillemet characters kept as the left and right tag delimiters.
        /// </summary>
        string TAG_LEFT_QUOTE = "«";
        string TAG_RIGHT_QUOTE = "»";
        /// <summary>
        /// Default cell property values: empty strings for text values, -1 for the back and fore
        /// colours, and 0 for font size, font flags and solve order.
        /// </summary>
        public string DEFAULT_CELL_VALUE = "";
        public string DEFAULT_CELL_FORMATTED_VALUE = "";
        public string DEFAULT_CELL_FORMAT_STRING = "";
        public int DEFAULT_CELL_BACK_COLOR = -1;
        public int DEFAULT_CELL_FORE_COLOR = -1;
        public string DEFAULT_CELL_FONT_NAME = "";
        public int DEFAULT_CELL_FONT_SIZE = 0;
        public int DEFAULT_CELL_FONT_FLAGS = 0;
        public int DEFAULT_CELL_SOLVE_ORDER = 0;
        public string DEFAULT_CELL_EVALUATION_LIST = "";
        public string DEFAULT_CELL_NON_EMPTY_BEHAVIOUR = "";
        public string DEFAULT_CELL_NOTE = "";
        /// <summary>
        /// The font flags are distinct powers of two, so they combine with bitwise OR; bold plus
        /// italic is 1 | 2 = 3, and all four flags together give 15.
        /// </summary>
        public int CELL_FONT_FLAGS_MDFF_BOLD = 1;
        public int CELL_FONT_FLAGS_MDFF_ITALIC = 2;
        public int CELL_FONT_FLAGS_MDFF_UNDERLINE = 4;
        public int CELL_FONT_FLAGS_MDFF_STRIKEOUT = 8;

        private IPID pid = new PID();
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ListView lvErrors;
        private System.Windows.Forms.ColumnHeader CHName;
        private System.Windows.Forms.ColumnHeader CHRow;
        private System.Windows.Forms.ColumnHeader CHColumn;
        private System.Windows.Forms.ColumnHeader CHType;
        private Designer.MdxElementListView elementsCtrl;
        private System.Windows.Forms.ToolStrip tsDesigner;
        private System.Windows.Forms.ToolStripButton tbApplyToAnalysis;
        private System.Windows.Forms.ToolStripButton tbOpen;
        private System.Windows.Forms.ToolStripButton tbSave;
        private System.Windows.Forms.ToolStripButton tbPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton tbCut;
        private System.Windows.Forms.ToolStripButton tbCopy;
        private System.Windows.Forms.ToolStripButton tbPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbExecute;
        private System.Windows.Forms.ToolStripButton tsButtonF1;
        private System.Windows.Forms.ToolStripButton tsButtonF2;
        private System.Windows.Forms.ToolStripButton tsButtonF3;
        private System.Windows.Forms.ToolStripButton tsButtonF4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsButtonF5;
        private System.Windows.Forms.ToolStripButton tsButtonF6;
        private System.Windows.Forms.ToolStripButton tsButtonF7;
        private System.Windows.Forms.ToolStripButton tsButtonF8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsButtonF9;
        private System.Windows.Forms.ToolStripButton tsButtonF10;
        private System.Windows.Forms.ToolStripButton tsButtonF11;
        private System.Windows.Forms.ToolStripButton tsButtonF12;
        private System.Windows.Forms.ToolStripButton tsButtonF9V;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlTopMain;
        private Calrivex.Lib.WinControls.Containers.SimpleSplitter simpleSplitter1;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlMain;
        private Calrivex.Lib.WinControls.Containers.SimpleSplitter simpleSplitter2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Order matters here: the designer controls must exist before translation and event wiring
        /// touch them, and the language must be loaded before intellisense, outlining and parsing
        /// settings are applied.
        /// </summary>
        public MdxEditorControl() {
            InitializeComponent();
            // ApplyTranslations writes to toolbar buttons, column headers and the element list, so
            // it has to run after InitializeComponent.
            ApplyTranslations();
            // Starts the element list with an empty design collection;
            // elementsCtrl_OnManageFunctions later passes this collection as Axis1.
            elementsCtrl.Elements = new MdxDesignCollection();
            editor.TriggerActivated += new ActiproSoftware.SyntaxEditor.TriggerEventHandler(editor_TriggerActivated);
            elementsCtrl.OnManageFunctions += new Calrivex.Lib.WinControls.Designer.MdxElementListView.ManageFunctionsDelegate(elementsCtrl_OnManageFunctions);
            System.Reflection.Assembly thisExe;
            thisExe = this.GetType().Assembly;
            // The resource name must match the embedded resource exactly;
            // GetManifestResourceStream returns null for an unknown name, and the StreamReader
            // constructor then throws ArgumentNullException.
            System.IO.StreamReader reader = new StreamReader(thisExe.GetManifestResourceStream("Calrivex.Lib.WinControls.Editors.Mdx.MdxDefinition.xml"));
            string yourFileRead = reader.ReadToEnd();
            // The XML text is re-encoded with the system's default code page into a memory stream,
            // which is what LoadLanguageFromXml is given.
            MemoryStream memoryStream = new MemoryStream(System.Text.Encoding.Default.GetBytes(yourFileRead));
            editor.Document.LoadLanguageFromXml(memoryStream, 0);
            memoryStream.Close();
            memoryStream.Dispose();
            // Starts with an empty member list so no entries are shown before the first trigger
            // fills it.
            editor.IntelliPrompt.MemberList.Clear();
            editor.Document.Outlining.Mode = ActiproSoftware.SyntaxEditor.OutliningMode.Automatic;
            editor.Document.SemanticParsingEnabled = true;
            editor.Document.LexicalParsingEnabled = true;
            InitLineHiglightColors();
            // Open and Save are hidden after ApplyTranslations has already set their captions, so
            // they stay hidden whatever the culture.
            tbOpen.Visible = false;
            tbSave.Visible = false;
        }

        /// <summary>
        /// A non-null analysis is pushed through the selection handler with a null sender, as
        /// though the provider had selected it; a null analysis leaves the current selection alone.
        /// Traced through, the element list ends hidden in both branches, and the error list stays
        /// visible only when IsReadOnly is false.
        /// </summary>
        public void SetParameterDefinitionMode(bool IsReadOnly = false, IAnalysis analysis = null)
        {
            if (analysis != null) provider_OnSelectedAnalysisChanged(null, analysis);
            tsDesigner.Visible = false;
            lvErrors.Visible = true;
            elementsCtrl.Visible = true;
            if (IsReadOnly)
            {
                elementsCtrl.Visible = false;
                lvErrors.Visible = false;
            }
            else { elementsCtrl.Visible = false; }
        }

        /// <summary>
        /// Builds a throwaway Report whose query uses an XMLA provider over a connection made from
        /// mdx.ConnectionData, with mdx.MDX wrapped as the command text. It then hands the report
        /// to the selection handler. Both the element list and the error list end hidden, so only
        /// the editor area remains.
        /// </summary>
        public void SetParameterDefinitionMode(MDXSubstitution mdx)
        {
            Report report = new Report();
            report.Query = new Calrivex.Lib.Core.Query();
            ConnectionFactory connectionFactory = new ConnectionFactory();
            report.Query.Provider = new XmlaDataProvider(connectionFactory.NewConnection("", mdx.ConnectionData));
            report.Query.QueryCommand = new Calrivex.Lib.Olap.Mdx.SimpleMdx(mdx.MDX);
            if (report != null) provider_OnSelectedAnalysisChanged(null, report);
            tsDesigner.Visible = false;
            lvErrors.Visible = true;
            elementsCtrl.Visible = true;
            elementsCtrl.Visible = false;
            lvErrors.Visible = false;
        }

        /// <summary>
        /// Passes a null analysis through the same handler that the parameter-definition modes use
        /// to select one.
        /// </summary>
        public void UnHookReportEvents()
        {
            provider_OnSelectedAnalysisChanged(null, null);
        }

        /// <summary>
        /// Gives code in the same assembly direct access to the syntax editor instance.
        /// </summary>
        internal MdxEditorBase Editor {
            get { return this.editor; }
        }

        /// <summary>
        /// A non-empty region code replaces Language.Culture, and CultureInfo throws
        /// CultureNotFoundException for an unknown code; an empty code keeps the current culture.
        /// The function-key labels are fixed strings, with F9 split into F9H and F9V to match the
        /// horizontal and vertical split tooltips. F2, F4, F7, F8 and F12 get no tooltip here.
        /// </summary>
        public void ApplyTranslations(string regionCode = "") {
            if (!String.IsNullOrEmpty(regionCode)) Language.Culture = new System.Globalization.CultureInfo(regionCode);
            this.tbOpen.Text = Language.GLBL_Open;
            this.tbSave.Text = Language.GLBL_Save;
            this.tbPrint.Text = Language.GLBL_Print;
            this.tbCut.Text = Language.GLBL_Cut;
            this.tbCopy.Text = Language.GLBL_Copy;
            this.tbPaste.Text = Language.GLBL_Paste;
            this.tbApplyToAnalysis.Text = Language.WINCTRL_MdxEdtrCtrl_Exe;
            this.tbApplyToAnalysis.ToolTipText = Language.WINCTRL_MdxEdtrCtrl_AppQry;
            this.tbExecute.Text = Language.WINCTRL_MdxEdtrCtrl_ExecQry;
            this.tsButtonF1.ToolTipText = Language.WINCTRL_MdxEdtrCtrl_MsHlp;
            this.tsButtonF3.ToolTipText = Language.WINCTRL_MdxEdtrCtrl_BrctCount;
            this.tsButtonF5.ToolTipText = Language.WINCTRL_MdxEdtrCtrl_ExePrev;
            this.tsButtonF6.ToolTipText = Language.WINCTRL_MdxEdtrCtrl_ExeInNwWin;
            this.tsButtonF9.ToolTipText = Language.WINCTRL_MdxEdtrCtrl_SpltHrz;
            this.tsButtonF9V.ToolTipText = Language.WINCTRL_MdxEdtrCtrl_SpltVrt;
            this.tsButtonF10.ToolTipText = Language.WINCTRL_MdxEdtrCtrl_FldUnfld;
            this.tsButtonF11.ToolTipText = Language.WINCTRL_MdxEdtrCtrl_CmntunCmnt;
            this.CHName.Text = Language.WINCTRL_MdxEdtrCtrl_Des;
            this.CHRow.Text = Language.WINCTRL_MdxEdtrCtrl_Line;
            this.CHColumn.Text = Language.WINCTRL_MdxEdtrCtrl_Clmn;
            this.CHType.Text = Language.WINCTRL_MdxEdtrCtrl_Typ;
            this.elementsCtrl.Caption = Language.WINCTRL_MdxEdtrCtrl_Elmnts;
            this.tsButtonF1.Text = "F1";
            this.tsButtonF2.Text = "F2";
            this.tsButtonF3.Text = "F3";
            this.tsButtonF4.Text = "F4";
            this.tsButtonF5.Text = "F5";
            this.tsButtonF6.Text = "F6";
            this.tsButtonF7.Text = "F7";
            this.tsButtonF8.Text = "F8";
            this.tsButtonF9.Text = "F9H";
            this.tsButtonF9V.Text = "F9V";
            this.tsButtonF10.Text = "F10";
            this.tsButtonF11.Text = "F11";
            this.tsButtonF12.Text = "F12";
        }

        /// <summary>
        /// Copies the element list's elements, axis functions and hierarchy functions into Axis1 of
        /// a new structure, then opens the function manager modally with the list as owner. The
        /// result is true only when the dialog closes with OK.
        /// </summary>
        private bool elementsCtrl_OnManageFunctions(Calrivex.Lib.WinControls.Designer.MdxElementListView sender, Calrivex.Lib.Olap.Core.IOlapElement initiator) {
            MdxStructure structure = new MdxStructure();
            structure.Axis1 = elementsCtrl.Elements;
            structure.Axis1Functions = elementsCtrl.AxisFunctions;
            structure.Axis1HierarchyFunctions = elementsCtrl.HierarchyFunctions;

            FrmManageMdxFunctions frm = new FrmManageMdxFunctions(provider, initiator, structure, true);
            if (frm.ShowDialog(sender) != DialogResult.OK)
                return false;
            return true;
        }

        public bool SimpleMode {
            get {
                return simpleMode;
            }
            // Returning early on an unchanged value means SetMode runs only on a real change; true
            // hides the designer toolbar and the bottom panel, and false shows them again.
            set {
                if(simpleMode == value) 
                    return;
                this.simpleMode = value;
                this.SetMode();
            }
        }

        private void SetMode() {
            tsDesigner.Visible = !simpleMode;
            pnlBottom.Visible = !simpleMode;            
        }

        /// <summary>
        /// Sets AliceBlue as the current-line fill with a LightBlue border, and makes typed tabs
        /// become spaces.
        /// </summary>
        private void InitLineHiglightColors() {

            editor.CurrentLineHighlightingVisible = true;
            editor.RendererResolved.CurrentLineHighlightBackColor = System.Drawing.Color.AliceBlue;
            editor.RendererResolved.CurrentLineHighlightBorderColor = System.Drawing.Color.LightBlue;
            editor.Document.AutoConvertTabsToSpaces = true;
        }
        /// <summary>
        /// Builds a separate, non-modal form with three buttons docked to the top; all three share
        /// one click handler that tells them apart by their captions.
        /// </summary>
        private void InitTestForm() {

            Form frm = new Form();
            Button b1 = new Button();
            b1.Text = "Folding ON";
            b1.Click += new System.EventHandler(this.test_b1_Click);
            b1.Dock = DockStyle.Top;
            frm.Controls.Add(b1);
            
            b1 = new Button();
            b1.Text = "Folding OFF";
            b1.Click += new System.EventHandler(this.test_b1_Click);
            b1.Dock = DockStyle.Top;
            frm.Controls.Add(b1);

            b1 = new Button();
            b1.Text = "HELLO!";
            b1.Click += new System.EventHandler(this.test_b1_Click);
            b1.Dock = DockStyle.Top;
            frm.Controls.Add(b1);

            frm.Show();   
        }
        /// <summary>
        /// Dispatches on the button's Text, so each case label must match a caption in InitTestForm
        /// exactly; any other caption falls through and does nothing.
        /// </summary>
        private void test_b1_Click(object sender, System.EventArgs e) {
            Button btn = (Button) sender;
            string b = btn.Text;
            switch(b) {
                case "Folding ON": {
                    AutoFolding = true;
                    break;
                }
                case "Folding OFF": {
                    AutoFolding = false;
                    break;
                }
                case "HELLO!": {
                    test();
                    break;
                }
            }
        }
        private void test() {
        }
        /// <summary>
        /// Unlike SimpleMode, the setter calls AutoFold on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool AutoFolding {
            get {
                return autoFolding;
            }
            set {
                autoFolding = value;
                AutoFold();
            }
        }

        private void AutoFold() {
            if (autoFolding) {
            }    
        }

        /// <summary>
        /// Runs the full parameterless setup first, then assigns the provider through the
        /// AnalysisProvider property.
        /// </summary>
        internal MdxEditorControl(IAnalysisProvider provider)
            : this() {
            AnalysisProvider = provider; 

        }

        string lastSelectedText_0 = "";
        string lastSelectedText_1 = "";
        string lastSelectedText_2 = "";
        bool IsFirstSet_0 = false;
        bool IsFirstSet_1 = false;
        bool IsFirstSet_2 = false;

        int oB = 0;
        int cB = 0;
        int oSB = 0;
        int cSB = 0;
        int oCB = 0;
        int cCB = 0;

        protected virtual void OnSyntaxEditorKeyTyping(ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, KeyTypingEventArgs e) {
            int i = 0;
        }

        /// <summary>
        /// Acts only when the document language key is "MDX". Every trigger is cast to
        /// KeyPressTrigger, so any other trigger type throws InvalidCastException. A '.' fills
        /// element functions and a space fills set functions; for any other character, the cleared
        /// list is shown with nothing added here.
        /// </summary>
        private void editor_TriggerActivated(object sender, ActiproSoftware.SyntaxEditor.TriggerEventArgs e) {
            string l = editor.Document.Language.Key;
            switch (l) {
                case "MDX": {
                    editor.IntelliPrompt.MemberList.Clear();
                    editor.IntelliPrompt.MemberList.ImageList = imageList;
                    if (((KeyPressTrigger)e.Trigger).Character == '.') {
                        populateIntellisenseElementFunctions();

                    }
                    else if (((KeyPressTrigger)e.Trigger).Character == ' ') {
                        populateIntellisenseSetFunctions();
                    }
                    editor.IntelliPrompt.MemberList.Show();
                    break;
                }
            }
        }

        /// <summary>
        /// One options instance is kept for the lifetime of the control.
        /// </summary>
        ActiproSoftware.SyntaxEditor.FindReplaceOptions findReplaceOptions = new ActiproSoftware.SyntaxEditor.FindReplaceOptions();
        private bool resetItIsDragNdrop = false;
        private int insertationPosition = -1;
        private int currentMDXstart = -1;
        private int currentMDXsend = -1;
        private string currentMDXFragment = "";
        private bool currentDoWeCPGO = false;
        /// <summary>
        /// Unlike the trigger handler, any list type other than "." gets set functions, so the list
        /// is never shown empty by choice. With a non-empty trig, the list replaces the text just
        /// typed: with the caret at 120 and trig "Cro", it is anchored at offset 117 with length 3,
        /// and intellisenseCheckTextLenght then runs on that text. Setting
        /// HideOnParentFormDeactivate to false keeps the list open when the parent form loses
        /// focus.
        /// </summary>
        private void editorIntellisense(string trig, string lisytType) {
            string l = editor.Document.Language.Key;
            switch (l) {
                case "MDX": {
                    editor.IntelliPrompt.MemberList.Clear();
                    editor.IntelliPrompt.MemberList.ImageList = imageList;
                    editor.IntelliPrompt.MemberList.HideOnParentFormDeactivate = false;
                    if (lisytType == ".") {
                        populateIntellisenseElementFunctions();
                    }
                    else {
                        populateIntellisenseSetFunctions();
                    }
                    if (!string.IsNullOrEmpty(trig)) {
                        editor.IntelliPrompt.MemberList.Show(editor.Caret.Offset - (trig.Length), trig.Length);
                        intellisenseCheckTextLenght(trig);
                    }
                    else {
                        editor.IntelliPrompt.MemberList.Show();
                    }
                    break;
                }
            }
        }

        bool autoCheckSyntax = true;

        bool generateAxisForEditor = false;
        int mouseCol = 0;
        int mouseRow = 0;
    }
}
