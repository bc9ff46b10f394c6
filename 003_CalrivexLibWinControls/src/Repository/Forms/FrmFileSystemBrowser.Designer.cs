namespace Calrivex.Lib.WinControls.Repository.Forms {
  partial class FrmFileSystemBrowse {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.OKCtl = new System.Windows.Forms.Button();
      this.CancelCtl = new System.Windows.Forms.Button();
      this.TreeViewCtl = new Calrivex.Lib.WinControls.Repository.Controls.FileSystemBrowse();
      this.SuspendLayout();
      // 
      // OKCtl
      // 
      this.OKCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.OKCtl.FlatAppearance.BorderColor = System.Drawing.Color.Green;
      this.OKCtl.FlatAppearance.BorderSize = 2;
      this.OKCtl.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Lime;
      this.OKCtl.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
      this.OKCtl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.OKCtl.Location = new System.Drawing.Point(264, 614);
      this.OKCtl.Name = "OKCtl";
      this.OKCtl.Size = new System.Drawing.Size(73, 23);
      this.OKCtl.TabIndex = 1;
      this.OKCtl.Text = "Ok";
      this.OKCtl.UseVisualStyleBackColor = true;
      this.OKCtl.Click += new System.EventHandler(this.OKCtl_Click);
      // 
      // CancelCtl
      // 
      this.CancelCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.CancelCtl.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelCtl.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.CancelCtl.FlatAppearance.BorderSize = 2;
      this.CancelCtl.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
      this.CancelCtl.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.CancelCtl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.CancelCtl.Location = new System.Drawing.Point(344, 614);
      this.CancelCtl.Name = "CancelCtl";
      this.CancelCtl.Size = new System.Drawing.Size(73, 23);
      this.CancelCtl.TabIndex = 2;
      this.CancelCtl.Text = "Cancel";
      this.CancelCtl.UseVisualStyleBackColor = true;
      this.CancelCtl.Click += new System.EventHandler(this.CancelCtl_Click);
      // 
      // TreeViewCtl
      // 
      this.TreeViewCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TreeViewCtl.ImageIndex = 0;
      this.TreeViewCtl.ItemHeight = 20;
      this.TreeViewCtl.Location = new System.Drawing.Point(8, 8);
      this.TreeViewCtl.Name = "TreeViewCtl";
      this.TreeViewCtl.SelectedImageIndex = 0;
      this.TreeViewCtl.Size = new System.Drawing.Size(408, 598);
      this.TreeViewCtl.TabIndex = 0;
      this.TreeViewCtl.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewCtl_AfterSelect);
      // 
      // FileSystemBrowse
      // 
      this.AcceptButton = this.OKCtl;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundColor = System.Drawing.Color.White;
      this.CancelButton = this.CancelCtl;
      this.ClientSize = new System.Drawing.Size(424, 645);
      this.Controls.Add(this.CancelCtl);
      this.Controls.Add(this.OKCtl);
      this.Controls.Add(this.TreeViewCtl);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MinimizeBox = false;
      this.Name = "FileSystemBrowse";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Browse for File or Folder";
      this.ResumeLayout(false);
    }

    #endregion

    private Calrivex.Lib.WinControls.Repository.Controls.FileSystemBrowse TreeViewCtl;
    private System.Windows.Forms.Button OKCtl;
    private System.Windows.Forms.Button CancelCtl;
  }
}
