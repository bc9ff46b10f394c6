using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Layout;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Orion.Documents;
using Object = Calrivex.Lib.WinControls.Repository.Classes.Object;

namespace Calrivex.Lib.WinControls.Repository.Controls
{
    /// <summary>
    /// Icon view of a repository container: one Icon per object, placed on a grid of
    /// Application.IconSize plus Application.IconDistance and remembered in the container's
    /// Organization. Containers opened from it are shown in place, with Back, Forward and Home.
    /// It is the document window of its tab in the document host.
    /// </summary>
    public class Desktop : UserControl, IDocumentWindow
    {
        /// <summary>
        /// A file that could not be moved or copied because the destination already exists.
        /// </summary>
        public class FileConflict
        {
            public FileConflict(string Source, string Destination)
            {
                this.Source = Source;
                this.Destination = Destination;
            }

            public string Source { get; private set; }
            public string Destination { get; private set; }
        }

        private Container mvarObject;
        private Container mvarHome;
        private bool mvarNavigating;
        private List<Control> mvarSelectedControls = new List<Control>();
        private Stack<Container> mvarBack = new Stack<Container>();
        private Stack<Container> mvarForward = new Stack<Container>();

        public Desktop()
        {
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = Color.SteelBlue;

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(Language.WINCTRL_Dsktp_NwFldr, null, (s, e) => NewFolder());
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(Language.WINCTRL_Dsktp_Bck, null, (s, e) => Back());
            menu.Items.Add(Language.WINCTRL_Dsktp_Forward, null, (s, e) => Forward());
            menu.Items.Add(Language.WINCTRL_Dsktp_Home, null, (s, e) => Home());
            ContextMenuStrip = menu;
        }

        /// <summary>
        /// The container shown. Setting another one shows its objects and puts the previous one on
        /// the Back list; the first container set is Home.
        /// </summary>
        public virtual Container Object
        {
            get { return mvarObject; }
            set
            {
                if (value == mvarObject)
                    return;
                SaveOrganization();
                if (!mvarNavigating && mvarObject != null)
                {
                    mvarBack.Push(mvarObject);
                    mvarForward.Clear();
                }
                if (mvarHome == null)
                    mvarHome = value;
                mvarObject = value;
                ShowObjects();
            }
        }

        public List<Control> SelectedControls
        {
            get { return mvarSelectedControls; }
        }

        public void Back()
        {
            if (mvarBack.Count > 0)
            {
                mvarForward.Push(mvarObject);
                NavigateTo(mvarBack.Pop());
            }
        }

        public void Forward()
        {
            if (mvarForward.Count > 0)
            {
                mvarBack.Push(mvarObject);
                NavigateTo(mvarForward.Pop());
            }
        }

        public void Home()
        {
            if (mvarHome != null)
                Object = mvarHome;
        }

        private void NavigateTo(Container Item)
        {
            mvarNavigating = true;
            try
            {
                Object = Item;
            }
            finally
            {
                mvarNavigating = false;
            }
        }

