using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Controls;
using Calrivex.Lib.WinControls.Repository.Forms;

namespace Calrivex.Lib.WinControls
{
    /// <summary>
    /// Shared look and behaviour of the repository desktop: icon grid, icon colours, message boxes
    /// and navigation from an icon to what it stands for. Repository.Application adds the
    /// repository-specific helpers; both are reached through the same static members.
    /// </summary>
    public class Application
    {
        protected Application()
        {
        }

        /// <summary>
        /// Size of one desktop icon; the desktop grid is this size plus IconDistance.
        /// </summary>
        public static Size IconSize
        {
            get { return new Size(64, 64); }
        }

        /// <summary>
        /// Free space between two icons of the desktop grid, in pixels.
        /// </summary>
        public static int IconDistance
        {
            get { return 8; }
        }

        /// <summary>
        /// Outline of an icon: a rectangle of IconSize with rounded corners. A new path is made on
        /// every read.
        /// </summary>
        public static GraphicsPath IconPath
        {
            get
            {
                int r = 8;
                Rectangle b = new Rectangle(0, 0, IconSize.Width - 1, IconSize.Height - 1);
                GraphicsPath path = new GraphicsPath();
                path.AddArc(b.Left, b.Top, r, r, 180, 90);
                path.AddArc(b.Right - r, b.Top, r, r, 270, 90);
                path.AddArc(b.Right - r, b.Bottom - r, r, r, 0, 90);
                path.AddArc(b.Left, b.Bottom - r, r, r, 90, 90);
                path.CloseFigure();
                return path;
            }
        }

        public static Color IconSelectedColor
        {
            get { return Color.FromArgb(47, Color.SteelBlue); }
        }

        public static Color IconHoweredColor
        {
            get { return Color.FromArgb(15, Color.SteelBlue); }
        }

        /// <summary>
        /// Folder shown as the desktop of the local repository, made on first use like the
        /// repository folder.
        /// </summary>
        public static string DesktoplLocation
        {
            get
            {
                var p = RENDARA.RepositoryFolder + "Desktop";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        public static DialogResult MessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// Shows the box modeless over the owner. The callback gets the box once a button is
        /// pressed (its DialogResult tells which) and closes it; without a callback the box closes
        /// itself.
        /// </summary>
        public static void MessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, Form owner, object tag, FrmMessageBox.MessageBoxCallbackDelegate callback)
        {
            FrmMessageBox box = new FrmMessageBox(text, caption, buttons, icon);
            box.Tag = tag;
            box.Callback = callback;
            box.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            box.Show(owner);
        }

        /// <summary>
        /// Opens an object of the desktop: containers are shown in the desktop itself, shortcuts
        /// open what they point at, web links and other files open with the program the system
        /// has for them.
        /// </summary>
        public static void Navigate(Desktop panel, Repository.Classes.Object item)
        {
            if (item is Repository.Classes.Container)
            {
                panel.Object = (Repository.Classes.Container)item;
            }
            else if (item is Repository.Classes.Shortcut)
            {
                if (((Repository.Classes.Shortcut)item).Reference != null)
                    Navigate(panel, ((Repository.Classes.Shortcut)item).Reference);
            }
            else if (item is WebLink)
            {
                if (((WebLink)item).Reference != null)
                    Open(((WebLink)item).Reference.Path);
            }
            else if (item != null)
            {
                Open(item.Path);
            }
        }

        private static void Open(string path)
        {
            try
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
