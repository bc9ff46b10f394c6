/*
 * A dialog that lets the user pick one hierarchy from the report's pivot table and lists that
 * hierarchy's distinct members in a grid as MemberGeoInfo rows, so each member can be tied to a
 * location. The constructor resolves the table, cube and query from the report and fills the
 * hierarchy list. Selecting a hierarchy rescans the table's header cells and rebuilds the shared
 * items collection. OK stores a new GeoQuery on Document, switches it to map mode and executes it.
 * Static and private helpers walk a member's ancestors by querying the data provider level by
 * level.
 */
using C1.Win.C1Ribbon;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Maps
{
    public class FrmMapToTable : C1RibbonForm, ITranslatable
    {
        /// <summary>
        /// Unique name of the hierarchy held by the report's existing GeoQuery. It is set only when
        /// one exists, and lets a reselection of that hierarchy restore the stored ElementQuery
        /// values.
        /// </summary>
        private string PreviousHierarchy;
        private Cube Cube;
        private OlapTable Table;
        private Query Query;

        /// <summary>
        /// The report this dialog edits. By default it is a clone, so the caller's report stays
        /// untouched unless the caller adopts Document after OK.
        /// </summary>
        public  Report Document;

        /// <summary>
        /// These three level fields are passed unchanged into the GeoQuery on OK, and their
        /// UniqueName values are compared in the ancestor searches below.
        /// </summary>
        Level coLevel;
        Level spLevel;
        Level ciLevel;
        public static List<string> Querys = new List<string>();

        private ListView HierarchysList;
        private Button OkButton;
        private DataGridView GeoInfoGrid;
        private Label label1;
        private Label label2;
        private Button Cancel;

        /// <summary>
        /// Rows bound to GeoInfoGrid. The collection is emptied and refilled on each selection
        /// change, and OK copies it into a list for the GeoQuery.
        /// </summary>
        ObservableCollection<MemberGeoInfo> items = new ObservableCollection<MemberGeoInfo>();

        private IContainer components = null;

        /// <summary>
        /// The report must be a PlayerReport, because every access casts to it. Table, Cube and
        /// Query are read from r itself, even when Document becomes a clone.
        /// </summary>
        public FrmMapToTable(Report r, bool cloneDocument = true )
        {
            // InitializeComponent must run first because ApplyTranslations and InitButtons write
            // to the controls it creates. InitButtons also overwrites the title that
            // ApplyTranslations sets.
            InitializeComponent();
            ApplyTranslations("");
            InitButtons();


            // The table comes from the query's data source when it holds an OlapTable, otherwise
            // from the report's own data; the cube likewise comes from the query's structure, or
            // from the report's own when the query has no data source.
            if (((PlayerReport)r).Query.DataSource != null && ((PlayerReport)r).Query.DataSource.Data is OlapTable)
                Table = ((PlayerReport)r).Query.DataSource.Data as OlapTable;
            else
                Table = ((PlayerReport)r).data;
            // The cube follows the same source choice as the table: the data source's structure
            // when there is one, otherwise the report's own DataStructure.
            Cube = ((QueryStructure)(((PlayerReport)r).Query.DataSource != null ? ((PlayerReport)r).Query.DataSource.DataStructure : ((PlayerReport)r).DataStructure)).Cube;
            Query = ((PlayerReport)r).Query;

            // With cloneDocument true, the GeoQuery and map mode set on OK land on the copy rather
            // than on r.
            if(cloneDocument)
                Document = DocumentFactory.CloneReport(r, true) as Report;
            else
                Document = r;

            // A previous mapping is only remembered here. Its member entries are read again when
            // that same hierarchy is selected.
            if (((PlayerReport)Document).GeoQuery != null)
                PreviousHierarchy = ((PlayerReport)Document).GeoQuery.GeoHierchyUniqueName;
            
            // This runs last because it needs both Table and Cube.
            ExtractHierarchys();   
        }

        /// <summary>
        /// Sets captions, the Office2013 style and flat button colours. OK starts disabled because
        /// the hierarchy list is still empty at this point.
        /// </summary>
        private void InitButtons()
        {
            Cancel.Text = Language.GLBL_Cancel;
            OkButton.Text = Language.GLBL_Ok;
            Text = Language.FrmAnslysisCenter_Map_Group;

            VisualStyle = VisualStyle.Office2013;
            BackgroundColor = Color.White;

            OkButton.FlatStyle = FlatStyle.Flat;
            OkButton.FlatAppearance.BorderSize = 2;
            OkButton.FlatAppearance.BorderColor = Color.LightSeaGreen;
            OkButton.FlatAppearance.MouseOverBackColor = Color.LightGreen;
            OkButton.FlatAppearance.MouseDownBackColor = Color.Green;

            Cancel.FlatStyle = FlatStyle.Flat;
            Cancel.FlatAppearance.BorderSize = 2;
            Cancel.FlatAppearance.BorderColor = Color.Red;
            Cancel.FlatAppearance.MouseOverBackColor = Color.LightSalmon;
            Cancel.FlatAppearance.MouseDownBackColor = Color.Red;

            // This same enable rule is repeated in the selection handler, so OK is clickable only
            // while a hierarchy is selected.
            if (HierarchysList.SelectedItems.Count > 0)
                OkButton.Enabled = true;
            else
                OkButton.Enabled = false;
        }
        
        /// <summary>
        /// Lists row hierarchies first, then column hierarchies. A hierarchy is skipped when its
        /// unique name matches a hierarchy of a Time or Regular dimension in the cube, so one
        /// absent from the cube is still listed.
        /// </summary>
        private void ExtractHierarchys()
        {
            foreach (HierarchyItem hi in Table.RowHierarchies)
            {
                var item = hi;

                bool b = false;
                // The flag b breaks out of both nested loops once a match is found. The continue
                // below then drops the item.
                foreach (Dimension d in Cube.Dimensions)
                {
                    Dimension target = d;
                    foreach (Hierarchy h in target.Hierarchies)
                    {
                        Hierarchy ftarget = h;
                        if (ftarget.UniqueName == item.UniqueName && (target.Type == DimensionTypeEnum.Time || target.Type == DimensionTypeEnum.Regular))
                        {
                            b = true;
                            break;
                        }
                    }
                    if (b)
                        break;
                }
                if (b)
                    continue;

                 ListViewItem lv = new ListViewItem(item.Caption);
                 lv.Tag = item;
                 HierarchysList.Items.Add(lv);
            }
            // Same filter as for rows. A hierarchy on both axes would be added twice.
            foreach (HierarchyItem ci in Table.ColumnHierarchies)
            {
                var item = ci;
                
                bool b = false;
                foreach (Dimension d in Cube.Dimensions)
                {
                    Dimension target = d;
                    foreach (Hierarchy h in target.Hierarchies)
                    {
                        Hierarchy ftarget = h;
                        if (ftarget.UniqueName == item.UniqueName && (target.Type == DimensionTypeEnum.Time || target.Type == DimensionTypeEnum.Regular))
                        {
                            b = true;
                            break;
                        }
                    }
                    if (b)
                        break;
                }
                if (b)
                    continue;

                ListViewItem lv = new ListViewItem(item.Caption);
                lv.Tag = item;
                HierarchysList.Items.Add(lv);
            }
        }

        /// <summary>
        /// Each change starts from an empty grid. Only a single selection goes on to fill it.
        /// </summary>
        private void HierarchysList_SelectedIndexChanged(object sender, EventArgs e)
        {
            items.Clear();
            GeoInfoGrid.DataSource = null;

            if (HierarchysList.SelectedItems.Count > 0)
                OkButton.Enabled = true;
            else
                OkButton.Enabled = false;

            // With zero or several selections the grid stays empty, although OK remains enabled
            // for several.
            if (HierarchysList.SelectedIndices.Count != 1)
                return;

            HierarchyItem hi = HierarchysList.Items[HierarchysList.SelectedIndices[0]].Tag as HierarchyItem;
            // The axis decides which header block is scanned: row headers for a row hierarchy,
            // column headers otherwise.
            bool isRow = Table.RowHierarchies.Any(h => h.UniqueName == hi.UniqueName);

            // This is filled only when the selection equals PreviousHierarchy. Dictionary.Add
            // throws if the GeoQuery holds two members with the same unique name.
            Dictionary<string, string> prevItems = new Dictionary<string, string>();
            if (!String.IsNullOrEmpty(PreviousHierarchy))
                if (hi.UniqueName == PreviousHierarchy)
                {
                    foreach (GeoMember gmo in ((PlayerReport)Document).GeoQuery)
                        prevItems.Add(gmo.UniqueName, gmo.ElementQuery);
                }

            //Populate members
            if (isRow)
            {
                // Row-header block: data rows from HeaderRowCount onward, limited to the first
                // HeaderColumnCount columns. For example, with 2 header rows and 1 header column,
                // cells [2..n][0] are scanned.
                for (int r = Table.HeaderRowCount; r < Table.Rows.Count; r++)
                {
                    for (int c = 0; c < Table.HeaderColumnCount; c++)
                    {
                        if (Table.Rows[r].ItemArray[c] is MemberItem)
                        {
                            var mi = Table.Rows[r].ItemArray[c] as MemberItem;
                            if (mi.HierarchyUniqueName == hi.UniqueName)
                            {
                                // A member repeated across rows gets only one grid row. Its
                                // earlier ElementQuery is copied over when the previous mapping
                                // has its unique name.
                                if(!items.Any(x => x.UniqueName == mi.UniqueName))
                                {
                                    MemberGeoInfo geoInfoItem = new MemberGeoInfo(mi);
                                    items.Add(geoInfoItem);
                                    if (prevItems.ContainsKey(mi.UniqueName))
                                        geoInfoItem.ElementQuery = prevItems[mi.UniqueName];
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Column-header block: header rows only, over the columns after the row-header
                // columns.
                for (int r = 0; r < Table.HeaderRowCount; r++)
                {
                    for (int c = Table.HeaderColumnCount; c < Table.Columns.Count; c++)
                    {
                        if (Table.Rows[r].ItemArray[c] is MemberItem)
                        {
                            var mi = Table.Rows[r].ItemArray[c] as MemberItem;
                            if (mi.HierarchyUniqueName == hi.UniqueName)
                            {
                                if (!items.Any(x => x.UniqueName == mi.UniqueName))
                                {
                                    MemberGeoInfo geoInfoItem = new MemberGeoInfo(mi);
                                    items.Add(geoInfoItem);
                                    if (prevItems.ContainsKey(mi.UniqueName))
                                        geoInfoItem.ElementQuery = prevItems[mi.UniqueName];
                                }
                            }
                        }
                    }
                }
            }

            // The grid is cleared and then rebound so it picks up the rebuilt collection.
            GeoInfoGrid.DataSource = null;
            GeoInfoGrid.DataSource = items;
            if (HierarchysList.SelectedItems.Count > 0)
                OkButton.Enabled = true;
            else
                OkButton.Enabled = false;
        }

        private void ExtractLevelsAndMembers(HierarchyItem hi)
        {
        }

        private void AddLevelPanel(Level l)
        {
        }

        private void LevelsList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void FrmMapToTable_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Relies on the enable rule above for a selected item. With several selected, the first
        /// selected index is used.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // The GeoQuery, the mode change and the buffered Mode notification are applied between
            // BeginInit and EndInit. Execute then runs once with map mode already in place.
            string hierarchy = (HierarchysList.Items[HierarchysList.SelectedIndices[0]].Tag as HierarchyItem).UniqueName;

                ((PlayerReport)Document).GeoQuery = new GeoQuery(Document, hierarchy, items.ToList(), coLevel, spLevel, ciLevel);
                ((PlayerReport)Document).BeginInit();
                    Document.Mode = VisualizationModeEnum.Map;
                    ((PlayerReport)Document).Buffer(BufferedChangeEnum.Mode);
                ((PlayerReport)Document).EndInit();

                // The form is hidden before Execute, and closes with OK after it returns.
                Hide();
                ((PlayerReport)Document).Execute();
                DialogResult = DialogResult.OK;
                Close();
        }

        /// <summary>
        /// Walks upward from item through its hierarchy's levels, using FindParent at each level.
        /// The caption of the ancestor that matches coLevel becomes country and the one matching
        /// spLevel becomes stateProvince. It returns early once both are found, and either can come
        /// back null.
        /// </summary>
        private void FindCitysData(out string country, out string stateProvince, MemberItem item)
        {
            string nCountry = null;
            string nStateProvince = null;
            foreach (Dimension d in Cube.Dimensions)
            {
                foreach (Hierarchy h in d.Hierarchies)
                {
                    if (h.UniqueName == item.HierarchyUniqueName)
                    {
                        string currentMember = item.UniqueName;
                        // Placeholders size the list so that levels can be written by index.
                        List<Level> levels = new List<Level>();
                        foreach (Level l in h.Levels)
                        {
                            levels.Add(new Level());
                        }
                        foreach (Level l in h.Levels)
                        {
                            // Reverses the levels by ordinal, deepest first. With 4 levels,
                            // ordinal 3 goes to index 0 and ordinal 0 to index 3.
                            levels[h.Levels.Count - 1 - l.Ordinal] = l;
                        }

                        // Only levels above the item's depth are visited, and the ordinal-0 level
                        // is always skipped.
                        foreach (Level l in levels)
                            if (l.LevelDepth <= item.LevelDepth - 1)
                                if (l.Ordinal != 0)
                                {
                                    // Each step searches from the previous ancestor, so the chain
                                    // climbs one level at a time.
                                    Member m = FindParent(currentMember, l.UniqueName, Query.Provider, Cube) as Member;

                                    if (m.Parent.UniqueName == coLevel.UniqueName)
                                        nCountry = m.Caption;
                                    if (m.Parent.UniqueName == spLevel.UniqueName)
                                        nStateProvince = m.Caption;

                                    if (nCountry != null && nStateProvince != null)
                                    {
                                        country = nCountry;
                                        stateProvince = nStateProvince;
                                        return;
                                    }

                                    currentMember = m.UniqueName;
                                }
                    }
                }
            }
            // Reached when the hierarchy is not found or the walk ends without both matches.
            // Whatever was found is returned.
            country = nCountry;
            stateProvince = nStateProvince;
        }

        /// <summary>
        /// Same upward walk as FindCitysData, but it stops at the first ancestor matching coLevel
        /// and returns its caption, or null.
        /// </summary>
        private string FindStateProvincesCountry(MemberItem item)
        {
            string nCountry = null;
            foreach (Dimension d in Cube.Dimensions)
            {
                foreach (Hierarchy h in d.Hierarchies)
                {
                    if (h.UniqueName == item.HierarchyUniqueName)
                    {
                        string currentMember = item.UniqueName;
                        List<Level> levels = new List<Level>();
                        foreach (Level l in h.Levels)
                        {
                            levels.Add(new Level());
                        }
                        foreach (Level l in h.Levels)
                        {
                            levels[h.Levels.Count - 1 - l.Ordinal] = l;
                        }

                        foreach (Level l in levels)
                            if (l.LevelDepth <= item.LevelDepth - 1)
                                if (l.Ordinal != 0)
                                {
                                    Member m = FindParent(currentMember, l.UniqueName, Query.Provider, Cube) as Member;

                                    if (m.Parent.UniqueName == coLevel.UniqueName)
                                        nCountry = m.Caption;

                                    if (nCountry != null)
                                        return nCountry;

                                    currentMember = m.UniqueName;
                                }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the member of the given level whose children include itemUniqueName. It returns
        /// null when none does. This issues one provider query for the level plus one children
        /// query per member until a match is found.
        /// </summary>
        private static BaseOlapElement FindParent(string itemUniqueName, string levelUniqueName, IDataProvider provider, Cube cube)
        {
            Member returnValue = null;
            OlapElementFactory elementFactory = new OlapElementFactory(provider, cube, OlapElementFactoryQueryTypeEnum.MembersOfLevel, levelUniqueName);
            foreach (IOlapElement oe in elementFactory.Elements)
            {
                Member current = oe as Member;
                OlapElementFactory elementFactory2 = new OlapElementFactory(provider, cube, OlapElementFactoryQueryTypeEnum.ChildrenOfMember, current.UniqueName);
                foreach (IOlapElement oe2 in elementFactory2.Elements)
                {
                    Member child = oe2 as Member;
                    if (child.UniqueName == itemUniqueName)
                    {
                        returnValue = current;
                        break;
                    }
                }

                if (returnValue != null)
                    break;
            }
            // The first match wins. Later members of the level are not queried.
            return returnValue;
        }

        /// <summary>
		/// Used to extract the treepath of a member
		/// </summary>
		public static string FindTreePath(Report r, MemberItem m)
        {
            // The provider and cube are resolved the same way as in the constructor.
            IDataProvider provider = ((PlayerReport)r).Query.Provider;
            Cube cube = ((QueryStructure)(((PlayerReport)r).Query.DataSource != null ? ((PlayerReport)r).Query.DataSource.DataStructure : ((PlayerReport)r).DataStructure)).Cube;

            //Get MemberElement
            OlapElementFactory elementFactory = new OlapElementFactory(provider, cube, OlapElementFactoryQueryTypeEnum.MembersOfLevel, m.LevelUniqueName);
            Member member = null;
            // Finds the live Member for m by scanning every member of m's level for a matching
            // unique name.
            foreach (Member mo in elementFactory.Elements)
            {
                if (mo.UniqueName == m.UniqueName)
                {
                    member = mo;
                    break;
                }
            }

            //Find hierarchy where this member is
            Hierarchy h = member.Dimension.Hierarchies.FirstOrDefault(x => x.UniqueName == member.Hierarchy.UniqueName);
            // An empty string is returned when the member's hierarchy is not among its dimension's
            // hierarchies.
            if (h == null)
                return "";

            // Parent's Ordinal is taken as the member's level ordinal. The loop below starts one
            // level above it.
            int ord = member.Parent.Ordinal;

            //Start building the path
            string currentMember = m.UniqueName;

            ord--;
            string path = string.Empty;
            // Climbs from ordinal ord down to 1, prepending each found parent's caption. For a
            // member at ordinal 3 this gives "P1, P2, " + caption. A member at ordinal 1 returns
            // just its caption. A level with no matching parent adds nothing, and the search
            // continues from the same member.
            for (; ord > 0; ord--)
            {
                string currentLevelValue = h.Levels.FirstOrDefault(x => x.Ordinal == ord).UniqueName;

                elementFactory = new OlapElementFactory(provider, cube, OlapElementFactoryQueryTypeEnum.MembersOfLevel, currentLevelValue);
                foreach (IOlapElement oe in elementFactory.Elements)
                {
                    BaseOlapElement oem = oe as BaseOlapElement;
                    OlapElementFactory elementFactory2 = new OlapElementFactory(provider, cube, OlapElementFactoryQueryTypeEnum.ChildrenOfMember, oem.UniqueName);
                    bool found = false;
                    foreach (IOlapElement oe2 in elementFactory2.Elements)
                    {
                        BaseOlapElement child = oe2 as BaseOlapElement;
                        if (child.UniqueName == currentMember)
                        {
                            // Prepending keeps the topmost ancestor first. Moving currentMember to
                            // the parent lets the next, higher level search for its parent.
                            path = oem.Caption + ", " + path;
                            currentMember = oem.UniqueName;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                        break;
                }
            }

            // The trailing ", " left by the loop separates the path from m's own caption.
            return path + m.Caption;                       
        }
       
        /// <summary>
        /// Shrinks the grid by 106 pixels and moves it down. It then builds one CheckBox per level
        /// of the selected hierarchy, except ordinal 0, captioned with the level and tagged with
        /// it. It needs a selected hierarchy and returns early if the cube does not contain it.
        /// </summary>
        private void AdvancedButton_Click(object sender, EventArgs e)
        {
            GeoInfoGrid.Size = new Size(GeoInfoGrid.Size.Width, GeoInfoGrid.Size.Height - 106);
            GeoInfoGrid.Location = new Point(203, 119);

            HierarchyItem selectedHierarchy = HierarchysList.Items[HierarchysList.SelectedIndices[0]].Tag as HierarchyItem;
            Dimension geoDimension = Cube.Dimensions.FirstOrDefault(x => x.Hierarchies.Any(y => y.UniqueName == selectedHierarchy.UniqueName));
            if (geoDimension == null)
                return;
            Hierarchy geoHierarchy = geoDimension.Hierarchies.FirstOrDefault(x => x.UniqueName == selectedHierarchy.UniqueName);
            if (geoHierarchy == null)
                return;

            foreach (Level l in geoHierarchy.Levels) {
                if (l.Ordinal == 0)
                    continue;
                 CheckBox c = new CheckBox();
                 c.Text = l.Caption;
                 c.Tag = l;
             }
        }

        /// <summary>
        /// Closes with Cancel and leaves Document unchanged.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        
        #region ITranslatable Members

        /// <summary>
        /// A non-empty region code changes Language.Culture before the captions are read, so these
        /// and later Language lookups use that culture. An empty code keeps the current culture.
        /// </summary>
        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new CultureInfo(regionCode);

            Text = Language.WINCTRL_FrmMpTbl_Ttl;
            OkButton.Text = Language.GLBL_Ok;
            Cancel.Text = Language.GLBL_Cancel;
            label1.Text = Language.WINCTRL_FrmMpTbl_SelGeoHyr;
            label2.Text = Language.WINCTRL_FrmMpTbl_MapMbrToLoc;
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container, when there is one, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the list, OK, Cancel and Load handlers.
        /// HideSelection is false so the chosen hierarchy stays highlighted while the grid has
        /// focus. The grid does not let users add or delete rows, so its rows come only from the
        /// table scan.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMapToTable));
            HierarchysList = new ListView();
            OkButton = new Button();
            GeoInfoGrid = new DataGridView();
            label1 = new Label();
            label2 = new Label();
            Cancel = new Button();
            ((ISupportInitialize)GeoInfoGrid).BeginInit();
            SuspendLayout();
            // 
            // HierarchysList
            // 
            HierarchysList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            HierarchysList.HideSelection = false;
            HierarchysList.Location = new Point(13, 58);
            HierarchysList.Name = "HierarchysList";
            HierarchysList.Size = new Size(184, 283);
            HierarchysList.TabIndex = 0;
            HierarchysList.UseCompatibleStateImageBehavior = false;
            HierarchysList.View = View.List;
            HierarchysList.SelectedIndexChanged += new EventHandler(HierarchysList_SelectedIndexChanged);
            // 
            // OkButton
            // 
            OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            OkButton.FlatStyle = FlatStyle.Flat;
            OkButton.Location = new Point(435, 352);
            OkButton.Name = "OkButton";
            OkButton.Size = new Size(75, 23);
            OkButton.TabIndex = 2;
            OkButton.Text = "Ok";
            OkButton.UseVisualStyleBackColor = true;
            OkButton.Click += new EventHandler(OkButton_Click);
            // 
            // GeoInfoGrid
            // 
            GeoInfoGrid.AllowUserToAddRows = false;
            GeoInfoGrid.AllowUserToDeleteRows = false;
            GeoInfoGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GeoInfoGrid.BackgroundColor = Color.White;
            GeoInfoGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.LightSteelBlue;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            GeoInfoGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            GeoInfoGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            GeoInfoGrid.GridColor = SystemColors.ControlLight;
            GeoInfoGrid.Location = new Point(207, 58);
            GeoInfoGrid.Name = "GeoInfoGrid";
            GeoInfoGrid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.LightSteelBlue;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            GeoInfoGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            GeoInfoGrid.RowHeadersWidth = 10;
            dataGridViewCellStyle3.SelectionBackColor = Color.PaleGoldenrod;
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            GeoInfoGrid.RowsDefaultCellStyle = dataGridViewCellStyle3;
            GeoInfoGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            GeoInfoGrid.Size = new Size(384, 283);
            GeoInfoGrid.TabIndex = 3;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label1.BackColor = Color.CornflowerBlue;
            label1.ForeColor = Color.White;
            label1.Location = new Point(13, 13);
            label1.Name = "label1";
            label1.Size = new Size(184, 30);
            label1.TabIndex = 4;
            label1.Text = "Select geo hierarchy";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label2.BackColor = Color.CornflowerBlue;
            label2.ForeColor = Color.White;
            label2.Location = new Point(207, 12);
            label2.Name = "label2";
            label2.Size = new Size(384, 30);
            label2.TabIndex = 5;
            label2.Text = "Map member names to locations";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Cancel
            // 
            Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Cancel.FlatStyle = FlatStyle.Flat;
            Cancel.Location = new Point(516, 352);
            Cancel.Name = "Cancel";
            Cancel.Size = new Size(75, 23);
            Cancel.TabIndex = 6;
            Cancel.Text = "Cancel";
            Cancel.UseVisualStyleBackColor = true;
            Cancel.Click += new EventHandler(Cancel_Click);
            // 
            // FrmMapToTable
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackgroundColor = Color.White;
            ClientSize = new Size(603, 387);
            Controls.Add(Cancel);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(GeoInfoGrid);
            Controls.Add(OkButton);
            Controls.Add(HierarchysList);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "FrmMapToTable";
            Text = "FrmMapToTable";
            VisualStyleHolder = VisualStyle.Office2013;
            Load += new EventHandler(FrmMapToTable_Load);
            ((ISupportInitialize)GeoInfoGrid).EndInit();
            ResumeLayout(false);
        }
    }
}
