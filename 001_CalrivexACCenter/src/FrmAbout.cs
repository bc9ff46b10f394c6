using System;
using System.Drawing;
using Calrivex.Licensing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Microsoft.AnalysisServices.AdomdClient;
using Calrivex.i18n;
using System.IO;
using Calrivex.Lib.WinControls.Forms;

namespace Calrivex.AC.Center
{
    internal class FrmAbout : C1RibbonForm, ITranslatable
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Closes the dialog; the designer gives it a Cancel dialog result and makes it the accept
        /// button, so pressing Enter closes the form.
        /// </summary>
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelCompanyName;
        /// <summary>
        /// Shows the ADOMD client version, or a not-installed message when a connection object
        /// cannot be created.
        /// </summary>
        private System.Windows.Forms.Label lblDB;
        /// <summary>
        /// Shows the licensed customer, or an unlicensed message.
        /// </summary>
        private System.Windows.Forms.Label lblLicence;
        private System.Windows.Forms.Button btnChangeLicence;
        private Label lblEdition;

        /// <summary>
        /// ShowInfo runs before ApplyTranslations, so the title and version text end up as
        /// formatted by ApplyTranslations under the current culture.
        /// </summary>
        public FrmAbout()
        {
            InitializeComponent();
            ShowInfo();
            ApplyTranslations("");
        }

        private void ShowInfo()
        {
            this.Text = String.Format(Language.AC_FrmAbout_Abt, AssemblyTitle);
            this.labelProductName.Text = AssemblyProduct;
            this.labelVersion.Text = String.Format(Language.AC_FrmAbout_Vrsn, AssemblyVersion);
            this.labelCopyright.Text = AssemblyCopyright;
            this.labelCompanyName.Text = AssemblyCompany;

            // A period is appended unless the customer name already ends with one, so "X" becomes
            // "X." while "X Ltd." stays unchanged.
            string customer = AnalysisCenterApplication.ActiveLicence.Customer + (AnalysisCenterApplication.ActiveLicence.Customer.EndsWith(".") ? "" : ".");
            this.lblLicence.Text = AnalysisCenterApplication.ActiveLicence == null ? Language.AC_FrmAbout_UNLCN : String.Format(Language.AC_FrmAbout_T_LicTo, customer);
            this.lblEdition.Text = AnalysisCenterApplication.ActiveLicence == null ? Language.AC_FrmAbout_UNLCN : String.Format(Language.AC_FrmAbout_T_LicEdt, AnalysisCenterApplication.ActiveLicence.Edition); ;

            // Sets the ribbon form's background colour again at runtime, to the same value the
            // designer sets.
            BackgroundColor = Color.White;
            try
            {
                // Creating the connection needs the ADOMD client library; if that fails, the catch
                // shows the not-installed text instead of a version.
                AdomdConnection con = new AdomdConnection();
                lblDB.Text = String.Format("ADOMD: {0}", con.ClientVersion);
            }
            catch
            {
                lblDB.Text = Language.AC_FrmAbout_ADOMDNotInst;
            }
        }


        #region Assembly Attribute Accessors

        /// <summary>
        /// Returns the AssemblyTitle attribute when it is present and non-empty; otherwise returns
        /// the file name of the assembly's CodeBase without its extension, so a code base ending in
        /// "App.exe" yields "App".
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (customAttributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)customAttributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Returns an empty string when the attribute is absent; AssemblyProduct, AssemblyCopyright
        /// and AssemblyCompany follow the same rule.
        /// </summary>
        public string AssemblyDescription
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        /// <summary>
        /// The license dialog is modal with the parent as owner; afterwards the form stays disabled
        /// while ReloadLicense validates again and ShowInfo refreshes the labels from the new
        /// license.
        /// </summary>
        private void btnChangeLicence_Click(object sender, EventArgs e)
        {
            FrmLicense frmlc = new FrmLicense(new AnalysisCenterLicenseProvider(), AnalysisCenterApplication.ActiveLicence, false, AnalysisCenterApplication.IsLicenseValid);
            frmlc.ShowDialog(this.Parent);
            this.Enabled = false;
            AnalysisCenterApplication.ReloadLicense();
            ShowInfo();
            this.Enabled = true;
        }

