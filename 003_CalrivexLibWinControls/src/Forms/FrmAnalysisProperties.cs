/*
 * A dialog where the user picks a document kind, a name and a repository connection, and then
 * reads back a newly built analysis or scenario. Load fills the kind list first. Selecting its
 * first entry fires the kind-change handler, which fills the connection list. Load then fills the
 * connection list again and applies any connection given to the constructor. Choosing a scenario
 * limits the list to OLAP connections. The Analysis getter builds the document from the current
 * control values and, for the location constructor, stamps that location onto the document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Scenario;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// Dialog to create a new analysis or scenario document bound to a connection.
    /// </summary>
    public class FrmAnalysisProperties : C1RibbonForm, ITranslatable
    {
        /// <summary>
        /// Only the location constructor sets this flag. When it is true, Analysis writes
        /// defaultLocation and defaultLocationType into the created document's configuration.
        /// </summary>
        private bool useDefaultLocation;
        private LocationTypeEnum defaultLocationType;
        private string defaultLocation;
        private Button button1;
        private Button button2;
        private Label lblConName;
        private TextBox txtAnalysisName;
        private Label lblServerType;
        private ComboBox cmbConnections;
        private Button btnNew;
        private ComboBox cbxDocType;
        private Label lblDocumentType;
        private IContainer components = null;
        /// <summary>
        /// This is kept until Load because the ConnectionData setter matches against combo items,
        /// which do not exist before SyncConnections runs.
        /// </summary>
        private IConnectionData initialConnection;

        /// <summary>
        /// This chains to the parameterless constructor first, so the controls exist before these
        /// fields are set. The fields are only read later, in Analysis.
        /// </summary>
        public FrmAnalysisProperties(LocationTypeEnum locationType, string location) : this()
        {
            useDefaultLocation = true;
            defaultLocation = location;
            defaultLocationType = locationType;
        }

        public FrmAnalysisProperties(IConnectionData cd) : this()
        {
            initialConnection = cd;
        }

        /// <summary>
        /// The Load handler is attached here, so every constructor fills the lists lazily at show
        /// time. ApplyTranslations("") keeps the current culture and replaces the designer's
        /// English captions.
        /// </summary>
        public FrmAnalysisProperties()
        {
            InitializeComponent();
            this.Load += new EventHandler(FrmAnalysisProperties_Load);
            ApplyTranslations("");
        }

        private void FrmAnalysisProperties_Load(object sender, EventArgs e)
        {
            PopulateDocTypeDropDown();
            SyncConnections(false);
            // The initial connection is selected by caption. If it has no match, it is appended
            // and selected.
            if (initialConnection != null) ConnectionData = initialConnection;
        }

        private void PopulateDocTypeDropDown()
        {
            // The analysis document is added first, so it is the default. Setting SelectedIndex to
            // 0 raises SelectedIndexChanged, which already runs SyncConnections(false) before Load
            // does.
            cbxDocType.Items.Add(new NamedItem<Type>(Language.WINCTRL_FrmAnalProp_AnalDoc, typeof(AnalysisDocument)));
            cbxDocType.Items.Add(new NamedItem<Type>(Language.WINCTRL_FrmAnalProp_ScenDoc, typeof(ScenarioProject)));
            cbxDocType.SelectedIndex = 0;
        }

        /// <summary>
        /// This cast needs a selected NamedItem&lt;Type&gt;. SelectedItem is null until
        /// PopulateDocTypeDropDown has run.
        /// </summary>
        private Type SelectedDocumentType
        {
            get
            {
                return ((NamedItem<Type>)cbxDocType.SelectedItem).Value;
            }
        }

        /// <summary>
        /// This rebuilds the list from the repository each time, so any previous selection is
        /// discarded and replaced by the first entry.
        /// </summary>
        private void SyncConnections(bool onlyOlapConnections = false)
        {
            try
            {
                // This also removes the placeholder server names that the designer put into the
                // combo.
                cmbConnections.Items.Clear();
                var connections = new List<IConnectionData>();
                // OLAP connections are added first. When at least one exists, an OLAP connection
                // becomes the default selection.
                connections.AddRange(RENDARA.Repository.GetAll<OlapConnectionData>());
                if (!onlyOlapConnections)
                {
                    connections.AddRange(RENDARA.Repository.GetAll<SoapConnectionData>());
                    connections.AddRange(RENDARA.Repository.GetAll<MicrosoftSqlConnectionData>());
                }
                foreach (var connection in connections)
                {
                    // Connections whose caption equals string.Empty are left out of the list.
                    if (((ISubParticle)connection).Caption != string.Empty)
                        cmbConnections.Items.Add(new NamedItem<IConnectionData>(((ISubParticle)connection).Caption, connection));
                }
                // With an empty list the selection stays at -1, so OK shows the no-connection
                // message.
                if (cmbConnections.Items.Count > 0) cmbConnections.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // If the repository throws, the error is dispatched, and the list keeps whatever
                // entries were added before the failure.
                RENDARA.DispatchException(ex, true);
            }
        }

        /// <summary>
        /// An empty or null regionCode keeps Language.Culture as it is. The button styling is
        /// reapplied on every call.
        /// </summary>
        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode)) Language.Culture = new CultureInfo(regionCode);
            button1.Text = Language.GLBL_Cancel;
            button2.Text = Language.GLBL_Ok;
            this.Text = Language.WINCTRL_FrmNwAnal_Title;
            lblConName.Text = Language.WINCTRL_FrmNwAnal_ConnectionName;
            lblDocumentType.Text = Language.WINCTRL_FrmNwAnal_DocumentType;
            lblServerType.Text = Language.WINCTRL_FrmNwAnal_ServerType;
            btnNew.Text = Language.WINCTRL_FrmNwAnal_btnNew;
            this.VisualStyle = VisualStyle.Office2010Blue;
            this.BackgroundColor = Color.White;
            button2.FlatStyle = FlatStyle.Flat;
            button2.FlatAppearance.BorderSize = 2;
            button2.FlatAppearance.BorderColor = Color.LightSeaGreen;
            button2.FlatAppearance.MouseOverBackColor = Color.LightGreen;
            button2.FlatAppearance.MouseDownBackColor = Color.Green;
            button1.FlatStyle = FlatStyle.Flat;
            button1.FlatAppearance.BorderSize = 2;
            button1.FlatAppearance.BorderColor = Color.Red;
            button1.FlatAppearance.MouseOverBackColor = Color.LightSalmon;
            button1.FlatAppearance.MouseDownBackColor = Color.Red;
        }

        /// <summary>
        /// Creates the document chosen in the dialog.
        /// </summary>
        public IAnalysis Analysis
        {
            // Every read calls the factory again and returns a new document, so a caller should
            // read it once after the dialog returns OK.
            get
            {
                IAnalysis analysis = null;
                var factory = new DocumentFactory();
                if (SelectedDocumentType == typeof(ScenarioProject))
                {
                    // The `as` cast passes null to NewScenario when the selected connection is not
                    // an OLAP connection.
                    analysis = factory.NewScenario(txtAnalysisName.Text, ConnectionData as OlapConnectionData);
                }
                else
                {
                    analysis = factory.NewAnalysis(txtAnalysisName.Text, ConnectionData, null);
                }
                if (useDefaultLocation)
                {
                    var document = (IAnalysisDocumentAC)analysis;
                    // A configuration is created only when the document has none, so existing
                    // settings are kept and just the location fields are overwritten.
                    if (document.DocumentConfiguration == null) document.DocumentConfiguration = new Calrivex.Lib.CP3.DocumentConfiguration();
                    document.DocumentConfiguration.Location = defaultLocation;
                    document.DocumentConfiguration.LocationType = defaultLocationType;
                }
                return analysis;
            }
        }

        public IConnectionData ConnectionData
        {
            // This returns null when nothing is selected, for example after an empty sync.
            get
            {
                return cmbConnections.SelectedItem != null ? ((NamedItem<IConnectionData>)cmbConnections.SelectedItem).Value : null;
            }
            set
            {
                if (value == null)
                {
                    cmbConnections.SelectedItem = null;
                }
                else
                {
                    foreach (NamedItem<IConnectionData> item in cmbConnections.Items)
                    {
                        // The match is by caption, not by reference. A connection object returned
                        // from FrmConnectionProperties with caption "Sales" selects the repository
                        // entry captioned "Sales".
                        if (((ISubParticle)item.Value).Caption == ((ISubParticle)value).Caption)
                        {
                            cmbConnections.SelectedItem = item;
                            return;
                        }
                    }
                    // A connection whose caption is not in the list is appended and selected. A
                    // null caption leaves the selection unchanged.
                    if (((ISubParticle)value).Caption != null)
                    {
                        var newItem = new NamedItem<IConnectionData>(((ISubParticle)value).Caption, value);
                        cmbConnections.Items.Add(newItem);
                        cmbConnections.SelectedItem = newItem;
                    }
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // An empty list always has SelectedIndex -1, so the first test already covers both
            // cases.
            if (cmbConnections.SelectedIndex == -1 || cmbConnections.Items.Count == 0)
            {
                MessageBox.Show(Language.AC_FrmAnalProp_NoConnErrMsg, Language.AC_FrmAnalProp_NoConnErrTtl);
            }
            else
            {
                // DialogResult is set before Close so that ShowDialog returns OK and the caller
                // can then read Analysis.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// The designer also assigns DialogResult.Cancel to this button and makes it the form's
        /// CancelButton, so Escape ends the dialog the same way.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // The current selection, or null, is handed to the connection dialog as its starting
            // point.
            var frm = new FrmConnectionProperties(ConnectionData);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // The list is reloaded first so the new connection is matched by caption to its
                // entry from the repository. A scenario is not given a non-OLAP connection.
                SyncConnections(SelectedDocumentType == typeof(ScenarioProject));
                if (SelectedDocumentType != typeof(ScenarioProject) || frm.ConnectionData is OlapConnectionData)
                    ConnectionData = frm.ConnectionData;
            }
            else
            {
                // The list is reloaded even on cancel, which resets the selection to the first
                // entry.
                SyncConnections(SelectedDocumentType == typeof(ScenarioProject));
            }
        }

        private void cbxDocType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching to a scenario drops non-OLAP connections. Switching back restores them.
            // Either way the selection resets to the first entry.
            SyncConnections(SelectedDocumentType == typeof(ScenarioProject));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is designer layout code. The six connection strings added here are removed by
        /// SyncConnections when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmAnalysisProperties));
            this.button1 = new Button();
            this.button2 = new Button();
            this.lblConName = new Label();
            this.txtAnalysisName = new TextBox();
            this.lblServerType = new Label();
            this.cmbConnections = new ComboBox();
            this.btnNew = new Button();
            this.cbxDocType = new ComboBox();
            this.lblDocumentType = new Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.Location = new Point(318, 123);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Location = new Point(237, 123);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // lblConName
            // 
            this.lblConName.Location = new Point(12, 46);
            this.lblConName.Name = "lblConName";
            this.lblConName.Size = new Size(115, 23);
            this.lblConName.TabIndex = 26;
            this.lblConName.Text = "Name:";
            this.lblConName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtAnalysisName
            // 
            this.txtAnalysisName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtAnalysisName.Location = new Point(133, 48);
            this.txtAnalysisName.Name = "txtAnalysisName";
            this.txtAnalysisName.Size = new Size(254, 20);
            this.txtAnalysisName.TabIndex = 1;
            this.txtAnalysisName.Text = "New";
            // 
            // lblServerType
            // 
            this.lblServerType.Location = new Point(12, 78);
            this.lblServerType.Name = "lblServerType";
            this.lblServerType.Size = new Size(112, 23);
            this.lblServerType.TabIndex = 29;
            this.lblServerType.Text = "Connection:";
            this.lblServerType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbConnections
            // 
            this.cmbConnections.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbConnections.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbConnections.FormattingEnabled = true;
            this.cmbConnections.Items.AddRange(new object[] {
                "Microsoft Analysis Services",
                "Mondrian",
                "Essbase",
                "Oracle OLAP 11g",
                "Calrivex Scenario",
                "Use connection string"});
            this.cmbConnections.Location = new Point(133, 78);
            this.cmbConnections.Name = "cmbConnections";
            this.cmbConnections.Size = new Size(173, 21);
            this.cmbConnections.TabIndex = 2;
            // 
            // btnNew
            // 
            this.btnNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNew.Location = new Point(312, 76);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(75, 23);
            this.btnNew.TabIndex = 3;
            this.btnNew.Text = "New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            // 
            // cbxDocType
            // 
            this.cbxDocType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbxDocType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxDocType.FormattingEnabled = true;
            this.cbxDocType.Location = new Point(133, 21);
            this.cbxDocType.Name = "cbxDocType";
            this.cbxDocType.Size = new Size(254, 21);
            this.cbxDocType.TabIndex = 0;
            this.cbxDocType.SelectedIndexChanged += new EventHandler(this.cbxDocType_SelectedIndexChanged);
            // 
            // lblDocumentType
            // 
            this.lblDocumentType.Location = new Point(12, 19);
            this.lblDocumentType.Name = "lblDocumentType";
            this.lblDocumentType.Size = new Size(115, 23);
            this.lblDocumentType.TabIndex = 32;
            this.lblDocumentType.Text = "Document Type:";
            this.lblDocumentType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FrmAnalysisProperties
            // 
            this.AcceptButton = this.button2;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundColor = Color.White;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(408, 154);
            this.Controls.Add(this.lblDocumentType);
            this.Controls.Add(this.cbxDocType);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.cmbConnections);
            this.Controls.Add(this.lblServerType);
            this.Controls.Add(this.lblConName);
            this.Controls.Add(this.txtAnalysisName);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAnalysisProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create new analysis project";
            this.VisualStyleHolder = VisualStyle.Office2010Blue;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
