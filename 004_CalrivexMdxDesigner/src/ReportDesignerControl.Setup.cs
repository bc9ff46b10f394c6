/*
 * Sets up the MDX report designer control and connects it to an AnalysisCenterControl that fills
 * it. The constructor builds the designer components, then InitiAC creates the analysis center,
 * docks it, subscribes to its analysis events and adds it to the control. The event handlers keep
 * the MDX editor text and the menu state in step with the active or selected analysis. Where the
 * cube browser, element list and editor come from depends on ACE.UseVisualStudioDocking: the
 * shared instances on ACE when it is true, otherwise the ones currently selected inside the
 * analysis center. ApplyTranslations sets the UI texts from the Language resources and can switch
 * the culture first.
 */
namespace Calrivex.MdxDesigner
{
   using Calrivex.i18n;
   using Calrivex.Lib;
   using Calrivex.Lib.Configuration;
   using Calrivex.Lib.Core;
   using Calrivex.Lib.WinControls;
   using Calrivex.Lib.WinControls.Commands;
   using Calrivex.Lib.WinControls.Containers;
   using Calrivex.Lib.WinControls.Designer;
   using Calrivex.Lib.WinControls.Editors.Mdx;
   using Calrivex.Lib.WinControls.Finders;
   using Calrivex.Lib.WinControls.Forms;
   using Calrivex.Lib.CP3;
   using System;
   using System.ComponentModel;
   using System.IO;
   using System.Windows.Forms;
   using C1.Win.C1Command;

   public partial class ReportDesignerControl : UserControl, ITranslatable {

