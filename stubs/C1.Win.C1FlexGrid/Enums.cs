// Stand-in for ComponentOne C1.Win.C1FlexGrid: the enumerations the Calrivex parts use.
using System;

namespace C1.Win.C1FlexGrid
{
    /// <summary>How cells with equal contents are merged.</summary>
    public enum AllowMergingEnum
    {
        /// <summary>No merging.</summary>
        None,
        /// <summary>Equal adjacent cells merge in rows and columns whose AllowMerging is set, besides MergedRanges.</summary>
        Free,
        /// <summary>As Free, but only within fixed rows and columns.</summary>
        FixedOnly,
        /// <summary>Only the ranges listed in MergedRanges merge.</summary>
        Custom
    }

    /// <summary>Which sizes the user may drag.</summary>
    public enum AllowResizingEnum
    {
        None,
        Columns,
        Both
    }

    /// <summary>Whether a click on a column header sorts the rows.</summary>
    public enum AllowSortingEnum
    {
        None,
        SingleColumn,
        MultiColumn
    }

    /// <summary>Whether the user may drag columns or rows to new positions.</summary>
    public enum AllowDraggingEnum
    {
        None,
        Columns,
        Both
    }

    /// <summary>Column filter setting.</summary>
    public enum AllowFiltering
    {
        Default,
        None
    }

    /// <summary>Drop handling of the control.</summary>
    public enum DropModeEnum
    {
        None,
        Manual
    }

    /// <summary>Where Subtotal puts its node rows.</summary>
    public enum SubtotalPositionEnum
    {
        AboveData,
        BelowData
    }

    /// <summary>Aggregate computed by Subtotal.</summary>
    public enum AggregateEnum
    {
        None,
        Sum
    }

    /// <summary>How the outline tree is drawn.</summary>
    [Flags]
    public enum TreeStyleFlags
    {
        None = 0,
        Lines = 1,
        Symbols = 2,
        ButtonBar = 4
    }

    /// <summary>Options of AutoSizeCols.</summary>
    [Flags]
    public enum AutoSizeFlags
    {
        None = 0
    }

    /// <summary>Alignment of cell text; General puts numbers right and text left.</summary>
    public enum TextAlignEnum
    {
        LeftTop,
        LeftCenter,
        LeftBottom,
        CenterTop,
        CenterCenter,
        CenterBottom,
        RightTop,
        RightCenter,
        RightBottom,
        GeneralTop,
        GeneralCenter,
        GeneralBottom
    }

    /// <summary>How the cursor cell is outlined.</summary>
    public enum FocusRectEnum
    {
        None,
        Light
    }

    /// <summary>What a mouse selection extends over.</summary>
    public enum SelectionModeEnum
    {
        Default,
        Cell,
        CellRange,
        Row
    }

    /// <summary>Border style of a cell, as written in style strings ("Border:Flat,1,r,g,b,Both").</summary>
    public enum CellBorderStyleEnum
    {
        None,
        Flat,
        Double,
        Raised,
        Inset,
        Groove,
        Fillet,
        Dotted
    }

    /// <summary>Which cell edges get the border line.</summary>
    public enum BorderDirEnum
    {
        Both,
        Horizontal,
        Vertical
    }

    /// <summary>Whether cells are drawn by the grid alone or offered to OwnerDrawCell first.</summary>
    public enum DrawModeEnum
    {
        Normal,
        OwnerDraw
    }

    /// <summary>Parts of a cell that OwnerDrawCellEventArgs.DrawCell paints.</summary>
    [Flags]
    public enum DrawCellFlags
    {
        Background = 1,
        Border = 2,
        Content = 4,
        All = 7
    }

    namespace Util.BaseControls
    {
        /// <summary>Border drawn around the whole control.</summary>
        public enum BorderStyleEnum
        {
            None,
            FixedSingle,
            Fixed3D
        }
    }
}
