/*
 * File entry for a .lnk shortcut that resolves its target once, at construction, and picks an icon
 * from the target's kind and whether it still exists.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Calrivex.Lib.Resources;
using Calrivex.Lib.WinControls.Repository;
using Calrivex.Lib.WinControls.Repository.Classes;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    public class Shortcut : File
    {
        private Object mvarReference;

        public Shortcut(Folder Parent, string Name) : base(Parent, Name, ".lnk")
        {

            string FolderPath = FileSystemLink.IShellLink.ResolveShortcut(Path);

            // A target that is not an existing directory is treated as a file and wrapped with a
            // Folder built without a parent.
            if (Directory.Exists(FolderPath))
                { mvarReference = new Folder(FolderPath); }

            else
            {
                FileInfo fileinfo = new FileInfo(FolderPath);
                Folder folder = new Folder(null, fileinfo.DirectoryName);
                mvarReference = File.FromInfo(folder, fileinfo);
            }
        }

        public override Icon Icon
        {
            get
            {
                if (this.Reference == null)
                {
                    return Calrivex.Lib.Resources.Media.BrokenShorcut;
                }

                // CPFile targets supply their own icon and are checked before the generic Folder
                // and File test.
                if (this.Reference is CPFile)
                {
                    return ((CPFile)this.Reference).Icon;
                }

                else if((this.Reference is Folder && Directory.Exists(((Folder)this.Reference).Path)) || (this.Reference is File && System.IO.File.Exists(((File)this.Reference).Path)))
                {
                    // For an existing target, the icon associated with the .lnk itself is used,
                    // with Document32 as the fallback on any exception.
                    try
                    {
                        return Icon.ExtractAssociatedIcon(this.Path);
                    }

                    catch
                    {
                        return Calrivex.Lib.Resources.Media.Document32;
                    }

                }

                else
                {
                    // Reached when the target folder or file no longer exists.
                    return Calrivex.Lib.Resources.Media.BrokenShorcut;
                }
                     
            }
        }
        public Object Reference            { get { return mvarReference; } }
    }
}
