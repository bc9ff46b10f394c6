/*
 * A modal picker that lets the user choose cube elements (dimensions, hierarchies, levels, members
 * or measures) of the report's query. The left tree cubeBrowserControl1 sets the search context,
 * and each selection change calls InitFinder, which configures elementFinder's views and may run a
 * first search. The finder's OnSearch and OnAccept events come back to elementFinder_OnSearch and
 * elementFinder_OnAccept, which call Search or SearchChildren to query dataProvider and load the
 * results into the finder, writing the result count into the title. The constructors differ only
 * in how they fill or hide the tree and whether they pin a fixed search element. SelectedElements
 * then exposes the finder's selection.
 */
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.i18n;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using System.Globalization;
using System.Drawing;
using System.Collections;

namespace Calrivex.Lib.WinControls.Forms
{
	/// <summary>
	/// Descripción breve de FrmSelectElement.
	/// </summary>
	internal class FrmSelectElement : C1RibbonForm, ITranslatable
    {
        /// <summary>
        /// Set only by the constructor that takes singleSelection, and reused when a tree selection
        /// re-initializes the finder, so a single-member dialog stays single-member.
        /// </summary>
        private bool SingleSelection = false;

		/// <summary>
		/// Default picker over dimensions, hierarchies, levels and member search. SelectedAnalysis
		/// must be a PlayerReport whose query provider implements IConnectionProvider, or the casts
		/// below throw InvalidCastException before any control exists.
		/// </summary>
		internal FrmSelectElement(IAnalysisProvider analysisProvider, string info)
		{
			Report report = (Report)analysisProvider.SelectedAnalysis;
            this.dataProvider = ((PlayerReport)report).Query.Provider;
			this.connection = ((IConnectionProvider)this.dataProvider).Connection;

			// Must run before any control is touched; the three lines above only read the analysis
			// and fill fields.
			InitializeComponent();

           

            cubeBrowserControl1.ShowStructure(analysisProvider, BrowsabeElemetTypeEnum.Dimension | BrowsabeElemetTypeEnum.Hierarchy | BrowsabeElemetTypeEnum.Level | BrowsabeElemetTypeEnum.MemberSearch);

			// hierarchyFilter is still null here, so this takes the general path, and the finder's
			// state depends on whatever the tree has selected so far.
			this.InitFinder(false);

			// A null or empty info string leaves the info panel and its splitter hidden, as the
			// designer set them.
			if(info != null && info.Length > 0)
			{
				this.textBox1.Text = info;
				this.pnlInfo.Visible = true;
                spliterInfo.Visible = true;
			}

            // Applying ribbon Colors
            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
            this.BackgroundColor = Color.White;

            // With no region code the current Language.Culture is kept; this also reapplies the
            // colours and button styles.
            ApplyTranslations();
		}

        /// <summary>
        /// Same as the default constructor, except that addToTable makes the tree use
        /// ShowStructureRemoveHierachies. It sets no visual style itself, but ApplyTranslations
        /// applies the same style at the end.
        /// </summary>
        internal FrmSelectElement(IAnalysisProvider analysisProvider, string info,
                                 bool addToTable)
        {
            Report report = (Report)analysisProvider.SelectedAnalysis;
            this.dataProvider = ((PlayerReport)report).Query.Provider;
            this.connection = ((IConnectionProvider)this.dataProvider).Connection;

            InitializeComponent();

            if (addToTable)
                cubeBrowserControl1.ShowStructureRemoveHierachies(analysisProvider,
                                                                      BrowsabeElemetTypeEnum.Dimension |
                                                                      BrowsabeElemetTypeEnum.Hierarchy |
                                                                      BrowsabeElemetTypeEnum.Level |
                                                                      BrowsabeElemetTypeEnum.MemberSearch);
            else
                cubeBrowserControl1.ShowStructure(analysisProvider, BrowsabeElemetTypeEnum.Dimension |
                                                                        BrowsabeElemetTypeEnum.Hierarchy |
                                                                        BrowsabeElemetTypeEnum.Level |
                                                                        BrowsabeElemetTypeEnum.MemberSearch);

            this.InitFinder(false);

            if (info != null && info.Length > 0)
            {
                this.textBox1.Text = info;
                this.pnlInfo.Visible = true;
                spliterInfo.Visible = true;
            }

            ApplyTranslations();
        }

	    /// <summary>
	    /// Picker whose tree shows only the element types the caller passes.
	    /// </summary>
	    internal FrmSelectElement(IAnalysisProvider analysisProvider, string info,BrowsabeElemetTypeEnum types, bool singleSelection = false)
	    {
            Report report = (Report)analysisProvider.SelectedAnalysis;
            this.dataProvider = ((PlayerReport)report).Query.Provider;
            this.connection = ((IConnectionProvider)this.dataProvider).Connection;

            InitializeComponent();
            // Stored before InitFinder so the first setup already limits the finder to
            // SingleMember, and later tree selections reuse the same flag.
            SingleSelection = singleSelection;
            cubeBrowserControl1.ShowStructure(analysisProvider, types);

            this.InitFinder(SingleSelection);

            if (info != null && info.Length > 0)
            {
                this.textBox1.Text = info;
                this.pnlInfo.Visible = true;
                spliterInfo.Visible = true;
            }

            // Applying ribbon Colors
            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
            this.BackgroundColor = Color.White;
           
            ApplyTranslations();
	    }

		

       
       

        
        // Language Method
        public void ApplyTranslations(string regionCode = "")
        {
            // Culture Change
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new CultureInfo(regionCode);

            // Buttons and Texts
            this.btnOK.Text = Language.GLBL_Ok;
            this.btnCancel.Text = Language.GLBL_Cancel;
            // Later searches replace this title with the formatted result count.
            this.Text = Language.WINCTRL_FrmSelEle_Slct;

            // Applying Ribbon Colors
            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
            this.BackgroundColor = Color.White;
            this.panel2.BackColor = Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            // Modifying Buttons Styles
            this.btnOK.FlatStyle = FlatStyle.Flat;
            // Flat buttons with a 2-pixel border: green tones for OK, red tones for Cancel.
            this.btnOK.FlatAppearance.BorderSize = 2;
            this.btnOK.FlatAppearance.BorderColor = Color.LightSeaGreen;
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.LightGreen;
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.Green;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.FlatAppearance.BorderSize = 2;
            this.btnCancel.FlatAppearance.BorderColor = Color.Red;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.LightSalmon;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Red;
        }