      /// <summary>
      /// A null or empty regionCode keeps the current culture, so the call only refreshes texts.
      /// Any other value replaces Language.Culture before the first resource is read, so every
      /// later lookup in this method uses the new culture. An unknown culture name makes the
      /// CultureInfo constructor throw before any text changes.
      /// </summary>
      public void ApplyTranslations(string regionCode = "") {
         if (!String.IsNullOrEmpty(regionCode)) {
            Calrivex.i18n.Language.Culture = new System.Globalization.CultureInfo(regionCode);
         }

         // Only the tooltip is set here, not the visible text.
         tsApplicationConfiguration.ToolTipText = Language.AC_ACApp_RB_Application_configuration;

         tbDesktop.Text = Language.MDXDsgn_RprtDsgnCtrl_AnlDsktp;
         tbNewOnDefault.Text = Language.MDXDsgn_RprtDsgnCtrl_NwAnlonDfCon;
         tbNew.Text = Language.MDXDsgn_RprtDsgnCtrl_NwAnl;
         tbConnection.Text = Language.MDXDsgn_RprtDsgnCtrl_CfgDefCn;
         tbConfigureAnalysis.Text = Language.MDXDsgn_RprtDsgnCtrl_CfgRpt;

         // These menu items take the same resource keys as the toolbar buttons above, so a key
         // change must be made in both places to keep the menu and toolbar labels matching.
         mitbNewOnDefault.Text = Language.MDXDsgn_RprtDsgnCtrl_NwAnlonDfCon;
         mitbNew.Text = Language.MDXDsgn_RprtDsgnCtrl_NwAnl;
         mitbConnection.Text = Language.MDXDsgn_RprtDsgnCtrl_CfgDefCn;
         mitbConfigureAnalysis.Text = Language.MDXDsgn_RprtDsgnCtrl_CfgRpt;

         mitsDesigner.Text = Language.MDXDsgn_RprtDsgnCtrl_tsDesigner;

         tsFileAndPrint.Text = Language.MDXDsgn_RprtDsgnCtrl_tsFileAndPrint;
         // This button gets its Text and its ToolTipText from two different keys, CfgRpt and
         // CfgAnl, so the label and the hover text can differ.
         tbConfigureAnalysis.ToolTipText = Language.MDXDsgn_RprtDsgnCtrl_CfgAnl;
         tbDesign.Text = Language.MDXDsgn_RprtDsgnCtrl_Design;
         mitbDesign.Text = Language.MDXDsgn_RprtDsgnCtrl_Design;

         tbUndo.Text = Language.MDXDsgn_RprtDsgnCtrl_Undo;

         tbRedo.Text = Language.MDXDsgn_RprtDsgnCtrl_Redo;
         tbOpen.Text = Language.MDXDsgn_RprtDsgnCtrl_opnExAnl;
         mitbOpen.Text = Language.MDXDsgn_RprtDsgnCtrl_opnExAnl;
         tbSave.Text = Language.GLBL_Save;
         mitbSave.Text = Language.GLBL_Save;
         // The SaveTo parent item and its four save targets below each get their own key, separate
         // from the plain Save buttons.
         SaveTo.Text = Language.GLBL_SaveAs;

         saveToDiskToolStripMenuItem.Text = Language.MDXDsgn_RprtDsgnCtrl_SvToDsk;
         saveToRepositoryToolStripMenuItem.Text = Language.MDXDsgn_RprtDsgnCtrl_SvToRepo;
         saveAsStaticToDisk.Text = Language.MDXDsgn_RprtDsgnCtrl_SvStaticDsk;
         saveAsStaticToRepository.Text = Language.MDXDsgn_RprtDsgnCtrl_SvStaticRepo;
         tbRepository.Text = Language.MDXDsgn_RprtDsgnCtrl_OpnRepo;
         mitbRepository.Text = Language.MDXDsgn_RprtDsgnCtrl_OpnRepo;
         tbSaveAll.Text = Language.MDXDsgn_RprtDsgnCtrl_SvAll;
         tbPrint.Text = Language.GLBL_Print;
         mitbPrint.Text = Language.GLBL_Print;
         tbExecute.Text = Language.GLBL_Execute;
         tbDuplicate.Text = Language.MDXDsgn_RprtDsgnCtrl_Dupe;
         tbNewWindow.Text = Language.MDXDsgn_RprtDsgnCtrl_NwWndw;
         tbHelp.Text = Language.MDXDsgn_RprtDsgnCtrl_Help;
         tbAbout.Text = Language.MDXDsgn_RprtDsgnCtrl_About;
         tbAC.Text = Language.MDXDsgn_RprtDsgnCtrl_SttAnlCntr;
         sbFormat.Text = Language.MDXDsgn_RprtDsgnCtrl_ValFrmt;
         misbFormat.Text = Language.MDXDsgn_RprtDsgnCtrl_ValFrmt;
         tbFormatLocal.Text = Language.MDXDsgn_RprtDsgnCtrl_UsRegSet;
         tbFormatLocalShort.Text = Language.MDXDsgn_RprtDsgnCtrl_UsRegSet2;
         tbFormatLocalShortDecimal.Text = Language.MDXDsgn_RprtDsgnCtrl_UsRegSet3;
         tbFormatServer.Text = Language.MDXDsgn_RprtDsgnCtrl_SrvFrmt;
         sbTable.Text = Language.MDXDsgn_RprtDsgnCtrl_TblVw;
         misbTable.Text = Language.MDXDsgn_RprtDsgnCtrl_TblVw;
         tsTableZaSve.Text = Language.MDXDsgn_RprtDsgnCtrl_tsTableZaSve;
         tbTableNormal.Text = Language.MDXDsgn_RprtDsgnCtrl_NrmVw;
         tbTableSum.Text = Language.MDXDsgn_RprtDsgnCtrl_SmRwClmn;
         tbTableSumRows.Text = Language.MDXDsgn_RprtDsgnCtrl_SmRws;
         tbTableSumColumns.Text = Language.MDXDsgn_RprtDsgnCtrl_SmClms;
         tbTablePercentInSeries.Text = Language.MDXDsgn_RprtDsgnCtrl_PrcInSer;
         tbTablePercentInSet.Text = Language.MDXDsgn_RprtDsgnCtrl_PrcInSet;
         tbTableDifference.Text = Language.MDXDsgn_RprtDsgnCtrl_Diff;
         tbTableAvearge.Text = Language.MDXDsgn_RprtDsgnCtrl_Avg;
         tbTableRank.Text = Language.MDXDsgn_RprtDsgnCtrl_Rank;
         tbTableDissipation.Text = Language.MDXDsgn_RprtDsgnCtrl_Dsptn;
         tbTableSubTotals.Text = Language.MDXDsgn_RprtDsgnCtrl_SbTtl;
         tbTableNone.Text = Language.MDXDsgn_RprtDsgnCtrl_None;
         sbTableStyle.Text = Language.MDXDsgn_RprtDsgnCtrl_TblSty;
         tbTableMax.Text = Language.MDXDsgn_RprtDsgnCtrl_MaxValHgh;
         tbTableMin.Text = Language.MDXDsgn_RprtDsgnCtrl_MinVlHgh;
         tbTableHotSpot.Text = Language.MDXDsgn_RprtDsgnCtrl_HtSpt;
         misbTableStyle.Text = Language.MDXDsgn_RprtDsgnCtrl_TblSty;
         misbTableMax.Text = Language.MDXDsgn_RprtDsgnCtrl_MaxValHgh;
         misbTableMin.Text = Language.MDXDsgn_RprtDsgnCtrl_MinVlHgh;
         misbTableHotSpot.Text = Language.MDXDsgn_RprtDsgnCtrl_HtSpt;
         misDisplayMap.Text = Language.FrmAnslysisCenter_Map_Display;
         tsbMap.Text = Language.FrmAnslysisCenter_Map_Display;
         misDisplayInDashboardVertical.Text = Language.FrmAnslysisCenter_Vertical_orientation;
         misDisplayInDashboardHorizontal.Text = Language.FrmAnslysisCenter_Horizontal_orientation;

         sbChart.Text = Language.MDXDsgn_RprtDsgnCtrl_ChrtVw;
         misbChart.Text = Language.MDXDsgn_RprtDsgnCtrl_ChrtVw;

         tsChartZaSve.Text = Language.MDXDsgn_RprtDsgnCtrl_tsGraphZaSve;
         tbChartBar.Text = Language.MDXDsgn_RprtDsgnCtrl_Bar;
         tbChartBarStacked.Text = Language.MDXDsgn_RprtDsgnCtrl_StckBar;
         tbChartLine.Text = Language.MDXDsgn_RprtDsgnCtrl_Line;
         tbChartPie.Text = Language.MDXDsgn_RprtDsgnCtrl_Pie;
         tbChartArea.Text = Language.MDXDsgn_RprtDsgnCtrl_Area;
         tbChartRadar.Text = Language.MDXDsgn_RprtDsgnCtrl_Radar;
         tbChartPolar.Text = Language.MDXDsgn_RprtDsgnCtrl_Polar;
         tbChartNone.Text = Language.MDXDsgn_RprtDsgnCtrl_None;
         sbChartStyle.Text = Language.MDXDsgn_RprtDsgnCtrl_CrtSty;
         sbChartColors.Text = Language.MDXDsgn_RprtDsgnCtrl_CrtClr;

         sbChartLegend.Text = Language.MDXDsgn_RprtDsgnCtrl_CrtLgnd;
         misbChartLegend.Text = Language.MDXDsgn_RprtDsgnCtrl_CrtLgnd;
         // The legend menu repeats one pattern for each of the four sides (North, South, East,
         // West): a side heading, then Auto, Vertical, VerticalVariable, Horizontal and
         // HorizontalVariable items that reuse the same five keys.
         tbChartNorth.Text = Language.MDXDsgn_RprtDsgnCtrl_North;
         tbChartLegend_Auto_North.Text = Language.MDXDsgn_RprtDsgnCtrl_Auto;
         tbChartLegend_Vertical_North.Text = Language.MDXDsgn_RprtDsgnCtrl_Vertical;
         tbChartLegend_VerticalVariable_North.Text = Language.MDXDsgn_RprtDsgnCtrl_VrtVarHgh;
         tbChartLegend_Horizontal_North.Text = Language.MDXDsgn_RprtDsgnCtrl_Horizontal;
         tbChartLegend_HorizontalVariable_North.Text = Language.MDXDsgn_RprtDsgnCtrl_HrzVarWdth;

         tbChartSouth.Text = Language.MDXDsgn_RprtDsgnCtrl_South;
         tbChartLegend_Auto_South.Text = Language.MDXDsgn_RprtDsgnCtrl_Auto;
         tbChartLegend_Vertical_South.Text = Language.MDXDsgn_RprtDsgnCtrl_Vertical;
         tbChartLegend_VerticalVariable_South.Text = Language.MDXDsgn_RprtDsgnCtrl_VrtVarHgh;
         tbChartLegend_Horizontal_South.Text = Language.MDXDsgn_RprtDsgnCtrl_Horizontal;
         tbChartLegend_HorizontalVariable_South.Text = Language.MDXDsgn_RprtDsgnCtrl_HrzVarWdth;

         tbChartEast.Text = Language.MDXDsgn_RprtDsgnCtrl_East;
         tbChartLegend_Auto_East.Text = Language.MDXDsgn_RprtDsgnCtrl_Auto;
         tbChartLegend_Vertical_East.Text = Language.MDXDsgn_RprtDsgnCtrl_Vertical;
         tbChartLegend_VerticalVariable_East.Text = Language.MDXDsgn_RprtDsgnCtrl_VrtVarHgh;
         tbChartLegend_Horizontal_East.Text = Language.MDXDsgn_RprtDsgnCtrl_Horizontal;
         tbChartLegend_HorizontalVariable_East.Text = Language.MDXDsgn_RprtDsgnCtrl_HrzVarWdth;

         tbChartWest.Text = Language.MDXDsgn_RprtDsgnCtrl_West;
         tbChartLegend_Auto_West.Text = Language.MDXDsgn_RprtDsgnCtrl_Auto;
         tbChartLegend_Verical_West.Text = Language.MDXDsgn_RprtDsgnCtrl_Vertical;
         tbChartLegend_VerticalVariable_West.Text = Language.MDXDsgn_RprtDsgnCtrl_VrtVarHgh;
         tbChartLegend_Horizontal_West.Text = Language.MDXDsgn_RprtDsgnCtrl_Horizontal;
         tbChartLegend_HorizontalVariable_West.Text = Language.MDXDsgn_RprtDsgnCtrl_HrzVarWdth;

         // The single legend-off item sits outside the four per-side groups.
         tbChartLegendOff.Text = Language.MDXDsgn_RprtDsgnCtrl_NoLgnd;

         tbChartStacked.Text = Language.MDXDsgn_RprtDsgnCtrl_Stacked;
         tbChartValues.Text = Language.MDXDsgn_RprtDsgnCtrl_ShwVal;
         tbChartMax.Text = Language.MDXDsgn_RprtDsgnCtrl_MaxValHgh;
         tbChartAvg.Text = Language.MDXDsgn_RprtDsgnCtrl_AvgVlHgh;
         tbChartMin.Text = Language.MDXDsgn_RprtDsgnCtrl_MinVlHgh;
         tbChartColumnAsPoint.Text = Language.MDXDsgn_RprtDsgnCtrl_ClmnAsPnt;

         // The menu copies of the chart options take the same keys as their toolbar buttons,
         // except Values, which has no menu counterpart here.
         mitbChartStacked.Text = Language.MDXDsgn_RprtDsgnCtrl_Stacked;
         mitbChartMax.Text = Language.MDXDsgn_RprtDsgnCtrl_MaxValHgh;
         mitbChartAvg.Text = Language.MDXDsgn_RprtDsgnCtrl_AvgVlHgh;
         mitbChartMin.Text = Language.MDXDsgn_RprtDsgnCtrl_MinVlHgh;
         mitbChartColumnAsPoint.Text = Language.MDXDsgn_RprtDsgnCtrl_ClmnAsPnt;

         sbChartTrend.Text = Language.MDXDsgn_RprtDsgnCtrl_Trend;
         misbChartTrend.Text = Language.MDXDsgn_RprtDsgnCtrl_Trend;
         tbChartTrendPoly.Text = Language.MDXDsgn_RprtDsgnCtrl_Ploynom;
         tbChartTrendLog.Text = Language.MDXDsgn_RprtDsgnCtrl_Logarithmic;
         tbChartTrendFourier.Text = Language.MDXDsgn_RprtDsgnCtrl_Fourier;
         tbChartTrendExponent.Text = Language.MDXDsgn_RprtDsgnCtrl_Exponent;
         tbChartTrendMovingAvg.Text = Language.MDXDsgn_RprtDsgnCtrl_MvAvg;
         tbChartTrendPower.Text = Language.MDXDsgn_RprtDsgnCtrl_Power;
         tbChartTrendNone.Text = Language.MDXDsgn_RprtDsgnCtrl_NoTrndLn;
         // Only the tooltip of the trend-periods text box is set, so its Text is left as it is.
         txtChartTrendPeriods.ToolTipText = Language.MDXDsgn_RprtDsgnCtrl_TrndPrd;

         rtTableMerge.Text = Language.MDXDsgn_Merge_Cells;

         // All three MDX editor items get the same string as both Text and ToolTipText.
         rtMdxEditor.Text = Language.MDX_Designer_Edit;
         rtMdxEditorDashBoard.Text = Language.MDX_Designer_Edit;
         rtMdxEditorDocuments.Text = Language.MDX_Designer_Edit;
         rtMdxEditor.ToolTipText = Language.MDX_Designer_Edit;
         rtMdxEditorDashBoard.ToolTipText = Language.MDX_Designer_Edit;
         rtMdxEditorDocuments.ToolTipText = Language.MDX_Designer_Edit;
      }

