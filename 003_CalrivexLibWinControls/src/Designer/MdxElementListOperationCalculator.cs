using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Extensions;
using System.Drawing;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Designer
{
    /// <summary>
    /// This class contains calculated information relative to the current drag and drop operation
    /// </summary>
    internal class MdxElementListOperationCalculator
    {
        internal enum OperationTypeEnum { None, ReorderInHierarchy, ReorderInSameAxis, MoveFromAnotherAxis, AddFromExternal }
        /// <summary>
        /// Unknown and None share the value 0 and compare equal, so an Unknown position also reads
        /// as None.
        /// </summary>
        internal enum DropPositionEnum { Unknown = 0, None = 0, Before = 1, Center = 2, After = 3 }
        public MdxElementListView Axis0Ctrl;
        public MdxElementListView Axis1Ctrl;
        public MdxElementListView WhereCtrl;

        
        /// <summary>
        /// A DragEventArgs instance associated with the current drag and drop operation
        /// </summary>
        private DragEventArgs Drag;
        /// <summary>
        /// A collection containing the names of the data formats available to the source of  the drag and drop operation
        /// </summary>
        private string[] DataFormats;
        /// <summary>
        /// A string collection containing the names of source types which can be dragged
        /// </summary>
        private string[] allowedElementTypes = { typeof(Hierarchy).FullName, typeof(Level).FullName, typeof(Member).FullName, typeof(Measure).FullName, typeof(OlapElementProperty).FullName, typeof(MdxDesignElement).FullName, typeof(KeyPerformanceIndicator).FullName, typeof(Set).FullName };
        /// <summary>
        /// A collection containing the names of the data formats available to the source of   the drag and drop operation, 
        /// WHEN ListViews are the sources of the drag and drop operation.
        /// </summary>
        private string[] listViewSignatures = { "ListView+SelectedListViewItemCollection", "System.Windows.Forms.ListView+SelectedListViewItemCollection" };



        
        /// <summary>
        /// Determines wether the ListView source of the current drag and drop operation contains a
        /// ListViewItemCollection and a strictly structure element (Hierarchy,Level,Member or Measure)
        /// </summary>
        internal bool SourceHasIOlapElement;
        /// <summary>
        /// Determines wether the drag source has lisview item collection
        /// </summary>
        internal bool SourceHasListViewItemCollection;
        /// <summary>
        /// A boolean variable determining wether the for the current drag source we have 
        /// ListViewItems associated to multiple hierarchies
        /// </summary>
        internal bool SourceHasMultipleHierarchies;
        /// <summary>
        /// A reference to the control which was the source of the current drag and drop operation
        /// </summary>
        internal Control SourceControl;
        /// <summary>
        /// A reference to the control which was the source of the current drag and drop operation
        /// </summary>
        internal ListView SourceListView;
        /// <summary>
        /// A list of ListViewItems which were dragged
        /// </summary>
        internal List<ListViewItem> SourceListViewItems_Dragged;
        /// <summary>
        /// A list of IOlapElements which were dragged
        /// </summary>
        internal List<IOlapElement> SourceElements_Dragged;
        /// <summary>
        /// A list of listview items which are the source of the current drag and drop operation
        /// </summary>
        internal List<ListViewItem> SourceListViewItems;
        /// <summary>
        /// A list of IOlapElement items(Hierarchy,Level,Member or Measure) which are the source 
        /// of the current drag and drop operation
        /// </summary>
        internal List<IOlapElement> SourceElements;
        /// <summary>
        /// Hierarchies associated to the source elements (for both dragged and all source elements)
        /// </summary>
        internal List<Hierarchy> SourceHierarchies;
        /// <summary>
        /// A list of indexes in-case our source is a list view control, otherwise will only contain 
        /// one element
        /// </summary>
        internal List<int> SourceIndexes;



        /// <summary>
        /// A reference to the destination MdxElementListView
        /// </summary>
        internal MdxElementListView DestinationMdxElementListView;
        /// <summary>
        /// Reference to the destination control
        /// </summary>
        internal Control DestinationControl;
        /// <summary>
        /// Reference to the destination list view
        /// </summary>
        internal ListView DestinationListView;
        /// <summary>
        /// Reference to the item at the drag point (if this exists)
        /// </summary>
        internal ListViewItem DestinationListViewItem;
        /// <summary>
        /// Hierarchy of the item at the drag point (if the item exists)
        /// </summary>
        internal Hierarchy DestinationHierarchy;
        /// <summary>
        /// The coordinates of the drag point
        /// </summary>
        internal Point DestinationPoint;
        /// <summary>
        /// Hierarchies associated to the items in destination
        /// </summary>
        internal List<Hierarchy> DestinationHierarchies;



        /// <summary>
        /// Determines wether the source dragged objects already exist within the destination mdx element view
        /// </summary>
        internal bool SourceContainsDestinationListViewItem;
        /// <summary>
        /// The current drag effect
        /// </summary>
        internal DragDropEffects DragEffect;
        /// <summary>
        /// The zero-based index of the destination item or the zero-based index of the element
        /// before or after which the source element/elements should be inserted into the ListView's ListViewItemCollection
        /// </summary>
        internal int DestinationIndex;
        /// <summary>
        /// The drop position (before,after an element)
        /// </summary>
        internal DropPositionEnum DropPosition;
        /// <summary>
        /// Defines wether a drag operation input a range using the source elements and the destination 
        /// list view item should insert a range after creating a range design element, the
        /// drop position is set to one of the enum values.
        /// </summary>
        internal bool CreateRangeMembers;
        /// <summary>
        /// Determines wether the drag operation moves, adds, reorderes elements from the list
        /// </summary>
        internal OperationTypeEnum OperationType;



        /// <summary>
        /// Handles the initialization of elements
        /// </summary>
        /// <param name="mdxElementListControl">The element list control hosting the axes</param>
        /// <param name="sender">The destination control</param>
        /// <param name="e">The event argument class for the current drag operation</param>
        internal MdxElementListOperationCalculator(MdxElementListControl mdxElementListControl, object sender, DragEventArgs e)
        {
            // Without the hosting control the axis fields stay null, and the axis check then
            // accepts any element list view.
            if (mdxElementListControl != null)
            {
                this.Axis0Ctrl = mdxElementListControl.Axis0Ctrl;
                this.Axis1Ctrl = mdxElementListControl.Axis1Ctrl;
                this.WhereCtrl = mdxElementListControl.WhereCtrl;
            }
            // A sender that is not a Control leaves every field at its default, so the drop is
            // refused.
            if (sender is Control)
                Init((Control)sender, e);
        }
        /// <summary>
        /// Initializes internal members
        /// </summary>
        /// <param name="dstCtrl">A reference to the destination control</param>
        /// <param name="e">Destination control drag event args</param>
        private void Init(Control dstCtrl, DragEventArgs e)
        {
            // An exception thrown before the defaults below are assigned leaves OperationType and
            // DragEffect at their type default, which for both enums is None.
            try
            {
                Drag = e;
                // The selected-item collection is always read back from the first listed format,
                // DataFormats[0].
                DataFormats = e.Data.GetFormats();
                SourceContainsDestinationListViewItem = false;

                // validate object types of data in the event args
                SourceHasListViewItemCollection = (DragSourceHasListViewItemCollection());
                // These assignments depend on each other, so their order matters. The source
                // control and indexes need the collection flag. The dragged items need the dragged
                // elements and SourceListView. The full element list needs SourceHierarchies, and
                // the full item list needs SourceElements.
                SourceHasIOlapElement = (DragSourceHasIOlapElement());

                // source
                SourceControl = (GetSourceControl());
                SourceListView = (SourceControl is ListView) ? (ListView)SourceControl : null;
                SourceIndexes = (GetSourceIndexes());
                SourceHierarchies = (GetSourceHierarchies_Dragged());
                SourceElements_Dragged = (GetSourceObjects_Dragged());
                SourceListViewItems_Dragged = (GetSourceListViewItems_Dragged());
                SourceElements = (GetSourceObjects_All());
                SourceListViewItems = (GetSourceListViewItems_All());
                SourceHasMultipleHierarchies = (SourceHierarchies.Count > 1);

                // destination
                DestinationControl = (dstCtrl);
                // The drag event reports screen coordinates. GetItemAt and the bounds tests need
                // client coordinates.
                DestinationPoint = (DestinationControl.PointToClient(new Point(e.X, e.Y)));
                DestinationListView = ((DestinationControl is ListView) ? (ListView)DestinationControl : null);
                DestinationListViewItem = (DestinationListView != null ? DestinationListView.GetItemAt(DestinationPoint.X, DestinationPoint.Y) : null);
                // The destination list view must be hosted directly by an MdxElementListView. Any
                // other parent makes this cast throw into the catch below.
                DestinationMdxElementListView = (DestinationListView != null ? (MdxElementListView)DestinationListView.Parent : null);

                // drag
                DestinationHierarchy = (DestinationListViewItem != null ? ((IHierarchyProvider)(IOlapElement)DestinationListViewItem.Tag).Hierarchy : null);
                DestinationHierarchies = (GetDestinationHierarchies_All());
                // Reset to "refused, no position" before the branches below fill them in. An index
                // of -1 means no position.
                OperationType = (OperationTypeEnum.None);
                DragEffect = (DragDropEffects.None);
                DestinationIndex = (-1);
                DropPosition = (DropPositionEnum.Before);
                CreateRangeMembers = (false);

                // Data with neither a list-view selection nor an allowed element type leaves the
                // drop refused.
                if (!SourceHasListViewItemCollection && !SourceHasIOlapElement)
                    return;
                else if (DestinationControl is ToolStrip)
                {
                    OperationType = CalculateOperationType();
                    DragEffect = CalculateDragEffect();
                }
                else
                {
                    // Dropping onto one of the dragged items of the same list makes the operation
                    // None.
                    if (SourceListView != null && SourceListView == DestinationListView)
                        SourceContainsDestinationListViewItem = SourceListViewItems_Dragged.Contains(DestinationListViewItem);

                    // The filter list may hold only one measures hierarchy. If it already holds
                    // one and the first dragged hierarchy is also a measure, the drop is refused
                    // before any position is computed.
                    if (DestinationMdxElementListView == WhereCtrl)
                    {
                        foreach (Hierarchy hrh in DestinationHierarchies)
                        {
                            if (hrh.Dimension != null && hrh.Dimension.Type == DimensionTypeEnum.Measure)
                            {
                                if (SourceHierarchies[0].Hierarchy.Dimension.Type == DimensionTypeEnum.Measure)
                                {
                                    foreach (var h1 in DestinationHierarchies)
                                    {
                                        if (h1.Dimension.Type == DimensionTypeEnum.Measure)
                                        {
                                            OperationType = MdxElementListOperationCalculator.OperationTypeEnum.None;
                                            DragEffect = DragDropEffects.None;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // There are three cases: over an item, over empty space in a list that has
                    // items (after the last one), and over an empty list (index 0).
                    if (DestinationListViewItem != null)
                        Init_Insert();
                    else if (DestinationListView.Items.Count > 0)
                        Init_Add_Single();
                    else
                        Init_Add();
                    // The effect depends on the operation type, so it must be computed after it.
                    OperationType = (CalculateOperationType());
                    DragEffect = (CalculateDragEffect());


                    // Validation runs last and can override whatever operation and effect were
                    // computed.
                    if (!DestinationMdxElementListViewIsValidTarget())
                    {
                        OperationType = OperationTypeEnum.None;
                        DragEffect = DragDropEffects.None;
                    }
                }
            }
            catch (Exception ex)
            {
                RENDARA.Instance.ActiveConfiguration.Notifier.Enqueue(new LiteralCommand(ex));
            }
        }
        /// <summary>
        /// Rules on the filter list: a property is never accepted, and a measure design element is
        /// refused when more than one source element comes with it. Moves and no-ops then skip the
        /// axis check. For reorders and external adds, a hierarchy already placed on an axis may
        /// only go to that same axis.
        /// </summary>
        private bool DestinationMdxElementListViewIsValidTarget()
        {
            if (DestinationMdxElementListView == WhereCtrl)
            {
                if (SourceElements_Dragged.Count > 0)
                {
                    // verify slicer element validity - OlapElementProperty and multiple measures cannot be used as context/attribute elements
                    if (SourceElements_Dragged[0] is OlapElementProperty)
                        return false;
                    else if (SourceElements_Dragged[0] is MdxDesignElement &&
                             (DimensionTypeEnum)((MdxDesignElement)SourceElements_Dragged[0]).DimensionType == DimensionTypeEnum.Measure)
                    {
                        if (SourceElements.Count > 1)
                            return false;
                    }
                }
            }
            if (OperationType == MdxElementListOperationCalculator.OperationTypeEnum.MoveFromAnotherAxis ||
                OperationType == MdxElementListOperationCalculator.OperationTypeEnum.None)
            {
                return true;
            }
            foreach (Hierarchy hrh in SourceHierarchies)
            {
                if (hrh == Hierarchy.Internal)
                    continue;
                try
                {
                    // verify that each of the hierarchies are being added/reordered in the allowed axis
                    if (Axis0Ctrl == null && Axis1Ctrl == null && WhereCtrl == null)
                        if (DestinationMdxElementListView != null)
                            return true;
                }
                catch (Exception ex)
                {
                    RENDARA.Notifier.Enqueue(new LiteralCommand(ex));
                }
                if (Axis0Ctrl.Hierarchies.Contains(hrh))
                    if (DestinationMdxElementListView != Axis0Ctrl)
                        return false;
                if (Axis1Ctrl.Hierarchies.Contains(hrh))
                    if (DestinationMdxElementListView != Axis1Ctrl)
                        return false;
                if (WhereCtrl.Hierarchies.Contains(hrh))
                    if (DestinationMdxElementListView != WhereCtrl)
                        return false;
            }
            return true;
        }
        /// <summary>
        /// Computes the drop position for the current item being dragged over, in case a destination item is not 
        /// being pointed to by the mouse cursor
        /// </summary>
        private void Init_Add()
        {
            if (DestinationListView.Items.Count == 0)
            {
                DropPosition = (DropPositionEnum.Unknown);
                DestinationIndex = (0);
            }
            else
            {
                DropPosition = (DropPositionEnum.After);
                DestinationIndex = (DestinationListView.Items.Count - 1);
            }
        }
        /// <summary>
        /// Computes the drop position for the current item being dragged over, in case a destination item is not 
        /// being pointed to by the mouse cursor
        /// </summary>
        private void Init_Add_Single()
        {
            if (DestinationListView.Items.Count == 0)
            {
                DropPosition = (DropPositionEnum.Unknown);
                DestinationIndex = (0);
            }
            else
            {
                DropPosition = (DropPositionEnum.After);
                DestinationIndex = (DestinationListView.Items.Count - 1);
            }
        }
        /// <summary>
        /// Sets internal members associated to the drop position
        /// </summary>
        private void Init_Insert()
        {
            DropPositionEnum pos = DropPositionEnum.Unknown;
            Member memb = null;
            MdxDesignElement mde = null;
            IOlapElement oe = SourceElements_Dragged[0];
            Hierarchy hrh = ((IHierarchyProvider)SourceElements_Dragged[0]).Hierarchy;
            IOlapElement doe = (IOlapElement)DestinationListViewItem.Tag;
            bool srcListEqualsDestinationList = SourceControl == DestinationListView;

            // The direction comes from the first dragged index compared with the target index.
            // Dragging from 1 onto 3 (or onto itself) gives After; dragging from 5 onto 3 gives
            // Before. Drags from outside a list view have no indexes and always give After.
            if (SourceIndexes.Count > 0)
            {
                if (SourceIndexes[0] < DestinationListViewItem.Index || SourceIndexes[0] == DestinationListViewItem.Index)
                    pos = (DropPositionEnum.After);
                else
                    pos = (DropPositionEnum.Before);
            }
            else
                pos = (DropPositionEnum.After);
            DropPosition = (pos);

            // When one hierarchy is dragged onto an item of that same hierarchy, the target item's
            // own index is used. It is -1 when the first dragged element is the target itself.
            // Otherwise the drop snaps to the edge of the destination hierarchy's block, so that
            // hierarchy's items stay together.
            if (!SourceHasMultipleHierarchies && DestinationHierarchy == hrh && hrh != null && DestinationHierarchy != null)
            {
                DestinationIndex = (oe != doe ? DestinationListViewItem.Index : -1);
            }
            else
            {
                DestinationIndex = (GetHierarchyIndex(pos, DestinationListViewItem.Index, DestinationListView, DestinationHierarchy));
            }
            // For items after the first, a member dropped on a sibling member (same hierarchy and
            // parent) is placed After it. A range is created only over design elements other than
            // level or measure headers.
            if (DestinationListViewItem.Index > 0 && oe.Identification != doe.Identification)
            {
                if (DestinationListViewItem.Tag != null && DestinationListViewItem.Tag.GetType() == typeof(Member))
                {
                    memb = (Member)DestinationListViewItem.Tag;
                    if (((IHierarchyProvider)oe).Hierarchy == DestinationHierarchy && oe.GetType() == typeof(Member) && oe.Parent != null && memb.Parent != null && oe.Parent == memb.Parent)
                    {
                        DropPosition = (DropPositionEnum.After);
                    }
                }
                else if (DestinationListViewItem.Tag != null && DestinationListViewItem.Tag.GetType() == typeof(MdxDesignElement))
                {
                    mde = (MdxDesignElement)DestinationListViewItem.Tag;
                    if (((IHierarchyProvider)oe).Hierarchy == DestinationHierarchy && oe.GetType() == typeof(Member) && oe.Parent != null && mde.Parent != null && oe.Parent == mde.Parent && mde.Type != MdxDesignElementTypeEnum.CubeLevel && mde.Type != MdxDesignElementTypeEnum.CubeMeasure)
                    {
                        Point destPointClientCoordinates = DestinationListView.PointToClient(new Point(Drag.X, Drag.Y));

                        // get the three sections for an item
                        Rectangle destItemBounds = DestinationListViewItem.GetBounds(ItemBoundsPortion.Entire);
                        // The "middle" is the upper two thirds of the item and the division floors
                        // first, so a 20 px item gives 20 / 3 = 6, times 2 = 12. Only a cursor in
                        // the top 12 px creates a range; lower down, the After or Before set
                        // earlier stands.
                        Rectangle middleOfAnItem = new Rectangle(destItemBounds.X, destItemBounds.Y, destItemBounds.Width, ((destItemBounds.Height / 3) * 2));

                        if (middleOfAnItem.Contains(destPointClientCoordinates))
                        {
                            CreateRangeMembers = true;
                            DropPosition = DropPositionEnum.Center;
                        }
                    }
                    else if (((IHierarchyProvider)oe).Hierarchy == DestinationHierarchy && oe.GetType() == typeof(MdxDesignElement) && oe.Parent != null && mde.Parent != null && oe.Parent == mde.Parent && mde.Type != MdxDesignElementTypeEnum.CubeLevel && mde.Type != MdxDesignElementTypeEnum.CubeMeasure && mde.Dimension.Type != DimensionTypeEnum.Measure)
                    {
                        Point destPointClientCoordinates = DestinationListView.PointToClient(new Point(Drag.X, Drag.Y));

                        // get the three sections for an item
                        Rectangle destItemBounds = DestinationListViewItem.GetBounds(ItemBoundsPortion.Entire);
                        Rectangle middleOfAnItem = new Rectangle(destItemBounds.X, destItemBounds.Y, destItemBounds.Width, ((destItemBounds.Height / 3) * 2));

                        // and check which one our item coordinates are in
                        if (middleOfAnItem.Contains(destPointClientCoordinates))
                            if (((MdxDesignElement)oe).Target == null || ((MdxDesignElement)oe).Target.GetType() != typeof(OlapElementProperty))
                                if (mde.Target == null || mde.Target.GetType() != typeof(OlapElementProperty))
                                {
                                    CreateRangeMembers = true;
                                    DropPosition = DropPositionEnum.Center;
                                }
                    }
                }
            }
            else
            {
                if (DestinationListViewItem.Index == 0 && oe.Identification != doe.Identification)
                {
                    Rectangle destItemBounds = DestinationListViewItem.GetBounds(ItemBoundsPortion.Entire); // ItemBoundsPortion.Entire
                    Rectangle topOfAnItem = new Rectangle(destItemBounds.X, destItemBounds.Y, destItemBounds.Width, (destItemBounds.Height / 3));
                    // The first item is split by height with integer division: for an 18 px item
                    // the top third is 18 / 3 = 6 px and the middle band ends at 6 * 2 = 12 px.
                    // Offsets 0–5 mean Before, 6–11 mean Center, and 12–17 keep the position set
                    // above. The two rectangles overlap, so the top-third test has to run first.
                    Rectangle middleOfAnItem = new Rectangle(destItemBounds.X, destItemBounds.Y, destItemBounds.Width, ((destItemBounds.Height / 3) * 2));
                    Point destPointClientCoordinates;

                    destPointClientCoordinates = DestinationListView.PointToClient(new Point(Drag.X, Drag.Y));
                    if (topOfAnItem.Contains(destPointClientCoordinates))
                    {
                        DropPosition = (DropPositionEnum.Before);
                        DestinationIndex =(0);
                    }
                    else if (middleOfAnItem.Contains(destPointClientCoordinates))
                    {
                        DropPosition = (DropPositionEnum.Center);
                        DestinationIndex = (0);

                        // At index 0 a sibling member goes Before rather than Center. A
                        // same-parent design element target flags a range but keeps Center.
                        if (DestinationListViewItem.Tag != null && DestinationListViewItem.Tag.GetType() == typeof(Member))
                        {
                            memb = (Member)DestinationListViewItem.Tag;
                            if (((IHierarchyProvider)oe).Hierarchy == DestinationHierarchy && oe.GetType() == typeof(Member) && oe.Parent != null && memb.Parent != null && oe.Parent == memb.Parent)
                            {
                                DropPosition = (DropPositionEnum.Before);
                            }
                        }
                        else if (DestinationListViewItem.Tag != null && DestinationListViewItem.Tag.GetType() == typeof(MdxDesignElement))
                        {
                            mde = (MdxDesignElement)DestinationListViewItem.Tag;
                            if (((IHierarchyProvider)oe).Hierarchy == DestinationHierarchy && oe.GetType() == typeof(Member) && oe.Parent != null && mde.Parent != null && oe.Parent == mde.Parent && mde.Type != MdxDesignElementTypeEnum.CubeLevel)
                            {
                                CreateRangeMembers = true;
                            }
                        }
                    }
                }
                // This branch is reached only when the Identification test above failed. At an
                // index above 0 it therefore covers a different object that shares the dragged
                // element's Identification. Reference equality is used here, not Identification.
                if (DestinationListViewItem.Index > 0 && oe != doe)
                {
                    if (DestinationListViewItem.Tag != null && DestinationListViewItem.Tag.GetType() == typeof(Member))
                    {
                        memb = (Member)DestinationListViewItem.Tag;
                        if (((IHierarchyProvider)oe).Hierarchy == DestinationHierarchy && oe.GetType() == typeof(Member) && oe.Parent != null && memb.Parent != null && oe.Parent == memb.Parent)
                        {
                            DropPosition = (DropPositionEnum.After);
                        }
                    }
                    else if (DestinationListViewItem.Tag != null && DestinationListViewItem.Tag.GetType() == typeof(MdxDesignElement))
                    {
                        mde = (MdxDesignElement)DestinationListViewItem.Tag;
                        if (((IHierarchyProvider)oe).Hierarchy == DestinationHierarchy && oe.GetType() == typeof(MdxDesignElement) && oe.Parent != null && mde.Parent != null && oe.Parent == mde.Parent && mde.Type != MdxDesignElementTypeEnum.CubeLevel)
                        {
                            Point destPointClientCoordinates = DestinationListView.PointToClient(new Point(Drag.X, Drag.Y));

                            // get the three sections for an item
                            Rectangle destItemBounds = DestinationListViewItem.GetBounds(ItemBoundsPortion.Entire);
                            Rectangle middleOfAnItem = new Rectangle(destItemBounds.X, destItemBounds.Y, destItemBounds.Width, ((destItemBounds.Height / 3) * 2));

                            if (middleOfAnItem.Contains(destPointClientCoordinates))
                            {
                                CreateRangeMembers = true;
                                DropPosition = DropPositionEnum.Center;
                            }
                        }
                    }
                }
                else if (DestinationListViewItem.Index == 0 && oe != doe)
                {
                    Rectangle destItemBounds = DestinationListViewItem.GetBounds(ItemBoundsPortion.Entire); // ItemBoundsPortion.Entire
                    Rectangle topOfAnItem = new Rectangle(destItemBounds.X, destItemBounds.Y, destItemBounds.Width, (destItemBounds.Height / 3));
                    Rectangle middleOfAnItem = new Rectangle(destItemBounds.X, destItemBounds.Y, destItemBounds.Width, ((destItemBounds.Height / 3) * 2));
                    Point destPointClientCoordinates;

                    destPointClientCoordinates = DestinationListView.PointToClient(new Point(Drag.X, Drag.Y));
                    if (topOfAnItem.Contains(destPointClientCoordinates))
                    {
                        DropPosition = (DropPositionEnum.Before);
                        DestinationIndex = (0);
                    }
                    else if (middleOfAnItem.Contains(destPointClientCoordinates))
                    {
                        DropPosition = (DropPositionEnum.Center);
                        DestinationIndex = (0);

                        if (DestinationListViewItem.Tag != null && DestinationListViewItem.Tag.GetType() == typeof(Member))
                        {
                            memb = (Member)DestinationListViewItem.Tag;
                            if (((IHierarchyProvider)oe).Hierarchy == DestinationHierarchy && oe.GetType() == typeof(Member) && oe.Parent != null && memb.Parent != null && oe.Parent == memb.Parent)
                            {
                                DropPosition = (DropPositionEnum.Before);
                            }
                        }
                        else if (DestinationListViewItem.Tag != null && DestinationListViewItem.Tag.GetType() == typeof(MdxDesignElement))
                        {
                            mde = (MdxDesignElement)DestinationListViewItem.Tag;
                            if (((IHierarchyProvider)oe).Hierarchy == DestinationHierarchy && oe.GetType() == typeof(MdxDesignElement) && oe.Parent != null && mde.Parent != null && oe.Parent == mde.Parent && mde.Type != MdxDesignElementTypeEnum.CubeLevel)
                            {
                                CreateRangeMembers = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets a list containing the ListViewItems which have been dragged
        /// </summary>
        /// <returns>A list of ListViewItems instances</returns>
        private List<ListViewItem> GetSourceListViewItems_Dragged()
        {
            // The result is empty unless the source is a list view. It needs
            // SourceElements_Dragged to be filled first.
            List<ListViewItem> retv = new List<ListViewItem>();
            if (SourceListView == null)
                return retv;
            foreach (ListViewItem lvi in SourceListView.SelectedItems)
            {
                if (SourceElements_Dragged.Contains((IOlapElement)lvi.Tag))
                    retv.Add(lvi);
            }
            return retv;
        }
        /// <summary>
        /// Gets a list containing the ListViewItems which are in the ListView control
        /// </summary>
        /// <returns></returns>
        private List<ListViewItem> GetSourceListViewItems_All()
        {
            List<ListViewItem> retv = new List<ListViewItem>();
            if (SourceListView == null)
                return retv;
            foreach (ListViewItem lvi in SourceListView.Items)
            {
                if (SourceElements.Contains((IOlapElement)lvi.Tag))
                    retv.Add(lvi);
            }
            return retv;
        }
        /// <summary>
        /// Gets a list of hierarchies associated to the items being dragged
        /// </summary>
        private List<Hierarchy> GetSourceHierarchies_Dragged()
        {
            // This reads the drag data again rather than using SourceElements_Dragged. The
            // hierarchies are distinct and in first-seen order, so index 0 is the first dragged
            // element's hierarchy.
            List<IOlapElement> elements = GetSourceObjects_Dragged();
            List<Hierarchy> retv = new List<Hierarchy>();
            foreach (IOlapElement ioe in elements)
                if (!retv.Contains(((IHierarchyProvider)ioe).Hierarchy))
                    retv.Add(((IHierarchyProvider)ioe).Hierarchy);
            return retv;
        }
        /// <summary>
        /// Gets a list of hierarchies associated to the items in destination
        /// </summary>
        private List<Hierarchy> GetDestinationHierarchies_All()
        {
            // Distinct hierarchies in list order; the result is empty when the destination is not
            // a list view.
            List<Hierarchy> retv = new List<Hierarchy>();
            if (DestinationListView == null)
                return retv;
            IOlapElement ioe;
            foreach (ListViewItem lvItem in DestinationListView.Items)
            {
                ioe = ((IOlapElement)lvItem.Tag);
                if (!retv.Contains(((IHierarchyProvider)ioe).Hierarchy))
                    retv.Add(((IHierarchyProvider)ioe).Hierarchy);
            }
            return retv;
        }
        /// <summary>
        /// Calculates the operation type for the current drag and drop operation
        /// </summary>
        /// <returns>The operation type</returns>
        private OperationTypeEnum CalculateOperationType()
        {
            if (SourceContainsDestinationListViewItem) // no action if source and destination have same control hosted and are the same item
                return OperationTypeEnum.None;

            else if (!SourceHasMultipleHierarchies && SourceHierarchies != null && DestinationHierarchy != null && SourceHierarchies[0] == DestinationHierarchy && DestinationListViewItem != null)
                return OperationTypeEnum.ReorderInHierarchy;

            else if (SourceHasListViewItemCollection && SourceControl == DestinationControl && DestinationHierarchies.Count > 1)
                return OperationTypeEnum.ReorderInSameAxis;

            else if (SourceHasListViewItemCollection && SourceControl != DestinationControl)
                return OperationTypeEnum.MoveFromAnotherAxis;

            else if (SourceHasIOlapElement)
                return OperationTypeEnum.AddFromExternal;

            else
                return OperationTypeEnum.None;
        }

        /// <summary>
        /// Gets the index of a hierarchy
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="def"></param>
        /// <param name="dstLst"></param>
        /// <param name="dstHijerarhija"></param>
        /// <returns></returns>
        private int GetHierarchyIndex(DropPositionEnum dir, int def, ListView dstLst, Hierarchy dstHijerarhija)
        {
            // The SortedList is keyed by item index, so its values are ascending. After takes the
            // last index of the hierarchy and Before takes the first. For items at 2, 3 and 4 this
            // gives 4 or 2. If no item matches, or on an exception, the given default is returned.
            bool pozitionat = (dir == DropPositionEnum.After);
            try
            {
                SortedList<int, int> dbcIndxs = new SortedList<int, int>();
                foreach (ListViewItem lvi in dstLst.Items)
                {
                    if (((IHierarchyProvider)(IOlapElement)lvi.Tag).Hierarchy == dstHijerarhija)
                        dbcIndxs.Add(lvi.Index, lvi.Index);
                }
                return dbcIndxs.Count > 0 ? dbcIndxs.Values[pozitionat ? dbcIndxs.Count - 1 : 0] : def;
            }
            catch (Exception ex)
            {
                RENDARA.Notifier.Enqueue(new LiteralCommand(ex));
            }
            return def;
        }

        /// <summary>
        /// This method is called before dragging a ListViewItem, after the drag and drop event is finished.
        /// This method will calculate the drag behaviour and will decide wether the items are copied or moved.
        /// </summary>
        /// <returns>The new drag effect calculated</returns>
        private DragDropEffects CalculateDragEffect()
        {
            if (OperationType == OperationTypeEnum.None)
                return DragDropEffects.None;

            // On a ToolStrip only the item named "tiDelete" accepts the drop, as a Move.
            if (DestinationControl is ToolStrip)
            {
                ToolStrip tstrip = (ToolStrip)DestinationControl;
                ToolStripItem item = tstrip.GetItemAt(DestinationPoint);

                if (item == null)
                    return DragDropEffects.None;

                switch (item.Name)
                {
                    case "tiDelete":
                        return DragDropEffects.Move;
                    default:
                        return DragDropEffects.None;
                }
            }

            // Drags from a list view move for reorders and axis moves and copy for external adds.
            // They are refused when the destination is not a list view.
            if (SourceControl is ListView)
            {
                if (DestinationListView != null)
                {
                    switch (OperationType)
                    {
                        case OperationTypeEnum.ReorderInHierarchy:
                        case OperationTypeEnum.ReorderInSameAxis:
                        case OperationTypeEnum.MoveFromAnotherAxis:
                            return DragDropEffects.Move;
                        case OperationTypeEnum.AddFromExternal:
                            return DragDropEffects.Copy;
                    }
                }
                return DragDropEffects.None;
            }

            // Drags from outside a list view can only copy, and only into a list view.
            if (DestinationListView != null && SourceHasIOlapElement)
            {
                return DragDropEffects.Copy;
            }

            return DragDropEffects.None;
        }


        /// <summary>
        /// Returns a boolean value indicating wether the current drag contains allowed object types
        /// </summary>
        /// <returns>Returns true if the item contains allowed types</returns>
        private bool DragSourceHasIOlapElement()
        {
            // A format matches only when its name is exactly one of the allowed full type names.
            foreach (string ogd in DataFormats)
                if (allowedElementTypes.Contains(ogd))
                    return true;
            return false;
        }
        /// <summary>
        /// Returns a boolean value indicating wether the drag source has an ListViewItem collection
        /// </summary>
        /// <returns>Returns true if the item contains a list view item collection</returns>
        private bool DragSourceHasListViewItemCollection()
        {
            foreach (string ogd in DataFormats)
                if (listViewSignatures.Contains(ogd))
                    return true;
            return false;
        }
        /// <summary>
        /// Gets the indexes for the source ListViewItems
        /// </summary>
        /// <returns>A list of integer indexes</returns>
        private List<int> GetSourceIndexes()
        {
            List<int> retv = new List<int>();
            // Indexes are listed in the selected collection's order.
            if (SourceHasListViewItemCollection)
            {
                ListView.SelectedListViewItemCollection lvic = (ListView.SelectedListViewItemCollection)Drag.Data.GetData(DataFormats[0]);
                foreach (ListViewItem item in lvic)
                    retv.Add(item.Index);
            }
            return retv;
        }
        /// <summary>
        /// Gets a reference to the drag and drop source control
        /// </summary>
        /// <returns></returns>
        private Control GetSourceControl()
        {
            try
            {
                // Returns the list view of the first selected item. It returns null for drags from
                // elsewhere, or when reading the selection fails.
                if (SourceHasListViewItemCollection)
                {
                    ListView.SelectedListViewItemCollection lvic = (ListView.SelectedListViewItemCollection)Drag.Data.GetData(DataFormats[0]);
                    return lvic[0].ListView;
                }
            }
            catch (Exception ex)
            {
                RENDARA.Notifier.Enqueue(new LiteralCommand(ex));
            }
            return null;
        }
        /// <summary>
        /// Returns a list containing the OlapElement objects being dragged
        /// </summary>
        /// <returns></returns>
        private List<IOlapElement> GetSourceObjects_Dragged()
        {
            List<IOlapElement> retv = new List<IOlapElement>();
            try
            {
                // A list-view source yields the Tag of each selected item. Any other source yields
                // one element per allowed format present.
                if (SourceHasListViewItemCollection)
                {
                    ListView.SelectedListViewItemCollection lvic = (ListView.SelectedListViewItemCollection)Drag.Data.GetData(DataFormats[0]);
                    foreach (ListViewItem lvi in lvic)
                        retv.Add((IOlapElement)lvi.Tag);
                }
                else if (SourceHasIOlapElement)
                {
                    foreach (string ogd in DataFormats)
                    {
                        if (allowedElementTypes.Contains(ogd))
                            retv.Add((IOlapElement)Drag.Data.GetData(ogd));
                    }
                }
            }
            catch (Exception ex)
            {
                RENDARA.Notifier.Enqueue(new LiteralCommand(ex));
            }
            return retv;
        }
        /// <summary>
        /// Gets all the OlapElements associated to the mdx element view source
        /// </summary>
        private List<IOlapElement> GetSourceObjects_All()
        {
            List<IOlapElement> retv = new List<IOlapElement>();
            try
            {
                if (SourceListView != null)
                {
                    // If the internal hierarchy is among the dragged ones, only the dragged
                    // elements are taken. Otherwise every item in the source list belonging to a
                    // dragged hierarchy is included, so dragging one member brings in its whole
                    // hierarchy. The slicer check counts these.
                    if (SourceHierarchies.Contains(Hierarchy.Internal))
                        retv.AddRange(SourceElements_Dragged);
                    else
                    {
                        IOlapElement ioe;
                        foreach (ListViewItem lvi in SourceListView.Items)
                        {
                            ioe = (IOlapElement)lvi.Tag;
                            if (SourceHierarchies.Contains(((IHierarchyProvider)ioe).Hierarchy))
                                retv.Add(ioe);
                        }
                    }
                }
                else if (SourceHasIOlapElement)
                {
                    foreach (string ogd in DataFormats)
                    {
                        if (allowedElementTypes.Contains(ogd))
                            retv.Add((IOlapElement)Drag.Data.GetData(ogd));
                    }
                }
            }
            catch (Exception ex)
            {
                RENDARA.Notifier.Enqueue(new LiteralCommand(ex));
            }
            return retv;
        }
        /// <summary>
        /// The source is found by checking each axis control's child controls. All three axis
        /// fields must be set here.
        /// </summary>
        public MdxElementListView GetSourceMdxElementListView()
        {
            if (this.Axis0Ctrl.Controls.Contains(SourceControl))
                return Axis0Ctrl;
            else if (this.Axis1Ctrl.Controls.Contains(SourceControl))
                return Axis1Ctrl;
            else if (WhereCtrl.Controls.Contains(SourceControl))
                return WhereCtrl;
            else
                return null;
        }
    }
}
