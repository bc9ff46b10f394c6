/*
 * Shows a file-system tree and lets the user accept one entry. Each selection change decides
 * whether OK is enabled, and both the OK button and a double-click on a leaf call a replaceable
 * callback that by default closes the form with an OK result.
 */
using System;
using System.Windows.Forms;
using Calrivex.Lib.WinControls.Repository.Controls;
using C1.Win.C1Ribbon;

namespace Calrivex.Lib.WinControls.Repository.Forms {
  public partial class FrmFileSystemBrowse: C1RibbonForm {
    public FrmFileSystemBrowse(): base() {
      InitializeComponent();

      TreeViewCtl.Sorted = false;

      mvarCallBack = new BrowseCallBackDelegate(m_DefaultCallback);
      TreeViewCtl.DoubleClick += new EventHandler( TreeViewCtl_DoubleClick);
      TreeViewCtl.AfterSelect += new TreeViewEventHandler(TreeViewCtl_AfterSelect);
    }
    /// <summary>
    /// OK stays disabled with no selection or when a computer, network or My Computer node is
    /// selected.
    /// </summary>
    private void SetCtls() {
      if(TreeViewCtl.SelectedNode == null)
        OKCtl.Enabled = false;
      else
        OKCtl.Enabled = !(TreeViewCtl.SelectedNode is Calrivex.Lib.WinControls.Repository.Controls.MyComputerNode) 
                        &&
                        !(TreeViewCtl.SelectedNode is Calrivex.Lib.WinControls.Repository.Controls.NetworkNode)
                        &&
                        !(TreeViewCtl.SelectedNode is Calrivex.Lib.WinControls.Repository.Controls.ComputerNode);
    }
    private void TreeViewCtl_AfterSelect(object sender, TreeViewEventArgs e) {
      SetCtls();
    }

    /// <summary>
    /// Acts only on nodes without child nodes, and only while OK is enabled.
    /// </summary>
    private void TreeViewCtl_DoubleClick(object sender, EventArgs e) {
      if(OKCtl.Enabled)
        if(TreeViewCtl.SelectedNode != null)
          if(TreeViewCtl.SelectedNode.Nodes.Count == 0)
            mvarCallBack(this);
    }


    public delegate void BrowseCallBackDelegate(FrmFileSystemBrowse Form);
    private BrowseCallBackDelegate mvarCallBack;
    /// <summary>
    /// Setting a callback replaces the default, so the form closes on acceptance only if the new
    /// callback closes it.
    /// </summary>
    public BrowseCallBackDelegate Callback {
      get {return mvarCallBack;}
      set {mvarCallBack = value;}
    }
    void m_DefaultCallback(FrmFileSystemBrowse Form) {
      this.DialogResult = DialogResult.OK;
      this.Close();
    }
    public string SelectedPath{
      get {return TreeViewCtl.SelectedPath;}
    }
    private void CancelCtl_Click(object sender, EventArgs e) {
      this.Close();
    }
    private void OKCtl_Click(object sender, EventArgs e) {
      mvarCallBack(this);
    }
  }
}
