using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Scenario;

namespace Calrivex.AC.Center
{
    /// <summary>
    /// The Data Warehouse wizard of a what-if scenario. The settings name the cube (Analysis
    /// Services connection string, database and cube id) and the schema the scenario tables go
    /// into. Then, step by step: the fact tables of the cube's measures are copied into that schema
    /// with a scenario column per measure (DwFactory), the cube gets the scenario measures
    /// (OlapFactory.CreateMeasures), and the database is processed.
    /// </summary>
    internal class FrmConfigureScenario : Form
    {
        readonly TextBox txtConnection = new TextBox() { Location = new Point(130, 16), Width = 400 };
        readonly TextBox txtDatabase = new TextBox() { Location = new Point(130, 44), Width = 250 };
        readonly TextBox txtCube = new TextBox() { Location = new Point(130, 72), Width = 250 };
        readonly TextBox txtSchema = new TextBox() { Location = new Point(130, 100), Width = 250 };
        readonly TextBox txtVersion = new TextBox() { Location = new Point(130, 128), Width = 250, Text = "Plan" };
        readonly Button btnCreateDw = new Button() { Location = new Point(16, 16), Width = 240 };
        readonly Button btnInstall = new Button() { Location = new Point(16, 48), Width = 240, Enabled = false };
        readonly Button btnProcess = new Button() { Location = new Point(16, 80), Width = 240, Enabled = false };
        readonly Button btnMessages = new Button() { Location = new Point(16, 112), Width = 240 };
        readonly Label lblState = new Label() { AutoSize = true, Location = new Point(272, 20) };
        readonly Label lblCreated = new Label() { AutoSize = false, Location = new Point(272, 52), Size = new Size(280, 80) };
        readonly ListBox lstMessages = new ListBox() { Location = new Point(16, 148), Size = new Size(536, 130), Visible = false, HorizontalScrollbar = true };
        OlapConfiguration olap;

        public FrmConfigureScenario()
        {
            Text = Language.AC_FrmScen_Title;
            ClientSize = new Size(580, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            ScenarioConfiguration defaults = new ScenarioConfiguration();
            txtSchema.Text = defaults.PlanSchema;

            TabControl tabs = new TabControl() { Dock = DockStyle.Fill };
            TabPage tabConf = new TabPage(Language.AC_FrmScen_tabConf);
            tabConf.Controls.AddRange(new Control[]
            {
                new Label() { AutoSize = true, Location = new Point(12, 19), Text = Language.AC_FrmScen_lblConStr }, txtConnection,
                new Label() { AutoSize = true, Location = new Point(12, 47), Text = Language.AC_FrmScen_lblDbId }, txtDatabase,
                new Label() { AutoSize = true, Location = new Point(12, 75), Text = Language.AC_FrmScen_lblCubeId }, txtCube,
                new Label() { AutoSize = true, Location = new Point(12, 103), Text = Language.AC_FrmScen_lblDbSchema }, txtSchema,
                new Label() { AutoSize = true, Location = new Point(12, 131), Text = defaults.PlanVersionColumnName + ":" }, txtVersion
            });
            TabPage tabCreate = new TabPage(Language.AC_FrmScen_tabCreate);
            btnCreateDw.Text = Language.AC_FrmScen_CreatDW;
            btnInstall.Text = Language.AC_FrmScen_modASDb;
            btnProcess.Text = Language.AC_FrmScen_Proc;
            btnMessages.Text = Language.AC_FrmScen_btnLstMes;
            tabCreate.Controls.AddRange(new Control[] { btnCreateDw, btnInstall, btnProcess, btnMessages, lblState, lblCreated, lstMessages });
            tabs.TabPages.Add(tabConf);
            tabs.TabPages.Add(tabCreate);

            Button close = new Button() { Text = Language.GLBL_Close, DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(close);
            Controls.Add(tabs);
            Controls.Add(buttons);
            CancelButton = close;

            btnCreateDw.Click += (s, e) => CreateDataWarehouse();
            btnInstall.Click += (s, e) => Step(() => new OlapFactory(olap).CreateMeasures(), btnProcess);
            btnProcess.Click += (s, e) => Step(() => new OlapFactory(olap).Process(), null);
            btnMessages.Click += (s, e) => lstMessages.Visible = !lstMessages.Visible;
        }

        /// <summary>
        /// Copies the fact table of every plannable measure into the scenario schema, one table
        /// once however many of its measures are planned, each measure column with its scenario
        /// copy.
        /// </summary>
        async void CreateDataWarehouse()
        {
            btnCreateDw.Enabled = false;
            try
            {
                olap = new OlapConfiguration()
                {
                    PlanSchema = txtSchema.Text,
                    ConnectionData = new OlapConnectionData(null, txtDatabase.Text, txtCube.Text)
                    {
                        ExplicitConnectionString = txtConnection.Text,
                        UseExplicitConnectionString = true
                    }
                };
                Message(Language.AC_FrmScen_lblWaitFroCreate);
                List<MeasureInfo> measures = new OlapFactory(olap).GetMeasures().Where(m => m.ValidForPlanning).ToList();
                olap.OriginalMeasures = measures;

                List<string> created = new List<string>();
                foreach (IGrouping<string, MeasureDataSource> table in measures.SelectMany(m => m.Sources).GroupBy(mds => mds.Database + "." + mds.Schema + "." + mds.Name))
                {
                    MeasureDataSource first = table.First();
                    DwConfiguration dw = new DwConfiguration()
                    {
                        PlanSchema = olap.PlanSchema,
                        Source = new DwScenarioDefinition()
                        {
                            ConnectionString = first.ConnectionString,
                            Database = first.Database,
                            Schema = first.Schema,
                            Name = first.Name,
                            Type = first.Type
                        }
                    };
                    foreach (MeasureDataSource mds in table)
                        dw.Source.SourceColumnsForPlanning[mds.Column] = new ScenarioFormula() { SourceColumn = mds.Column, DestinationColumn = mds.Column + dw.ScenarioSuffix };

                    DwFactory factory = new DwFactory(txtVersion.Text, dw);
                    factory.OnRowsCopied += (f, copied, total, percent, msg) => BeginInvoke(new Action(() => Message(msg ?? string.Format(Language.AC_FrmScen_msgProcessed, percent + "%"))));
                    Message(Language.AC_FrmScen_msgWait);
                    await factory.CreateFactAsync();
                    created.Add(factory.FactName);
                    Message(string.Format(Language.AC_FrmScen_msgProcessed, factory.FactName));
                }
                lblCreated.Text = Language.AC_FrmScen_lblScenCreated + "\r\n" + string.Join("\r\n", created);
                btnInstall.Enabled = true;
            }
            catch (Exception ex)
            {
                Failed(ex);
                btnCreateDw.Enabled = true;
            }
        }

        /// <summary>
        /// Runs one Analysis Services step; the next step's button opens when it succeeds.
        /// </summary>
        void Step(Action step, Button next)
        {
            UseWaitCursor = true;
            Message(Language.AC_FrmScen_msgWait);
            try
            {
                step();
                Message(string.Format(Language.AC_FrmScen_msgProcessed, olap.ConnectionData.Cube));
                if (next != null)
                    next.Enabled = true;
            }
            catch (Exception ex)
            {
                Failed(ex);
            }
            UseWaitCursor = false;
        }

        void Message(string text)
        {
            lblState.Text = text;
            lstMessages.Items.Add(DateTime.Now.ToString("T") + "  " + text);
        }

        void Failed(Exception ex)
        {
            Message(ex.Message);
            lstMessages.Visible = true;
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
