namespace Calrivex.Lib.WinControls.Repository.Forms
{
	partial class FrmRepoConfWizard
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRepoConfWizard));
			this.pnlWizard = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnPrev = new System.Windows.Forms.Button();
			this.btnCheckSettings = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pnlWizard
			// 
			this.pnlWizard.Location = new System.Drawing.Point(12, 12);
			this.pnlWizard.Name = "pnlWizard";
			this.pnlWizard.Size = new System.Drawing.Size(450, 360);
			this.pnlWizard.TabIndex = 3;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.btnCancel.FlatAppearance.BorderSize = 2;
			this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
			this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.btnCancel.Location = new System.Drawing.Point(392, 391);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnNext
			// 
			this.btnNext.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.btnNext.FlatAppearance.BorderSize = 2;
			this.btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
			this.btnNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnNext.Location = new System.Drawing.Point(251, 391);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 23);
			this.btnNext.TabIndex = 5;
			this.btnNext.Text = "Next";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPrev
			// 
			this.btnPrev.Enabled = false;
			this.btnPrev.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.btnPrev.FlatAppearance.BorderSize = 2;
			this.btnPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
			this.btnPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnPrev.Image")));
			this.btnPrev.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnPrev.Location = new System.Drawing.Point(170, 391);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(75, 23);
			this.btnPrev.TabIndex = 4;
			this.btnPrev.Text = "Back";
			this.btnPrev.UseVisualStyleBackColor = true;
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// btnCheckSettings
			// 
			this.btnCheckSettings.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
			this.btnCheckSettings.FlatAppearance.BorderSize = 2;
			this.btnCheckSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Blue;
			this.btnCheckSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.btnCheckSettings.Location = new System.Drawing.Point(13, 391);
			this.btnCheckSettings.Name = "btnCheckSettings";
			this.btnCheckSettings.Size = new System.Drawing.Size(75, 23);
			this.btnCheckSettings.TabIndex = 7;
			this.btnCheckSettings.Text = "Test settings";
			this.btnCheckSettings.UseVisualStyleBackColor = true;
			this.btnCheckSettings.Visible = false;
			this.btnCheckSettings.Click += new System.EventHandler(this.btnCheckSettings_Click);
			// 
			// FrmRepoConfWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(479, 426);
			this.Controls.Add(this.btnCheckSettings);
			this.Controls.Add(this.btnPrev);
			this.Controls.Add(this.pnlWizard);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnCancel);
			this.ForeColor = System.Drawing.Color.White;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmRepoConfWizard";
			this.Text = "FrmRepoConfWizard";
			this.VisualStyleHolder = (C1.Win.C1Ribbon.VisualStyle)5;
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel pnlWizard;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnPrev;
		private System.Windows.Forms.Button btnCheckSettings;
	}
}