      /********************************************************************************/
      private void LoadDefaults() {
         // The 'as' cast gives null both when AppSettings is null and when it holds some other
         // settings type, so either case leads to the branch below.
         MDXDesignerSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings;

         if (null == settings) {
            // Create new Settings File, as it is not available
            settings = new MDXDesignerSettings();
            // The default-constructed settings are written through Save; the local variable is not
            // kept after this method returns.
            settings.Save();
         }
      }// LoadDefaults

      /// <summary>
      /// Starts as null. No repository form exists until one is assigned.
      /// </summary>
      private Calrivex.Lib.WinControls.Forms.FrmRepository repoForm = null;

      /// <summary>
      /// The cast runs on every read. A null add-in instance comes back as null, and an object that
      /// does not implement IAnalysisConnect throws InvalidCastException.
      /// </summary>
      private IAnalysisConnect AddInInstance {
         get { return (IAnalysisConnect)ACE._addInInstance; }
      }


      /********************************************************************************/
      private bool ForTesting = true;

      private System.ComponentModel.IContainer components = null;

      /********************************************************************************/
      public ReportDesignerControl() {
         // InitializeComponent must run first, because InitiAC reads tbDesktop.Visible and places
         // the analysis center among the controls created here.
         InitializeComponent();

         InitiAC();
      }


