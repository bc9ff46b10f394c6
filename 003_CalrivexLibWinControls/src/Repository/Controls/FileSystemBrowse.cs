/*
 * Shows a lazily loaded tree of the desktop, the user's personal folder, local drives, and network
 * computers with their shares. Each expandable node starts with one EmptyNode child as a
 * placeholder, which gives it an expand button. On BeforeExpand the node's Populate replaces that
 * placeholder with real children. Later expansions skip the work because the first child is no
 * longer an EmptyNode. A node's full path comes from GetPath, which joins ancestor Tags with
 * backslashes; drive, computer and shortcut nodes start a path afresh. File images are cached per
 * extension in the tree's shared ImageList.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Calrivex.Lib;
using Calrivex;
using Calrivex.Lib.WinControls.Repository.Classes;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.WinControls;
using System.ComponentModel;
using Object = Calrivex.Lib.WinControls.Repository.Classes.Object;

#endregion

namespace Calrivex.Lib.WinControls.Repository.Controls
{
    public class FileSystemBrowse : TreeView
    {
        /// <summary>
        /// Index 0 is 'Folder' and index 1 is 'Document'; nodes refer to the rest by key, and
        /// FolderNode.Populate adds one image per new file extension at run time.
        /// </summary>
        private System.Windows.Forms.ImageList IconsCtl;
        private System.ComponentModel.IContainer components;

        public FileSystemBrowse()
        {
            InitializeComponent();
            BeforeExpand += FileSystemBrowse_BeforeExpand;
            // With sorting off the roots stay in the order added: Desktop, the personal folder
            // labelled with the user name, Computer, Network.
            Sorted = false;
            TreeNode Item;
            Item = new DesktopNode();
            Nodes.Add(Item);
            Item = new FolderNode(Environment.UserName, Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            Item.ImageKey = "User";
            Item.SelectedImageKey = "User";
            Nodes.Add(Item);
            Item = new MyComputerNode();
            Nodes.Add(Item);
            Item = new NetworkNode();
            Nodes.Add(Item);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSystemBrowse));
            this.IconsCtl = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // IconsCtl
            // 
            this.IconsCtl.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconsCtl.ImageStream")));
            this.IconsCtl.TransparentColor = System.Drawing.Color.Transparent;
            this.IconsCtl.Images.SetKeyName(0, "Folder");
            this.IconsCtl.Images.SetKeyName(1, "Document");
            this.IconsCtl.Images.SetKeyName(2, "Shared");
            this.IconsCtl.Images.SetKeyName(3, "Computer");
            this.IconsCtl.Images.SetKeyName(4, "Desktop");
            this.IconsCtl.Images.SetKeyName(5, "User");
            this.IconsCtl.Images.SetKeyName(6, "Network");
            this.IconsCtl.Images.SetKeyName(7, "CubePlayer");
            this.IconsCtl.Images.SetKeyName(8, "CPDesktop");
            this.IconsCtl.Images.SetKeyName(9, "CPCatalogs");
            this.IconsCtl.Images.SetKeyName(10, "CPLocalRepository");
            this.IconsCtl.Images.SetKeyName(11, "CPMasterCatalog");
            this.ImageIndex = 0;
            this.ImageList = IconsCtl;
            this.LineColor = System.Drawing.Color.Black;
            this.SelectedImageIndex = 0;
            this.ResumeLayout(false);
        }

        private void FileSystemBrowse_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // A failing Populate, such as one whose folder cannot be read, cancels the expansion,
            // adds a placeholder child so the node still shows an expand button, and reports the
            // message.
            try
            {
                ((TreeNode)e.Node).Populate();
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                e.Node.Nodes.Add(new EmptyNode());
                Calrivex.Lib.WinControls.Application.MessageBox(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Requires a selected node; for a folder under a drive node this gives a path such as
        /// 'C:\Windows'.
        /// </summary>
        public string SelectedPath
        {
            get
            {
                return ((TreeNode)SelectedNode).GetPath();
            }
        }
    }

    public class TreeNode : System.Windows.Forms.TreeNode
    {
        public TreeNode()
        {
        }

        public TreeNode(string Text)
            : base(Text)
        {
        }

        public TreeNode(string Text, int ImageIndex, int SelectedImageIndex)
            : base(Text, ImageIndex, SelectedImageIndex)
        {
        }

        /// <summary>
        /// Default for nodes that have nothing to load; subclasses with a placeholder override it.
        /// </summary>
        public virtual void Populate()
        {
        }

        /// <summary>
        /// A root returns its own Tag; any other node prefixes its parent's path and a backslash
        /// unless that path is empty. Example: under Computer (path '') a drive tagged 'C:' gives
        /// 'C:', and its child tagged 'Windows' gives 'C:\Windows'.
        /// </summary>
        public virtual string GetPath()
        {
            if (Parent == null)
                return (string)Tag;
            else
            {
                string strPath = ((TreeNode)Parent).GetPath();
                if (strPath == "")
                    return (string)Tag;
                else
                    return strPath + @"\" + (string)Tag;
            }
        }
    }

    /// <summary>
    /// Placeholder child: while it is the first child, the parent has not been populated.
    /// </summary>
    public class EmptyNode : TreeNode
    {
        public EmptyNode()
        {
        }
    }

    /// <summary>
    /// Tag holds the file name or a given path, which GetPath appends to the parent's path.
    /// </summary>
    public class FileNode : TreeNode
    {
        public FileNode(string Text)
            : base(Text)
        {
            Tag = Text;
        }

        public FileNode(string Text, string Path)
            : base(Text)
        {
            Tag = Path;
        }
    }

    public class FolderNode : TreeNode
    {
        public FolderNode(string Text, string Path)
            : base(Text)
        {
            Tag = Path;
            SelectedImageIndex = 0;
            ImageIndex = 0;
            Nodes.Add(new EmptyNode());
        }

        /// <summary>
        /// A subfolder made from its name alone uses that name as Tag, so its path is built from
        /// its parent's.
        /// </summary>
        public FolderNode(string Text)
            : this(Text, Text) { }

        public override void Populate()
        {
            // Runs only once, since after the first fill the first child is a real node. The
            // trailing backslash makes a drive tag such as 'C:' open the root 'C:\'.
            if (Nodes[0] is EmptyNode)
            {
                Nodes.Clear();
                DirectoryInfo Directory = new DirectoryInfo(GetPath() + @"\");
                TreeNode Item;
                System.Drawing.Icon Icon;
                System.Drawing.Image Image;
                // Subfolders are listed first, each with its own placeholder, then files.
                foreach (DirectoryInfo DirectoryInfo in Directory.GetDirectories())
                    Nodes.Add(new FolderNode(DirectoryInfo.Name));
                foreach (FileSystemInfo FileInfo in Directory.GetFiles())
                {
                    Item = new FileNode(FileInfo.Name);
                    // The first file with a new extension adds that extension's icon to the shared
                    // ImageList, or the image at index 1 when no icon is found; later files reuse
                    // it by key.
                    if (!TreeView.ImageList.Images.ContainsKey(FileInfo.Extension))
                    {
                        Icon = Calrivex.Lib.WinControls.Repository.Classes.Icons.GetExtensionIcon(FileInfo.Extension, false);
                        if (Icon == null)
                            Image = TreeView.ImageList.Images[1];
                        else
                        {
                            Image = Icon.ToBitmap();
                        }
                        TreeView.ImageList.Images.Add(FileInfo.Extension, Image);
                    }
                    // Files without an extension use the 'Document' image instead.
                    if (FileInfo.Extension == "")
                    {
                        Item.SelectedImageKey = "Document";
                        Item.ImageKey = "Document";
                    }
                    else
                    {
                        Item.SelectedImageKey = FileInfo.Extension;
                        Item.ImageKey = FileInfo.Extension;
                    }
                    Nodes.Add(Item);
                }
            }
        }
    }

    public class DesktopNode : FolderNode
    {
        public DesktopNode()
            : base("Desktop", Environment.GetFolderPath(Environment.SpecialFolder.Desktop))
        {
            ImageKey = "Desktop";
            SelectedImageKey = "Desktop";
        }
    }

    public class MyComputerNode : FolderNode
    {
        public MyComputerNode()
            : base("Computer")
        {
            ImageKey = "Computer";
            SelectedImageKey = "Computer";
        }

        /// <summary>
        /// Each logical drive becomes a FolderNode tagged with its name minus the backslash, e.g.
        /// 'C:\' gives 'C:'. Its label is the drive type with the volume label, or with the drive
        /// name when the label is empty, e.g. 'Fixed (C:)'; if reading drive details throws, as for
        /// a drive that is not ready, the bare 'C:' is used.
        /// </summary>
        public override void Populate()
        {
            if (Nodes[0] is EmptyNode)
            {
                Nodes.Clear();
                string Text;
                string[] Drives = Directory.GetLogicalDrives();
                System.IO.DriveInfo Info;
                foreach (string Drive in Drives)
                {
                    Info = new System.IO.DriveInfo(Drive);
                    try
                    {
                        if (Info.VolumeLabel == "")
                            Text = Info.DriveType + " (" + Info.Name.Replace(@"\", "") + ")";
                        else
                            Text = Info.DriveType + " (" + Info.VolumeLabel + ")";
                    }
                    catch
                    {
                        Text = Drive.Replace(@"\", "");
                    }
                    Nodes.Add(new FolderNode(Text, Drive.Replace(@"\", "")));
                }
            }
        }

        /// <summary>
        /// An empty path makes each drive child's GetPath return only its own Tag.
        /// </summary>
        public override string GetPath()
        {
            return "";
        }
    }

    public class ComputerNode : TreeNode
    {
        /// <summary>
        /// A computer's path is its UNC root, e.g. 'SERVER' becomes '\\SERVER'.
        /// </summary>
        public ComputerNode(string Text)
            : this(Text, @"\\" + Text) { }

        public ComputerNode(string Text, string Path)
            : base(Text)
        {
            Tag = Path;
            ImageKey = "Computer";
            SelectedImageKey = "Computer";
            Nodes.Add(new EmptyNode());
        }
        /// <summary>
        /// Returns the Tag unchanged, so a share child tagged 'Public' gets '\\SERVER\Public'
        /// whatever lies above the computer.
        /// </summary>
        public override string GetPath()
        {
            return (string)Tag;
        }

        public override void Populate()
        {
            if (Nodes[0] is EmptyNode)
            {
                Nodes.Clear();
                TreeNode Item;
                NetworkShares.SHARE_INFO_1[] Results = NetworkShares.EnumNetShares(GetPath());
                foreach (NetworkShares.SHARE_INFO_1 Share in Results)
                {
                    // Only shares of type 0, disk shares in the Windows share-type values, are
                    // listed; other share types get no node.
                    if (Share.shi1_type == 0)
                    {
                        Item = new FolderNode(Share.shi1_netname, Share.shi1_netname);
                        Nodes.Add(Item);
                        Item.ImageKey = "Shared";
                        Item.SelectedImageKey = "Shared";
                    }
                }
            }
        }
    }

    public class NetworkNode : TreeNode
    {
        public NetworkNode()
            : base("Network")
        {
            ImageKey = "Network";
            SelectedImageKey = "Network";
            Nodes.Add(new EmptyNode());
        }

        public override void Populate()
        {
            if (Nodes[0] is EmptyNode)
            {
                Nodes.Clear();
                // Each computer name returned becomes a ComputerNode with its own placeholder.
                System.Collections.ArrayList Computers = Network.GetNetworkComputers();
                foreach (string Computer in Computers)
                {
                    Nodes.Add(new ComputerNode(Computer));
                }
            }
        }
    }

    public class CubePlayerNode : FolderNode
    {
        /// <summary>
        /// An empty Tag makes each child's path just its own absolute Tag.
        /// </summary>
        public CubePlayerNode()
            : base("Cube Player", "")
        {
            ImageKey = "CubePlayer";
            SelectedImageKey = "CubePlayer";
        }

        public override void Populate()
        {
            if (Nodes[0] is EmptyNode)
            {
                // Children are the application's desktop location and the local repository folder,
                // each with its own image.
                Nodes.Clear();
                TreeNode Item;
                Item = new FolderNode("Desktop", Application.DesktoplLocation);
                Item.ImageKey = "Desktop";
                Item.SelectedImageKey = "Desktop";
                Nodes.Add(Item);
                Item = new FolderNode("LocalRepository", RENDARA.RepositoryFolder);
                Item.ImageKey = "CPLocalRepository";
                Item.SelectedImageKey = "CPLocalRepository";
                Nodes.Add(Item);
            }
        }
    }
}