        private void ShowObjects()
        {
            SuspendLayout();
            mvarSelectedControls.Clear();
            for (int i = Controls.Count - 1; i >= 0; i--)
                if (Controls[i] is Icon)
                    Controls[i].Dispose();
            if (mvarObject != null)
            {
                List<Object> unplaced = new List<Object>();
                foreach (Object item in mvarObject)
                {
                    if (item.Name.EndsWith(Organization.Extension, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (mvarObject.Organization.Contains(item))
                        AddIcon(new Icon(mvarObject.Organization[item]));
                    else
                        unplaced.Add(item);
                }
                foreach (Object item in unplaced)
                {
                    Element element = new Element(item, FindEmptyLocation(new Point(0, 0)));
                    mvarObject.Organization.Add(element);
                    AddIcon(new Icon(element));
                }
            }
            ResumeLayout();
        }

        /// <summary>
        /// The grid cell under a point: the top-left corner of that cell.
        /// </summary>
        public static Point GetLocation(Point Location)
        {
            int d = Application.IconDistance;
            int w = Application.IconSize.Width + d;
            int h = Application.IconSize.Height + d;
            return new Point(d + Math.Max(0, (Location.X - d) / w) * w, d + Math.Max(0, (Location.Y - d) / h) * h);
        }

        /// <summary>
        /// The first grid cell, from the cell of Start down each column and then across, that no
        /// icon covers.
        /// </summary>
        public Point FindEmptyLocation(Point Start)
        {
            int d = Application.IconDistance;
            int h = Application.IconSize.Height + d;
            int w = Application.IconSize.Width + d;
            int rows = Math.Max(1, (ClientSize.Height - d) / h);
            Point first = GetLocation(Start);
            int row = Math.Min((first.Y - d) / h, rows - 1);
            for (int col = (first.X - d) / w; ; col++, row = 0)
                for (; row < rows; row++)
                {
                    Rectangle cell = new Rectangle(d + col * w, d + row * h, Application.IconSize.Width, Application.IconSize.Height);
                    bool free = true;
                    foreach (Control ctl in Controls)
                        if (ctl is Icon && ctl.Bounds.IntersectsWith(cell))
                        {
                            free = false;
                            break;
                        }
                    if (free)
                        return cell.Location;
                }
        }

        public void AddIcon(Icon Item)
        {
            Controls.Add(Item);
            Item.LocationChanged += Icon_LocationChanged;
        }

        /// <summary>
        /// Adds a file or folder that now exists in the shown folder: the object, its place and its
        /// icon. With Rename the icon's name is opened for editing.
        /// </summary>
        public void AddFileSystem(FileSystemInfo Info, Point Location, bool Rename)
        {
            Object item = Repository.Classes.File.FromInfo((Folder)mvarObject, Info);
            mvarObject.Add(item);
            Element element = new Element(mvarObject[item.Name], Location);
            mvarObject.Organization.Add(element);
            Icon icon = new Icon(element);
            AddIcon(icon);
            if (Rename)
                icon.Rename();
        }

        /// <summary>
        /// Repaints the icon of an object, or removes it when the shown container no longer holds
        /// that object.
        /// </summary>
        public void RefreshIcon(Object Item)
        {
            foreach (Control ctl in Controls)
                if (ctl is Icon && ((Icon)ctl).Object == Item)
                {
                    if (mvarObject.Contains(Item.Name) && mvarObject[Item.Name] == Item)
                        ctl.Refresh();
                    else
                    {
                        mvarSelectedControls.Remove(ctl);
                        Controls.Remove(ctl);
                    }
                    return;
                }
        }

        /// <summary>
        /// Called before the desktop itself creates a file or folder in the shown folder.
        /// </summary>
        public virtual void BeforeFileCreated()
        {
        }

        /// <summary>
        /// Called once the file or folder the desktop created exists.
        /// </summary>
        public virtual void AfterFileCreated()
        {
        }

        /// <summary>
        /// Creates a new folder in the shown folder and opens its name for editing.
        /// </summary>
        public void NewFolder()
        {
            if (!(mvarObject is Folder))
                return;
            Folder folder = (Folder)mvarObject;
            BeforeFileCreated();
            try
            {
                Folder created = folder.CreateSubFolder(folder.GetNewName(Language.WINCTRL_Dsktp_NwFldr, ""));
                AddFileSystem(new DirectoryInfo(created.Path), FindEmptyLocation(new Point(0, 0)), true);
            }
            catch (Exception ex)
            {
                Application.MessageBox(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                AfterFileCreated();
            }
        }

        /// <summary>
        /// Deletes the selected objects after asking.
        /// </summary>
        public void Delete()
        {
            if (mvarSelectedControls.Count == 0)
                return;
            if (Application.MessageBox(Language.WINCTRL_Dsktp_DelMsg01 + " ?", Language.WINCTRL_Dsktp_DelMsg02, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            foreach (Control ctl in mvarSelectedControls.ToArray())
            {
                try
                {
                    if (ctl is Icon)
                        ((Icon)ctl).Delete();
                    mvarSelectedControls.Remove(ctl);
                }
                catch (Exception ex)
                {
                    Application.MessageBox(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Delete deletes the selection, F2 renames the active icon, Enter opens it and Backspace
        /// goes back.
        /// </summary>
        public void HandleKeyDown(KeyEventArgs e)
        {
            Icon active = ActiveControl as Icon;
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    Delete();
                    e.Handled = true;
                    break;
                case Keys.F2:
                    if (active != null)
                        active.Rename();
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    if (active != null)
                        active.Open();
                    e.Handled = true;
                    break;
                case Keys.Back:
                    Back();
                    e.Handled = true;
                    break;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            HandleKeyDown(e);
            base.OnKeyDown(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click on the empty desktop clears the selection.
            foreach (Control ctl in mvarSelectedControls.ToArray())
            {
                mvarSelectedControls.Remove(ctl);
                ctl.Refresh();
            }
            Focus();
            base.OnMouseDown(e);
        }

        private void Icon_LocationChanged(object sender, EventArgs e)
        {
            Icon icon = (Icon)sender;
            if (mvarObject == null || icon.Object == null)
                return;
            if (icon.Element == null)
            {
                icon.Element = new Element(icon.Object, icon.Location);
                mvarObject.Organization.Add(icon.Element);
            }
            else
                icon.Element.Location = icon.Location;
        }

        private void SaveOrganization()
        {
            try
            {
                if (mvarObject != null)
                    mvarObject.Organization.Save();
            }
            catch (Exception)
            {
                // A layout that cannot be written (read-only folder) is only lost.
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            SaveOrganization();
            base.OnHandleDestroyed(e);
        }

        #region IDocumentWindow

        // The desktop holds no analysis: its commands and executable are only kept, and it has no
        // layout.
        public IExecutableCommand SaveCommand { get; set; }
        public IExecutableCommand LoadCommand { get; set; }
        public IExecutableCommand DeleteCommand { get; set; }
        public IExecutableObject Executable { get; set; }
        public string Key { get; set; }
        public string Description { get; set; }
        public IPID Identification { get; set; } = new PID();

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        public void SetCaption(string c)
        {
            Text = c;
        }

        public void Clear()
        {
            Object = null;
        }

        public void CreateLayout(ILayout iLayout)
        {
        }

        public void ExecuteCommand(IExecutableCommand command)
        {
            command.Execute(this);
        }

        public IExecutableObjectCollection Find(string key)
        {
            return ExecutableFinder.Find(Executable, key);
        }

        /// <summary>
        /// Shows the container's objects again.
        /// </summary>
        public void Execute()
        {
            ShowObjects();
        }

        #endregion
    }
}
