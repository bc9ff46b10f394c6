/*
 * Keeps a desktop-style icon surface in step with a folder on disk. Setting Object points the
 * FileSystemWatcher at the container's path and starts it. Its Created, Renamed and Deleted
 * handlers then add, rename or remove entries in that container and its icons. BeforeFileCreated
 * and AfterFileCreated bracket a file the control creates itself, so the watcher is off meanwhile.
 * Renames save a layout Element per name in mvarLocations, so a file renamed back can regain its
 * position.
 */
#region Using directives

using System;
using Calrivex.Lib;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex;
using C1.Win.C1FlexGrid;
using System.ComponentModel;
using Calrivex.Lib.WinControls;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Object = Calrivex.Lib.WinControls.Repository.Classes.Object;

#endregion

namespace Calrivex.Lib.WinControls.Repository.Controls
{
    public class DesktopFolder : Desktop
    {
        public FileSystemWatcher FileWatcherCtl;
        /// <summary>
        /// Layout Elements saved under a file's old name when it is renamed; an entry is used and
        /// removed when a later rename produces that name again.
        /// </summary>
        private Dictionary<string, Element> mvarLocations = new Dictionary<string, Element>();

        public DesktopFolder()
        {
            InitializeComponent();
            FileWatcherCtl.Created += FileWatcherCtl_Created;
            FileWatcherCtl.Changed += FileWatcherCtl_Changed;
            FileWatcherCtl.Deleted += FileWatcherCtl_Deleted;
            FileWatcherCtl.Renamed += FileWatcherCtl_Renamed;
            // The watcher stays off until Object is given a non-null container.
            FileWatcherCtl.EnableRaisingEvents = false;
        }

        public override Calrivex.Lib.WinControls.Repository.Classes.Container Object
        {
            set
            {
                base.Object = value;
                if (value != null)
                {
                    // Path is set before events are enabled so the watcher starts on the new
                    // folder; a null container stops it instead.
                    FileWatcherCtl.Path = value.Path;
                    FileWatcherCtl.EnableRaisingEvents = true;
                }
                else
                    FileWatcherCtl.EnableRaisingEvents = false;
            }
            get
            {
                return base.Object;
            }
        }

        public override void BeforeFileCreated()
        {
            // Turning events off keeps the file about to be created from also reaching
            // FileWatcherCtl_Created; AfterFileCreated must follow to turn them back on.
            FileWatcherCtl.EnableRaisingEvents = false;
            base.BeforeFileCreated();
        }

        public override void AfterFileCreated()
        {
            FileWatcherCtl.EnableRaisingEvents = true;
            base.AfterFileCreated();
        }

        private void FileWatcherCtl_Created(object sender, FileSystemEventArgs e)
        {
            // Events that arrive while raising is off, or while the control has no parent, are
            // ignored.
            if (FileWatcherCtl.EnableRaisingEvents && Parent != null)
            {
                // The organization config file is not shown as an icon.
                if (!e.Name.EndsWith(Organization.Extension, StringComparison.OrdinalIgnoreCase))
                {
                    // A name the container lacks is read from disk as a directory or a file and
                    // added at the first free spot searched from (0, 0); a known name that only
                    // lacks an icon gets one placed by searching from (8, 8).
                    if (!Object.Contains(e.Name))
                    {
                        FileSystemInfo FileSystem;
                        if (Directory.Exists(e.FullPath))
                            FileSystem = new DirectoryInfo(e.FullPath);
                        else
                            FileSystem = new FileInfo(e.FullPath);
                        AddFileSystem(FileSystem, FindEmptyLocation(new Point(0, 0)), false);
                    }
                    else
                    {
                        if (FindIcon(Object[e.Name]) == null)
                        {
                            Point Location = FindEmptyLocation(new Point(8, 8));
                            Icon ToAdd = new Icon(Object[e.Name]);
                            ToAdd.Visible = true;
                            ToAdd.Location = Location;
                            AddIcon(ToAdd);
                        }
                    }
                }
            }
        }

        private void FileWatcherCtl_Renamed(object sender, RenamedEventArgs e)
        {
            if (Object.Contains(e.OldName) && Parent != null)
            {
                Object objAdd, objRemove = Object[e.OldName];
                Element element = null;
                // Only an object that has a layout Element stores it under the old name, replacing
                // any earlier entry for that name.
                if (Object.Organization.Contains(objRemove))
                {
                    element = Object.Organization[objRemove];
                    if (mvarLocations.ContainsKey(e.OldName))
                        mvarLocations.Remove(e.OldName);
                    mvarLocations.Add(e.OldName, element);
                }
                // The same object is renamed and re-keyed: removed under the old name and added
                // again under the new one.
                objRemove.Name = e.Name;
                Object.Remove(e.OldName);
                objAdd = objRemove;
                Object.Add(objAdd);
                // Example: renaming A to B stores A's element under A; renaming B back to A then
                // finds that entry, restores the element and the icon's location, and drops the
                // entry.
                if (mvarLocations.ContainsKey(e.Name))
                {
                    element = mvarLocations[e.Name];
                    Object.Organization.Add(new Element(objAdd, element.Location));
                    Icon icon = FindIcon(objAdd);
                    if (icon != null)
                    {
                        icon.Element = element;
                        icon.Location = element.Location;
                    }
                    mvarLocations.Remove(e.Name);
                }
                RefreshIcon(objAdd);
            }
        }

        /// <summary>
        /// Compares each Icon's Object by reference and returns the first match, or null when no
        /// icon shows the item.
        /// </summary>
        public Icon FindIcon(Object Item)
        {
            foreach (Control ctlControl in Controls)
                if (ctlControl is Icon)
                    if (((Icon)ctlControl).Object == Item)
                        return (Icon)ctlControl;
            return null;
        }

        private void FileWatcherCtl_Deleted(object sender, FileSystemEventArgs e)
        {
            if (Object.Contains(e.Name) && Parent != null)
            {
                // The object is taken before removal so RefreshIcon can still be given it once the
                // container no longer holds it.
                Object objRemove = Object[e.Name];
                Object.Remove(e.Name);
                RefreshIcon(objRemove);
            }
        }

        private void FileWatcherCtl_Changed(object sender, FileSystemEventArgs e)
        {
            if (Path.GetExtension(e.Name) != ".organization.cfg")
            {
            }
        }
        #region " Windows Form Designer generated code "

        /// <summary>
        /// Setting SynchronizingObject to this control makes the watcher raise its events on the
        /// control's UI thread.
        /// </summary>
        private void InitializeComponent()
        {
            this.FileWatcherCtl = new System.IO.FileSystemWatcher();
            ((System.ComponentModel.ISupportInitialize)(this.FileWatcherCtl)).BeginInit();
            this.SuspendLayout();
            // 
            // FileWatcherCtl
            // 
            this.FileWatcherCtl.SynchronizingObject = this;
            ((System.ComponentModel.ISupportInitialize)(this.FileWatcherCtl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
