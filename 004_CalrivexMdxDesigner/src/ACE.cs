using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Designer;
using Calrivex.Lib.WinControls.Editors.Mdx;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Licensing;
using Calrivex.Orion.Q;

namespace Calrivex.MdxDesigner
{
    /// <summary>
    /// State of the MDX Designer add-in shared by its windows: the add-in object the host loaded,
    /// the designer control it shows, the docked panels when Visual Studio docking is used, the
    /// server and database the host has selected, and the licence.
    /// </summary>
    [LicenseProvider(typeof(MdxDesignerLicenseProvider))]
    public static class ACE
    {
        /// <summary>
        /// The add-in object (Connect) the host loaded; null outside a host.
        /// </summary>
        public static object _addInInstance;

        /// <summary>
        /// The designer control shown in the add-in's tool window; owner of its message boxes.
        /// </summary>
        public static ReportDesignerControl analysisAddInInstance;

        /// <summary>
        /// True when the cube browser, element list and MDX editor are single panels docked in the
        /// host (cubeBrowser, elementList, mdxEditor); false when each analysis has its own.
        /// </summary>
        public static bool UseVisualStudioDocking = false;

        public static CubeBrowserControl cubeBrowser;
        public static MdxElementListControl elementList;
        public static MdxEditorControl mdxEditor;

        /// <summary>
        /// Server, database and cube selected in the host (e.g. the object explorer): the
        /// designer's default connection, whose server is taken again when it is empty.
        /// </summary>
        public static string TargetServer;
        public static string TargetDatabase;
        public static string TargetCube;

        /// <summary>
        /// Starts the engine for the designer unless it runs already (commands go to the OLAP
        /// command handler) and gives it the designer's settings: the product read from the call
        /// stack does not name the designer when it runs inside another program.
        /// </summary>
        public static void Start()
        {
            if (!RENDARA.IsInitialzed)
                RENDARA.Start(new OlapCommandHandler(), Notify);

            if (!(RENDARA.Instance.ActiveConfiguration.AppSettings is MDXDesignerSettings))
            {
                RENDARA.Instance.ActiveConfiguration.AppSettings = new MDXDesignerSettings();
                RENDARA.Instance.ActiveConfiguration.AppSettings.Init();
            }
        }

        /// <summary>
        /// Shows the engine's messages and errors (LiteralCommand) over the designer, on its thread.
        /// </summary>
        static void Notify(ISubParticle note)
        {
            LiteralCommand literal = note as LiteralCommand;
            ReportDesignerControl owner = analysisAddInInstance;
            if (literal == null || owner == null)
                return;
            if (owner.InvokeRequired)
            {
                owner.BeginInvoke(new NotificationDelegate(Notify), note);
                return;
            }

            Exception ex = literal.Data as Exception;
            string text = ex != null ? ex.Message : literal.Data != null ? literal.Data.ToString() : literal.Description;
            MessageBox.Show(owner, text, literal.Caption, MessageBoxButtons.OK,
                literal.Description == "OK" ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows the designer in the host's window on a connection to the target server, database
        /// and cube; it becomes the owner of the add-in's messages.
        /// </summary>
        public static ReportDesignerControl CreateDesigner(Control window)
        {
            // Results are read as XMLA: the table is built from an XMLA result's query structure.
            OlapConnectionData connection = new OlapConnectionData(GetTargetServer(), GetTargetDatabase(), TargetCube)
            {
                Caption = TargetCube,
                ExecutionType = OlapDataSourceType.XmlaDataSource
            };
            ReportDesignerControl designer = new ReportDesignerControl(connection, window, null);
            designer.Dock = DockStyle.Fill;
            window.Controls.Add(designer);
            analysisAddInInstance = designer;
            return designer;
        }

        public static string GetTargetServer()
        {
            return TargetServer;
        }

        public static string GetTargetDatabase()
        {
            return TargetDatabase;
        }

        /// <summary>
        /// The licence of the MDX Designer, validated by MdxDesignerLicenseProvider on each read;
        /// null when none is valid.
        /// </summary>
        public static CalrivexLicense ActiveLicence
        {
            get
            {
                License licence;
                LicenseManager.IsValid(typeof(ACE), null, out licence);
                return licence as CalrivexLicense;
            }
        }

        /// <summary>
        /// The designer is active with any valid licence of its own.
        /// </summary>
        public static bool IsFeateureActive(CalrivexLicense licence)
        {
            return licence != null;
        }

        /// <summary>
        /// Opens a new analysis on the given connection in the designer.
        /// </summary>
        public static void NewAnalysis(AnalysisCenterControl acc, IConnectionData connection)
        {
            DocumentFactory df = new DocumentFactory();
            acc.DesignAnalysis((IAnalysisDocumentAC)df.NewAnalysis(connection));
        }

        /// <summary>
        /// Opens a new analysis on a connection chosen in the analysis properties dialog; nothing
        /// happens when it is cancelled.
        /// </summary>
        public static void NewAnalysis(AnalysisCenterControl acc)
        {
            FrmAnalysisProperties frmAP = new FrmAnalysisProperties();
            if (frmAP.ShowDialog(analysisAddInInstance) != DialogResult.OK)
                return;

            acc.DesignAnalysis((IAnalysisDocumentAC)frmAP.Analysis);
        }
    }
}
