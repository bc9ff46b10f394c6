// Stand-in for ComponentOne C1.Win.C1Themes: a few built-in themes, each a pair of background
// and text colours, and applying one to a form and every control inside it.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Themes
{
    /// <summary>A named colour theme.</summary>
    public class C1Theme
    {
        internal C1Theme(string name, Color backColor, Color foreColor)
        {
            Name = name;
            BackColor = backColor;
            ForeColor = foreColor;
        }

        internal string Name { get; private set; }

        internal Color BackColor { get; private set; }

        internal Color ForeColor { get; private set; }
    }

    public class C1ThemeController
    {
        private static readonly C1Theme[] themes =
        {
            new C1Theme("Office2010Blue", Color.FromArgb(207, 221, 238), Color.Black),
            new C1Theme("Office2010Silver", Color.FromArgb(233, 237, 241), Color.Black),
            new C1Theme("Office2010Black", Color.FromArgb(145, 145, 145), Color.White),
            new C1Theme("Office2013White", Color.White, Color.FromArgb(68, 68, 68)),
            new C1Theme("Office2013DarkGray", Color.FromArgb(198, 198, 198), Color.Black)
        };

        /// <summary>The names of the built-in themes.</summary>
        public static string[] GetThemes()
        {
            return themes.Select(t => t.Name).ToArray();
        }

        /// <summary>The theme with the name, or null.</summary>
        public static C1Theme GetThemeByName(string name, bool caseSensitive)
        {
            StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return themes.FirstOrDefault(t => string.Equals(t.Name, name, comparison));
        }

        /// <summary>
        /// Gives the control and all controls inside it (those the filter accepts, or all when it
        /// is null) the theme's text colour, and its background colour to all but edit and list
        /// controls.
        /// </summary>
        public static void ApplyThemeToControlTree(Control control, C1Theme theme, Predicate<Control> filter)
        {
            if (filter == null || filter(control))
            {
                control.ForeColor = theme.ForeColor;
                if (!(control is TextBoxBase || control is ListControl || control is ListView || control is TreeView || control is DataGridView))
                    control.BackColor = theme.BackColor;
            }
            foreach (Control child in control.Controls)
                ApplyThemeToControlTree(child, theme, filter);
        }
    }
}