        /// <summary>
        /// Stores the cube for the Dimensions view, which lists selectedCube.Dimensions, and passes
        /// it to the finder as well when the finder exists.
        /// </summary>
        public void setCube(Cube c)
        {
            this.selectedCube = c; 

            if (this.elementFinder != null)
            {
                this.elementFinder.selectedCube = c;
            }
        }


        /// <summary>
        /// When non-null, InitFinder(bool) and InitFinder_All both go to InitFinder_Filtered. It is
        /// set by the Level, Member and hierarchy constructors.
        /// </summary>
        private Hierarchy hierarchyFilter = null;



        /// <summary>
        /// Read without a null check by the Dimensions branches of elementFinder_OnSearch and
        /// elementFinder_OnSelectionChanged, so it must be set, for example through setCube, before
        /// the finder shows that view.
        /// </summary>
        public Cube selectedCube = null;

        /// <summary>
        /// Picks members under one level: the tree and its splitter are hidden, and
        /// InitFinder(Level) pins the level as the fixed search element, so every search anchors on
        /// it whatever the tree would return.
        /// </summary>
        internal FrmSelectElement(IAnalysisProvider analysisProvider, Level l)
        {
            Report report = (Report)analysisProvider.SelectedAnalysis;
            this.dataProvider = ((PlayerReport)report).Query.Provider;
            this.connection = ((IConnectionProvider)this.dataProvider).Connection;

            InitializeComponent();

            // Hiding unused elements
            this.cubeBrowserControl1.Visible = false;
            this.splitter1.Visible = false;

            // Applying filter
            this.hierarchyFilter = l.Hierarchy;

            this.InitFinder(l);

            this.pnlInfo.Visible = false;

            ApplyTranslations();
        }

        /// <summary>
        /// Like the Level constructor, but pins a member. IsSearchForChildren makes
        /// elementFinder_OnSearch route member searches to SearchChildren rather than Search.
        /// </summary>
        internal FrmSelectElement(IAnalysisProvider analysisProvider, Member mm)
		{
			Report report = (Report)analysisProvider.SelectedAnalysis;
            this.dataProvider = ((PlayerReport)report).Query.Provider;
			this.connection = ((IConnectionProvider)this.dataProvider).Connection;

			InitializeComponent();

            // Must be set before InitFinder(mm) so the routing is already in place for the first
            // search.
            this.IsSearchForChildren = true;

            // Hiding unused elements
            this.cubeBrowserControl1.Visible = false;
            this.splitter1.Visible = false;

			// Applying filter
			this.hierarchyFilter = mm.Hierarchy; 

			this.InitFinder(mm); 

			this.pnlInfo.Visible = false;

            ApplyTranslations();
		}

        /// <summary>
        /// Three cases for hh. With onlyTimes the tree uses ShowStructureTimes and hh becomes the
        /// filter. With a non-null hh the tree is limited to that hierarchy and it becomes the
        /// filter. With a null hh this behaves like the types-only constructor. A non-null filter
        /// sends InitFinder(false) to InitFinder_Filtered.
        /// </summary>
        internal FrmSelectElement(IAnalysisProvider analysisProvider, string info, 
                                  BrowsabeElemetTypeEnum types, Hierarchy hh, bool onlyTimes = false)
        {
            Report report = (Report)analysisProvider.SelectedAnalysis;
            this.dataProvider = ((PlayerReport)report).Query.Provider;
            this.connection = ((IConnectionProvider)this.dataProvider).Connection;

            InitializeComponent();

            if(onlyTimes)
            {
                this.hierarchyFilter = hh;
                cubeBrowserControl1.ShowStructureTimes(analysisProvider, types, hh);
            }
            else if (hh != null)
            {
                this.hierarchyFilter = hh;
                cubeBrowserControl1.ShowStructure(analysisProvider, types, hh);
            }
            else
            {
                cubeBrowserControl1.ShowStructure(analysisProvider, types);
            }

            this.InitFinder(false);

            if (info != null && info.Length > 0)
            {
                this.textBox1.Text = info;
                this.pnlInfo.Visible = true;
                spliterInfo.Visible = true;
            }


            // Applying ribbon Colors
            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
            this.BackgroundColor = Color.White;

            // This constructor repeats the colour and button styling that ApplyTranslations
            // applies again at the end.
            this.panel2.BackColor = Color.White;

            // Modifying Buttons Styles
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.FlatAppearance.BorderSize = 2;
            this.btnOK.FlatAppearance.BorderColor = Color.LightSeaGreen;
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.LightGreen;
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.Green;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.FlatAppearance.BorderSize = 2;
            this.btnCancel.FlatAppearance.BorderColor = Color.Red;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.LightSalmon;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Red;

            ApplyTranslations();
        }

        // Computed Properties

        public IList SelectedElements
		{
			get
			{
				// Delegates to the finder; the form keeps no copy of the selection.
				return this.elementFinder.SelectedElements;
			}
		}

