using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Layout;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Viewers
{
    /// <summary>
    /// The canvas of a document tab: pages of analysis viewers. The first page (the primary
    /// viewer) shows the document; AddPage opens further pages (previews, drill results). The
    /// viewer of the selected page takes the commands, and its analyses are the canvas's active
    /// and selected analysis.
    /// </summary>
    [ToolboxItem(false)]
    public class AnalysisCanvasControl : UserControl, IDocumentWindow, IAnalysisProvider, INewDocumentWindowProvider
    {
        private TabControl pages = new TabControl();
        private List<AnalysisViewerControl> viewers = new List<AnalysisViewerControl>();
        private NewWindowDelegate newWindow;
        private int createdPages;
        private IPID identification = new PID();
        private string key;
        private string description;

        public event ActiveAnalysisChanged OnActiveAnalysisChanged;
        public event SelectedAnalysisChanged OnSelectedAnalysisChanged;
        public event ActiveAnalysisPropertyChanged OnActiveAnalysisPropertyChanged;

        public AnalysisCanvasControl()
        {
            pages.Dock = DockStyle.Fill;
            pages.SelectedIndexChanged += pages_SelectedIndexChanged;
            Controls.Add(pages);
            AddPage(string.Empty, true);
        }

        /// <summary>
        /// Opens a page with a new viewer, optionally selecting it.
        /// </summary>
        public AnalysisViewerControl AddPage(string caption, bool select)
        {
            AnalysisViewerControl viewer = new AnalysisViewerControl(newWindow);
            viewer.Dock = DockStyle.Fill;
            viewer.OnActiveAnalysisChanged += viewer_OnActiveAnalysisChanged;
            viewer.OnSelectedAnalysisChanged += viewer_OnSelectedAnalysisChanged;
            viewer.OnActiveAnalysisPropertyChanged += viewer_OnActiveAnalysisPropertyChanged;
            TabPage page = new TabPage(caption);
            page.Controls.Add(viewer);
            pages.TabPages.Add(page);
            viewers.Add(viewer);
            createdPages++;
            if (select)
                pages.SelectedTab = page;
            return viewer;
        }

        /// <summary>
        /// How many pages were opened so far (the primary one included).
        /// </summary>
        [Browsable(false)]
        public int CreatedPages
        {
            get { return createdPages; }
        }

        /// <summary>
        /// The viewer of the first page, which shows the document.
        /// </summary>
        [Browsable(false)]
        public AnalysisViewerControl PrimaryViewer
        {
            get { return viewers.Count > 0 ? viewers[0] : null; }
        }

        /// <summary>
        /// The viewer of the selected page.
        /// </summary>
        [Browsable(false)]
        public AnalysisViewerControl SelectedViewer
        {
            get
            {
                int i = pages.SelectedIndex;
                return i >= 0 && i < viewers.Count ? viewers[i] : PrimaryViewer;
            }
        }

        [Browsable(false)]
        public IEnumerable<AnalysisViewerControl> Viewers
        {
            get { return viewers; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysis ActiveAnalysis
        {
            get { return SelectedViewer != null ? SelectedViewer.ActiveAnalysis : null; }
            set { SelectedViewer.ActiveAnalysis = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysis SelectedAnalysis
        {
            get { return SelectedViewer != null ? SelectedViewer.SelectedAnalysis : null; }
            set { SelectedViewer.SelectedAnalysis = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NewWindowDelegate NewWindow
        {
            get { return newWindow; }
            set
            {
                newWindow = value;
                foreach (AnalysisViewerControl v in viewers)
                    v.NewWindow = value;
            }
        }

        private void pages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (OnSelectedAnalysisChanged != null)
                OnSelectedAnalysisChanged(this, SelectedAnalysis);
        }

        private void viewer_OnActiveAnalysisChanged(object sender, IAnalysis analysis)
        {
            if (sender is AnalysisViewerControl)
                SetPageCaption((AnalysisViewerControl)sender, analysis);
            if (OnActiveAnalysisChanged != null)
                OnActiveAnalysisChanged(sender, analysis);
        }

        private void viewer_OnSelectedAnalysisChanged(object sender, IAnalysis analysis)
        {
            if (OnSelectedAnalysisChanged != null)
                OnSelectedAnalysisChanged(sender, analysis);
        }

        private void viewer_OnActiveAnalysisPropertyChanged(IAnalysis analysis, string property)
        {
            if (OnActiveAnalysisPropertyChanged != null)
                OnActiveAnalysisPropertyChanged(analysis, property);
        }

        /// <summary>
        /// A page without a caption takes its analysis's caption.
        /// </summary>
        private void SetPageCaption(AnalysisViewerControl viewer, IAnalysis analysis)
        {
            int i = viewers.IndexOf(viewer);
            if (i < 0 || analysis == null || !string.IsNullOrEmpty(pages.TabPages[i].Text))
                return;
            pages.TabPages[i].Text = analysis.Caption;
        }

        #region IDocumentWindow

        public void SetCaption(string c)
        {
            Text = c;
            if (SelectedViewer != null)
                SelectedViewer.SetCaption(c);
        }

        /// <summary>
        /// Empties the primary viewer and closes the other pages.
        /// </summary>
        public void Clear()
        {
            while (viewers.Count > 1)
            {
                AnalysisViewerControl v = viewers[viewers.Count - 1];
                viewers.RemoveAt(viewers.Count - 1);
                pages.TabPages.RemoveAt(pages.TabPages.Count - 1);
                v.Dispose();
            }
            if (PrimaryViewer != null)
                PrimaryViewer.Clear();
        }

        public void CreateLayout(ILayout iLayout)
        {
            SelectedViewer.CreateLayout(iLayout);
        }

        public void ExecuteCommand(IExecutableCommand command)
        {
            SelectedViewer.ExecuteCommand(command);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IExecutableCommand SaveCommand
        {
            get { return SelectedViewer.SaveCommand; }
            set { SelectedViewer.SaveCommand = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IExecutableCommand LoadCommand
        {
            get { return SelectedViewer.LoadCommand; }
            set { SelectedViewer.LoadCommand = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IExecutableCommand DeleteCommand
        {
            get { return SelectedViewer.DeleteCommand; }
            set { SelectedViewer.DeleteCommand = value; }
        }

        #endregion

        #region IExecutableProvider

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IExecutableObject Executable
        {
            get { return SelectedViewer.Executable; }
            set { SelectedViewer.Executable = value; }
        }

        /// <summary>
        /// The analyses with the key, in any page.
        /// </summary>
        public IExecutableObjectCollection Find(string key)
        {
            ExecutableObjectCollection result = new ExecutableObjectCollection();
            foreach (AnalysisViewerControl v in viewers)
                foreach (IExecutableObject o in v.Find(key))
                    if (!result.Contains(o))
                        result.Add(o);
            return result;
        }

        public void Execute()
        {
            SelectedViewer.Execute();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Caption
        {
            get { return ActiveAnalysis != null ? ActiveAnalysis.Caption : Text; }
            set
            {
                if (ActiveAnalysis != null)
                    ActiveAnalysis.Caption = value;
                Text = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPID Identification
        {
            get { return identification; }
            set { identification = value; }
        }

        #endregion
    }
}
