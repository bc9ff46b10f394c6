using System.Drawing;
using Calrivex.Lib.WinControls.Repository.Classes;

namespace Calrivex.Lib.WinControls.Repository
{
    /// <summary>
    /// The repository part of WinControls.Application: everything there is reached through this
    /// class too, plus the icons of repository files and the hand-over of repository objects to
    /// the analysis center.
    /// </summary>
    public partial class Application : Calrivex.Lib.WinControls.Application
    {
        /// <summary>
        /// The shell icon of the extension in the size asked for; the system's application icon
        /// where the shell has none.
        /// </summary>
        public static Icon GetExtensionIcon(string extension, Size size)
        {
            Icon icon = Icons.GetExtensionIcon(extension, size.Width > 16) ?? SystemIcons.Application;
            return new Icon(icon, size);
        }
    }
}
