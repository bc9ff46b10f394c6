/*
 * Saves the analysis behind Target to a file the user picks in a save dialog. It first resolves
 * the analysis from Target, builds the dialog filter from the export type and fills the folder and
 * name from the document's stored location. The chosen path is recorded on the document
 * configuration. Paths ending in .analysis go through Poly.Save. Any other extension is written by
 * ExcelWriter, together with mini-graph images taken from the table controls, and the written file
 * is then started as a process. The outcome is reported through CommandStatus rather than through
 * the return value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using C1.Win.C1FlexGrid;

using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.i18n;
using Calrivex.Lib.WinControls.Chart.Mini;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Lib.WinControls.Table;
using Calrivex.Lib.WinControls.Chart;
using Calrivex.Meta.Document;
using Calrivex.Orion.Documents;
using Calrivex.Orion;


namespace Calrivex.Lib.WinControls.Commands
{
    public class ExportCommand : CommandBase
    {
        /// <summary>
        /// The value only selects the save-dialog filter; Any, the default, offers the report
        /// format and both Excel formats.
        /// </summary>
        public enum ExportTypeEnum
        {
            CubePlayer3 = 0,
            Excel = 1,
            Any = 99
        }
        /// <summary>
        /// When true, a Report saved as .analysis is written with ReportType Static, and its own
        /// type is put back after the save.
        /// </summary>
        bool SaveAsStatic;
        ExportTypeEnum exportType = ExportTypeEnum.Any;
        IDocumentWindow saveProvider;

        public ExportCommand() 
        {
            this.Key = "ExportCommand";
            this.Caption = String.Format("{0}...", Language.GLBL_SaveAs);
            this.Description = String.Format("{0}...", Language.GLBL_SaveAs);
        }

        public ExportCommand(IDocumentWindow saveProvider, ExportTypeEnum type) : this()
        {
            // The window is stored as Target, and Execute resolves the analysis from that Target.
            this.Target = this.saveProvider = saveProvider;
            this.exportType = type;
        }

        public ExportCommand(IDocumentWindow saveProvider, ExportTypeEnum type, bool saveAsStatic)
            : this()
        {
            this.Target = this.saveProvider = saveProvider;
            this.exportType = type;
            this.SaveAsStatic = saveAsStatic;
        }

        public ExportTypeEnum ExportType
        {
            set { exportType = value; }
            get { return exportType; }
        }

        /// <summary>
        /// args is ignored and null is returned; CommandStatus ends as Aborted on cancel, Executed
        /// on success or Error on an exception.
        /// </summary>
        public override object Execute(object args) {
            IAnalysis analysis;
            // A Report is used directly and a DashBoard gives its selected report; any other
            // Target must implement IAnalysisProvider, or the cast throws.
            if (this.Target is Report) analysis = ((Report)this.Target);
            else if (this.Target is DashBoard) analysis = ((DashBoard)this.Target).SelectedReport;
            else analysis = ((IAnalysisProvider)this.Target).ActiveAnalysis;

            String filter;
            switch (exportType) {
                // The default branch covers Any and any value outside the enum.
                default:filter = "Analysis Center report|*.analysis|MS Excel 2007 files|*.xlsx|MS Excel 2003 files|*.xls"; break;
                case ExportTypeEnum.Excel: filter = "MS Excel 2007 files|*.xlsx|MS Excel 2003 files|*.xls"; break;
                case ExportTypeEnum.CubePlayer3: filter = "Analysis Center report|*.analysis"; break;
            }

            SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.Filter = filter;
            if (((IAnalysisDocumentAC)analysis).DocumentConfiguration!=null) {
                if (((IAnalysisDocumentAC)analysis).DocumentConfiguration.Location != null) {
                    // Example: a stored location ending in Sales.analysis opens the dialog in that
                    // folder with the name Sales, since the extension's length is cut from the
                    // file name.
                    FileInfo locationFileInfo = new FileInfo(((IAnalysisDocumentAC)analysis).DocumentConfiguration.Location);
                    dialog.InitialDirectory = locationFileInfo.Directory.FullName;
                    dialog.FileName = locationFileInfo.Name.Substring(0, locationFileInfo.Name.Length - locationFileInfo.Extension.Length);
                }
            } else {
                ((IAnalysisDocumentAC)analysis).DocumentConfiguration = new DocumentConfiguration();
                // With no configuration, a new one is attached so that the location can be
                // assigned later, and the caption becomes the suggested name.
                dialog.FileName = ((ISubParticle)analysis).Caption;
            }
            dialog.AddExtension = true;
            
            // On cancel nothing is written, but a configuration created above stays on the
            // document.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                this.CommandStatus = CommandStatusEnum.Aborted;
                return null;
            }

            try
            {
                // The path is stored on the configuration before writing, so it stays there even
                // if the write fails.
                String fileName = dialog.FileName;
                ((IAnalysisDocumentAC)analysis).DocumentConfiguration.LocationType = Objects.LocationTypeEnum.Disk;
                ((IAnalysisDocumentAC)analysis).DocumentConfiguration.Location = fileName;


                // The check ignores case through ToLower; every other extension, .xlsx and .xls
                // included, takes the Excel branch.
                if (fileName.ToLower().EndsWith(".analysis"))
                {
                    if (SaveAsStatic)
                    {
                        if (analysis is Report)
                        {
                            // Static applies only for the duration of the save call.
                            ReportTypeEnum originalType = ((Report)analysis).ReportType;
                            ((Report)analysis).ReportType = ReportTypeEnum.Static;
                            Poly.Save(analysis, fileName);
                            ((Report)analysis).ReportType = originalType;
                        }
                    }
                    else
                        Poly.Save(analysis, fileName);
                }
                else
                {
                    var ew = new ExcelWriter();
                    if (analysis is Report) {

                        // This assumes Target is an AnalysisCanvasControl whose selected viewer
                        // holds a ReportViewerControl; any other shape throws and ends as Error.
                        OlapTableControl table = ((this.Target as AnalysisCanvasControl).SelectedViewer.SelectedViewer as ReportViewerControl).Table;
                        // Without mini-graph renderers the document is written alone; otherwise
                        // each renderer's buffered image is mapped to its cell range, and a
                        // repeated image makes Dictionary.Add throw.
                        if ((table.MiniGraph == null) || (table.MiniGraph.Renderers.Count < 1)) ew.WriteToFile((IPlayerDocument)analysis, fileName);
                        else
                        {
                            Dictionary<Image, CellRange> graphs = new Dictionary<Image, CellRange>();
                            foreach (IChartRenderer renderer in table.MiniGraph.Renderers)
                                graphs.Add(((IChartRenderer)renderer).BufferedImage, ((IChartRenderer)renderer).RelevantCellRange);
                            Dictionary<C1FlexGrid, Dictionary<Image, CellRange>> imagesForExport = new Dictionary<C1FlexGrid, Dictionary<Image, CellRange>>();
                            imagesForExport[(C1FlexGrid)table] = graphs;
                            ew.WriteToFile((C1FlexGrid)table, (IPlayerDocument)analysis, fileName, graphs);
                        }
                    }
                    else if (analysis is Calrivex.Lib.CP3.DashBoard)
                    {
                        // Every control in the primary viewer is cast to ReportViewerControl; each
                        // table gets its own image map, empty when it has no renderers.
                        AnalysisCanvasControl control = this.Target as AnalysisCanvasControl;
                        SortedList<string, IOlapControl> controls = control.PrimaryViewer.ReportControls;
                        Dictionary<C1FlexGrid, Dictionary<Image, CellRange>> imagesForExport = new Dictionary<C1FlexGrid, Dictionary<Image, CellRange>>();
                        foreach (ReportViewerControl vControl in controls.Values)
                        {
                            Dictionary<Image, CellRange> graphs = new Dictionary<Image, CellRange>();
                            OlapTableControl table = vControl.Table;
                            if ((table.MiniGraph != null) && (table.MiniGraph.Renderers.Count > 0))
                            {
                                foreach (IChartRenderer renderer in table.MiniGraph.Renderers)
                                    graphs.Add(((IChartRenderer)renderer).BufferedImage, ((IChartRenderer)renderer).RelevantCellRange);
                            }
                            // The table's Tag is set to its active analysis before all tables go
                            // to the writer in a single call.
                            imagesForExport[(C1FlexGrid)table] = graphs;
                            ((Control)table).Tag = table.ActiveAnalysis;
                        }
                        ew.WriteToFile((IPlayerDocument)analysis, fileName, imagesForExport);
                    }
                    // Starts a process using the written file's path as its file name; this runs
                    // only for Excel output.
                    Process p = new Process( );
                    p.StartInfo.FileName = fileName;
                    p.EnableRaisingEvents = false;
                    p.Start();
                }
                // Reached only if saving and writing threw nothing.
                this.CommandStatus = CommandStatusEnum.Executed;
            }
            catch (Exception ex)
            {
                // Errors are dispatched to the exception handler rather than thrown, and the
                // command ends as Error.
                RENDARA.DispatchException(ex, true);
                this.CommandStatus = CommandStatusEnum.Error;
            }
            return null;
        }
    }
}