      /********************************************************************************/
      protected override void OnSizeChanged(EventArgs e) {
         // Reading Handle forces the window handle to be created. BeginInvoke throws
         // InvalidOperationException when the control has no handle, so this read must stay before
         // it.
         IntPtr handle = this.Handle;

         // The posted delegate is empty, so this only queues a message on the UI thread.
         this.BeginInvoke((MethodInvoker)delegate {

         });

         // The base call raises SizeChanged after the message has been queued.
         base.OnSizeChanged(e);
      }


      /********************************************************************************/
      public IConnectionData DefaultConnectionData {
         // This is a plain pass-through to the connectionData field, with no validation and no
         // change notification.
         get { return connectionData; }
         set { connectionData = value; }
      }

      /// <summary>
      /// These attributes keep the property out of the property grid and out of designer-generated
      /// code, since the instance is created at run time by InitiAC.
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public AnalysisCenterControl AnalysisCenterControl {
         get { return analysisCenterControl; }
         set { analysisCenterControl = value; }
      }


      /********************************************************************************/
      private void InitiAC() {
         // Each call creates a new analysis center. Calling this a second time would add another
         // control and a second set of event subscriptions.
         analysisCenterControl = new AnalysisCenterControl();

         analysisCenterControl.Dock = DockStyle.Fill;
         // New analyses open as multiple documents by default.
         analysisCenterControl.DefaultDocumentViewMode = DesignerAndEditorEnum.MultipleDocuments;

         // The same flag chooses the shared ACE components in the event handlers below, so the
         // docking type and the component source always follow the same setting.
         if (ACE.UseVisualStudioDocking)
            analysisCenterControl.ContainerDockingType = ContainerDockingTypeEnum.ExternalDocking;
         else
            analysisCenterControl.ContainerDockingType = ContainerDockingTypeEnum.InternalDocking;

         // The three analysis events lead to SyncMenu, and the property and selection events can
         // also refresh the MDX editor.
         analysisCenterControl.OnActiveAnalysisChanged += new ActiveAnalysisChanged(analysisCenterControl_OnActiveAnalysisChanged);
         analysisCenterControl.OnActiveAnalysisPropertyChanged += new ActiveAnalysisPropertyChanged(analysisCenterControl_OnActiveAnalysisPropertyChanged);
         analysisCenterControl.OnSelectedAnalysisChanged += new SelectedAnalysisChanged(analysisCenterControl_OnSelectedAnalysisChanged);
         // The inner control's Load and mouse events are routed to this control's own handlers, so
         // those handlers also fire for the analysis center.
         analysisCenterControl.Load += ReportDesignerControl_Load;
         analysisCenterControl.MouseEnter += ReportDesignerControl_MouseEnter;
         analysisCenterControl.MouseLeave += ReportDesignerControl_MouseLeave;
         

         // It is added after InitializeComponent, and BringToFront moves it to the front of the
         // z-order. WinForms lays out docked controls from back to front, so this Fill control is
         // placed last and takes only the space the docked toolbars leave.
         Controls.Add(analysisCenterControl);
         analysisCenterControl.BringToFront();
         
         // The desktop is shown at start only when the desktop button is visible.
         if (tbDesktop.Visible) {
            analysisCenterControl.ShowDesktop();
         }

         // This brings the menu into line with the initial, empty analysis state.
         SyncMenu();

      }//InitiAC