        /// <summary>
        /// When set, SearchElement returns it and ignores the tree, and Search and SearchChildren
        /// set each returned Member's Parent to it.
        /// </summary>
        private IOlapElement fixedSearchElement = null;

		/// <summary>
		/// Reading this property has side effects. Without a fixed element it takes the last entry
		/// of the tree selection and updates SelectedL or SelectedH (exact type match only),
		/// SearchHierarchy and SearchDimension. For example, a selection ending in a Level sets
		/// SelectedL to that level and SelectedH to null. That last entry must implement
		/// IHierarchyProvider, or the cast throws.
		/// </summary>
		private IOlapElement SearchElement
		{
			get
			{
				if (this.fixedSearchElement != null)
					return this.fixedSearchElement;

				// An empty or null tree selection returns null, which each InitFinder variant
				// treats as "nothing to search".
				List<IOlapElement> elements = cubeBrowserControl1.SelectedElements;

				if (elements != null && elements.Count > 0)
				{
                    if (elements[elements.Count - 1].GetType() == typeof(Level))
                    {
                        SelectedL = (Level)elements[elements.Count - 1];
                        SelectedH = null;
                    }
                    else if (elements[elements.Count - 1].GetType() == typeof(Hierarchy))
                    {
                        SelectedH = (Hierarchy)elements[elements.Count - 1];
                        SelectedL = null;
                    }
					SearchHierarchy = ((IHierarchyProvider)elements[elements.Count - 1]).Hierarchy;
					SearchDimension = elements[elements.Count - 1].Dimension;

					return elements[elements.Count - 1];
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Public fields filled only as a side effect of reading SearchElement from the tree; they
		/// are left untouched while a fixed search element is set.
		/// </summary>
		public Hierarchy SearchHierarchy = null;
		public Dimension SearchDimension = null;
		public Hierarchy SelectedH = null;
        public Level SelectedL = null;

		/// <summary>
		/// Same effect as btnOK_Click: the dialog closes with DialogResult.OK.
		/// </summary>
		private void Confirm()
		{
            DialogResult = DialogResult.OK;
            this.Close();
		}
	
		private void cubeBrowserControl1_OnElementDoubleClick(IOlapElement e)
		{
		}

		/// <summary>
		/// Tag works as a re-entrancy guard: while InitFinder runs, any nested selection event from
		/// the tree returns at once instead of rebuilding the finder again.
		/// </summary>
		private void cubeBrowserControl1_OnElementSelected()
		{
			if (this.cubeBrowserControl1.Tag != null)
				return;

			this.cubeBrowserControl1.Tag = "lock";

			// Rebuilds the finder for the new tree selection and keeps the single-selection mode
			// chosen at construction.
			this.InitFinder(SingleSelection);

			this.cubeBrowserControl1.Tag = null;
		}

		// Methods
        /// <summary>
        /// Método que prepara el finder dependiendo de los colapsos de los elementos seleccionados en el árbol de datos
        /// </summary>
        /// <param name="singleSelection"></param>
		private void InitFinder(bool singleSelection = false)
		{
            // A hierarchy filter takes priority over the tree and the singleSelection argument.
            if (this.hierarchyFilter != null)
                this.InitFinder_Filtered();
            else 
		    {
                // The form's search handlers return early while the finder is disabled, so nothing
                // queries the provider until this setup enables it again.
                this.elementFinder.Enabled = false;

                // Determinando todas las vistas permitidas en el control de búsqueda
                ElementFinderAllowedViews allowedViews = ElementFinderAllowedViews.Members;
                // Members is the default; singleSelection narrows it to SingleMember.
                if (singleSelection)
                    allowedViews = ElementFinderAllowedViews.SingleMember;
                
                // Determinando la vista inicial
                ElementFinderView view = ElementFinderView.Members;

                // Determinando si el finder es sobre medidas
                bool isMeasure = this.SearchElement is Measure || cubeBrowserControl1.BrowsableTypes == BrowsabeElemetTypeEnum.Measure;

                // Por defecto
                this.lastElement = null;
                // Clearing lastElement just above makes the next search fall back to the current
                // SearchElement, so stale anchors from an earlier tree selection are dropped.
                this.elementFinder.IgnoreSingleClick = false;
                this.elementFinder.AutoSearch = true;

                IList elements = null;

                // For measures the tree's selected measures are preloaded as the finder's list;
                // other element types start with a null list and get results from a search.
                if (isMeasure)
                {
                    // Incluyendo como multiselección todas las medidas elegidas en el árbol
                    elements = cubeBrowserControl1.SelectedElements;
                }
                else if (this.SearchElement is Hierarchy)
                {
                    // A hierarchy opens every view, starting on Levels, so the first search lists
                    // that hierarchy's levels.
                    allowedViews = ElementFinderAllowedViews.All;
                    view = ElementFinderView.Levels;
                }

                // No selection, a Dimension or a property gives the Unknown view, and the finder
                // stays disabled, so no search can run until the tree selection changes.
                if (this.SearchElement == null || this.SearchElement is Dimension || this.SearchElement is OlapElementProperty)
                {
                    this.elementFinder.AllowedViews = ElementFinderAllowedViews.Unknown;
                    this.elementFinder.SetView(ElementFinderView.Unknown);
                }
                else
                {
                    this.elementFinder.AllowedViews = allowedViews; 
                    // A fresh dictionary on every setup, so cached lists from a previous element
                    // are not reused.
                    this.elementFinder.AllElements = new Dictionary<ElementFinderView, IList>();

                    this.elementFinder.SetView(view);
                    this.elementFinder.SetElements(elements);

                    this.elementFinder.Enabled = true;

                    this.elementFinder.ShowElements();

                    if (isMeasure)
                    {
                        // Measures need no query: the first preloaded measure is selected when any
                        // exist.
                        if (this.elementFinder.AllElements.Count > 0)
                            this.elementFinder.SelectFirstElement();
                    }
                    else
                    {
                        // Runs the first search directly with the finder's current function, limit
                        // and criteria. It passes the Enabled check because the finder was enabled
                        // above.
                        this.elementFinder_OnSearch(this.elementFinder.FinderFunction, this.elementFinder.MaxElements, this.elementFinder.Criteria);
                    }
                }
            }
		}

        /// <summary>
        /// Método que ejecuta el finder mostrando todos los elementos sin importar la visualización del control de búsqueda
        /// </summary>
        private void InitFinder_All()
        {
            // Same flow as InitFinder(bool) but starts with every view and the Dimensions view.
            // For no selection, a Dimension or a property it shows the Dimensions view instead of
            // Unknown, although the finder stays disabled in that branch.
            if (this.hierarchyFilter != null)
                this.InitFinder_Filtered();
            else
            {
                this.elementFinder.Enabled = false;

                // Determinando todas las vistas permitidas en el control de búsqueda
                ElementFinderAllowedViews allowedViews = ElementFinderAllowedViews.All;

                // Determinando la vista inicial
                ElementFinderView view = ElementFinderView.Dimensions;

                // Determinando si el finder es sobre medidas
                bool isMeasure = this.SearchElement is Measure || cubeBrowserControl1.BrowsableTypes == BrowsabeElemetTypeEnum.Measure;

                // Por defecto
                this.lastElement = null;
                this.elementFinder.IgnoreSingleClick = false;
                this.elementFinder.AutoSearch = true;

                IList elements = null;

                if (isMeasure)
                {
                    // Incluyendo como multiselección todas las medidas elegidas en el árbol
                    elements = cubeBrowserControl1.SelectedElements;
                }
                else if (this.SearchElement is Hierarchy)
                {
                    allowedViews = ElementFinderAllowedViews.All;
                    view = ElementFinderView.Levels;
                }

                if (this.SearchElement == null || this.SearchElement is Dimension || this.SearchElement is OlapElementProperty)
                {
                    this.elementFinder.AllowedViews = ElementFinderAllowedViews.All;
                    this.elementFinder.SetView(ElementFinderView.Dimensions);
                    this.elementFinder.ShowElements();
                }
                else
                {
                    this.elementFinder.AllowedViews = allowedViews;
                    this.elementFinder.AllElements = new Dictionary<ElementFinderView, IList>();

                    this.elementFinder.SetView(view);
                    this.elementFinder.SetElements(elements);

                    this.elementFinder.Enabled = true;

                    this.elementFinder.ShowElements();

                    if (isMeasure)
                    {
                        if (this.elementFinder.AllElements.Count > 0)
                            this.elementFinder.SelectFirstElement();
                    }
                    else
                    {
                        this.elementFinder_OnSearch(this.elementFinder.FinderFunction, this.elementFinder.MaxElements, this.elementFinder.Criteria);
                    }
                }
            }
        }
        /// <summary>
        /// Método que prepara el finder mostrando únicamente los resultados de la función de búsqueda
        /// </summary>
        /// <param name="l"></param>
        private void InitFinder(Level l)
		{
            // Pinning the level first means every later read of SearchElement returns this level,
            // so isMeasure and the view checks below see the level and not the tree.
            this.fixedSearchElement = l;

            this.elementFinder.Enabled = false;

			// Determinando todas las vistas permitidas en el control de búsqueda
            ElementFinderAllowedViews allowedViews = ElementFinderAllowedViews.Members;

			// Determinando la vista inicial
            ElementFinderView view = ElementFinderView.Members;

			// Determinando si el finder es sobre medidas
            bool isMeasure = this.SearchElement is Measure || cubeBrowserControl1.BrowsableTypes == BrowsabeElemetTypeEnum.Measure;

			// Por defecto
			this.lastElement = null;
			// Fixed-element pickers start with BeginsWith and AutoSearch off.
			this.elementFinder.SearchFunction = "BeginsWith";
			this.elementFinder.IgnoreSingleClick = false;
			this.elementFinder.AutoSearch = false;

			IList elements = null;

			if (isMeasure)
			{
				// Incluyendo como multiselección todas las medidas elegidas en el árbol
                elements = cubeBrowserControl1.SelectedElements;
			}
            else if (this.SearchElement is Hierarchy)
            {
                // A hierarchy here is limited to the Levels view, unlike the All views of the
                // general path.
                allowedViews = ElementFinderAllowedViews.Levels;
                view = ElementFinderView.Levels;
            }

			// Unlike the general path, a property element is not sent to the Unknown view here.
			if(this.SearchElement == null || this.SearchElement is Dimension)
            {
                this.elementFinder.AllowedViews = ElementFinderAllowedViews.Unknown;
                this.elementFinder.SetView(ElementFinderView.Unknown);
            }
			else
			{
				this.elementFinder.AllowedViews = allowedViews; 
				this.elementFinder.AllElements = new Dictionary<ElementFinderView, IList>();

				this.elementFinder.SetView(view);
				this.elementFinder.SetElements(elements);

				this.elementFinder.Enabled = true;

				this.elementFinder.ShowElements();

				if (isMeasure)
				{
					if (this.elementFinder.AllElements.Count > 0)
						this.elementFinder.SelectFirstElement();
				}
				else
				{
					// AutoSearch was set to false above, so no initial search runs from this
					// method; results appear only through the finder's own search events.
					if (this.elementFinder.AutoSearch)
						this.elementFinder_OnSearch(this.elementFinder.FinderFunction, this.elementFinder.MaxElements, this.elementFinder.Criteria);
				}
			}
		}

        private void InitFinder(Member l)
        {
            // Pins the member, so SearchElement returns it. Together with IsSearchForChildren,
            // elementFinder_OnSearch then calls SearchChildren with this member.
            this.fixedSearchElement = l;

            this.elementFinder.Enabled = false;

            // Determinando todas las vistas permitidas en el control de búsqueda
            ElementFinderAllowedViews allowedViews = ElementFinderAllowedViews.Members;

            // Determinando la vista inicial
            ElementFinderView view = ElementFinderView.Members;

            // Determinando si el finder es sobre medidas
            bool isMeasure = this.SearchElement is Measure || cubeBrowserControl1.BrowsableTypes == BrowsabeElemetTypeEnum.Measure;

            // Por defecto
            this.lastElement = null;
            this.elementFinder.SearchFunction = "BeginsWith";
            this.elementFinder.IgnoreSingleClick = false;
            this.elementFinder.AutoSearch = false;

            IList elements = null;

            if (isMeasure)
            {
                // Incluyendo como multiselección todas las medidas elegidas en el árbol
                elements = cubeBrowserControl1.SelectedElements;
            }
            else if (this.SearchElement is Hierarchy)
            {
                allowedViews = ElementFinderAllowedViews.Levels;
                view = ElementFinderView.Levels;
            }

            if (this.SearchElement == null || this.SearchElement is Dimension)
            {
                this.elementFinder.AllowedViews = ElementFinderAllowedViews.Unknown;
                this.elementFinder.SetView(ElementFinderView.Unknown);
            }
            else
            {
                this.elementFinder.AllowedViews = allowedViews;
                this.elementFinder.AllElements = new Dictionary<ElementFinderView, IList>();

                this.elementFinder.SetView(view);
                this.elementFinder.SetElements(elements);

                this.elementFinder.Enabled = true;

                this.elementFinder.ShowElements();

                if (isMeasure)
                {
                    if (this.elementFinder.AllElements.Count > 0)
                        this.elementFinder.SelectFirstElement();
                }
                else
                {
                    // Skipped for the same reason as in InitFinder(Level): AutoSearch is false at
                    // this point.
                    if (this.elementFinder.AutoSearch)
                        this.elementFinder_OnSearch(this.elementFinder.FinderFunction, this.elementFinder.MaxElements, this.elementFinder.Criteria);
                }
            }
        }

		/// <summary>
		/// Used whenever hierarchyFilter is set. It mirrors the general path, but a hierarchy
		/// allows only the Levels view and a property element is not treated as Unknown. AutoSearch
		/// stays on, so a non-measure element is searched right away.
		/// </summary>
		private void InitFinder_Filtered()
		{
			this.elementFinder.Enabled = false;

			// Determinando todas las vistas permitidas en el control de búsqueda
            ElementFinderAllowedViews allowedViews = ElementFinderAllowedViews.Members;

			// Determinando la vista inicial
			ElementFinderView view = ElementFinderView.Members;

			// Determinando si el finder es sobre medidas
			bool isMeasure = this.SearchElement is Measure || cubeBrowserControl1.BrowsableTypes == BrowsabeElemetTypeEnum.Measure;

			// Por defecto
			this.lastElement = null;
			this.elementFinder.IgnoreSingleClick = false;
			this.elementFinder.AutoSearch = true;

            IList elements = null; 

			if (isMeasure)
			{
                // Incluyendo como multiselección todas las medidas elegidas en el árbol
                elements = cubeBrowserControl1.SelectedElements;
			}
            else if (this.SearchElement is Hierarchy)
            {
                allowedViews = ElementFinderAllowedViews.Levels;
                view = ElementFinderView.Levels;
            }

			if(this.SearchElement == null || this.SearchElement is Dimension)
            {
                this.elementFinder.AllowedViews = ElementFinderAllowedViews.Unknown;
                this.elementFinder.SetView(ElementFinderView.Unknown);
            }
			else
			{
				this.elementFinder.AllowedViews = allowedViews; 
				this.elementFinder.AllElements = new Dictionary<ElementFinderView, IList>();

				this.elementFinder.SetView(view);
				this.elementFinder.SetElements(elements);

				this.elementFinder.Enabled = true;

				this.elementFinder.ShowElements();

				if (isMeasure)
				{
					if (this.elementFinder.AllElements.Count > 0)
						this.elementFinder.SelectFirstElement();
				}
				else
				{
					// The first search runs with the finder's current function, limit and
					// criteria, now that the finder is enabled.
					this.elementFinder_OnSearch(this.elementFinder.FinderFunction, this.elementFinder.MaxElements, this.elementFinder.Criteria);
				}
			}
		}

		

		/// <summary>
		/// Handles the finder's OnSearch in one of three ways. The Dimensions view lists the
		/// selected cube's dimensions. The Hierarchies view lists the hierarchies of the remembered
		/// dimension. Any other view queries the provider for levels or members under lastElement.
		/// </summary>
		private void elementFinder_OnSearch(ElementFinderFunction func, int maxItems, string criteria)
		{
			if (!this.elementFinder.Enabled)
				return;

            if (this.elementFinder.View == ElementFinderView.Dimensions)
			{
                // Lists every dimension of selectedCube without asking the provider; a cube with 3
                // dimensions sets the title from WINCTRL_FrmSelEle_RetEle with "3".
                List<ISubParticle> all_elements = new List<ISubParticle>();
				foreach (var dim in this.selectedCube.Dimensions)
				{
					Dimension element = dim;
					all_elements.Add(element);
				}

                this.Text = String.Format(Language.WINCTRL_FrmSelEle_RetEle, all_elements.Count.ToString());
                this.elementFinder.SetElements(all_elements);
				this.elementFinder.ShowElements();

				this.elementFinder.SelectFirstElement();

				if (this.elementFinder.SelectedElements != null &&
					this.elementFinder.SelectedElements.Count > 0 &&
					this.elementFinder.SelectedElements[0].GetType() == typeof(Dimension))
				{
					// The first dimension is remembered both here and as the Tag of a new
					// ListViewItem on the finder, so the Hierarchies view can later find which
					// dimension to expand.
					this.lastSelectedDimension = (Dimension)this.elementFinder.SelectedElements[0];
                    this.elementFinder.lastSelectedDimensionElement = new ListViewItem();
                    this.elementFinder.lastSelectedDimensionElement.Tag =
                        this.lastSelectedDimension;
				}
			}
            else if (this.elementFinder.View == ElementFinderView.Hierarchies)
            {
                List<ISubParticle> all_elements = new List<ISubParticle>();

                // The dimension stored on the finder wins over the form's own field, because it
                // may have been set by the finder after this form last wrote it.
                if (this.elementFinder.lastSelectedDimensionElement != null)
                {
                    this.lastSelectedDimension = (Dimension)this.elementFinder.lastSelectedDimensionElement.Tag;
                }
                // With no dimension known there is nothing to list, and the current results stay
                // as they are.
                if (this.lastSelectedDimension == null)
                    return;

                foreach (var h in this.lastSelectedDimension.Hierarchies)
                {
                    Hierarchy element = h;
                    all_elements.Add(element);
                }
                this.Text = String.Format(Language.WINCTRL_FrmSelEle_RetEle, all_elements.Count.ToString());

                this.elementFinder.SetElements(all_elements);
                this.elementFinder.ShowElements();

                this.elementFinder.SelectFirstElement();

                if (this.elementFinder.SelectedElements != null &&
                    this.elementFinder.SelectedElements.Count > 0 &&
                    this.elementFinder.SelectedElements[0].GetType() == typeof(Hierarchy))
                {
                    // Remembered the same way as the dimension, in the form field and as a
                    // ListViewItem Tag on the finder.
                    this.lastSelectedHierarchy = (Hierarchy)this.elementFinder.SelectedElements[0];
                    this.elementFinder.lastSelectedHierarchyElement = new ListViewItem();
                    this.elementFinder.lastSelectedHierarchyElement.Tag =
                        this.lastSelectedHierarchy;
                }
            }
			else	
			{
				// The first search after a setup anchors on the current SearchElement; after that,
				// lastElement keeps the anchor set by elementFinder_OnAccept.
				if (this.lastElement == null)
					this.lastElement = this.SearchElement;

				if (this.lastElement == null)
					return;

				// A hierarchy anchor lists its levels by LevelUniqueName, a member anchor in child
				// mode lists children through FindChildren, and any other anchor lists members by
				// MemberUniqueName.
				if (this.lastElement is Hierarchy)
				{
					this.Search(ElementFinderView.Levels, func, maxItems, this.lastElement, QueryParameterItemType.LevelUniqueName);
				}
				else if (this.lastElement is Member && this.IsSearchForChildren)
				{
					this.SearchChildren(ElementFinderView.Levels, func, maxItems, this.lastElement, QueryParameterItemType.LevelUniqueName);
				}
				else
				{
					this.Search(ElementFinderView.Members, func, maxItems, this.lastElement, QueryParameterItemType.MemberUniqueName);
				}
			}
		}

		/// <summary>
		/// Same routing as elementFinder_OnSearch, except that a missing anchor stops it before the
		/// view check, even for the Dimensions and Hierarchies views, and it does not store the
		/// chosen items on the finder's lastSelected elements.
		/// </summary>
		private void elementFinder_OnSelectionChanged(ElementFinderFunction func, int maxItems, string criteria)
		{
			if (!this.elementFinder.Enabled)
				return;

			if (this.lastElement == null)
				this.lastElement = this.SearchElement;

			if (this.lastElement == null)
				return;

            if (this.elementFinder.View == ElementFinderView.Dimensions)
			{
                List<ISubParticle> all_elements = new List<ISubParticle>();
				foreach (var dim in this.selectedCube.Dimensions)
				{
					Dimension element = dim;
					all_elements.Add(element);
				}

                this.Text = String.Format(Language.WINCTRL_FrmSelEle_RetEle, all_elements.Count.ToString());
                this.elementFinder.SetElements(all_elements);
                this.elementFinder.ShowElements();

                this.elementFinder.SelectFirstElement();

                if (this.elementFinder.SelectedElements != null &&
                    this.elementFinder.SelectedElements.Count > 0 &&
                    this.elementFinder.SelectedElements[0].GetType() == typeof(Dimension))
                {
                    this.lastSelectedDimension = (Dimension)this.elementFinder.SelectedElements[0];
                }
			}
            else if (this.elementFinder.View == ElementFinderView.Hierarchies)
            {
                List<ISubParticle> all_elements = new List<ISubParticle>();

                // Here only the form's own lastSelectedDimension is consulted.
                if (this.lastSelectedDimension == null)
                    return;

                foreach (var h in this.lastSelectedDimension.Hierarchies)
                {
                    Hierarchy element = h;
                    all_elements.Add(element);
                }
                this.Text = String.Format(Language.WINCTRL_FrmSelEle_RetEle, all_elements.Count.ToString());

                this.elementFinder.SetElements(all_elements);
                this.elementFinder.ShowElements();

                this.elementFinder.SelectFirstElement();

                if (this.elementFinder.SelectedElements != null &&
                    this.elementFinder.SelectedElements.Count > 0 &&
                    this.elementFinder.SelectedElements[0].GetType() == typeof(Hierarchy))
                {
                    this.lastSelectedHierarchy = (Hierarchy)this.elementFinder.SelectedElements[0];
                }
            }
            else if (this.lastElement is Hierarchy)
            {
                this.Search(ElementFinderView.Levels, func, maxItems, this.lastElement, QueryParameterItemType.LevelUniqueName);
            }
            else if (this.lastElement is Member && this.IsSearchForChildren)
            {
                this.SearchChildren(ElementFinderView.Levels, func, maxItems, this.lastElement, QueryParameterItemType.LevelUniqueName);
            }
            else
            {
                this.Search(ElementFinderView.Members, func, maxItems, this.lastElement, QueryParameterItemType.MemberUniqueName);
            }
		}

		/// <summary>
		/// In the Levels view, accepting makes the first selected level the new anchor, or falls
		/// back to SearchElement when nothing is selected, and no query runs. In any other view it
		/// runs a member search under the current anchor.
		/// </summary>
		private void elementFinder_OnAccept()
		{
			

			if (this.elementFinder.View == ElementFinderView.Levels)
			{
				// The next member search in elementFinder_OnSearch uses this level as its anchor.
				this.lastElement = this.elementFinder.SelectedElements.Count > 0 ? (ISubParticle)this.elementFinder.SelectedElements[0] : this.SearchElement;
			}
			else
			{
				this.Search(ElementFinderView.Members, this.elementFinder.FinderFunction, this.elementFinder.MaxElements, this.lastElement, QueryParameterItemType.MemberUniqueName);
			}
		}


		/// <summary>
		/// Lists children of element through the provider. The result cap and the criteria are read
		/// from elementFinder.Limit and elementFinder.Criteria at call time, not from maxItems.
		/// </summary>
		private void SearchChildren(ElementFinderView view,
									ElementFinderFunction func,
									int maxItems,
									ISubParticle element,
									QueryParameterItemType itemType)
		{
			// Matches the guard in Search: a finder disabled during setup blocks every query.
			if (!this.elementFinder.Enabled)
				return;

			try
			{
				List<ISubParticle> items = this.dataProvider.FindChildren(
										view,
										func,
										this.elementFinder.Limit,
										this.elementFinder.Criteria,
										itemType,
										element
										);

				// With a pinned element, each returned Member gets it as Parent, so the picked
				// members point back to the level or member the dialog was opened for.
				if(this.fixedSearchElement != null)
				{
					foreach (var item in items)
					{
						if(item is Member)
						{
							Member m = (Member)item;
							m.Parent = this.fixedSearchElement;
						}
					}
				}

                // The title shows how many items came back, for example "0" when nothing matched.
                this.Text = String.Format(Language.WINCTRL_FrmSelEle_RetEle, items.Count.ToString());

				this.elementFinder.SetElements(items);
				this.elementFinder.ShowElements();
			}
			catch (Exception x)
			{
				// Exceptions from the provider or the finder are passed to Utility.E and not
				// rethrown, so the dialog stays open with its previous results.
				Utility.E(x, true);
			}
		}
	
		/// <summary>
		/// Runs a provider Find for the given view and item type under element, then loads the
		/// results into the finder and the title count.
		/// </summary>
		private void Search(ElementFinderView view,
									ElementFinderFunction func,
									int maxItems,
									ISubParticle element,
									QueryParameterItemType itemType)
		{
			if (!this.elementFinder.Enabled)
				return;

			try
			{
				// A text-matching function with empty criteria is switched to First. For example,
				// Contains with "" asks for the first items instead of matching empty text. Only
				// this local copy changes; the finder's FinderFunction keeps its value.
				switch(func)
				{
					case ElementFinderFunction.Begins:
					case ElementFinderFunction.Ends:
					case ElementFinderFunction.Contains:
					case ElementFinderFunction.Like:
                        if (String.IsNullOrEmpty(this.elementFinder.Criteria))
							func = ElementFinderFunction.First;
						break;
				}

				List<ISubParticle> items = this.dataProvider.Find(
					view,
					func,
					this.elementFinder.Limit,
					this.elementFinder.Criteria,
					itemType,
					element
					);

				// Same reparenting as in SearchChildren, so pinned-element pickers give the same
				// Parent wherever the members come from.
				if(this.fixedSearchElement != null)
				{
					foreach (var item in items)
					{
						if(item is Member)
						{
							Member m = (Member)item;
							m.Parent = this.fixedSearchElement;
						}
					}
				}
                this.Text = String.Format(Language.WINCTRL_FrmSelEle_RetEle, items.Count.ToString());


                this.elementFinder.SetElements(items);
				this.elementFinder.ShowElements();
			}
			catch (Exception x)
			{
				// Failures are reported through Utility.E and the dialog is not closed.
				Utility.E(x, true);
			}
		}

		private void elementFinder_OnViewChanged(ElementFinderView oldView, ElementFinderView newView)
		{
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// btnOK also carries DialogResult.OK from the designer; setting it here as well makes
			// the result explicit before Close.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}


		/// <summary>
		/// Set only by the Member constructor; it switches member anchors from Search to
		/// SearchChildren.
		/// </summary>
		private bool IsSearchForChildren = false;


        /// <summary>
        /// The element searches anchor on. It is cleared by every InitFinder variant, filled from
        /// SearchElement on the next search, and replaced by elementFinder_OnAccept in the Levels
        /// view.
        /// </summary>
        private ISubParticle lastElement = null;
        /// <summary>
        /// Written when the Dimensions view selects its first dimension, and read by the
        /// Hierarchies view to list that dimension's hierarchies.
        /// </summary>
        private Dimension lastSelectedDimension = null;
        /// <summary>
        /// Written when the Hierarchies view selects its first hierarchy.
        /// </summary>
        private Hierarchy lastSelectedHierarchy = null;
        /// <summary>
        /// Query provider of the report; every Find and FindChildren call goes through it.
        /// </summary>
        private IDataProvider dataProvider = null;
        /// <summary>
        /// Taken from the provider through IConnectionProvider in every constructor.
        /// </summary>
        private IConnection connection = null;

		#region Windows Forms Generated Code
		private Containers.SimpleSplitter splitter1;
		/// <summary>
		/// Left-docked tree whose selection drives InitFinder through OnElementSelected.
		/// </summary>
		private Finders.CubeBrowserControl cubeBrowserControl1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Right-hand finder; its OnSearch, OnAccept and OnViewChanged events are wired to this
        /// form's handlers in InitializeComponent.
        /// </summary>
        private Finders.ElementFinder elementFinder;
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Shown together with pnlInfo only when a constructor receives non-empty info text.
        /// </summary>
        private Containers.SimpleSplitter spliterInfo;

        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Limpiar los recursos que se estén usando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on explicit disposal, not when called from a
			// finalizer, and the base form is disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido de este método con el editor de código.
		/// </summary>
        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.elementFinder = new Calrivex.Lib.WinControls.Finders.ElementFinder();
            this.spliterInfo = new Calrivex.Lib.WinControls.Containers.SimpleSplitter();
            this.splitter1 = new Calrivex.Lib.WinControls.Containers.SimpleSplitter();
            this.cubeBrowserControl1 = new Calrivex.Lib.WinControls.Finders.CubeBrowserControl();
            this.panel2.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 527);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(792, 46);
            this.panel2.TabIndex = 10;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(609, 11);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(705, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlInfo
            // 
            this.pnlInfo.Controls.Add(this.textBox1);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInfo.Location = new System.Drawing.Point(245, 0);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(547, 126);
            this.pnlInfo.TabIndex = 13;
            this.pnlInfo.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Info;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(547, 126);
            this.textBox1.TabIndex = 0;
            // 
            // elementFinder
            // 
            this.elementFinder.AllowedViews = Calrivex.Lib.Olap.Mdx.Parameters.ElementFinderAllowedViews.All;
            this.elementFinder.BackColor = System.Drawing.Color.White;
            this.elementFinder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementFinder.FireAcceptOnEnterInListView = false;
            this.elementFinder.FireAcceptOnSelectionChanged = true;
            this.elementFinder.FireSearchOnEnterInCriteria = true;
            this.elementFinder.IgnoreSingleClick = false;
            this.elementFinder.Location = new System.Drawing.Point(245, 130);
            this.elementFinder.Name = "elementFinder";
            this.elementFinder.ShowResetButton = true;
            this.elementFinder.Size = new System.Drawing.Size(547, 397);
            this.elementFinder.TabIndex = 11;
            this.elementFinder.View = Calrivex.Lib.Olap.Mdx.Parameters.ElementFinderView.Members;
            this.elementFinder.OnViewChanged += new Calrivex.Lib.WinControls.Finders.ElementFinderViewChanged(this.elementFinder_OnViewChanged);
            this.elementFinder.OnSearch += new Calrivex.Lib.WinControls.Finders.ElementFinderSearch(this.elementFinder_OnSearch);
            this.elementFinder.OnAccept += new Calrivex.Lib.WinControls.Finders.ElementFinderAccept(this.elementFinder_OnAccept);
            // 
            // spliterInfo
            // 
            this.spliterInfo.BackColor = System.Drawing.Color.DarkBlue;
            this.spliterInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.spliterInfo.Location = new System.Drawing.Point(245, 126);
            this.spliterInfo.Name = "spliterInfo";
            this.spliterInfo.Size = new System.Drawing.Size(547, 4);
            this.spliterInfo.TabIndex = 14;
            this.spliterInfo.TabStop = false;
            this.spliterInfo.Visible = false;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.DarkBlue;
            this.splitter1.Location = new System.Drawing.Point(241, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 527);
            this.splitter1.TabIndex = 12;
            this.splitter1.TabStop = false;
            // 
            // cubeBrowserControl1
            // 
            this.cubeBrowserControl1.BrowsableTypes = Calrivex.Lib.WinControls.Finders.BrowsabeElemetTypeEnum.Cube | Calrivex.Lib.WinControls.Finders.BrowsabeElemetTypeEnum.Dimension | Calrivex.Lib.WinControls.Finders.BrowsabeElemetTypeEnum.Hierarchy | Calrivex.Lib.WinControls.Finders.BrowsabeElemetTypeEnum.Level | Calrivex.Lib.WinControls.Finders.BrowsabeElemetTypeEnum.Member;
            this.cubeBrowserControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.cubeBrowserControl1.Location = new System.Drawing.Point(0, 0);
            this.cubeBrowserControl1.Name = "cubeBrowserControl1";
            this.cubeBrowserControl1.Size = new System.Drawing.Size(200, 527);
            this.cubeBrowserControl1.TabIndex = 0;
            this.cubeBrowserControl1.OnElementDoubleClick += new ElementDoubleClick(this.cubeBrowserControl1_OnElementDoubleClick);
            this.cubeBrowserControl1.OnElementSelected += new ElementSelected(this.cubeBrowserControl1_OnElementSelected);
            // 
            // FrmSelectElement
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.elementFinder);
            this.Controls.Add(this.spliterInfo);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.cubeBrowserControl1);
            this.Controls.Add(this.panel2);
            this.DoubleBuffered = true;
            this.Name = "FrmSelectElement";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select";
            this.panel2.ResumeLayout(false);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
	}
}
