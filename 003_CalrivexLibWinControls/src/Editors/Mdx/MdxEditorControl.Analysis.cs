namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ActiproSoftware.SyntaxEditor;
    using Calrivex.i18n;
    using Calrivex.Lib.Core;
    using Calrivex.Lib.CP3;
    using Calrivex.Lib.Extensions;
    using Calrivex.Lib.Layout;
    using Calrivex.Lib.Olap.Mdx;
    using Calrivex.Lib.Olap.Structure;
    using Calrivex.Lib.WinControls.Commands;
    using Calrivex.Lib.WinControls.Commands.Mdx;
    using Calrivex.Orion.Documents;

    /// <summary>
    /// The editor's bond to its analysis: it follows the provider's selected analysis, shows its
    /// MDX, runs the text (all, a part, or as a preview) and serves as a document window.
    /// </summary>
    public partial class MdxEditorControl
    {
        #region Analysis

        /// <summary>
        /// The provider whose selected analysis the editor shows.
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
        /// The analysis whose MDX is shown.
        /// </summary>
        [Browsable(false)]
        public IAnalysis Analysis
        {
            get { return lastSelectedAnalysis; }
        }

        /// <summary>
        /// The structure (cube, axes) of the analysis's last result.
        /// </summary>
        [Browsable(false)]
        public QueryStructure Structure
        {
            get { return structure; }
        }

        private IAnalysis pendingAnalysis;
        private bool resyncOnHandle;

        /// <summary>
        /// Changes that came from other threads while the editor had no window are shown now.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (resyncOnHandle)
            {
                resyncOnHandle = false;
                IAnalysis a = pendingAnalysis;
                pendingAnalysis = null;
                provider_OnSelectedAnalysisChanged(this, a);
            }
        }

        private void provider_OnSelectedAnalysisChanged(object sender, IAnalysis analysis)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new SelectedAnalysisChanged(provider_OnSelectedAnalysisChanged), sender, analysis);
                else
                {
                    // Not shown yet (a hidden editor page): taken up when the handle comes.
                    pendingAnalysis = analysis;
                    resyncOnHandle = true;
                }
                return;
            }
            if (lastSelectedAnalysis != null)
                ((IPropertyChangedEventProvider)lastSelectedAnalysis).PropertyChanged -= lastSelectedanalysis_PropertyChanged;
            lastSelectedAnalysis = lastSelectedanalysis = analysis;
            structure = null;
            if (analysis != null)
            {
                ((IPropertyChangedEventProvider)analysis).PropertyChanged += lastSelectedanalysis_PropertyChanged;
                structure = StructureOf(analysis);
                IQueryCommand q = analysis is IQueryCommandProvider ? ((IQueryCommandProvider)analysis).QueryCommand : null;
                ShowCommand(q != null ? q.Code : string.Empty);
            }
            else
                ShowCommand(string.Empty);
        }

        /// <summary>
        /// A new query shows its text; a new result brings its structure.
        /// </summary>
        private void lastSelectedanalysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new PropertyChangedEventHandler(lastSelectedanalysis_PropertyChanged), sender, e);
                else if (!resyncOnHandle)
                {
                    pendingAnalysis = lastSelectedAnalysis;
                    resyncOnHandle = true;
                }
                return;
            }
            if (lastSelectedAnalysis == null || sender != lastSelectedAnalysis)
                return;
            switch (e.PropertyName)
            {
                case "QueryCommand":
                case "Query":
                    IQueryCommand q = ((IQueryCommandProvider)lastSelectedAnalysis).QueryCommand;
                    if (q != null && q.Code != editor.Text)
                        ShowCommand(q.Code);
                    break;
                case "DataSource":
                    structure = StructureOf(lastSelectedAnalysis);
                    break;
            }
        }

        private static QueryStructure StructureOf(IAnalysis analysis)
        {
            return analysis is PlayerReport ? ((PlayerReport)analysis).DataStructure as QueryStructure : null;
        }

        /// <summary>
        /// Shows the MDX text without counting it as a user edit.
        /// </summary>
        public void ShowCommand(string code)
        {
            editor.SetText(code ?? string.Empty);
            SyncMenu();
        }

        /// <summary>
        /// Fills the member list with the functions that follow an element and a dot, such as
        /// [Product].[Category].Members. Like populateIntellisenseSetFunctions it only appends.
        /// </summary>
        private void populateIntellisenseElementFunctions()
        {
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("AllMembers", 32, Language.WINCTRL_MdxEdtrCtrl_AllMembersDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Children", 32, Language.WINCTRL_MdxEdtrCtrl_ChildrenDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CurrentMember", 32, Language.WINCTRL_MdxEdtrCtrl_CurrentMemberDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CurrentOrdinal", 32, Language.WINCTRL_MdxEdtrCtrl_CurrentOrdinalDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DataMember", 32, Language.WINCTRL_MdxEdtrCtrl_DataMemberDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DefaultMember", 32, Language.WINCTRL_MdxEdtrCtrl_DefaultMemberDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Dimension", 32, Language.WINCTRL_MdxEdtrCtrl_DimensionDes1));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("FirstChild", 32, Language.WINCTRL_MdxEdtrCtrl_FirstChildDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("FirstSibling", 32, Language.WINCTRL_MdxEdtrCtrl_FirstSiblingDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Hierarchy", 32, Language.WINCTRL_MdxEdtrCtrl_HierarchyDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Item", 32, Language.WINCTRL_MdxEdtrCtrl_Item0Des, "Item", "(0)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Item", 32, Language.WINCTRL_MdxEdtrCtrl_Item1Des, "Item", "(1)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Item", 32, Language.WINCTRL_MdxEdtrCtrl_ItemXDes, "Item", "(«INDEX»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Lag", 32, Language.WINCTRL_MdxEdtrCtrl_LagDes, "Lag", "(«INDEX»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LastChild", 32, Language.WINCTRL_MdxEdtrCtrl_LastChildeDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LastSibling", 32, Language.WINCTRL_MdxEdtrCtrl_LastSiblingDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Lead", 32, Language.WINCTRL_MdxEdtrCtrl_LeadDes, "Lead", "(«INDEX»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Level", 32, Language.WINCTRL_MdxEdtrCtrl_LevelDes1));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Levels", 32, Language.WINCTRL_MdxEdtrCtrl_LevelsDes, "Levels", "(«LEVEL_NAME_OR_NUMBER»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("MemberValue", 32, Language.WINCTRL_MdxEdtrCtrl_MemberValueDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Members", 32, Language.WINCTRL_MdxEdtrCtrl_MembersDes1));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Name", 32, Language.WINCTRL_MdxEdtrCtrl_NameDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("NextMember", 32, Language.WINCTRL_MdxEdtrCtrl_NextMemberDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Ordinal", 32, Language.WINCTRL_MdxEdtrCtrl_OrdinalDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Parent", 32, Language.WINCTRL_MdxEdtrCtrl_ParentDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("PrevMember", 32, Language.WINCTRL_MdxEdtrCtrl_PrevMemberDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Properties", 32, Language.WINCTRL_MdxEdtrCtrl_PropertiesDes, "Properties", "(«PROPERTY_NAME»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Siblings", 32, Language.WINCTRL_MdxEdtrCtrl_SiblingsDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("UniqueName", 32, Language.WINCTRL_MdxEdtrCtrl_UniquNameDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("UnknownMember", 32, Language.WINCTRL_MdxEdtrCtrl_UnknownMemberDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Value", 32, Language.WINCTRL_MdxEdtrCtrl_ValueDes1));
        }

        public override string Text
        {
            get { return editor != null ? editor.Text : base.Text; }
            set { ShowCommand(value); }
        }

        public bool editorFocused()
        {
            return editor.Focused || editor.ContainsFocus;
        }

        #endregion

        #region Execution

        /// <summary>
        /// Applies the editor's text to the analysis, which then runs it when queried again.
        /// </summary>
        public void Execute()
        {
            if (Analysis == null || string.IsNullOrEmpty(editor.Text.Trim()))
                return;
            Analysis.Settings["mdx_source_editor"] = editor.Text;
            Analysis.Settings["mdx_source"] = "editor";
            new MdxElementOperationCommand(Analysis, editor.Text, string.Format("{0} '{1}'", Language.WINCTRL_MdxEdtrCtrl_ChngMdxFor, Analysis.Caption)).Execute();
        }

        /// <summary>
        /// Shows the result of part of the text as a preview, leaving the analysis as it is.
        /// </summary>
        private void ExecutePartial(string mdx)
        {
            Control container = this;
            while (container.Parent != null && !(container is AnalysisCenterControl))
                container = container.Parent;
            object target = container is AnalysisCenterControl ? (object)container : AnalysisProvider;
            new PreviewAnalysisCommand(target).Execute(PreviewCopy(mdx));
        }

        /// <summary>
        /// A copy of the analysis that runs the given MDX, set up for the editor. Each query gets
        /// its own copy of the report and a cloned data provider, so the previews do not share
        /// provider state with the source report or with each other.
        /// </summary>
        private Report PreviewCopy(string query)
        {
            Report newAnalysis = new Report((Report)Analysis, true, false, false);
            IDataProvider dp = Poly.Clone<IDataProvider>(newAnalysis.Query.Provider);
            newAnalysis.Query = new Query(new SimpleMdx(query), dp);
            // These settings open each preview in editor mode with design turned off. Setting
            // mdx_source to "editor" keeps the query text from being rebuilt by the designer.
            newAnalysis.Settings["mdx_source_designer"] = query;
            newAnalysis.Settings["viewer.editor.visible"] = true;
            newAnalysis.Settings["design.elements.allow"] = false;
            newAnalysis.Settings["design.elements.visiable"] = false;
            newAnalysis.Settings["design.editor.allow"] = false;
            newAnalysis.Settings["design.editor.visiable"] = false;
            newAnalysis.Settings["mdx_source"] = "editor";
            // The operation command is run before the preview, so the new report already carries
            // the query when it is shown.
            new MdxElementOperationCommand(newAnalysis, query, string.Format("{0} '{1}'", Language.WINCTRL_MdxEdtrCtrl_ChngMdxFor, newAnalysis.Caption)).Execute();
            return newAnalysis;
        }

        /// <summary>
        /// A preview runs the selected text, or all of it, in a copy of the analysis; any other
        /// command is executed with the editor as argument.
        /// </summary>
        public void ExecuteCommand(IExecutableCommand command)
        {
            try
            {
                if (command is PreviewAnalysisCommand)
                {
                    if (Analysis == null)
                        return;
                    string mdx = string.IsNullOrEmpty(editor.SelectedView.SelectedText) ? editor.Text : editor.SelectedView.SelectedText;
                    if (string.IsNullOrEmpty(mdx.Trim()))
                        return;
                    command.Execute(PreviewCopy(mdx));
                }
                else
                    command.Execute(this);
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
        }

        #endregion

        #region IDocumentWindow Members

        [Browsable(false)]
        public IExecutableObject Executable
        {
            get { return Analysis; }
            set { provider_OnSelectedAnalysisChanged(this, value as IAnalysis); }
        }

        public IExecutableObjectCollection Find(string key)
        {
            return ExecutableFinder.Find(Analysis, key);
        }

        public string Key
        {
            get { return Analysis != null ? Analysis.Key : Name; }
            set { Name = value; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [Browsable(false)]
        public IPID Identification
        {
            get { return pid; }
            set { pid = value; }
        }

        public void SetCaption(string c)
        {
            caption = c;
        }

        public void Clear()
        {
            ShowCommand(string.Empty);
        }

        public void CreateLayout(ILayout iLayout)
        {
        }

        [Browsable(false)]
        public IExecutableCommand SaveCommand
        {
            get { return saveCommand; }
            set { saveCommand = value; }
        }

        [Browsable(false)]
        public IExecutableCommand LoadCommand
        {
            get { return loadCommand; }
            set { loadCommand = value; }
        }

        [Browsable(false)]
        public IExecutableCommand DeleteCommand
        {
            get { return deleteCommand; }
            set { deleteCommand = value; }
        }

        #endregion
    }
}
