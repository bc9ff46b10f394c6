/*
 * Edits the MDX query structure held in an MdxStructure, or a single MDX function, through a tree
 * on the left and an MdxFunctionEditorControl on the right. The first constructor builds a tree
 * from fixed root nodes: WITH, columns (Axis0), rows (Axis1), FROM and WHERE. Each axis root has
 * three group nodes, one for axis functions, one for hierarchy functions and one for elements.
 * Selecting a node loads its function into the editor, and the editor's OnFunctionChanged event
 * writes the edited function back into both the structure collection and the node. Right-clicking
 * builds a context menu of functions to add, delete or move. The second constructor hides the tree
 * and edits one function.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;




using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.WinControls.Editors.Mdx;
using Calrivex.Lib.WinControls.Designer;
using Calrivex.i18n;
using C1.Win.C1Ribbon;

namespace Calrivex.Lib.WinControls.Forms
{
    public partial class FrmManageMdxFunctions : C1RibbonForm, ITranslatable
    {

        /// <summary>
        /// The query model that the tree mirrors. InitTree reads it, and the Create, Delete and
        /// Update paths change its collections in place.
        /// </summary>
        private MdxStructure structure = null;

        /// <summary>
        /// Element given by the caller. SelectedInitiator returns it only outside manage mode.
        /// </summary>
        private IOlapElement initiator = null;

        /// <summary>
        /// Analysis provider handed on to every InitFunc call of the editor. The cube is also taken
        /// from its ActiveAnalysis.
        /// </summary>
        private IAnalysisProvider provider = null;

        /// <summary>
        /// Cube of the active analysis. It supplies the default measure when the structure has
        /// none, and the Time levels used by CreateFunction_1.
        /// </summary>
        private Cube cube = null;

        /// <summary>
        /// Set by btnOk_Click to the editor's finished function, or null when the editor has no
        /// template or function.
        /// </summary>
        public MdxDesignElement selectedFunction_InEditor = null;

        /// <summary>
        /// Filled only by the single-function constructor with the caller's collection.
        /// </summary>
        public MdxDesignCollection SelectedElementsLV = new MdxDesignCollection();











        /// <summary>
        /// Initiator recorded at the previous tree selection. tree_AfterSelect replays it into the
        /// editor before the new node is loaded.
        /// </summary>
        private MdxDesignElement lastSelectedInitiator = null;

        /// <summary>
        /// Function of the previously selected node, or null when that node held no editable
        /// function. A non-null value is what starts the write-back in tree_AfterSelect.
        /// </summary>
        private MdxDesignElement lastfunctionTemplate = null;

        /// <summary>
        /// Type of the previously selected function. Only AxisOrder and ElementCreateSet start the
        /// write-back replay.
        /// </summary>
        private MdxDesignElementTypeEnum lastFunctionType;

        /// <summary>
        /// Node selected before the current one. While doIhaveToChangeNode is true, Update and
        /// FindCollection act on it instead of tree.SelectedNode.
        /// </summary>
        private TreeNode lastTreeNode = null;


        /// <summary>
        /// Becomes true only in InitManagemenetMode. It switches SelectedInitiator from the fixed
        /// initiator to the tree selection.
        /// </summary>
        private bool manageMode = false;

        /// <summary>
        /// The root and group nodes are created once, when the field initializers run, with
        /// captions in the culture active at that moment. InitTree reuses these same objects on
        /// every rebuild, and FindCollection recognises an axis by comparing references with them.
        /// </summary>
        TreeNode nWith = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_WITH); 
        TreeNode nAxis0 = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_Clmns); 
        TreeNode nAxis0_AxisFunctions = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_AxFunc);
        TreeNode nAxis0_HierarchyFunctions = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_HrrcyFunc);
        TreeNode nAxis0_Elements = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_Elmnts);
        TreeNode nAxis1 = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_Rws); 
        TreeNode nAxis1_AxisFunctions = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_AxFunc);
        TreeNode nAxis1_HierarchyFunctions = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_HrrcyFunc);
        TreeNode nAxis1_Elements = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_Elmnts);
        TreeNode nWhere = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_Whr);
        TreeNode nWhere_AxisFunctions = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_AxFunc);
        TreeNode nWhere_HierarchyFunctions = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_HrrcyFunc);
        TreeNode nWhere_Elements = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_Elmnts);
        TreeNode nFrom = new TreeNode(Language.WINCTRL_FrmMngMdxFunc_From);


        /// <summary>
        /// When true, only the rows (Axis1) root is added to the tree.
        /// </summary>
        bool singleAxisMode = false;


        /// <summary>
        /// Root collection recorded at the previous selection. It is passed back to the editor
        /// during the write-back replay.
        /// </summary>
        private MdxDesignCollection lastaxisElements = new MdxDesignCollection();

        /// <summary>
        /// True only for the span of the replay call in tree_AfterSelect. It sends any
        /// OnFunctionChanged raised during that call to lastTreeNode rather than to the newly
        /// selected node.
        /// </summary>
        private bool doIhaveToChangeNode = false;

        /// <summary>
        /// Manage-mode constructor. The provider's ActiveAnalysis must be a PlayerReport whose
        /// DataStructure is an IOlapStructure, otherwise the cube lookup throws
        /// InvalidCastException.
        /// </summary>
        public FrmManageMdxFunctions(IAnalysisProvider provider, IOlapElement initiator, MdxStructure structure, bool useOnlyAxis1 = false)
        {
            // Set before InitTree runs, which reads it to decide which roots to add.
            singleAxisMode = useOnlyAxis1;

            this.InitializeComponent();
            this.ApplyTranslations();
            // structure must be assigned before InitManagemenetMode, because InitTree dereferences
            // it for every root and group node.
            this.structure = structure;
            this.initiator = initiator;
            this.provider = provider;
            this.cube = ((IOlapStructure)((PlayerReport)provider.ActiveAnalysis).DataStructure).Cube;


            // Runs last, so the tree and the editor see a fully set provider, cube and structure.
            this.InitManagemenetMode();
        }

        /// <summary>
        /// Retranslates the buttons, menu items and title. Tree node captions are set by the field
        /// initializers and are not updated here.
        /// </summary>
        public void ApplyTranslations(string regionCode = "")
        {
            // An empty or null regionCode keeps the current Language.Culture. Otherwise the
            // culture is switched before any string is read, so every text below comes from that
            // culture.
            if (!String.IsNullOrEmpty(regionCode))
                Language.Culture = new System.Globalization.CultureInfo(regionCode);

            this.btnCancel.Text = Language.GLBL_Cancel;
            this.btnOk.Text = Language.GLBL_Ok;

            this.miDelete.Text = Language.GLBL_Delete;
            this.miAddAxis.Text = Language.WINCTRL_FrmMngMdxFunc_AddAxFunc;
            this.miAddHierarchy.Text = Language.WINCTRL_FrmMngMdxFunc_AddHrrcFunc;
            this.miAddElement.Text = Language.WINCTRL_FrmMngMdxFunc_AddEleFunc;
            this.miAddMember.Text = Language.WINCTRL_FrmMngMdxFunc_AddMemFunc;
            this.miMoveUp.Text = Language.WINCTRL_FrmMngMdxFunc_MvUp;
            this.miMoveDown.Text = Language.WINCTRL_FrmMngMdxFunc_MvDwn;
            
            this.Text = Language.WINCTRL_FrmMngMdxFunc_MngFunc;
        }

        /// <summary>
        /// Single-function constructor. It never calls InitManagemenetMode, so manageMode stays
        /// false and the editor's OnFunctionChanged is not subscribed, meaning Update never runs in
        /// this mode.
        /// </summary>
        public FrmManageMdxFunctions(IOlapElement initiator, MdxDesignElement function, IAnalysisProvider provider, IMdxDesignCollection axisElements, MdxDesignCollection SelectedElements)
        {
            this.Width = 400;
            this.InitializeComponent();

            this.initiator = initiator;
            this.provider = provider;
            this.cube = ((IOlapStructure)((PlayerReport)provider.ActiveAnalysis).DataStructure).Cube;
            // Hides the tree pane, leaving only the editor.
            this.splitContainer1.Panel1Collapsed = true;
            this.SelectedElementsLV = SelectedElements;
            // SelectedInitiator returns the initiator argument here, since manageMode is false.
            this.mdxFunctionEditorControl1.InitFunc(this.SelectedInitiator, function, provider, axisElements);

            // The editor pane is sized per function type. HierarchyBestN, HierarchyFilter,
            // ElementFunctionAscendants and HierarchyOrder also appear in later lists, but the
            // first match wins.
            if (function.Type == MdxDesignElementTypeEnum.AxisWorstInSum ||
                function.Type == MdxDesignElementTypeEnum.MdxOperation ||
                function.Type == MdxDesignElementTypeEnum.AxisBestInPercent ||
                function.Type == MdxDesignElementTypeEnum.AxisWorstInPercent ||
                function.Type == MdxDesignElementTypeEnum.AxisOrderByHierarchy ||
                function.Type == MdxDesignElementTypeEnum.HierarchyRemoveMembers ||
                function.Type == MdxDesignElementTypeEnum.HierarchyIsolateMembers ||
                function.Type == MdxDesignElementTypeEnum.AxisGenerate ||
                function.Type == MdxDesignElementTypeEnum.ElementFunctionLastPeriods ||
                function.Type == MdxDesignElementTypeEnum.ElementFunctionNext ||
                function.Type == MdxDesignElementTypeEnum.ElementFunctionPrev ||
                function.Type == MdxDesignElementTypeEnum.AxisWorstN ||
                function.Type == MdxDesignElementTypeEnum.AxisFilter ||
                function.Type == MdxDesignElementTypeEnum.HierarchyBestN ||
                function.Type == MdxDesignElementTypeEnum.HierarchyFilter ||
                function.Type == MdxDesignElementTypeEnum.AxisBestInSum ||
                function.Type == MdxDesignElementTypeEnum.AxisItemN ||
                function.Type == MdxDesignElementTypeEnum.ElementFunctionAscendants ||
                function.Type == MdxDesignElementTypeEnum.HierarchyOrder
                )
            {
                // For example, an AxisFilter function gives a 350 x 200 form.
                this.Size = new System.Drawing.Size(350, 200);

            }
            else if (function.Type == MdxDesignElementTypeEnum.ElementFunctionParallelPeriods ||
                     function.Type == MdxDesignElementTypeEnum.HierarchyParalleTimeElements ||
                     function.Type == MdxDesignElementTypeEnum.ElementParalleTimeElements ||
                     function.Type == MdxDesignElementTypeEnum.ElementFunctionRangeFromLeft ||
                     function.Type == MdxDesignElementTypeEnum.ElementFunctionItem ||
                     function.Type == MdxDesignElementTypeEnum.ElementFunctionRangeFromRight ||
                     function.Type == MdxDesignElementTypeEnum.ElementFunctionMeasureParallelInTime ||
                     function.Type == MdxDesignElementTypeEnum.ElementFunctionLag ||
                     function.Type == MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate ||
                     function.Type == MdxDesignElementTypeEnum.HierarchyBestN ||
                     function.Type == MdxDesignElementTypeEnum.HierarchyFilter)
            {
                this.Size = new System.Drawing.Size(550, 400);

            }
            else if (function.Type == MdxDesignElementTypeEnum.ElementFunctionAscendants ||
                     function.Type == MdxDesignElementTypeEnum.HierarchyItem ||
                     function.Type == MdxDesignElementTypeEnum.ElementFunctionChildren ||
                     function.Type == MdxDesignElementTypeEnum.HierarchyOrder)
            {
                this.Size = new System.Drawing.Size(300, 180);

            }
            else
            {
                // Types in none of the lists, such as AxisOrder, get 650 x 400.
                this.Size = new System.Drawing.Size(650, 400);

            }

        }

        /// <summary>
        /// Initiator passed to the editor. In manage mode it comes from the selected node, and is
        /// null when nothing is selected or the node's Tag is not an MdxDesignElement (group nodes,
        /// hierarchy nodes).
        /// </summary>
        private IOlapElement SelectedInitiator
        {
            get
            {
                if (manageMode)
                {

                    if (this.tree.SelectedNode == null || !(this.tree.SelectedNode.Tag is MdxDesignElement) )
                        return null;
                    
                    MdxDesignElement fx = (MdxDesignElement)this.tree.SelectedNode.Tag;
                    // Element and member functions (types after ElementFunction up to MdxOperation)
                    // use their target element as initiator when it is an IOlapElement; other
                    // functions are themselves the initiator.
                    if(fx.Type > MdxDesignElementTypeEnum.ElementFunction  && fx.Type <= MdxDesignElementTypeEnum.MdxOperation)
                    {
                        if (fx.Target is IOlapElement)
                            return (IOlapElement)fx.Target;
                    }
                    return fx;


                }
                else
                    return this.initiator;

            }
        }


        /// <summary>
        /// Returns the selected function_ in editor
        /// </summary>
        public MdxDesignElement SelectedFunction_InEditor
        {
            get
            {
                return this.selectedFunction_InEditor;
            }
        }

        /// <summary>
        /// RETURNS THE SELECTED FUNCTION
        /// </summary>
        public MdxDesignElement SelectedFunction_InTree
        {
            get
            {

                // Requires a selected node: tree.SelectedNode is dereferenced without a null
                // check. Returns null for any Tag that is not an MdxDesignElement.
                return this.tree.SelectedNode.Tag is MdxDesignElement ? (MdxDesignElement)this.tree.SelectedNode.Tag : null;
            }
        }






        #region Management Mode

        /// <summary>
        /// Enters manage mode. Any exception while building the tree or initialising the editor is
        /// passed to RENDARA.DispatchException instead of leaving the constructor.
        /// </summary>
        private void InitManagemenetMode()
        {
            this.manageMode = true;
            // Subscribed before the editor is first initialised, so every later function change
            // reaches Update.
            this.mdxFunctionEditorControl1.OnFunctionChanged += new MdxFunctionEditorControl.FunctionChangedDelegate(mdxFunctionEditorControl1_OnFunctionChanged);
            try
            {
                // Both panes are shown here, unlike the single-function constructor, which
                // collapses the tree.
                this.splitContainer1.Panel1Collapsed = false;
                this.splitContainer1.Panel2Collapsed = false;
                this.InitTree();

                // The editor starts with no function template and no collection.
                this.mdxFunctionEditorControl1.InitFunc(SelectedInitiator, null, provider, null);
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from structure. It is called at startup and after each delete,
        /// with BeginUpdate and EndUpdate suppressing repaints in between.
        /// </summary>
        private void InitTree()
        {
            tree.BeginUpdate();
            // The root nodes are detached before their children are re-added, because a TreeNode
            // can belong to only one collection at a time.
            tree.Nodes.Clear();




            // Group names such as AXIS_0_ELEMENTS are matched later: Handle_MenuItem_FunctionClick
            // searches for "ELEMENTS" in them to find where a new element function goes.
            nAxis0_AxisFunctions.Nodes.Clear();
            nAxis0_AxisFunctions.Name = "AXIS_0_FUNCTIONS";

            nAxis0_HierarchyFunctions.Nodes.Clear();
            nAxis0_HierarchyFunctions.Name = "AXIS_0_HIERARCHY";

            nAxis0_Elements.Nodes.Clear();
            nAxis0_Elements.Name = "AXIS_0_ELEMENTS";


            nAxis1_AxisFunctions.Nodes.Clear();
            nAxis1_AxisFunctions.Name = "AXIS_1_FUNCTIONS";

            nAxis1_HierarchyFunctions.Nodes.Clear();
            nAxis1_HierarchyFunctions.Name = "AXIS_1_HIERARCHY";

            nAxis1_Elements.Nodes.Clear();
            nAxis1_Elements.Name = "AXIS_1_ELEMENTS";

            nWhere_AxisFunctions.Nodes.Clear();
            nWhere_AxisFunctions.Name = "AXIS_W_FUNCTIONS";

            nWhere_HierarchyFunctions.Nodes.Clear();
            nWhere_HierarchyFunctions.Name = "AXIS_W_HIERARCHY";

            nWhere_Elements.Nodes.Clear();
            nWhere_Elements.Name = "AXIS_W_ELEMENTS";
            // Any exception from clearing the axis roots is swallowed.
            try
            {
                this.nAxis0.Nodes.Clear();
                this.nAxis1.Nodes.Clear();
                this.nWhere.Nodes.Clear();
                
            }
            catch(Exception)
            {


            }

            // The three groups are re-added in a fixed order (axis functions, hierarchy functions,
            // elements), which sets their order in the tree.
            nAxis0.Nodes.Add(nAxis0_AxisFunctions);
            nAxis0.Name = "AXIS_0";
            nAxis0.Nodes.Add(nAxis0_HierarchyFunctions);
            nAxis0.Nodes.Add(nAxis0_Elements);

            nAxis1.Nodes.Add(nAxis1_AxisFunctions);
            nAxis1.Name = "AXIS_1";

            nAxis1.Nodes.Add(nAxis1_HierarchyFunctions);
            nAxis1.Nodes.Add(nAxis1_Elements);

            nWhere.Nodes.Add(nWhere_AxisFunctions);
            nWhere.Name = "AXIS_W";

            nWhere.Nodes.Add(nWhere_HierarchyFunctions);
            nWhere.Nodes.Add(nWhere_Elements);

            // Each root's Tag is its element collection. FindCollection and tree_AfterSelect walk
            // up to the root and use this Tag as the axis's element list.
            nWith.Tag = this.structure.With;
            nWith.Name = "WITH";
            nAxis0.Tag = this.structure.Axis0;
            nAxis1.Tag = this.structure.Axis1;
            nWhere.Tag = this.structure.Where;

            


            nFrom.Tag = this.structure.From;
            nFrom.Name = "FROM";

            // In single-axis mode only the rows root joins the tree, relabelled "Axis". The other
            // roots still receive tags and children below but are never shown.
            if (!singleAxisMode)
            {
                tree.Nodes.Add(nWith);


                tree.Nodes.Add(nAxis0);
                tree.Nodes.Add(nAxis1);
                tree.Nodes.Add(nFrom);
                tree.Nodes.Add(nWhere);
            }
            else
            {
                nAxis1.Text = "Axis";
                tree.Nodes.Add(nAxis1);

            }
            // Group nodes are filled first and tagged afterwards. PopulateNode only adds children
            // and does not read the group's Tag.
            this.PopulateNode(this.nAxis0_AxisFunctions, this.structure.Axis0Functions);
            this.PopulateNode(this.nAxis0_HierarchyFunctions, this.structure.Axis0HierarchyFunctions);

            this.PopulateNode(this.nAxis0_Elements, this.structure.Axis0);
            this.nAxis0_AxisFunctions.Tag = this.structure.Axis0Functions;
            this.nAxis0_HierarchyFunctions.Tag = this.structure.Axis0HierarchyFunctions;
            this.nAxis0_Elements.Tag = this.structure.Axis0;

            this.PopulateNode(this.nAxis1_AxisFunctions, this.structure.Axis1Functions);
            this.PopulateNode(this.nAxis1_HierarchyFunctions, this.structure.Axis1HierarchyFunctions);
            this.PopulateNode(this.nAxis1_Elements, this.structure.Axis1);

            this.nAxis1_AxisFunctions.Tag = this.structure.Axis1Functions;
            this.nAxis1_HierarchyFunctions.Tag = this.structure.Axis1HierarchyFunctions;
            this.nAxis1_Elements.Tag = this.structure.Axis1;

            this.PopulateNode(this.nWhere_AxisFunctions, this.structure.WhereFunctions);
            this.PopulateNode(this.nWhere_HierarchyFunctions, this.structure.WhereHierarchyFunctions);


            this.PopulateNode(this.nWhere_Elements, this.structure.Where);
            this.nWhere_AxisFunctions.Tag = this.structure.WhereFunctions;
            this.nWhere_HierarchyFunctions.Tag = this.structure.WhereHierarchyFunctions;
            this.nWhere_Elements.Tag = this.structure.Where;

            // Expanding everything means each function and its target is visible without user
            // interaction.
            tree.ExpandAll();
            tree.EndUpdate();
        }

        /// <summary>
        /// Handler for the editor's OnFunctionChanged event. It forwards the new function to
        /// Update.
        /// </summary>
        void mdxFunctionEditorControl1_OnFunctionChanged(MdxDesignElement function)
        {
            Update(function);
          
          

        }


        /// <summary>
        /// Replaces the old function with the edited one, in both the structure collection and the
        /// tree node. The old reference is the node's Tag when that is exactly an MdxDesignElement,
        /// or the first item when the Tag is an MdxDesignCollection. Any other Tag type leaves
        /// everything unchanged. The node's Tag must not be null.
        /// </summary>
        void Update(MdxDesignElement function)
        {

            MdxDesignElement oldFxRef = null;

            // During the write-back replay the target is the previously selected node, not the one
            // just clicked.
            if (doIhaveToChangeNode)
            {

                if (lastTreeNode.Tag.GetType() == typeof(MdxDesignElement))
                    oldFxRef = (MdxDesignElement)lastTreeNode.Tag;
                else if (lastTreeNode.Tag.GetType() == typeof(MdxDesignCollection))
                    oldFxRef = ((MdxDesignCollection)lastTreeNode.Tag)[0];
                else
                    return;

                // The collection is resolved from the new function's type and from the root of
                // lastTreeNode.
                IMdxDesignCollection coll1 = FindCollection(function.Type);



                // The indexer keyed by the old element replaces it in place, so the function keeps
                // its position in the collection.
                coll1[oldFxRef] = function;

                // The node now references the new object, so a later FindTreeNode or Update finds
                // the edited function.
                lastTreeNode.Tag = function;

                // applying the change 
                lastTreeNode.Text = function.Caption;





                return;


            }


            // Normal path: the currently selected node is updated with the same steps.
            if (tree.SelectedNode.Tag.GetType() == typeof(MdxDesignElement))
                oldFxRef = (MdxDesignElement)tree.SelectedNode.Tag;
            else if (tree.SelectedNode.Tag.GetType() == typeof(MdxDesignCollection))
                oldFxRef = ((MdxDesignCollection)tree.SelectedNode.Tag)[0];
            else
                return;



            // For this call doIhaveToChangeNode is false, so FindCollection resolves from
            // tree.SelectedNode.
            IMdxDesignCollection coll = FindCollection(function.Type);

            // replacing the node	
            coll[oldFxRef] = function;


            // applying the change 
            tree.SelectedNode.Tag = function;

            tree.SelectedNode.Text = function.Caption;


        }



        /// <summary>
        /// Maps a function type and the root axis of the relevant node to the structure collection
        /// that holds such functions. It relies on enum order: AxisFunction to AxisFunctionManage
        /// are axis functions, HierarchyFunction to HierarchyFunctionManage are hierarchy
        /// functions, and ElementFunction to CubeMember are element and member functions. It
        /// returns null for a root not matched by reference, such as WITH or FROM, in every branch
        /// except the element one.
        /// </summary>
        private IMdxDesignCollection FindCollection(MdxDesignElementTypeEnum ft)
        {

            IMdxDesignCollection coll = null;

            // Requires a node: when there is no write-back node and no selection, parent is null
            // and the loop throws NullReferenceException.
            TreeNode parent = (doIhaveToChangeNode && lastTreeNode != null) ? lastTreeNode : tree.SelectedNode;

            while (parent.Parent != null)
                parent = parent.Parent;

            // is an element function
            if (ft >= MdxDesignElementTypeEnum.ElementFunction && ft <= MdxDesignElementTypeEnum.CubeMember)
            {
                // Element functions go into the collection held in the root node's Tag, for
                // example structure.Axis0 for the columns node.
                coll = (IMdxDesignCollection)parent.Tag;
            }
                // can be an hierarchy function or an axis function

            else if ((ft >= MdxDesignElementTypeEnum.HierarchyFunction && ft <= MdxDesignElementTypeEnum.HierarchyFunctionManage))
            {

                if (parent == this.nAxis0)
                {
                    coll = this.structure.Axis0HierarchyFunctions;
                }
                else if (parent == this.nAxis1)
                {
                    coll = this.structure.Axis1HierarchyFunctions;
                }
                else if (parent == this.nWhere)
                {
                    coll = this.structure.WhereHierarchyFunctions;
                }
            }
                // can be an axis function or an element function
            else if (ft >= MdxDesignElementTypeEnum.AxisFunction && ft <= MdxDesignElementTypeEnum.AxisFunctionManage)
            {

                if (parent == this.nAxis0)
                {
                    coll = this.structure.Axis0Functions;
                }
                else if (parent == this.nAxis1)
                {
                    coll = this.structure.Axis1Functions;
                }
                else if (parent == this.nWhere)
                {
                    coll = this.structure.WhereFunctions;
                }
            }
            else
            {
                // can on only element function 
                if (parent == this.nAxis0)
                {
                    coll = this.structure.Axis0;
                }
                else if (parent == this.nAxis1)
                {
                    coll = this.structure.Axis1;
                }
                else if (parent == this.nWhere)
                {
                    coll = this.structure.Where;
                }
            }

            return coll;
        }


        /// <summary>
        /// Returns the hierarchy-function collection of the selected node's root axis. The ft
        /// argument does not affect the result, and the return is null under WITH or FROM. A
        /// selected node is required.
        /// </summary>
        private IMdxDesignCollection FindCollectionHierarchyFuctions( MdxDesignElementTypeEnum ft)
        {

            IMdxDesignCollection coll = null;

            // Unlike FindCollection, this always starts from tree.SelectedNode, even during a
            // write-back.
            TreeNode parent = tree.SelectedNode;

            while (parent.Parent != null)
                parent = parent.Parent;

            if (parent == this.nAxis0)
            {
                coll = this.structure.Axis0HierarchyFunctions;
            }
            else if (parent == this.nAxis1)
            {
                coll = this.structure.Axis1HierarchyFunctions;
            }
            else if (parent == this.nWhere)
            {
                coll = this.structure.WhereHierarchyFunctions;
            }



            return coll;
        }



        /// <summary>
        /// Applies the same type ranges as FindCollection, but always resolves the axis from
        /// tree.SelectedNode.
        /// </summary>
        private IMdxDesignCollection FindCollectionAxisFuctions(MdxDesignElementTypeEnum ft)
        {

            IMdxDesignCollection coll = null;

            TreeNode parent = tree.SelectedNode;

            while (parent.Parent != null)
                parent = parent.Parent;

            // is an element function
            if (ft >= MdxDesignElementTypeEnum.ElementFunction && ft <= MdxDesignElementTypeEnum.CubeMember)
            {
                coll = (IMdxDesignCollection)parent.Tag;
            }
                // can be an hierarchy function or an axis function

            else if ((ft >= MdxDesignElementTypeEnum.HierarchyFunction && ft <= MdxDesignElementTypeEnum.HierarchyFunctionManage))
            {

                if (parent == this.nAxis0)
                {
                    coll = this.structure.Axis0HierarchyFunctions;
                }
                else if (parent == this.nAxis1)
                {
                    coll = this.structure.Axis1HierarchyFunctions;
                }
                else if (parent == this.nWhere)
                {
                    coll = this.structure.WhereHierarchyFunctions;
                }
            }
                // can be an axis function or an element function
            else if (ft >= MdxDesignElementTypeEnum.AxisFunction && ft <= MdxDesignElementTypeEnum.AxisFunctionManage)
            {

                if (parent == this.nAxis0)
                {
                    coll = this.structure.Axis0Functions;
                }
                else if (parent == this.nAxis1)
                {
                    coll = this.structure.Axis1Functions;
                }
                else if (parent == this.nWhere)
                {
                    coll = this.structure.WhereFunctions;
                }
            }
            else
            {
                // can on only element function 
                if (parent == this.nAxis0)
                {
                    coll = this.structure.Axis0;
                }
                else if (parent == this.nAxis1)
                {
                    coll = this.structure.Axis1;
                }
                else if (parent == this.nWhere)
                {
                    coll = this.structure.Where;
                }
            }

            return coll;
        }


    


        /// <summary>
        /// Appends one node per function to parent, shaped by the type range of that function.
        /// Functions between AxisFunctionManage and ElementFunction (exclusive) are grouped under
        /// one node per hierarchy. Element and member functions become a function node with a child
        /// for its target. Every other function is added as a flat node.
        /// </summary>
        private void PopulateNode(TreeNode parent, IMdxDesignCollection elements)
        {
            TreeNode subParent;
            TreeNode subNode;


            IOlapElement el;


            for (int i = 0; i < elements.Count; i++)
            {
                MdxDesignElement fun = elements[i];

                // case of hierarchy functions or member functions
                if (fun.Type > MdxDesignElementTypeEnum.AxisFunctionManage && fun.Type < MdxDesignElementTypeEnum.ElementFunction)
                {
                    el = (IOlapElement)fun.Target;
                    string id = el.Hierarchy.UniqueName;
                    // Hierarchy nodes are keyed by UniqueName. For example, two hierarchy
                    // functions targeting the same hierarchy share one hierarchy node holding two
                    // function children.
                    if (!parent.Nodes.ContainsKey(el.Hierarchy.UniqueName))
                    {
                        subParent = CreateTreeNode(el.Hierarchy);
                        subParent.Name = id;
                        parent.Nodes.Add(subParent);

                    }

                    // The lookup by key returns either the node just created or one made for an
                    // earlier function of this loop.
                    subParent = parent.Nodes[id];

                    subNode = CreateTreeNode(fun);
                    subParent.Nodes.Add(subNode);

                }
                else if (fun.Type > MdxDesignElementTypeEnum.ElementFunction && fun.Type < MdxDesignElementTypeEnum.MdxOperation)
                {
                    // Functions strictly between ElementFunction and MdxOperation: the function
                    // node wraps its target, which must be an IOlapElement or the cast throws.
                    el = (IOlapElement)fun.Target;
                    subNode = CreateTreeNode(el);

                    subParent = CreateTreeNode(fun);
                    subParent.Nodes.Add(subNode);
                    parent.Nodes.Add(subParent);
                }
                else if (fun.Type > MdxDesignElementTypeEnum.ElementFunction && fun.Type < MdxDesignElementTypeEnum.CubeMember)
                {
                    // Reached only for types from MdxOperation up to, but not including,
                    // CubeMember, since lower types were taken by the branch above. It builds the
                    // same node shape.
                    el = (IOlapElement)fun.Target;
                    subNode = CreateTreeNode(el);

                    subParent = CreateTreeNode(fun);
                    subParent.Nodes.Add(subNode);
                    parent.Nodes.Add(subParent);
                }
                else
                {
                    // case of axis functions
                    subParent = CreateTreeNode(fun);
                    // Axis functions, and types from CubeMember upward, are listed directly
                    // without a child node.
                    parent.Nodes.Add(subParent);
                }
            }

        }






        /// <summary>
        /// Each node carries its element in Tag. The rest of the form reads Tag to tell functions,
        /// hierarchies and collections apart.
        /// </summary>
        private TreeNode CreateTreeNode(IOlapElement oe)
        {
            TreeNode t = new TreeNode(oe.Caption);
            t.Tag = oe;
            return t;
        }

        /// <summary>
        /// Depth-first search over all roots for the first node whose Tag is the same object as fx.
        /// Reference equality is used because Tag is typed object. Returns null when no node holds
        /// fx.
        /// </summary>
        private TreeNode FindTreeNode(MdxDesignElement fx)
        {

            foreach (TreeNode node in this.tree.Nodes)
            {
                if (node.Tag == fx)
                    return node;

                TreeNode output = FindTreeNode(node, fx);

                if (output != null)
                    return output;

            }

            return null;

        }

        /// <summary>
        /// Recursive part of the search. It checks parent itself and then each child subtree in
        /// order, returning the first match in pre-order.
        /// </summary>
        private TreeNode FindTreeNode(TreeNode parent, MdxDesignElement fx)
        {

            if (parent.Tag == fx)
                return parent;

            foreach (TreeNode node in parent.Nodes)
            {
                if (node.Tag == fx)
                    return node;

                TreeNode output = FindTreeNode(node, fx);

                if (output != null)
                    return output;

            }



            return null;




        }





        #region Menu Generation

        private void Handle_MenuItemFunctionClick(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Loads the newly selected node into the editor. Before that, for AxisOrder and
        /// ElementCreateSet functions, it replays the previous node's template into the editor so
        /// that changes raised then are written back to the previous node. Exceptions are
        /// dispatched, not thrown.
        /// </summary>
        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {

            try
            {


                // Write-back applies only when the previous node held a function of one of these
                // two types. Any other previous selection sets lastfunctionTemplate to null or to
                // a different type and skips this block.
                if (this.lastfunctionTemplate != null && this.lastTreeNode != null && (this.lastFunctionType == MdxDesignElementTypeEnum.AxisOrder || this.lastFunctionType == MdxDesignElementTypeEnum.ElementCreateSet))
                {


                    // While the flag is true, an OnFunctionChanged raised inside
                    // InitFuncEditTreeViewSelection goes to Update with lastTreeNode as the
                    // target. The flag is reset right after, so later edits hit the current node.
                    this.doIhaveToChangeNode = true;
                    this.mdxFunctionEditorControl1.InitFuncEditTreeViewSelection(this.lastSelectedInitiator, this.lastfunctionTemplate, this.provider, this.lastaxisElements);
                    this.doIhaveToChangeNode = false;
                    this.lastfunctionTemplate = null;
                    this.lastTreeNode = null;

                }


                //get the root node of the selection

                TreeNode parent = e.Node;

                // The root's Tag is the axis element collection set in InitTree. It is passed to
                // the editor as the axis elements.
                while (parent.Parent != null)
                    parent = parent.Parent;

                IMdxDesignCollection coll = (IMdxDesignCollection)parent.Tag;


                MdxDesignElement fx = null;
                // Recorded before the function is read, so the next selection can write back to
                // this node.
                this.lastTreeNode = e.Node;

                // For Tags that are not functions (group, hierarchy or element nodes), fx stays
                // null and the editor is initialised without a template.
                if (e.Node.Tag is MdxDesignElement)
                {
                    fx = (MdxDesignElement)e.Node.Tag;
                    // Types past CubeMember are shown without a template, and the write-back on
                    // the next selection is disabled by recording AxisFunction.
                    if (fx.Type > MdxDesignElementTypeEnum.CubeMember)
                    {
                        fx = null;
                        this.lastFunctionType = MdxDesignElementTypeEnum.AxisFunction;
                    }
                    else
                    {
                        this.mdxFunctionEditorControl1.generateSetForEditPurpose = true;
                        this.lastFunctionType = fx.Type;
                    }


                }
                // SelectedInitiator can return an element's Target, which is cast to
                // MdxDesignElement here; a failing cast ends in the catch.
                if (this.SelectedInitiator != null)
                    this.lastSelectedInitiator = (MdxDesignElement)this.SelectedInitiator;

                this.lastfunctionTemplate = fx;
                // A null root Tag leaves lastaxisElements at the value from the previous
                // selection.
                if (coll != null)
                    this.lastaxisElements = (MdxDesignCollection)coll;
                // SelectedInitiator is evaluated again here, against the node already selected by
                // the TreeView.
                this.mdxFunctionEditorControl1.InitFunc(SelectedInitiator, fx, provider, coll);
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
        }



        /// <summary>
        /// Removes function from its collection. When no other function in that collection shares
        /// its hierarchy, it also removes every hierarchy function for that hierarchy and drops the
        /// hierarchy from the collection's Hierarchies. For example, deleting the last element on a
        /// given hierarchy from the rows also deletes the rows' hierarchy functions on that
        /// hierarchy. The collection is resolved from the selected node, so the node being deleted
        /// must still be selected.
        /// </summary>
        private void Delete(MdxDesignElement function)
        {

            IMdxDesignCollection sourceColl = FindCollection(function.Type);

            // With no collection for this type and root (for example under WITH or FROM), nothing
            // is removed.
            if (sourceColl != null)
                sourceColl.Remove(function);
            else
                return;

            MdxDesignElement fDesign = function;
            string uname2Compare = fDesign.Hierarchy.UniqueName;


            // An element left on the same hierarchy keeps the hierarchy and its functions in
            // place.
            foreach (MdxDesignElement foundElement in sourceColl)
            {
                if (foundElement.Hierarchy.UniqueName == uname2Compare)
                {
                    return;
                }
            }

            IMdxDesignCollection collH = FindCollectionHierarchyFuctions(function.Type);

            if (collH == null)
                return;

            // The loop walks backwards so removing an item does not shift the indexes still to be
            // visited.
            for (int i = collH.Count - 1; i >= 0; i--)
            {
                if (collH[i].Hierarchy.UniqueName == uname2Compare)
                {
                    collH.Remove(collH[i]);
                }
            }

            // Returns right after the removal, so the enumeration does not continue over the
            // modified Hierarchies collection.
            foreach(Hierarchy hry in sourceColl.Hierarchies)
            {
                if (hry.UniqueName == uname2Compare)
                {
                    sourceColl.Hierarchies.Remove(hry);
                    return;
                }
            }
         
        }




        /// <summary>
        /// Initiator for the add-function menus: the selected node's function, its hierarchy, or
        /// null for group and other nodes. A selected node is required.
        /// </summary>
        private IOlapElement CalculateInitiator()
        {
            TreeNode n = this.tree.SelectedNode;

            if (n.Tag is MdxDesignElement)
                return SelectedFunction_InTree;
            else if (n.Tag is Hierarchy)
                return (IOlapElement)n.Tag;
            else
                return null;

        }

        /// <summary>
        /// Builds and shows the context menu on right-click. The add menus are regenerated every
        /// time from the node under the cursor.
        /// </summary>
        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            Point treePoint = new Point(e.X, e.Y);
            Point screenPoint = tree.PointToScreen(treePoint);

            // The node under the cursor is selected first, which raises tree_AfterSelect before
            // the menu is built. Every later lookup then acts on that node.
            TreeViewHitTestInfo info = this.tree.HitTest(treePoint);
            if (info.Node != this.tree.SelectedNode)
                this.tree.SelectedNode = info.Node;


            try
            {


                TreeNode selectedNode = this.tree.SelectedNode;
                if (selectedNode == null)
                    return;

                if (selectedNode.Tag == null)
                    return;


                // Menu to delete functions 
                MdxDesignElement fx;

                // Delete is enabled whenever the Tag is exactly an MdxDesignElement (both inner
                // branches enable it) and disabled for any other Tag type.
                if (selectedNode.Tag.GetType() != typeof(MdxDesignElement))
                {

                    this.miDelete.Enabled = false;

                }
                else
                {
  

                    fx = (MdxDesignElement)selectedNode.Tag;
                    if ((fx.Type >= MdxDesignElementTypeEnum.ElementFunction && fx.Type <= MdxDesignElementTypeEnum.HierarchyFunction) ||
                    ( fx.Type >= MdxDesignElementTypeEnum.AxisFunctionManage && fx.Type <= MdxDesignElementTypeEnum.ElementFunction)
                       
                      || (fx.Type >= MdxDesignElementTypeEnum.AxisFunction && fx.Type <= MdxDesignElementTypeEnum.MdxOperation)
                      || (fx.Type > MdxDesignElementTypeEnum.MdxOperation && fx.Type <= MdxDesignElementTypeEnum.CubeMember) )                            
                    {
                        this.miDelete.Enabled = true;
                    }
                    else
                    {
                        this.miDelete.Enabled = true;
                    }

                }


                // Move items require a function node with a sibling on that side.
                this.miMoveDown.Enabled = SelectedFunction_InTree != null && selectedNode.NextNode != null;
                this.miMoveUp.Enabled = SelectedFunction_InTree != null && selectedNode.PrevNode != null;

                // Menu to add functions
                IOlapElement initiator = this.CalculateInitiator();
                // hack for the moment
                IOlapElement destColl = null;
                // A new MdxMenuGenerator is created per right-click. Each generated item is wired
                // to Handle_MenuItem_FunctionClick.
                MdxMenuGenerator menuGen = new MdxMenuGenerator();
                EventHandler functionClick = new EventHandler(Handle_MenuItem_FunctionClick);

                

                // Any initiator that is not a Hierarchy is cast to MdxDesignElement; any other
                // type throws and lands in the catch.
                if (initiator != null)
			        if( !(initiator is Hierarchy) )
				        initiator =  (MdxDesignElement)initiator;

                // Old entries are cleared so the dropdowns hold only items for the current
                // initiator.
                this.miAddAxis.DropDown.Items.Clear();
                this.miAddHierarchy.DropDown.Items.Clear();
                this.miAddElement.DropDown.Items.Clear();
                this.miAddMember.DropDown.Items.Clear();

                this.miAddAxis.Enabled = true;
                this.miAddHierarchy.Enabled = true;
                // Element functions need an initiator. The axis and hierarchy menus stay available
                // without one.
                this.miAddElement.Enabled = initiator != null;
                this.miAddMember.Enabled = destColl != null;

                menuGen.CreateAxisFunctions(initiator, this.miAddAxis.DropDown.Items, functionClick);


                // With no initiator, hierarchy functions are offered for every hierarchy of the
                // root axis's element collection. FindCollection with ElementFunction returns that
                // root Tag.
                if (initiator == null)
                {
                    menuGen.CreateHierarchyFunctions(this.FindCollection(MdxDesignElementTypeEnum.ElementFunction).Hierarchies, this.miAddHierarchy.DropDown.Items, functionClick);
                }
                else
                {

                    menuGen.CreateHierarchyFunctions(initiator, this.miAddHierarchy.DropDown.Items, functionClick);
                    menuGen.CreateElementFunctions(initiator, this.miAddElement.DropDown.Items, functionClick);
                    menuGen.CreateMemberFunctions(initiator, this.miAddMember.DropDown.Items, functionClick);
                }

                // The menu opens at the click point converted to screen coordinates.
                pop.Show(screenPoint);
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
        }

     
        /// <summary>
        /// Creates the function chosen from a generated menu item. The item's Tag holds the element
        /// it was generated for, and MdxMenuGenerator maps the item to a function type. Axis and
        /// hierarchy functions are added through CreateFunction and shown by refilling their
        /// groups. Element and member functions go through CreateFunction_1 and are added as single
        /// nodes.
        /// </summary>
        private void Handle_MenuItem_FunctionClick(object sender, EventArgs e)
        {
            ToolStripItem item = (ToolStripItem)sender;
            IOlapElement element = (IOlapElement)item.Tag;
            TreeNode selectedNode = this.tree.SelectedNode;


            try
            {
                MdxMenuGenerator menuGen = new MdxMenuGenerator();
                // Enum order decides the branch: below HierarchyFunction, then below
                // ElementFunction, then up to MdxOperation, then below CubeMember. A type of
                // CubeMember or above matches no branch and nothing is created.
                MdxDesignElementTypeEnum ft = menuGen.CalculateMdxFunction(item);

                MdxDesignElement fx;


                // Ranges again rely on enum order: below HierarchyFunction are axis functions,
                // then hierarchy functions up to ElementFunction, then element functions.
                if (ft < MdxDesignElementTypeEnum.HierarchyFunction)
                {
                    // is an axis function
                    fx = this.CreateFunction(element, ft);
                    // The columns, rows and WHERE lists are rebuilt so the new function is shown.
                    nAxis0_AxisFunctions.Nodes.Clear();
                    // All three axes are refilled because CreateFunction chose the target
                    // collection from the selected node, and the groups are cleared first to avoid
                    // duplicate nodes.
                    this.PopulateNode(nAxis0_AxisFunctions, this.structure.Axis0Functions);
                    nAxis1_AxisFunctions.Nodes.Clear();
                    this.PopulateNode(nAxis1_AxisFunctions, this.structure.Axis1Functions);
                    nWhere_AxisFunctions.Nodes.Clear();
                    this.PopulateNode(nWhere_AxisFunctions, this.structure.WhereFunctions);
                    // Selecting the new node raises tree_AfterSelect, which loads the function
                    // into the editor.
                    this.tree.SelectedNode = this.FindTreeNode(fx);
                    this.tree.SelectedNode.EnsureVisible();

                }
                else if (ft < MdxDesignElementTypeEnum.ElementFunction)
                {
                    // is a hierachy function
                    fx = this.CreateFunction(element, ft);
                    // Hierarchy functions are regrouped per hierarchy by PopulateNode on each
                    // refill.
                    nAxis0_HierarchyFunctions.Nodes.Clear();

                    this.PopulateNode(nAxis0_HierarchyFunctions, this.structure.Axis0HierarchyFunctions);
                    nAxis1_HierarchyFunctions.Nodes.Clear();
                    this.PopulateNode(nAxis1_HierarchyFunctions, this.structure.Axis1HierarchyFunctions);
                    nWhere_HierarchyFunctions.Nodes.Clear();
                    this.PopulateNode(nWhere_HierarchyFunctions, this.structure.WhereHierarchyFunctions);
                    this.tree.SelectedNode = this.FindTreeNode(fx);
                    this.tree.SelectedNode.EnsureVisible();
                }
                else if (ft <= MdxDesignElementTypeEnum.MdxOperation)
                {

                    // is a element function, not a set
                    IOlapElement sourceElement = (IOlapElement)item.Tag;

                    MdxDesignCollection tfcoll = new MdxDesignCollection();
                    tfcoll.Add(new MdxDesignElement(sourceElement));

                    MdxDesignCollection returnAxisfunctions = new MdxDesignCollection();

                    MdxDesignElement meDes = new MdxDesignElement(sourceElement);
                    MdxFactory factory = new MdxFactory(meDes);

                    // The item's element must be an MdxDesignElement for this cast. The clone
                    // becomes the function's initiator, so the element held by the menu item is
                    // not changed.
                    MdxDesignElement cloned = Poly.Clone<MdxDesignElement>((MdxDesignElement)sourceElement);
                    // CreateFunction_1 also adds the function to the collection resolved from the
                    // selected node.
                    fx = CreateFunction_1(cloned, ft);
                    TreeNode parent = selectedNode;
                    // The editor gets the clone and a one-item collection built from the source
                    // element.
                    this.mdxFunctionEditorControl1.InitFunc(cloned, fx, this.provider, tfcoll);

                    // The child node shows SelectedInitiator, which is read before the selection
                    // moves to the new node.
                    TreeNode newNode = CreateTreeNode(fx);
                    TreeNode newChild = CreateTreeNode(this.SelectedInitiator);

                    newNode.Nodes.Add(newChild);
                           
                        // Climbs from the selection until its parent is a group whose Name
                        // contains "ELEMENTS". The new node is attached only when the selection
                        // lies below such a group. For example, an element under AXIS_1_ELEMENTS
                        // makes AXIS_1_ELEMENTS the parent.
                        TreeNode dude = tree.SelectedNode;

                        while( dude.Parent != null &&  !dude.Parent.Name.ToUpper().Contains("ELEMENTS") )
                            dude = dude.Parent;
                    
                        if( dude.Parent != null)
                        dude.Parent.Nodes.Add(newNode);

                        // Setting the selection raises tree_AfterSelect for the new node.
                        this.tree.SelectedNode = newNode;


                }
                else if (ft < MdxDesignElementTypeEnum.CubeMember)
                {

                    // is a element function, not a set
                    IOlapElement sourceElement = (IOlapElement)item.Tag;

                    MdxDesignCollection tfcoll = new MdxDesignCollection();
                    tfcoll.Add(new MdxDesignElement(sourceElement));

                    MdxDesignCollection returnAxisfunctions = new MdxDesignCollection();

                    MdxDesignElement meDes = new MdxDesignElement(sourceElement);
                    MdxFactory factory = new MdxFactory(meDes);

                    // Member functions clone the current initiator instead of the menu item's
                    // element, so SelectedInitiator must be an MdxDesignElement.
                    MdxDesignElement cloned = Poly.Clone<MdxDesignElement>((MdxDesignElement)this.SelectedInitiator);
                    fx = CreateFunction_1(cloned, ft);

                    // Recorded so a later write-back replay starts from this initiator.
                    if (this.SelectedInitiator != null)
                        this.lastSelectedInitiator = (MdxDesignElement)this.SelectedInitiator;
                    TreeNode parent = selectedNode;


                    this.mdxFunctionEditorControl1.InitFunc(cloned, fx, this.provider, tfcoll);

                    TreeNode newNode = CreateTreeNode(fx);
                    TreeNode newChild = CreateTreeNode(this.SelectedInitiator);

                    newNode.Nodes.Add(newChild);
                    // The new node goes beside the selected node's parent, so the selection must
                    // have a parent.
                    parent.Parent.Nodes.Add(newNode);

                    this.tree.SelectedNode = newNode;
                    
                    
                }
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
        }
      

       
    

        /// <summary>
        /// Create a function with the following type and initiator and returns the createad function
        /// </summary>
        private MdxDesignElement CreateFunction(IOlapElement initiator, MdxDesignElementTypeEnum functionType)
        {


            // The root element collection is passed to the factory as the available elements.
            IMdxDesignCollection elements = FindCollection(MdxDesignElementTypeEnum.ElementFunction);
            // A null collection (selection under WITH or FROM for an axis or hierarchy type) makes
            // the Add below throw. The caller's catch dispatches that exception.
            IMdxDesignCollection myColl = FindCollection(functionType);




            // hUname stays null when there is no initiator.
            string hUname = initiator != null ? initiator.Hierarchy.UniqueName : null;

            // The structure's first measure takes priority, and the cube's default measure is used
            // only when the structure has none.
            Measure dMeasure = this.structure.FindFirstMeasure();

            MdxFactory factory = new MdxFactory(initiator);

            if (dMeasure == null)
                dMeasure = this.cube.DefaultMeasure;

            // 10, "BDESC" and "=" are the fixed starting arguments for every new function. The
            // editor can change them afterwards.
            MdxDesignElement fx = factory.GenerateFunction(false, functionType, elements, dMeasure, 10m, "BDESC", "=", hUname, null);

            // The function is stored in the model before any tree node exists for it, so
            // PopulateNode and FindTreeNode in the caller can find it.
            myColl.Add(fx);


            return fx;

        }


        /// <summary>
        /// Variant of CreateFunction for element and member functions. It passes the factory a
        /// tuple of design elements instead of a bare measure.
        /// </summary>
        private MdxDesignElement CreateFunction_1(IOlapElement initiator, MdxDesignElementTypeEnum functionType)
        {


            IMdxDesignCollection elements = FindCollection(MdxDesignElementTypeEnum.ElementFunction);
            IMdxDesignCollection myColl = FindCollection(functionType);




            string hUname = initiator != null ? initiator.Hierarchy.UniqueName : null;

            Measure dMeasure = this.structure.FindFirstMeasure();

            MdxFactory factory = new MdxFactory(initiator);

            if (dMeasure == null)
                dMeasure = this.cube.DefaultMeasure;

            // The measure's Parallel Time cannot be written without a level of the cube's Time
            // dimension: it gets the first but (All) (LEVEL_TYPE 1) until the editor sets another.
            MdxDesignCollection tuple = new MdxDesignCollection();
            Level time = this.cube.Dimensions.Where(d => d.Type == DimensionTypeEnum.Time).SelectMany(d => d.Hierarchies).SelectMany(h => h.Levels).FirstOrDefault(l => l.Type != 1);
            // The Time level is added only for ElementFunctionMeasureParallelInTime, and only when
            // the cube has a Time dimension with a qualifying level. The tuple then holds the
            // level followed by the measure.
            if (functionType == MdxDesignElementTypeEnum.ElementFunctionMeasureParallelInTime && time != null)
                tuple.Add(new MdxDesignElement(time));
            // Every tuple ends with the measure, so other types get a one-item tuple.
            tuple.Add(new MdxDesignElement(dMeasure));
            MdxDesignElement fx = factory.GenerateFunction(false, functionType, elements, tuple, 10m, "BDESC", "=", hUname, null, null);

            myColl.Add(fx);


            return fx;

        }

        #endregion

        #endregion





        /// <summary>
        /// Only Delete is acted on here. Add items act through their own generated handlers.
        /// </summary>
        private void pop_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            ToolStripItem item = e.ClickedItem;

            // Delete runs only for function nodes, and the model is changed first while the node
            // is still selected, because Delete resolves collections from the selection.
            if (item == this.miDelete)
            {
                if( SelectedFunction_InTree != null)
                {
                    this.Delete(SelectedFunction_InTree);
                    // The node is removed before the rebuild, and the whole tree is then rebuilt
                    // from the model so that hierarchy functions dropped by Delete also disappear.
                    tree.SelectedNode.Parent.Nodes.Remove(tree.SelectedNode);

                    // InitTree clears tree.Nodes as well, so the selection is lost after a delete.
                    tree.Nodes.Clear();

                    this.InitTree();

                }
            }
        }

        /// <summary>
        /// Lets other code enable or disable the OK button.
        /// </summary>
        public void buttonStatus(bool buttonOK)
        {
            this.btnOk.Enabled = buttonOK;
        }

        /// <summary>
        /// Commits the editor and publishes its function through SelectedFunction_InEditor before
        /// closing the form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // Pushes the editor's pending input into its Function before the result is read.
            this.mdxFunctionEditorControl1.UpdateFunction();

            
            try
            {
                try
                {
                    // Both the template and the function must exist for a result. Otherwise the
                    // result is null, and any exception leaves the previous value in place.
                    if (this.mdxFunctionEditorControl1.fTemplate != null && this.mdxFunctionEditorControl1.Function != null)
                        this.selectedFunction_InEditor = mdxFunctionEditorControl1.Function;

                    else
                        this.selectedFunction_InEditor = null;
                }
                catch(Exception)
                {

                }
            }
            catch (Exception)
            {
            }
            // Both buttons set Tag to "done" before the form goes away.
            this.Tag = "done";
            this.Close();
        }

        /// <summary>
        /// Cancels without reading the editor, so SelectedFunction_InEditor keeps its previous
        /// value.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Tag = "done";
            // Hides rather than closes the form; DialogResult is already Cancel for a caller
            // waiting on ShowDialog.
            this.Hide();
        }


    }
}
