/*
 * A Panel-based desktop icon shows a repository object's picture and name on a Desktop parent. It
 * lets the user open, rename, delete, view properties, select, drag and move focus with arrow
 * keys. Selection lives in the parent Desktop's SelectedControls list, which the mouse handlers
 * share in order. Mouse down fixes the selection and the press point, mouse move drags every
 * selected control once past a threshold, and mouse up settles positions, trims the selection
 * after a plain click and handles drops onto container icons. Renaming uses one text box built in
 * the constructor and laid over the icon on demand, and Enter or loss of focus commits it.
 */
using Calrivex.i18n;
using Calrivex.Lib.Resources;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Merlin;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Repository.Controls
{
    /// <summary>
    /// Must sit inside a Desktop: Panel casts Parent to Desktop, and most handlers reach the shared
    /// selection through it.
    /// </summary>
    public class Icon : Panel
    {
        /// <summary>
        /// Set while the pointer is over the icon; OnPaint then fills the hover shape and draws the
        /// outline.
        /// </summary>
        private bool mvarHowered = false;
        /// <summary>
        /// Becomes true once a left-button drag passes the 10-pixel threshold in OnMouseMove, and
        /// is reset on each mouse down; OnMouseUp reads it to tell a drag from a click.
        /// </summary>
        private bool mvarMoving = false;
        private Calrivex.Lib.WinControls.Repository.Classes.Object mvarObject;
        /// <summary>
        /// Press point in this icon's own client coordinates, used as the reference for drag
        /// offsets.
        /// </summary>
        private Point mvarMouseDownLocation;
        private Element mvarElement;
        /// <summary>
        /// Single rename editor, reused for every rename and only added to Controls while an edit
        /// is open.
        /// </summary>
        private TextBox mvarRename;

        public Icon()
            : base()
        {
            // Selectable plus TabStop let the icon take focus, which the arrow-key navigation
            // relies on.
            SetStyle(ControlStyles.Selectable, true);
            DoubleBuffered = true;
            TabStop = true;
            Size = Application.IconSize;
            BackColor = Color.Transparent;

            // Cut and Copy get no handler and stay disabled; Fuchsia marks the transparent colour
            // of each menu image.
            ContextMenuStrip m_Menu = new ContextMenuStrip();
            ToolStripItem m_Item;

            m_Item = m_Menu.Items.Add(Language.GLBL_Open, Media.OpenSelectedItem, m_Open);
            m_Item.BackColor = System.Drawing.Color.White;
            m_Item.ImageTransparentColor = Color.Fuchsia;

            m_Menu.Items.Add(new ToolStripSeparator());

            m_Item = m_Menu.Items.Add(Language.GLBL_Cut, Media.Cut);
            m_Item.BackColor = System.Drawing.Color.White;
            m_Item.ImageTransparentColor = Color.Fuchsia;
            m_Item.Enabled = false;

            m_Item = m_Menu.Items.Add(Language.GLBL_Copy, Media.Copy);
            m_Item.BackColor = System.Drawing.Color.White;
            m_Item.ImageTransparentColor = Color.Fuchsia;
            m_Item.Enabled = false;

            m_Item = m_Menu.Items.Add(Language.GLBL_Delete, Media.Delete16HOT, m_Delete);
            m_Item.BackColor = System.Drawing.Color.White;
            m_Item.ImageTransparentColor = Color.Fuchsia;

            m_Item = m_Menu.Items.Add(Language.GLBL_Rename, null, m_Rename);
            m_Item.BackColor = System.Drawing.Color.White;

            m_Menu.Items.Add(new ToolStripSeparator());

            m_Item = m_Menu.Items.Add(Language.GLBL_Properties, Media.Properties, m_Properties);
            m_Item.BackColor = System.Drawing.Color.White;
            m_Item.ImageTransparentColor = Color.Fuchsia;

            ContextMenuStrip = m_Menu;

            mvarRename = new TextBox();
            mvarRename.AcceptsReturn = false;
            mvarRename.BorderStyle = BorderStyle.FixedSingle;
            // Multiline with AcceptsReturn off lets the name wrap across the lower half of the
            // icon while Enter is caught in mvarRename_KeyDown.
            mvarRename.Multiline = true;
            mvarRename.TextAlign = HorizontalAlignment.Center;
            // Losing focus commits the rename, so clicking elsewhere saves the name rather than
            // discarding it.
            mvarRename.LostFocus += new EventHandler(RenameCtl_LostFocus);
            mvarRename.KeyDown += mvarRename_KeyDown;
        }

        void mvarRename_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyValue 13 is Enter; marking it handled keeps the key from reaching the box, then
            // the edit is committed by the same path as losing focus.
            if (e.KeyValue == 13) //Enter pressed
            {
                e.Handled = true;
                RenameCtl_LostFocus(mvarRename, new EventArgs());
            }
        }

        public Icon(Calrivex.Lib.WinControls.Repository.Classes.Object Item)
            : this()
        {
            mvarObject = (Calrivex.Lib.WinControls.Repository.Classes.Object)Item;
        }

        /// <summary>
        /// Builds the icon for a saved desktop element, taking both the object and the stored
        /// position from it.
        /// </summary>
        public Icon(Element Item)
            : this()
        {
            mvarElement = Item;
            mvarObject = Item.Object;
            Location = Item.Location;
        }

        public Calrivex.Lib.WinControls.Repository.Classes.Object Object { get { return mvarObject; } }
        public Desktop Panel
        {
            // Direct cast: null when the icon has no parent, and an InvalidCastException if the
            // parent is not a Desktop.
            get { return (Desktop)Parent; }
        }

        public Element Element
        {
            get { return mvarElement; }
            set { mvarElement = value; }
        }

        private void m_Open(object sender, EventArgs e)
        {
            Application.Navigate(Panel, mvarObject);
        }

        private void m_Delete(object sender, EventArgs e)
        {
            // Delegates to the desktop's Delete rather than this icon's own Delete method.
            Panel.Delete();
        }

        private void m_Rename(object sender, EventArgs e)
        {
            // Places the editor over the lower half of the icon, e.g. an 80-pixel-high icon gives
            // Top 40 and Height 40.
            mvarRename.Left = 0;
            mvarRename.Top = Height / 2;
            mvarRename.Width = Width;
            mvarRename.Height = Height / 2;
            string m_Filename;
            // Files are edited without their extension, which RenameCtl_LostFocus appends again on
            // commit.
            if (mvarObject is File)
                m_Filename = ((File)mvarObject).GetFilenameWithoutExtension();
            else
                m_Filename = mvarObject.Name;
            mvarRename.Text = m_Filename;
            // Preselects the part before the last dot, e.g. "report.final" selects "report"; with
            // no dot the whole text is selected.
            int m_dotpos = mvarRename.Text.LastIndexOf('.');
            if (m_dotpos == -1)
                mvarRename.SelectAll();
            else
                mvarRename.Select(0, m_dotpos);
            // The editor only becomes visible once added to Controls; the successful commit path
            // removes it again.
            Controls.Add(mvarRename);
            mvarRename.Focus();
        }

        public void m_PropertiesCallback(Calrivex.Lib.WinControls.Repository.Forms.FrmForm Item)
        {
            // Called back by the properties form so the icon repaints with any changed name or
            // image.
            Refresh();
        }

        private void m_Properties(object sender, EventArgs e)
        {
            FrmProperties properties = new FrmProperties();
            properties.Object = mvarObject as Calrivex.Lib.WinControls.Repository.Classes.Object;
            properties.Callback = new CallbackDelegate(m_PropertiesCallback);
            // Shown modeless with this icon as owner; BringToFront then keeps the icon above
            // overlapping siblings.
            properties.Show(this);
            BringToFront();
        }

        public void Open()
        {
            m_Open(this, new EventArgs());
        }

        public void Delete()
        {
            // The object is deleted before the control is removed, so a throwing Delete leaves the
            // icon on screen.
            mvarObject.Delete();

            Parent.Controls.Remove(this);
        }

        public void Rename()
        {
            m_Rename(this, new EventArgs());
        }

        private void RenameCtl_LostFocus(object sender, EventArgs e)
        {
            // The sender is the edited text box, so the commit works whether it came from the
            // Enter key or from focus loss.
            TextBox mvarRenameCtl = (TextBox)sender;
            try
            {
                string m_Filename;
                if (mvarObject is File)
                    m_Filename = mvarRenameCtl.Text + ((File)mvarObject).Extension;
                else
                    m_Filename = mvarRenameCtl.Text;
                // Rename may throw; the editor is removed only after it succeeds, so a failed name
                // keeps the edit open.
                mvarObject.Rename(m_Filename);
                Controls.Remove(mvarRenameCtl);
            }
            catch (Exception ex)
            {
                Calrivex.Lib.WinControls.Application.MessageBox(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Refocuses the editor after the error box so the user can correct the name.
                mvarRenameCtl.Focus();
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Forces the background back to Transparent; the re-assignment raises this handler
            // once more, but then the test fails and stops the recursion.
            if (BackColor != Color.Transparent)
                BackColor = Color.Transparent;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A paint queued before the icon left its desktop (deleted) can still come; it draws
            // nothing.
            if (Panel == null)
                return;
            // The object has left its parent collection (for instance deleted or moved elsewhere),
            // so the icon removes itself instead of painting.
            if (!mvarObject.Parent.Contains(mvarObject))
            {
                Parent.Controls.Remove(this);
                return;
            }

            // True for both the selected and the hovered state; it decides whether the outline is
            // drawn at the end.
            bool m_Selected = false;
            GraphicsPath m_Path = Application.IconPath;
            if (Panel.SelectedControls.Contains(this))
            {
                e.Graphics.FillPath(new SolidBrush(Application.IconSelectedColor), m_Path);
                m_Selected = true;
            }
            else if (mvarHowered)
            {
                e.Graphics.FillPath(new SolidBrush(Application.IconHoweredColor), m_Path);
                m_Selected = true;
            }
            // Centres the object's image horizontally at y = 4, e.g. a 75-pixel-wide icon cell and
            // a 32-pixel image give x = 21.
            e.Graphics.DrawIcon(mvarObject.Icon, (Application.IconSize.Width - mvarObject.Icon.Size.Width) / 2, 4);
            if (mvarObject is Calrivex.Lib.WinControls.Repository.Classes.Shortcut)
            {
                // A shortcut overlay is drawn only for shortcuts whose Reference is a CPFile, and
                // for files whose path ends in "." plus the RepositoryLink type name; the overlay
                // sits at x = 4 with its bottom aligned to the image's bottom.
                if (((Calrivex.Lib.WinControls.Repository.Classes.Shortcut)mvarObject).Reference is CPFile)
                    e.Graphics.DrawImage(Media.ShortcutLarge, 4, 4 + mvarObject.Icon.Height - Media.ShortcutLarge.Height);
            }
            if (mvarObject is File)
            {
                if (mvarObject.Path.EndsWith("." + typeof(RepositoryLink).Name))
                {
                    e.Graphics.DrawImage(Media.ShortcutLarge, 4, 4 + mvarObject.Icon.Height - Media.ShortcutLarge.Height);
                }
            }
            StringFormat m_Text = new StringFormat();
            m_Text.Alignment = StringAlignment.Center;
            m_Text.Trimming = StringTrimming.EllipsisCharacter;
            m_Text.LineAlignment = StringAlignment.Center;
            // The computed Y and Height values are overwritten below, so the caption always starts
            // at a fixed offset under the image.
            Rectangle m_Rect1 = new Rectangle(0, Height - Font.Height * 2 - 2, Width - 4, Font.Height * 2 + 2);
            Rectangle m_Rect2 = new Rectangle(1, Height - Font.Height * 2 - 3, Width - 4, Font.Height * 2 + 2);
            // The black pass at (0, 42) and the white pass at (1, 41) are one pixel apart, giving
            // a shadowed caption; both are Height - 45 high and Width - 4 wide, and long names end
            // in an ellipsis.
            m_Rect1.Y = 42;
            m_Rect1.Height = Height - 45;
            m_Rect2.Y = 41;
            m_Rect2.Height = Height - 45;
            string m_Text1 = mvarObject.Name;
            if (mvarObject is File)
            {
                // Files show their name without extension, matching what the rename editor offers.
                m_Text1 = ((File)mvarObject).GetFilenameWithoutExtension();
            }
            e.Graphics.DrawString(m_Text1, Font, Brushes.Black, m_Rect1, m_Text);
            e.Graphics.DrawString(m_Text1, Font, Brushes.White, m_Rect2, m_Text);

            // Antialiasing is switched on only after the text is drawn, so it affects just the
            // outline path.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            if (m_Selected)
                e.Graphics.DrawPath(Pens.DarkGray, m_Path);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mvarHowered = true;
            base.OnMouseEnter(e);
            Refresh();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mvarHowered = false;
            Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            BringToFront();

            // Clicking an unselected icon clears the current selection, refreshing each removed
            // control so its highlight disappears, and selects only this one. Clicking an already
            // selected icon keeps a multi-selection so the drag moves all of them.
            if (!Panel.SelectedControls.Contains(this))
            {
                Control m_sctl;
                while (Panel.SelectedControls.Count > 0)
                {
                    m_sctl = Panel.SelectedControls[0];
                    Panel.SelectedControls.Remove(m_sctl);
                    m_sctl.Refresh();
                }
                Panel.SelectedControls.Add(this);
            }
            Panel.ActiveControl = this;
            // The press point is recorded and mvarMoving reset, so OnMouseMove measures the
            // 10-pixel threshold from here.
            mvarMouseDownLocation = e.Location;
            mvarMoving = false;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (Panel != null)
            {
                Control m_sctl;
                int idx = 0;
                int m_count = Panel.SelectedControls.Count;
                // Loops once per selected control. After a drag, idx advances past each one; after
                // a plain click, the control at idx is removed so the next one slides into that
                // index. For example, three selected icons and no drag empty the list, and this
                // icon is then re-added alone.
                for (int m_nul = 0; m_nul < m_count; ++m_nul)
                {
                    m_sctl = Panel.SelectedControls[idx];
                    // Every selected control's position is passed through Desktop.GetLocation,
                    // offset by the press point, whether or not a drag took place.
                    m_sctl.Location = Desktop.GetLocation(m_sctl.Location + new Size(mvarMouseDownLocation));
                    if (mvarMoving)
                    {
                        ++idx;
                    }
                    else
                    {
                        Panel.SelectedControls.Remove(m_sctl);
                        m_sctl.Refresh();
                    }
                }
                // Ensures the icon the user released on is always part of the selection after
                // mouse up.
                if (!Panel.SelectedControls.Contains(this))
                {
                    Panel.SelectedControls.Add(this);
                    Refresh();
                }

                //HandleDragAndDrop
                if (e.Button == MouseButtons.Left)
                {
                    Container m_Container;
                    Calrivex.Lib.WinControls.Repository.Classes.Object m_Object;
                    foreach (Control m_Control in Panel.Controls)
                    {
                        if (m_Control is Icon && m_Control != this)
                        {
                            if (((Icon)m_Control).Object is Container)
                            {
                                // The drop point is this icon's Location plus the pointer offset,
                                // giving desktop coordinates to test against each other icon whose
                                // object is a Container.
                                if (new Rectangle(m_Control.Location, m_Control.Size).Contains(new Point(new Size(Location) + new Size(e.Location))))
                                {
                                    m_Container = (Container)((Icon)m_Control).Object;
                                    foreach (Control m_MoveControl in Panel.SelectedControls)
                                    {
                                        if (m_MoveControl is Icon)
                                        {
                                            // Each selected icon's object is moved on disk into
                                            // the container's path, with "\\" joining path and
                                            // name and a fresh conflict list for each move.
                                            File.Move(((Icon)m_MoveControl).Object.Path, m_Container.Path + "\\" + ((Icon)m_MoveControl).Object.Name, FrmCopyReplace.CopyReplaceEnum.Unknown, new List<Desktop.FileConflict>());
                                            // When the container does not yet hold the name, the
                                            // icon is removed from the desktop and the object is
                                            // detached from its old parent, reparented and added
                                            // to the container, which keeps the in-memory tree in
                                            // step with the move.
                                            if (!m_Container.Contains(((Icon)m_MoveControl).Object.Name))
                                            {
                                                Panel.Controls.Remove(m_MoveControl);
                                                m_Object = ((Icon)m_MoveControl).Object;
                                                m_Object.Parent.Remove(m_Object.Name);
                                                m_Object.Parent = m_Container;
                                                m_Container.Add(m_Object);
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point m_destPoint;
                // Dragging starts only once the pointer is more than 10 pixels from the press
                // point, e.g. an offset of (6, 8) is exactly 10 and does not start it, while (6,
                // 9), about 10.8, does. After that, mvarMoving keeps the drag going regardless of
                // distance.
                if (mvarMoving || Math.Sqrt(Math.Pow(Math.Abs(mvarMouseDownLocation.X - e.Location.X), 2) + Math.Pow(Math.Abs(mvarMouseDownLocation.Y - e.Location.Y), 2)) > 10) //Min requested distance
                {
                    mvarMoving = true;

                    foreach (Control ctl in Panel.SelectedControls)
                    {
                        // Each selected control is shifted by the same pointer offset from the
                        // press point, so the whole group moves together.
                        m_destPoint = new Point(ctl.Location.X + e.Location.X - mvarMouseDownLocation.X,
                                                ctl.Location.Y + e.Location.Y - mvarMouseDownLocation.Y);
                        // A destination left of or above the desktop origin is replaced by
                        // Panel.FindEmptyLocation started from (4, 4).
                        if (m_destPoint.X < 0 || m_destPoint.Y < 0)
                            m_destPoint = Panel.FindEmptyLocation(new Point(4, 4));
                        ctl.Location = m_destPoint;
                    }
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Double-clicking opens the object the same way as the Open menu item.
            m_Open(this, new EventArgs());
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Repaints on every focus change.
            Refresh();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Refresh();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Arrow-key navigation runs only when mvarRename is null; otherwise every key goes to
            // the base handler.
            if (mvarRename == null)
            {
                int m_MyLeft = Left;
                int m_MyTop = Top;
                int m_IncX = 0;
                int m_IncY = 0;
                Rectangle m_Rect;

                switch (keyData)
                {
                    case Keys.Left:
                        {
                            // Left search: steps leftward one grid cell (icon width plus
                            // IconDistance) at a time, testing a rectangle in the rows above and
                            // below at offset m_IncY, and focuses the first other control that
                            // overlaps. When the left edge is passed, it returns to this column
                            // and widens m_IncY by one cell, until both rows fall outside the
                            // parent. For example, Left = 200 and a 90-pixel step test x = 110, 20
                            // and -70, then stop.
                            while (m_MyTop - m_IncY > 0 || m_MyTop + m_IncY < Parent.Height)
                            {
                                while (m_MyLeft > 0)
                                {
                                    m_MyLeft = m_MyLeft - Application.IconSize.Width - Application.IconDistance;
                                    m_Rect = new Rectangle(m_MyLeft, Top - m_IncY, Width, Height);
                                    foreach (Control m_SelControl in Parent.Controls)
                                        if (m_SelControl != this)
                                            if (m_Rect.IntersectsWith(new Rectangle(m_SelControl.Location, m_SelControl.Size)))
                                            {
                                                m_SelControl.Focus();
                                                return true;
                                            }
                                    m_Rect = new Rectangle(m_MyLeft, Top + m_IncY, Width, Height);
                                    foreach (Control m_SelControl in Parent.Controls)
                                        if (m_SelControl != this)
                                            if (m_Rect.IntersectsWith(new Rectangle(m_SelControl.Location, m_SelControl.Size)))
                                            {
                                                m_SelControl.Focus();
                                                return true;
                                            }
                                }
                                m_MyLeft = Left;
                                m_IncY = m_IncY + Application.IconSize.Width + Application.IconDistance;
                            }
                        }
                        // The arrow key is consumed even when no neighbour is found, so focus does
                        // not move by the default tab order.
                        return true;
                    case Keys.Right:
                        {
                            // Mirror of the Left search, stepping right until the parent's width
                            // is passed.
                            while (m_MyTop - m_IncY > 0 || m_MyTop + m_IncY < Parent.Height)
                            {
                                while (m_MyLeft < Parent.Width)
                                {
                                    m_MyLeft = m_MyLeft + Application.IconSize.Width + Application.IconDistance;
                                    m_Rect = new Rectangle(m_MyLeft, Top - m_IncY, Width, Height);
                                    foreach (Control m_SelControl in Parent.Controls)
                                        if (m_SelControl != this)
                                            if (m_Rect.IntersectsWith(new Rectangle(m_SelControl.Location, m_SelControl.Size)))
                                            {
                                                m_SelControl.Focus();
                                                return true;
                                            }
                                    m_Rect = new Rectangle(m_MyLeft, Top + m_IncY, Width, Height);
                                    foreach (Control m_SelControl in Parent.Controls)
                                        if (m_SelControl != this)
                                            if (m_Rect.IntersectsWith(new Rectangle(m_SelControl.Location, m_SelControl.Size)))
                                            {
                                                m_SelControl.Focus();
                                                return true;
                                            }
                                }
                                m_MyLeft = Left;
                                m_IncY = m_IncY + Application.IconSize.Width + Application.IconDistance;
                            }
                        }
                        return true;
                    case Keys.Up:
                        {
                            // Up search: steps upward by icon height plus IconDistance, testing
                            // columns left and right at offset m_IncX, and widens m_IncX by icon
                            // width plus IconDistance after each pass.
                            while (m_MyLeft - m_IncX > 0 || m_MyLeft + m_IncX < Parent.Width)
                            {
                                while (m_MyTop > 0)
                                {
                                    m_MyTop = m_MyTop - Application.IconSize.Height - Application.IconDistance;
                                    m_Rect = new Rectangle(Left - m_IncX, m_MyTop, Width, Height);
                                    foreach (Control m_SelControl in Parent.Controls)
                                        if (m_SelControl != this)
                                            if (m_Rect.IntersectsWith(new Rectangle(m_SelControl.Location, m_SelControl.Size)))
                                            {
                                                m_SelControl.Focus();
                                                return true;
                                            }
                                    m_Rect = new Rectangle(Left + m_IncX, m_MyTop, Width, Height);
                                    foreach (Control m_SelControl in Parent.Controls)
                                        if (m_SelControl != this)
                                            if (m_Rect.IntersectsWith(new Rectangle(m_SelControl.Location, m_SelControl.Size)))
                                            {
                                                m_SelControl.Focus();
                                                return true;
                                            }
                                }
                                m_MyTop = Top;
                                m_IncX = m_IncX + Application.IconSize.Width + Application.IconDistance;
                            }
                        }
                        return true;
                    case Keys.Down:
                        {
                            // Mirror of the Up search, stepping down until the parent's height is
                            // passed.
                            while (m_MyLeft - m_IncX > 0 || m_MyLeft + m_IncX < Parent.Width)
                            {
                                while (m_MyTop < Parent.Height)
                                {
                                    m_MyTop = m_MyTop + Application.IconSize.Height + Application.IconDistance;
                                    m_Rect = new Rectangle(Left - m_IncX, m_MyTop, Width, Height);
                                    foreach (Control m_SelControl in Parent.Controls)
                                        if (m_SelControl != this)
                                            if (m_Rect.IntersectsWith(new Rectangle(m_SelControl.Location, m_SelControl.Size)))
                                            {
                                                m_SelControl.Focus();
                                                return true;
                                            }
                                    m_Rect = new Rectangle(Left + m_IncX, m_MyTop, Width, Height);
                                    foreach (Control m_SelControl in Parent.Controls)
                                        if (m_SelControl != this)
                                            if (m_Rect.IntersectsWith(new Rectangle(m_SelControl.Location, m_SelControl.Size)))
                                            {
                                                m_SelControl.Focus();
                                                return true;
                                            }
                                }
                                m_MyTop = Top;
                                m_IncX = m_IncX + Application.IconSize.Width + Application.IconDistance;
                            }
                        }
                        return true;
                    default: return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            //Handles Delete key and RenameKeyboard shortcut
            Panel.HandleKeyDown(e);
            // The desktop sees the key first; the base handler then raises the usual KeyDown
            // event.
            base.OnKeyDown(e);
        }
    }
}
