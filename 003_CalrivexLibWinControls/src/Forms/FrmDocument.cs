using System;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// A window of its own for one document: it holds an AnalysisViewerControl and is the document
    /// window the viewer's commands and parameters are addressed to.
    /// </summary>
    public class FrmDocument : Form, IDocumentWindow
    {
        private AnalysisViewerControl viewer;

        public FrmDocument(NewWindowDelegate newWindow, IAnalysisDocumentAC document)
        {
            ClientSize = new Size(800, 600);
            viewer = new AnalysisViewerControl(newWindow, document) { Dock = DockStyle.Fill };
            Controls.Add(viewer);
        }

        public AnalysisViewerControl Viewer
        {
            get { return viewer; }
        }

        /// <summary>
        /// Applies a changed parameter value to the document shown.
        /// </summary>
        public void ChangeParameter(IQueryParameter parameter)
        {
            viewer.ChangeParameter(parameter);
        }

        public void SetCaption(string c)
        {
            Text = c;
            viewer.SetCaption(c);
        }

        public void Clear() { viewer.Clear(); }
        public void CreateLayout(ILayout iLayout) { viewer.CreateLayout(iLayout); }
        public void ExecuteCommand(IExecutableCommand command) { viewer.ExecuteCommand(command); }
        public IExecutableCommand SaveCommand { get { return viewer.SaveCommand; } set { viewer.SaveCommand = value; } }
        public IExecutableCommand LoadCommand { get { return viewer.LoadCommand; } set { viewer.LoadCommand = value; } }
        public IExecutableCommand DeleteCommand { get { return viewer.DeleteCommand; } set { viewer.DeleteCommand = value; } }
        public IExecutableObject Executable { get { return viewer.Executable; } set { viewer.Executable = value; } }
        public IExecutableObjectCollection Find(string key) { return viewer.Find(key); }
        string ISubParticle.Key { get { return ((IDocumentWindow)viewer).Key; } set { ((IDocumentWindow)viewer).Key = value; } }
        string ISubParticle.Caption { get { return ((IDocumentWindow)viewer).Caption; } set { ((IDocumentWindow)viewer).Caption = value; } }
        string ISubParticle.Description { get { return ((IDocumentWindow)viewer).Description; } set { ((IDocumentWindow)viewer).Description = value; } }
        IPID IOID.Identification { get { return ((IDocumentWindow)viewer).Identification; } set { ((IDocumentWindow)viewer).Identification = value; } }
        void IExecuteProvider.Execute() { ((IDocumentWindow)viewer).Execute(); }
    }
}
