using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.WinControls.Table;

namespace Calrivex.Lib.WinControls.Viewers
{
    /// <summary>
    /// Shows a document as a set of tables: one tab per report of the document (the document
    /// itself when it has no reports), each a table of that report's result. The report of the
    /// selected tab is the selected analysis.
    /// </summary>
    [ToolboxItem(false)]
    public class DocumentViewerControl : UserControl
    {
        private TabControl tabs = new TabControl();
        private IAnalysis activeAnalysis;

        public event SelectedAnalysisChanged OnSelectedAnalysisChanged;
        public event ActiveAnalysisPropertyChanged OnActiveAnalysisPropertyChanged;

        public DocumentViewerControl()
        {
            tabs.Dock = DockStyle.Fill;
            tabs.SelectedIndexChanged += tabs_SelectedIndexChanged;
            Controls.Add(tabs);
        }

        /// <summary>
        /// The document shown; setting it builds one table per report.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysis ActiveAnalysis
        {
            get { return activeAnalysis; }
            set
            {
                if (value == activeAnalysis)
                    return;
                Clear();
                activeAnalysis = value;
                if (activeAnalysis == null)
                    return;
                activeAnalysis.PropertyChanged += activeAnalysis_PropertyChanged;
                List<IAnalysis> reports = new List<IAnalysis>();
                IEnumerable children = activeAnalysis.Reports;
                if (children != null)
                    foreach (object o in children)
                        if (o is IAnalysis && o != activeAnalysis)
                            reports.Add((IAnalysis)o);
                if (reports.Count == 0)
                    reports.Add(activeAnalysis);
                foreach (IAnalysis r in reports)
                {
                    TabPage page = new TabPage(r.Caption ?? r.Name);
                    OlapTableControl table = new OlapTableControl();
                    table.Dock = DockStyle.Fill;
                    page.Controls.Add(table);
                    page.Tag = r;
                    tabs.TabPages.Add(page);
                    table.ActiveAnalysis = r;
                }
            }
        }

        /// <summary>
        /// The report of the selected tab.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysis SelectedAnalysis
        {
            get { return tabs.SelectedTab != null ? (IAnalysis)tabs.SelectedTab.Tag : null; }
            set
            {
                foreach (TabPage p in tabs.TabPages)
                    if (p.Tag == value)
                        tabs.SelectedTab = p;
            }
        }

        /// <summary>
        /// The tables shown, in tab order.
        /// </summary>
        [Browsable(false)]
        public List<OlapTableControl> Tables
        {
            get
            {
                List<OlapTableControl> l = new List<OlapTableControl>();
                foreach (TabPage p in tabs.TabPages)
                    l.Add((OlapTableControl)p.Controls[0]);
                return l;
            }
        }

        /// <summary>
        /// Drops the document and its tables.
        /// </summary>
        public void Clear()
        {
            if (activeAnalysis != null)
                activeAnalysis.PropertyChanged -= activeAnalysis_PropertyChanged;
            activeAnalysis = null;
            foreach (TabPage p in tabs.TabPages)
            {
                OlapTableControl t = (OlapTableControl)p.Controls[0];
                t.ActiveAnalysis = null;
                t.Dispose();
            }
            tabs.TabPages.Clear();
        }

        private void tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (OnSelectedAnalysisChanged != null)
                OnSelectedAnalysisChanged(this, SelectedAnalysis);
        }

        private void activeAnalysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (OnActiveAnalysisPropertyChanged != null && sender is IAnalysis)
                OnActiveAnalysisPropertyChanged((IAnalysis)sender, e.PropertyName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Clear();
            base.Dispose(disposing);
        }
    }
}
