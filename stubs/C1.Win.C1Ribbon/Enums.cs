// Stand-in for the ComponentOne C1.Win.C1Ribbon enumerations the forms set.
namespace C1.Win.C1Ribbon
{
    /// <summary>The colour scheme of a ribbon form.</summary>
    public enum VisualStyle
    {
        Custom,
        Office2007Blue,
        Office2007Silver,
        Office2007Black,
        Office2010Blue,
        Office2010Silver,
        Office2010Black,
        Office2013,
        Office2016Colorful
    }

    /// <summary>Where an item's text goes relative to its image.</summary>
    public enum TextImageRelation
    {
        ImageBeforeText,
        ImageAboveText,
        TextBelowImage
    }

    /// <summary>The sizes an item may take in its group.</summary>
    public enum SupportedGroupSizing
    {
        AnySize,
        Large
    }

    /// <summary>Which edge of its button a drop-down list lines up with.</summary>
    public enum DropDownAlignment
    {
        Left,
        Right
    }

    /// <summary>How the application menu button is coloured.</summary>
    public enum ColoredButton
    {
        None,
        Backstage
    }

    /// <summary>Whether a ribbon combo box takes typed text.</summary>
    public enum RibbonComboBoxStyle
    {
        DropDown,
        DropDownList
    }
}
