// Stand-in for ComponentOne C1.Win.C1Command: the command component, the docking tab (a
// TabControl and its TabPages) and the enumerations the forms use.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>A named command.</summary>
    public class C1Command : Component
    {
        public string Text { get; set; }
    }

    /// <summary>A tab control whose pages hold documents.</summary>
    public class C1DockingTab : TabControl
    {
    }

    /// <summary>A page of a docking tab.</summary>
    public class C1DockingTabPage : TabPage
    {
    }

    /// <summary>The colour scheme of a navigation bar.</summary>
    public enum VisualStyle
    {
        Custom,
        Office2007Blue,
        Office2007Silver,
        Office2007Black,
        Office2010Blue,
        Office2010Silver,
        Office2010Black,
        WindowsXP
    }

    /// <summary>A theme colour choice.</summary>
    public enum ThemeColor
    {
        Custom
    }
}