      /// <summary>
      /// A call from a non-UI thread is marshalled with a blocking Invoke. It refreshes the editor
      /// whatever the property name is, and it does not call SyncMenu. On the UI thread only a
      /// "DataSource" change refreshes the editor, while the menu is synced for every property. An
      /// exception from either path goes to RENDARA.DispatchException.
      /// </summary>
      void analysisCenterControl_OnActiveAnalysisPropertyChanged(IAnalysis activeAnalysis, string property) {
         try {
            if (this.InvokeRequired) {
               this.Invoke((MethodInvoker)delegate {
                  SyncEditor(activeAnalysis);
               });
            } else {
               switch (property) {
                  case "DataSource":
                     SyncEditor(activeAnalysis);
                     break;
               }

               SyncMenu();
            }
         }
         catch (Exception ex) {
            RENDARA.DispatchException(ex, true);
         }
      }


      /// <summary>
      /// The cube browser and element list are refreshed for the newly selected analysis. The
      /// editor is synced here only in Visual Studio docking mode, and the menu is synced
      /// afterwards.
      /// </summary>
      void analysisCenterControl_OnSelectedAnalysisChanged(object sender, IAnalysis selectedAnalysis) {

         try {
            CubeBrowserControl cbc;
            MdxElementListControl elementList;

            if (ACE.UseVisualStudioDocking) {
               cbc = ACE.cubeBrowser;
               elementList = ACE.elementList;
            } else {
               cbc = analysisCenterControl.SelectedCubeBrowser;
               // The direct cast throws InvalidCastException if the selected element list is not
               // an MdxElementListControl. The exception is caught below.
               elementList = (MdxElementListControl)(analysisCenterControl.SelectedElementList);
            }

            if (null != cbc) {
               // The bitwise AND with the complement clears the LocalCube flag, so the structure
               // shows every element type except local cubes.
               cbc.ShowStructure(analysisCenterControl, BrowsabeElemetTypeEnum.All & ~BrowsabeElemetTypeEnum.LocalCube);
            }

            if (null != elementList) {
               // The element list reads analyses from the analysis center, not from a single
               // analysis.
               elementList.AnalysisProvider = analysisCenterControl;
            }

            if (ACE.UseVisualStudioDocking)
               SyncEditor(selectedAnalysis);

         }
         catch (Exception ex) {
            RENDARA.DispatchException(ex, true);
         }
         // SyncMenu sits outside the try, so it still runs after an exception has been dispatched.
         // An exception thrown by SyncMenu itself is not caught here.
         SyncMenu();
      }

      void analysisCenterControl_OnActiveAnalysisChanged(object sender, IAnalysis activeAnalysis) {
         SyncMenu();
      }

      private void SyncEditor(IAnalysis activeAnalysis) {
         // This direct cast throws InvalidCastException if the analysis is not a Report. A null
         // analysis casts to a null report, and the activeAnalysis check below then stops any use
         // of it.
         Report report = (Report)activeAnalysis;

         MdxEditorControl mdxEditor = ACE.UseVisualStudioDocking ? ACE.mdxEditor
                                                                 : (MdxEditorControl)analysisCenterControl.SelectedEditor;

         // The order of the checks matters: activeAnalysis is tested before report.QueryCommand is
         // read, so a null analysis never leads to a member access on null.
         if ((null != mdxEditor) && (null != activeAnalysis) && (null != report.QueryCommand)) {
            // This command is already shown, just return
            if (report.QueryCommand.Code == mdxEditor.Text) {
               return;
            }

            // The editor gets the code through ShowCommand.
            mdxEditor.ShowCommand(report.QueryCommand.Code);
         }
      }
   }
}
