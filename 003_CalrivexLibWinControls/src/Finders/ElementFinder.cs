/*
 * Runs a search-and-pick list for cube elements (levels, members, dimensions, hierarchies and
 * functions) inside a user control, and keeps each view's element list in allElements. SetView
 * clears the list, sets checkbox mode and rebuilds the toolbar through ResetToolbar, then raises
 * OnViewChanged and OnNeedElements so the host can supply a list with SetElements and draw it with
 * ShowElements. The search function, criteria text and limit chosen on the toolbar leave the
 * control only through OnSearch. Clicks, checks and keys in the list raise OnSelectionChanged,
 * OnAccept or OnReset, depending on the view, the allowedViews flags and the fire* switches.
 * SelectedElements and SelectedCaptions read checked items when checkboxes are on, and selected
 * items otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.i18n;

namespace Calrivex.Lib.WinControls.Finders {
    [ToolboxItem(false), ToolboxBitmap(typeof(ElementFinder), "SearchIcon"), DesignTimeVisible(true)]
    internal partial class ElementFinder : UserControl, ITranslatable {

        /// <summary>
        /// Caps SelectedCaptions: with 25 items picked it returns the first 20 captions plus one
        /// summary line, "...  5 more elements", so 21 entries in all.
        /// </summary>
        const int maxCaptions = 20;
        /// <summary>
        /// Holds one list per view. SetElements fills the entry for the current view and
        /// GetElements reads it. Clear replaces the whole dictionary, and Dispose empties it. A
        /// view that has no key reads as null.
        /// </summary>
        Dictionary<ElementFinderView, IList> allElements;

        #region Delegates

        /// <summary>
        /// Raised by FireSearch with the current function, MaxElements and the Criteria text.
        /// </summary>
        internal event ElementFinderSearch OnSearch;

        internal event ElementFinderSelectionChanged OnSelectionChanged;

        internal event ElementFinderViewChanged OnViewChanged;

        /// <summary>
        /// Raised by SetView with the new view, after OnViewChanged, so the host can supply that
        /// view's elements.
        /// </summary>
        internal event ElementFinderNeedElements OnNeedElements;

        internal event ElementFinderAccept OnAccept;

        internal event ElementFinderReset OnReset;

        #endregion

        #region Public Fields

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Cube selectedCube;
        /// <summary>
        /// Set by lv_SelectedIndexChanged to the first selected item while in Dimensions view;
        /// nothing here resets it when the view changes.
        /// </summary>
        public ListViewItem lastSelectedDimensionElement;
        public ListViewItem lastSelectedHierarchyElement;

        #endregion

        #region Private Fields

        /// <summary>
        /// Overwritten by the SearchFunction setter and by every ResetToolbar call. It is passed to
        /// OnSearch and decides whether the criteria box shows.
        /// </summary>
        ElementFinderFunction finderFunction = ElementFinderFunction.Begins;
        ElementFinderView view = ElementFinderView.Members;
        /// <summary>
        /// A bit-flag set, tested everywhere as (allowedViews &amp; flag) == flag, except where
        /// ResetToolbar compares it for exact equality with MultiSelectMember or Unknown.
        /// </summary>
        ElementFinderAllowedViews allowedViews = ElementFinderAllowedViews.Members | ElementFinderAllowedViews.Levels;
        bool autoSearch = false;
        bool autoSelect = false;
        /// <summary>
        /// When true, lv_MouseClick returns at once, so a single click in Levels view no longer
        /// accepts.
        /// </summary>
        bool ignoreSingleClick = false;
        /// <summary>
        /// Gates the whole criteria KeyDown handler, so turning it off disables both
        /// Enter-to-search and Down-to-list.
        /// </summary>
        bool fireSearchOnEnterInCriteria = true;
        /// <summary>
        /// Gates every branch of lv_SelectedIndexChanged. When false, selecting in the list raises
        /// no event and does not refresh the side toolbar.
        /// </summary>
        bool fireAcceptOnSelectionChanged = true;
        /// <summary>
        /// When true, Enter on a selected item accepts, and a double-click takes the accept path in
        /// any view, not only in Levels.
        /// </summary>
        bool fireAcceptOnEnterInListView = false;
        bool lastSortAscending = true;
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeControls has to follow InitializeComponent because it fills tbcLimit and calls
        /// ResetToolbar on the designer-created items. That first ResetToolbar reads only controls,
        /// so allElements can be created after it.
        /// </summary>
        internal ElementFinder() {
            InitializeComponent();
            InitializeControls();

            allElements = new Dictionary<ElementFinderView, IList>();

            // These keys must match the ImageKey strings that ShowElements assigns, including
            // their exact spelling.
            lv.SmallImageList = new ImageList();
            lv.SmallImageList.Images.Add("hierarchy", Resources.Media.Olap_Hierarchy);
            lv.SmallImageList.Images.Add("heirarchy_regular", Resources.Media.Olap_HeirarchyRegular);
            lv.SmallImageList.Images.Add("parentchild", Resources.Media.Olap_HeirarchyParent);
            lv.SmallImageList.Images.Add("heirarchy_attribute", Resources.Media.Olap_HeirarchyAttribute);
            lv.SmallImageList.Images.Add("cube", Resources.Media.Olap_Cube);
            lv.SmallImageList.Images.Add("dimension_measure", Resources.Media.Olap_DimensionMeasures);
            lv.SmallImageList.Images.Add("dimension_parentchilde", Resources.Media.Olap_DimensionParentChild);
            lv.SmallImageList.Images.Add("dimension_time", Resources.Media.Olap_DrillSetMember);
            lv.SmallImageList.Images.Add("dimension_standard", Resources.Media.Olap_DrillDownSet);

            ImageList i =new ImageList();
            i.Images.Add("cube", Resources.Media.Olap_Cube);

        }
        #endregion

        #region Properties

        internal bool IgnoreSingleClick {
            get { return ignoreSingleClick; }
            set { ignoreSingleClick = value; }
        }

        internal ElementFinderFunction FinderFunction {
            get { return finderFunction; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string SearchFunction {
            // The getter returns the displayed caption, not the enum name, so a value read here
            // may not parse when written back.
            get { return tbFunction.Text; }
            set {

                int itemIndex = -1;
                int itemCount = 0;
                // Both spellings are normalised so that they match the Begins enum name and the
                // Tag of the Begins menu item.
                if (value == "BeginsWith" || value == "Begins With")
                    value = "Begins";

                // Enum.Parse sits outside the try block, so an unknown name throws to the caller
                // instead of reaching Utility.E.
                finderFunction = (ElementFinderFunction)Enum.Parse(typeof(ElementFinderFunction), value);
                try {
                    // The index counts every drop-down item, separators included. For example,
                    // "Contains" passes All, First, Last, the separator and Begins, and lands on
                    // index 5.
                    foreach (ToolStripItem item in tbFunction.DropDownItems) {
                        if (item.Tag != null && item.Tag.ToString() == value) {
                            itemIndex = itemCount;
                            break;
                        }
                        itemCount++;
                    }

                    // When no Tag matches, finderFunction is already changed but the caption and
                    // the toolbar keep their old state.
                    if (itemIndex > -1) {
                        tbFunction.DefaultItem = tbFunction.DropDownItems[itemIndex];
                        tbFunction.Text = tbFunction.DropDownItems[itemIndex].Text;
                        ResetToolbar(finderFunction.ToString(), tbFunction.Text);
                    }
                } catch (Exception ex) {
                    Utility.E(ex, true);
                }
            }
        }  

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string Criteria {
            get { return tbcCriteriaValue.Text; }
            set {
                // Each assignment also sets the box's MaxLength to 500 before it writes the text.
                tbcCriteriaValue.MaxLength = 500;
                tbcCriteriaValue.Text = value; 
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string Limit {
            // At index 0 this returns the localized "none" entry, not a number.
            get { return tbcLimit.SelectedItem.ToString(); }
            set {
                int itemIndex = -1;
                int itemCount = 0;
                // Items are matched by their ToString, so "100" selects index 2. A value with no
                // match leaves the current selection as it is.
                foreach (object obj in tbcLimit.Items) {
                    if (obj.ToString() == value) {
                        itemIndex = itemCount;
                        break;
                    }
                    itemCount++;
                }
                if (itemIndex > -1) {
                    tbcLimit.SelectedIndex = itemIndex;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool AutoSearch {
            get { return autoSearch; }
            set { autoSearch = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool AutoSelect {
            get { return autoSelect; }
            set { autoSelect = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int MaxElements {
            get {
                // Index 0 is the "none" entry and means no limit, so it returns int.MaxValue. Any
                // other index converts the stored int, for example index 2 gives 100.
                int maxElements = int.MaxValue;
                if (tbcLimit.SelectedIndex != 0)
                    maxElements = Convert.ToInt32(tbcLimit.SelectedItem);
                return maxElements;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Dictionary<ElementFinderView, IList> AllElements {
            get { return allElements; }
            set { allElements = value; }
        }

        /// <summary>
        /// These four views return null until SetElements has stored a list for them.
        /// </summary>
        internal IList LevelElements {
            get { return GetElements(ElementFinderView.Levels); }
        }

        internal IList DimensionElements {
            get { return GetElements(ElementFinderView.Dimensions); }
        }

        internal IList HierarchyElements {
            get { return GetElements(ElementFinderView.Hierarchies); }
        }

        internal IList MemberElements {
            get { return GetElements(ElementFinderView.Members); }
        }

        internal bool HasSelectedElements {
            // Counts both selected and checked items, whatever the checkbox mode.
            get { return lv.SelectedItems.Count > 0 || lv.CheckedItems.Count > 0; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal IList SelectedElements {
            // Returns the Tag of each item, which ShowElements set to the original element object.
            // Each call builds a new list.
            get { return GetSelectedElements("Tag"); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal IList SelectedCaptions {
            get {
                IList captions = GetSelectedElements("Text");
                if (captions.Count > maxCaptions) {
                    int numMore = (captions.Count - maxCaptions);
                    List<string> l = new List<string>();
                    for (int i = 0; i < maxCaptions; i++) {
                        l.Add((string)captions[i]);
                    }
                    captions = l;
                    captions.Add("...  " + numMore.ToString() + " more elements");
                }
                return captions;
            }
        }

        internal ElementFinderView View {
            get { return view; }
            // Setting the same view again does nothing. Call SetView directly to force a refresh
            // and raise the events again.
            set { if (view != value) SetView(value); }
        }

        public ElementFinderAllowedViews AllowedViews {
            get { return allowedViews; }
            set { allowedViews = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Draws the cached list for the current view. Unlike the other cases, Functions indexes
        /// the dictionary directly, so it needs an entry for Functions to exist.
        /// </summary>
        internal void ShowElements() {
            switch (view) {
                case ElementFinderView.Dimensions:
                    ShowElements(DimensionElements);
                    break;
                case ElementFinderView.Hierarchies:
                    ShowElements(HierarchyElements);
                    break;
                case ElementFinderView.Levels:
                    ShowElements(LevelElements);
                    break;
                case ElementFinderView.Members:
                    ShowElements(MemberElements);
                    // The check-all and uncheck-all buttons show only when there are at least two
                    // members to tick.
                    if (MemberElements != null && MemberElements.Count > 1) {
                        tbCheckAll.Visible = true;
                        tbCheckAll.Enabled = true;
                        tbUncheckAll.Visible = true;
                        tbUncheckAll.Enabled = true;
                    } else {
                        tbCheckAll.Visible = false;
                        tbCheckAll.Enabled = false;
                        tbUncheckAll.Visible = false;
                        tbUncheckAll.Enabled = false; 
                    }
                    break;
                case ElementFinderView.Functions:
                    ShowElements(AllElements[ElementFinderView.Functions]);
                    break;
            }
        }

        /// <summary>
        /// The key is the item Name that ShowElements set from the element's Key. In Members view
        /// the item is also checked, which raises ItemChecked and so OnSelectionChanged.
        /// </summary>
        internal void SelectElement(string key) {
            lv.Items[key].Selected = true;
            if (view == ElementFinderView.Members)
                lv.Items[key].Checked = true;
        }

        /// <summary>
        /// On an empty list it shows a message box instead of selecting anything.
        /// </summary>
        internal void SelectFirstElement() {
            if (lv.Items != null && lv.Items.Count > 0) {
                lv.Items[0].Selected = true;
                if (view == ElementFinderView.Members)
                    lv.Items[0].Checked = true;
            } else {
                MessageBox.Show(Language.WINCTRL_ElmntFndr_Fnd0Ele);
            }
        }

        /// <summary>
        /// Drops every cached list and turns checkboxes off. It then calls SetView with the same
        /// view to work out checkbox mode again and to raise ViewChanged and NeedElements.
        /// </summary>
        internal void Clear() {
            allElements = new Dictionary<ElementFinderView, IList>();
            lv.BeginUpdate();
            lv.CheckBoxes = false;
            lv.Items.Clear();
            lv.EndUpdate();
            SetView(view);
        }

        /// <summary>
        /// Item 0 is All and limit index 0 means no limit. Only the caption and the default item
        /// change here; finderFunction keeps its value until the next ResetToolbar.
        /// </summary>
        internal void ResetSearchSettings() {
            tbFunction.DefaultItem = tbFunction.DropDownItems[0];
            tbFunction.Text = tbFunction.DropDownItems[0].Text;
            tbcCriteriaValue.Text = "";
            tbcLimit.SelectedIndex = 0;
            autoSearch = false;
        }

        /// <summary>
        /// Stores the list under the current view. Any list already stored there is cleared in
        /// place first, so a caller that still holds it sees it emptied. Passing the very list that
        /// is already stored leaves that entry empty.
        /// </summary>
        internal void SetElements(IList elements) {
            if (!allElements.ContainsKey(view))
                allElements.Add(view, null);
            else
                if (allElements[view] != null)
                    allElements[view].Clear();
            allElements[view] = elements;
        }
        
        /// <summary>
        /// Order matters. The list is emptied and its checkbox mode set before any event fires.
        /// ViewChanged comes before NeedElements, and the auto-search and auto-select steps run
        /// only after the host has had the chance to supply elements.
        /// </summary>
        internal void SetView(ElementFinderView newView) {
            ElementFinderView oldView = view;
            bool c = false;
            view = newView;

            lv.BeginUpdate();
                lv.Items.Clear();

                if (view == ElementFinderView.Members) {
                    // SingleMember and MultiSelectMember are tested before Members, so
                    // either of them wins and the list has no checkboxes. Checkboxes appear only
                    // when plain Members is allowed without the other two.
                    if ((((int)allowedViews & (int)ElementFinderAllowedViews.SingleMember) == (int)ElementFinderAllowedViews.SingleMember)) {
                        c = false;
                    } else if ((((int)allowedViews & (int)ElementFinderAllowedViews.MultiSelectMember) == (int)ElementFinderAllowedViews.MultiSelectMember)) {
                        c = false;
                    } else if ((((int)allowedViews & (int)ElementFinderAllowedViews.Members) == (int)ElementFinderAllowedViews.Members)) {
                        c = true;
                    }
                } else if (view == ElementFinderView.Dimensions) {
                    // Shows and enables all four view buttons and the control itself. ResetToolbar
                    // below then sets tbLevels and tbMembers again from allowedViews, while
                    // tbDimension and tbHierarchy keep the state set here.
                    c = false;


                    tbLevels.Visible = true;
                    tbMembers.Visible = true;
                    tbDimension.Visible = true;
                    tbHierarchy.Visible = true;

                    tbLevels.Enabled = true;
                    tbMembers.Enabled = true;
                    tbDimension.Enabled = true;
                    tbHierarchy.Enabled = true;

                    Enabled = true;

                } else if (view == ElementFinderView.Hierarchies) {
                    c = false;

                    tbLevels.Visible = true;
                    tbMembers.Visible = true;
                    tbDimension.Visible = true;
                    tbHierarchy.Visible = true;

                    tbLevels.Enabled = true;
                    tbMembers.Enabled = true;
                    tbDimension.Enabled = true;
                    tbHierarchy.Enabled = true;

                    Enabled = true;
                }

                lv.CheckBoxes = c;
            lv.EndUpdate();

            // Parses the current function name again, so this call only refreshes visibility for
            // the new view.
            ResetToolbar(finderFunction.ToString(), tbFunction.Text);

            FireViewChanged(oldView, newView);
                
            FireNeedElements();

            lv.Focus();

            // In Members view a search runs only when autoSearch is on, while Dimensions and
            // Hierarchies search on every switch.
            if (autoSearch && newView == ElementFinderView.Members) {
                FireSearch();
            }

            if (autoSelect && newView == ElementFinderView.Members) {
                SelectFirstElement();
            }

            if (newView == ElementFinderView.Dimensions) {
                FireSearch();
            }

            if (newView == ElementFinderView.Hierarchies) {
                FireSearch();
            }
        }

        #endregion
        
        #region Private Methods

        /// <summary>
        /// Returns null when the view has no entry, and never throws for a missing key.
        /// </summary>
        private IList GetElements(ElementFinderView v) {
            IList l = null;
            if (allElements.ContainsKey(v))
                l = allElements[v];
            return l;
        }

        private void ResetToolbar(string functionName, string newCaption) {
            // The whole strip hides only when allowedViews and view are both Unknown. Otherwise
            // functionName must be an enum name, or Enum.Parse throws.
            if (allowedViews == ElementFinderAllowedViews.Unknown
                && view == ElementFinderView.Unknown
            ) 
                ts.Visible = false;
            else {
                ts.Visible = true;

                finderFunction = (ElementFinderFunction)Enum.Parse(typeof(ElementFinderFunction), functionName);
                ResetElementToolbar();

            tbLevels.Visible = (((int)allowedViews & (int)ElementFinderAllowedViews.Levels) == (int)ElementFinderAllowedViews.Levels);
                // An exact MultiSelectMember setting, with no other flags, forces the Levels
                // button, and below it the Members button, to show and stay usable.
                if (allowedViews == ElementFinderAllowedViews.MultiSelectMember)
                    tbLevels.Visible = true; //force appearance
            tbLevels.Checked = view == ElementFinderView.Levels;

                tbMembers.Visible = (((int)allowedViews & (int)ElementFinderAllowedViews.Members) == (int)ElementFinderAllowedViews.Members);
                // Members is reachable from Levels only once a level has been selected or checked.
                tbMembers.Enabled = view == ElementFinderView.Members
                    || (view == ElementFinderView.Levels && HasSelectedElements);
                tbMembers.Checked = view == ElementFinderView.Members;

                if (allowedViews == ElementFinderAllowedViews.MultiSelectMember) {
                    tbMembers.Visible = true;
                    tbMembers.Enabled = true;
                }

            tbFunctions.Visible = (((int)allowedViews & (int)ElementFinderAllowedViews.Functions) == (int)ElementFinderAllowedViews.Functions);
            tbFunctions.Checked = view == ElementFinderView.Functions;

                // The search controls show only in the Members view and only when the
                // HideFunctions flag is absent.
                bool isVisible = view == ElementFinderView.Members && !(((int)allowedViews & (int)ElementFinderAllowedViews.HideFunctions) == (int)ElementFinderAllowedViews.HideFunctions);
                tbFunction.Visible = isVisible;
                tbcLimit.Visible = tssLimit.Visible = tslLimit.Visible = view != ElementFinderView.Members ? false : isVisible;
                // Choosing All resets the limit to "none". The limit handler then finds All with
                // index 0 and does nothing, so the two calls do not loop.
                if (finderFunction == ElementFinderFunction.All)
                    tbcLimit.SelectedIndex = 0;

                // All, First and Last take no criteria text, so the criteria label, box and
                // separator are hidden for them.
                tssCriteria.Visible = tslCriteria.Visible = tbcCriteriaValue.Visible = view == ElementFinderView.Members && finderFunction != ElementFinderFunction.Last && finderFunction != ElementFinderFunction.First && finderFunction != ElementFinderFunction.All ? isVisible : false;
                tsbExecuteSearch.Visible = isVisible;
                tbFunction.Text = newCaption;

                tbAccept.Enabled = HasSelectedElements;
            }
        }

        /// <summary>
        /// The move buttons are always hidden here. Check-all shows when there are any items,
        /// uncheck-all when any item is checked, and the side strip only in checkbox mode.
        /// ShowElements() may then override check-all again in Members view.
        /// </summary>
        private void ResetElementToolbar() {
            tbMoveDown.Visible = false;
            tbMoveUp.Visible = false;
            tssMove.Visible = (tbMoveUp.Visible || tbMoveDown.Visible);
            tbCheckAll.Visible = lv.Items.Count > 0;
            tbUncheckAll.Visible = lv.CheckedItems.Count > 0;
            tsListView.Visible = lv.CheckBoxes;
        }

        /// <summary>
        /// Reads the named ListViewItem property ("Tag" or "Text") through reflection. It uses
        /// checked items in checkbox mode and selected items otherwise, in the list view's own
        /// order.
        /// </summary>
        private IList GetSelectedElements(string property) {
            List<object> l = new List<object>();
            PropertyInfo pi = typeof(ListViewItem).GetProperty(property);
            ListViewItem lvi;
            if (lv.CheckBoxes) {
                foreach (object o in lv.CheckedItems) {
                    lvi = (ListViewItem)o;
                        if (lvi.Checked)
                        l.Add(pi.GetValue(lvi, null)); 
                }
            } else {
                foreach (object o in lv.SelectedItems) {
                    lvi = (ListViewItem)o;
                    l.Add(pi.GetValue(lvi, null));
                }
            }
            return l;
        }

        private void InitializeControls() {
            tbcLimit.ComboBox.BeginUpdate();
                tbcLimit.ComboBox.Items.Clear();
                // The first entry is the localized "none" label and the rest are ints, so index 2
                // makes 100 the default limit.
                tbcLimit.ComboBox.Items.AddRange(new object[] { Language.GLBL_None, 50, 100, 200, 300, 500, 1000, 2000, 3000, 20000, 30000, 50000, 100000, 200000, 300000 });
                tbcLimit.SelectedIndex = 2;
            tbcLimit.ComboBox.EndUpdate();
            // The toolbar starts on the Begins function, which matches the field's default.
            ResetToolbar(tbBegins.Tag.ToString(), tbBegins.Text);
        }

        private void ShowElements(IList e) {
            string tag = finderFunction.ToString();
            string text = finderFunction.ToString();
            foreach (ToolStripItem tsi in tbFunction.DropDown.Items) {
                if (tsi.Tag != null) {
                    if (tsi.Tag.ToString() == tag) {
                        text = tsi.Text;
                        tag = tsi.Tag.ToString();
                        break;
                    }
                }
            }

            // ItemChecked is detached while the list is filled so that adding items raises no
            // selection events. It is attached again at the end.
            lv.ItemChecked -= new ItemCheckedEventHandler(lv_ItemChecked);
            lv.BeginUpdate();
                lv.Items.Clear();
                lv.Sorting = SortOrder.None;
                if (e != null) {
                    SortOrder s = SortOrder.None;                    
                    string caption = null;
                    string key = null;
                    string keyName = null;
                    ListViewItem newItem;
                    for (int i = 0; i < e.Count; i++) {
                        // ISubParticle elements supply their own caption and key. Any other object
                        // uses its ToString for both.
                        if (e[i] is ISubParticle) {
                        ISubParticle p = (ISubParticle)e[i];
                        caption = p.Caption;
                        key = p.Key;
                    } else {
                            caption = e[i].ToString();
                            key = caption;
                        }

                        // The two-string Add overload treats key as the image key. Name is then
                        // set to the same key so that lv.Items[key] in SelectElement finds the
                        // item.
                        newItem = lv.Items.Add(caption, key);
                        newItem.Name = key;
                        
                        // The exact type comparison means subclasses of Hierarchy or Dimension
                        // keep the image key set from their key.
                        if (e[i].GetType() == typeof(Hierarchy)) {
                            switch (((Hierarchy)e[i]).Origin) {
                                case Hierarchy.HierarchyOrigin.FirstBuilt:
                                    keyName = "parentchild";
                                    break;
                                case Hierarchy.HierarchyOrigin.Attribute:
                                    keyName = "heirarchy_attribute";
                                    break;
                                case Hierarchy.HierarchyOrigin.BuiltbyAttribute:
                                    keyName = string.Empty;
                                    break;
                                case Hierarchy.HierarchyOrigin.Regular:
                                    keyName = "heirarchy_regular";
                                    break;
                                case Hierarchy.HierarchyOrigin.SingleLevel:
                                    keyName = "heirarchy_attribute";
                                    break;
                                default:
                                    keyName = "heirarchy_attribute";
                                    break;
                            }
                            newItem.ImageKey = keyName;
                        } else if (e[i].GetType() == typeof(Dimension)) {
                            // DimensionType values other than the three listed fall back to
                            // dimension_standard.
                            switch (((Dimension)e[i]).DimensionType) {
                                case 2:
                                    keyName = "dimension_measure";
                                    break;
                                case 0:
                                    keyName = "dimension_standard";
                                    break;
                                case 1:
                                    keyName = "dimension_time";
                                    break;
                                default:
                                    keyName = "dimension_standard";
                                    break;
                            }
                            newItem.ImageKey = keyName;
                        }

                        // Tag keeps the original element object, which SelectedElements hands back
                        // to the caller.
                        newItem.Tag = e[i];
                    }
                    // Sorting stays None, so the list keeps the order of the input.
                    lv.Sorting = s;
                }
            lv.EndUpdate();
            lv.Refresh();
            lv.ItemChecked += new ItemCheckedEventHandler(lv_ItemChecked);
        }

        private void lv_MouseClick(object sender, MouseEventArgs e) {

            if (IgnoreSingleClick) return;

            if (view == ElementFinderView.Levels) {
                FireAccept();
            }
        }

        /// <summary>
        /// If Members or MultiSelectMember is allowed, a double-click accepts and then switches to
        /// Members view. Otherwise it raises selection-changed, then accepts, and stays in the
        /// current view.
        /// </summary>
        private void lv_MouseDoubleClick(object sender, MouseEventArgs e) {

            /* Level * Level */ if (view == ElementFinderView.Levels || fireAcceptOnEnterInListView) {
                if (((int)allowedViews & (int)ElementFinderAllowedViews.Members) == (int)ElementFinderAllowedViews.Members) {
                                FireAccept();
                    SetView(ElementFinderView.Members);
                    /* Parameters or Sets * Level */
                } else if (((int)allowedViews & (int)ElementFinderAllowedViews.MultiSelectMember) == (int)ElementFinderAllowedViews.MultiSelectMember) {
                                FireAccept();
                    SetView(ElementFinderView.Members);
                } else {
                    FireSelectionChanged();
                    FireAccept();
                }
            }
            ResetElementToolbar();
        }

        private void lv_SelectedIndexChanged(object sender, EventArgs e) {
            if (fireAcceptOnSelectionChanged) {
                tbAccept.Enabled = HasChildren;
                // Selecting a level enables the Members button and tells the host, but it does not
                // accept.
                if (view == ElementFinderView.Levels && ((int)allowedViews & (int)ElementFinderAllowedViews.Members) == (int)ElementFinderAllowedViews.Members) {
                    tbMembers.Enabled = true;
                    FireSelectionChanged();
                }
                if (view == ElementFinderView.Members && ((int)allowedViews & (int)ElementFinderAllowedViews.SingleMember) == (int)ElementFinderAllowedViews.SingleMember) {
                    FireSelectionChanged();
                }
                // In multi-select member mode every change of selection accepts at once.
                if (view == ElementFinderView.Members && ((int)allowedViews & (int)ElementFinderAllowedViews.MultiSelectMember) == (int)ElementFinderAllowedViews.MultiSelectMember) {
                    FireAccept();
                }
                if (view == ElementFinderView.Functions) {
                    FireSelectionChanged();
                }

                if (view == ElementFinderView.Dimensions || view == ElementFinderView.Hierarchies) {

                    // Keeps the first selected item so it is still there after the list is
                    // rebuilt.
                    if (view == ElementFinderView.Dimensions && SelectedElements != null && SelectedElements.Count > 0)
                        lastSelectedDimensionElement = lv.SelectedItems[0];

                    if (view == ElementFinderView.Hierarchies && SelectedElements != null && SelectedElements.Count > 0)
                        lastSelectedHierarchyElement = lv.SelectedItems[0];
                }
                ResetElementToolbar();

            }
        }

        /// <summary>
        /// Runs once for each item that changes check state, unless a bulk operation has detached
        /// it.
        /// </summary>
        private void lv_ItemChecked(object sender, ItemCheckedEventArgs e) {
            ResetElementToolbar();
            FireSelectionChanged();
        }

        /// <summary>
        /// The handler is attached while items are unchecked, so OnSelectionChanged fires once per
        /// checked item before OnReset.
        /// </summary>
        private void tbReset_Click(object sender, EventArgs e) {
            int c = lv.SelectedItems.Count;
            foreach (ListViewItem item in lv.CheckedItems)
                item.Checked = false;
            FireReset();
            c = lv.SelectedItems.Count;
        }

        private void tbAccept_Click(object sender, EventArgs e) {
            FireAccept();
        }

        private void tbMembers_Click(object sender, EventArgs e) {
            SetView(ElementFinderView.Members);
        }

        private void tbLevels_Click(object sender, EventArgs e) {
            SetView(ElementFinderView.Levels);
        }

        /// <summary>
        /// Detaching ItemChecked makes the bulk check raise one selection change at the end instead
        /// of one per item.
        /// </summary>
        private void tbCheckAll_Click(object sender, EventArgs e) {
            this.Cursor = Cursors.WaitCursor;            
            lv.ItemChecked -= new ItemCheckedEventHandler(lv_ItemChecked);
                lv.BeginUpdate();
                foreach (ListViewItem lvi in lv.Items) {
                        lvi.Checked = true;
                }
                lv.EndUpdate();
            lv.ItemChecked += new ItemCheckedEventHandler(lv_ItemChecked);

                ResetElementToolbar();
            FireSelectionChanged();
            this.Cursor = Cursors.Default;
        }

        private void tbUncheckAll_Click(object sender, EventArgs e) {
            lv.ItemChecked -= new ItemCheckedEventHandler(lv_ItemChecked);
                lv.BeginUpdate();
                foreach (ListViewItem lvi in lv.Items)
                    lvi.Checked = false;
                lv.EndUpdate();
            lv.ItemChecked += new ItemCheckedEventHandler(lv_ItemChecked);

                ResetElementToolbar();
            FireSelectionChanged();
        }

        private void tbFunction_Click(object sender, EventArgs e) {
            ToolStripMenuItem tsi = (ToolStripMenuItem)sender;
            // Each menu item's Tag holds the enum name and its Text the caption shown on the split
            // button.
            string tag = tsi.Tag.ToString();
            string text = tsi.Text;

            ResetToolbar(tag, text);
        }

        private void tbMoveUp_Click(object sender, EventArgs e) {

        }

        private void tbMoveDown_Click(object sender, EventArgs e) {

        }

        private void tbcLimit_SelectedIndexChanged(object sender, EventArgs e) {
            // A First or Last search with no limit becomes All, and an All search given a limit
            // becomes First, so the function and the limit stay consistent.
            if ((finderFunction == ElementFinderFunction.First || finderFunction == ElementFinderFunction.Last)
                && tbcLimit.SelectedIndex == 0) {
                ResetToolbar(tbAll.Tag.ToString(), tbAll.ToString());
            } else if (finderFunction == ElementFinderFunction.All && tbcLimit.SelectedIndex != 0) {
                ResetToolbar(tbFirst.Tag.ToString(), tbFirst.ToString());
            }
        }

        /// <summary>
        /// Opens the drop-down on a press anywhere on the split button, not only on its arrow.
        /// </summary>
        private void tbFunction_MouseDown(object sender, MouseEventArgs e) {
            tbFunction.ShowDropDown();
        }

        private void tsExecuteSearch_Click(object sender, EventArgs e) {
            FireSearch();
        }

        private void ElementFinder_Resize(object sender, EventArgs e) {
            // Leaves 60 pixels beside the single column. At the designer width the list is 662
            // wide, so the column is 602.
            lv.Columns[0].Width = lv.Width - 60;
        }

        /// <summary>
        /// Each Fire method raises its event only when a handler is attached.
        /// </summary>
        private void FireSelectionChanged() {
            if (OnSelectionChanged != null)
                OnSelectionChanged();
        }

        private void FireViewChanged(ElementFinderView oldView, ElementFinderView newView) {
            if (OnViewChanged != null)
                OnViewChanged(oldView, newView);
        }

        private void FireNeedElements() {
            if (OnNeedElements != null)
                OnNeedElements(view);
        }

        internal void Search() {
            FireSearch();
        }

        internal void Accept() {
            FireAccept();
        }

        /// <summary>
        /// Sends the current function, MaxElements (int.MaxValue when there is no limit) and the
        /// raw criteria text.
        /// </summary>
        internal void FireSearch() {
            if (OnSearch != null)
                OnSearch(finderFunction, MaxElements, Criteria);
        }

        internal void FireAccept() {
            if (OnAccept != null)
                OnAccept();
        }
        private void FireReset() {
            if (OnReset != null)
                OnReset();
        }

        #endregion

        #region ITranslatable

        /// <summary>
        /// Changes the culture only when a region code is given. It also resets the split-button
        /// caption to the placeholder, even though finderFunction keeps its value.
        /// </summary>
        public void ApplyTranslations(string regionCode = "") {
            if (!String.IsNullOrEmpty(regionCode))
                Language.Culture = new CultureInfo(regionCode);
        
            ts.Text = Language.WINCTRL_ElmntFndr_tsTxt;
            tbResetAll.Text = Language.WINCTRL_ElmntFndr_Rst;
            tbReset.Text = Language.WINCTRL_ElmntFndr_tbRstTxt;
            tbAccept.Text = Language.WINCTRL_ElmntFndr_tbAcptTxt;
            tbDimension.Text = Language.WINCTRL_ElmntFndr_Dmnsn;
            tbHierarchy.Text = Language.WINCTRL_ElmntFndr_Hrrcy;
            tbLevels.Text = Language.WINCTRL_ElmntFndr_Lvls;
            tbMembers.Text = Language.WINCTRL_ElmntFndr_Mem;
            tbFunctions.Text = Language.WINCTRL_ElmntFndr_Func;
            tbFunctions.ToolTipText = Language.WINCTRL_ElmntFndr_Func;
            // input
            tbFunction.Text = "(" + Language.WINCTRL_ElmntFndr_FuncSng + ")";
            tbAll.Text = Language.WINCTRL_ElmntFndr_All;
            tbFirst.Text = Language.WINCTRL_ElmntFndr_Frst;
            tbLast.Text = Language.WINCTRL_ElmntFndr_Lst;
            tbBegins.Text = Language.WINCTRL_ElmntFndr_BgnWth;
            tbContains.Text = Language.WINCTRL_ElmntFndr_Cntns;
            tbEnds.Text = Language.WINCTRL_ElmntFndr_EndsWt;
            tbEqual.Text = Language.WINCTRL_ElmntFndr_Eq;
            tbLess.Text = Language.WINCTRL_ElmntFndr_Lss;
            tbGreater.Text = Language.WINCTRL_ElmntFndr_Grt;
            tslCriteria.Text = Language.WINCTRL_ElmntFndr_Crit;
            tslLimit.Text = Language.WINCTRL_ElmntFndr_Lmt;
            // list
            columnHeader1.Text = Language.WINCTRL_ElmntFndr_Membrs;
            tsListView.Text = Language.WINCTRL_ElmntFndr_tsLstVwTxt;
            tbCheckAll.Text = Language.WINCTRL_ElmntFndr_SelAll;
            tbUncheckAll.Text = Language.WINCTRL_ElmntFndr_RmvAll;
            tbMoveUp.Text = Language.WINCTRL_ElmntFndr_MvUp;
            tbMoveDown.Text = Language.WINCTRL_ElmntFndr_MvDwn;

            //tbcLimit --- do not translate
            //tbcCriteriaValue --- no default text
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Focuses the criteria box only when the current view and function show it. Errors go to
        /// Utility.E.
        /// </summary>
        internal void FocusCriteria() {
            try {
                if (tbcCriteriaValue.Visible)
                    tbcCriteriaValue.Focus();   
            } catch (Exception e) {
                Utility.E(e, true);
            }            
        }

        #region Flags
        /// <summary>
        /// Maps straight onto the Reset button's Visible flag.
        /// </summary>
        internal bool ShowResetButton { 
            get { return tbResetAll.Visible; } 
            set { tbResetAll.Visible = value; }
        }

        internal bool FireSearchOnEnterInCriteria { 
            get { return fireSearchOnEnterInCriteria; } 
            set {fireSearchOnEnterInCriteria = value; }
        }

        internal bool FireAcceptOnSelectionChanged { 
            get { return fireAcceptOnSelectionChanged; } 
            set { fireAcceptOnSelectionChanged = value; }         
        }
        
        internal bool FireAcceptOnEnterInListView { 
            get { return fireAcceptOnEnterInListView; } 
            set { fireAcceptOnEnterInListView = value; }  
        }
        #endregion

        private void tbcCriteriaValue_KeyDown(object sender, KeyEventArgs e) {
            if (fireSearchOnEnterInCriteria) {
                bool suppress = false;
                switch (e.KeyCode) {
                    // Enter runs the search and swallows the key.
                    case Keys.Return:
                        FireSearch();
                        suppress = true;
                        break;

                    // basic navigation with keyboard
                    case Keys.Down:
                        if (lv.Items.Count > 0) {
                            lv.Select();
                            if (!lv.CheckBoxes)
                                lv.Items[0].Selected = true;
                        }
                        suppress = true;
                        break;

                    default:
                        suppress = false;
                        break;
                }
                e.SuppressKeyPress = suppress;
            }
        }

        private void lv_KeyDown(object sender, KeyEventArgs e) {
            // Enter accepts only when an item is selected; checked items alone are not enough.
            if (fireAcceptOnEnterInListView) {
                switch (e.KeyCode) {
                    case Keys.Return:
                        if (lv.SelectedItems.Count > 0)
                            FireAccept();
                        break;
                }
            }
        }

        public void SetAllViews() {
        }

        private void ElementFinder_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Clears selection first and then checks. With handlers attached, each change raises its
        /// own events before OnReset. Levels view is then redrawn from its cached list.
        /// </summary>
        private void tbResetAll_Click(object sender, EventArgs e) {
            int c = lv.SelectedItems.Count;
            foreach (ListViewItem lvi in lv.SelectedItems) {
                lvi.Selected = false;
            }
            foreach (ListViewItem item in lv.CheckedItems)
                item.Checked = false;
            
            FireReset();
            c = lv.SelectedItems.Count;

            if (view == ElementFinderView.Levels) {
                ShowElements(LevelElements);
            }
            c = lv.SelectedItems.Count;

            this.SelectedElements.Clear();
            this.SelectedCaptions.Clear();
        }
        
        #endregion EventHandlers

        private void lv_MouseDown(object sender, MouseEventArgs e) {
        }

        /// <summary>
        /// Switches to Dimensions, which SetView follows with a search every time.
        /// </summary>
        private void tbDimension_Click(object sender, EventArgs e) {
            SetView(ElementFinderView.Dimensions);
        }
        /// <summary>
        /// Switches to Hierarchies, which SetView follows with a search every time.
        /// </summary>
        private void tbHierarchy_Click(object sender, EventArgs e) {
            SetView(ElementFinderView.Hierarchies);
        }
    }
}