        /// <summary>
        /// An empty region code keeps the current Language.Culture; any other value must be a
        /// culture name that CultureInfo accepts, such as "de-DE", and is set before the texts
        /// below are read.
        /// </summary>
        public void ApplyTranslations(string regionCode = "")
        {
            if (!String.IsNullOrEmpty(regionCode))
                Language.Culture = new CultureInfo(regionCode);

            this.Text = String.Format(Language.AC_FrmAbout_Abt, AssemblyTitle);
            this.labelVersion.Text = String.Format(Language.AC_FrmAbout_Vrsn, AssemblyVersion);
            this.btnChangeLicence.Text = Language.AC_FrmAbout_btnChngLic;
            this.btnApply.Text = Language.GLBL_Apply;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it is not null; the base form is disposed in every
            // case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAbout));
          this.btnApply = new System.Windows.Forms.Button();
          this.labelProductName = new System.Windows.Forms.Label();
          this.labelVersion = new System.Windows.Forms.Label();
          this.labelCopyright = new System.Windows.Forms.Label();
          this.labelCompanyName = new System.Windows.Forms.Label();
          this.lblDB = new System.Windows.Forms.Label();
          this.lblLicence = new System.Windows.Forms.Label();
          this.btnChangeLicence = new System.Windows.Forms.Button();
          this.lblEdition = new System.Windows.Forms.Label();
          this.SuspendLayout();
          // 
          // btnApply
          // 
          this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.btnApply.BackColor = System.Drawing.Color.WhiteSmoke;
          this.btnApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.btnApply.FlatAppearance.BorderColor = System.Drawing.Color.Green;
          this.btnApply.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Lime;
          this.btnApply.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
          this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.btnApply.Location = new System.Drawing.Point(246, 223);
          this.btnApply.Name = "btnApply";
          this.btnApply.Size = new System.Drawing.Size(75, 25);
          this.btnApply.TabIndex = 24;
          this.btnApply.Text = "&OK";
          this.btnApply.UseVisualStyleBackColor = false;
          // 
          // labelProductName
          // 
          this.labelProductName.Location = new System.Drawing.Point(15, 9);
          this.labelProductName.Name = "labelProductName";
          this.labelProductName.Size = new System.Drawing.Size(312, 17);
          this.labelProductName.TabIndex = 24;
          this.labelProductName.Text = "SPT";
          this.labelProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // labelVersion
          // 
          this.labelVersion.Location = new System.Drawing.Point(15, 35);
          this.labelVersion.Name = "labelVersion";
          this.labelVersion.Size = new System.Drawing.Size(312, 17);
          this.labelVersion.TabIndex = 23;
          this.labelVersion.Text = "SPT";
          this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // labelCopyright
          // 
          this.labelCopyright.Location = new System.Drawing.Point(15, 61);
          this.labelCopyright.Name = "labelCopyright";
          this.labelCopyright.Size = new System.Drawing.Size(312, 17);
          this.labelCopyright.TabIndex = 25;
          this.labelCopyright.Text = "SPT";
          this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // labelCompanyName
          // 
          this.labelCompanyName.Location = new System.Drawing.Point(15, 87);
          this.labelCompanyName.Name = "labelCompanyName";
          this.labelCompanyName.Size = new System.Drawing.Size(312, 17);
          this.labelCompanyName.TabIndex = 26;
          this.labelCompanyName.Text = "SPT";
          this.labelCompanyName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // lblDB
          // 
          this.lblDB.Location = new System.Drawing.Point(15, 161);
          this.lblDB.Name = "lblDB";
          this.lblDB.Size = new System.Drawing.Size(312, 17);
          this.lblDB.TabIndex = 28;
          this.lblDB.Text = "SPT";
          this.lblDB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // lblLicence
          // 
          this.lblLicence.Location = new System.Drawing.Point(15, 113);
          this.lblLicence.Name = "lblLicence";
          this.lblLicence.Size = new System.Drawing.Size(312, 17);
          this.lblLicence.TabIndex = 29;
          this.lblLicence.Text = "SPT";
          this.lblLicence.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // btnChangeLicence
          // 
          this.btnChangeLicence.BackColor = System.Drawing.Color.MistyRose;
          this.btnChangeLicence.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
          this.btnChangeLicence.FlatAppearance.BorderSize = 2;
          this.btnChangeLicence.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
          this.btnChangeLicence.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LemonChiffon;
          this.btnChangeLicence.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.btnChangeLicence.Location = new System.Drawing.Point(18, 220);
          this.btnChangeLicence.Name = "btnChangeLicence";
          this.btnChangeLicence.Size = new System.Drawing.Size(128, 25);
          this.btnChangeLicence.TabIndex = 30;
          this.btnChangeLicence.Text = "Change licence";
          this.btnChangeLicence.UseVisualStyleBackColor = false;
          this.btnChangeLicence.Click += new System.EventHandler(this.btnChangeLicence_Click);
          // 
          // lblEdition
          // 
          this.lblEdition.Location = new System.Drawing.Point(15, 137);
          this.lblEdition.Name = "lblEdition";
          this.lblEdition.Size = new System.Drawing.Size(312, 17);
          this.lblEdition.TabIndex = 31;
          this.lblEdition.Text = "SPT";
          this.lblEdition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // FrmAbout
          // 
          this.AcceptButton = this.btnApply;
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.BackgroundColor = System.Drawing.Color.White;
          this.ClientSize = new System.Drawing.Size(341, 257);
          this.Controls.Add(this.lblEdition);
          this.Controls.Add(this.btnChangeLicence);
          this.Controls.Add(this.lblLicence);
          this.Controls.Add(this.lblDB);
          this.Controls.Add(this.labelProductName);
          this.Controls.Add(this.btnApply);
          this.Controls.Add(this.labelVersion);
          this.Controls.Add(this.labelCopyright);
          this.Controls.Add(this.labelCompanyName);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "FrmAbout";
          this.ShowIcon = false;
          this.ShowInTaskbar = false;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.Text = "About";
          this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2016Colorful;
          this.ResumeLayout(false);

        }

        #endregion
    }
}
