using System;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;

namespace Calrivex.MdxDesigner
{
    /// <summary>
    /// The add-in object as the designer holds it (ACE._addInInstance).
    /// </summary>
    public interface IAnalysisConnect
    {
    }

    /// <summary>
    /// The add-in object Visual Studio / SQL Server Management Studio load: on connection it checks
    /// the licence, starts the engine and shows ReportDesignerControl in a tool window on the
    /// connection to the server the host has selected.
    /// </summary>
    public class Connect : IDTExtensibility2, IAnalysisConnect
    {
        const string ToolWindowGuid = "{6A0E2C4B-6B6E-4B8A-9F0D-3C1D2B7E5A41}";

        Window toolWindow;
        ReportDesignerControl designer;

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            ACE._addInInstance = this;
            ActionsHandler.DTE = (DTE2)application;
            ActionsHandler.CalrivexAddInInstance = (AddIn)addInInst;

            if (!ACE.CheckLicence())
                return;

            ACE.Start();

            // The tool window holds a plain control, the window the designer docks in.
            object container = null;
            toolWindow = ((Windows2)ActionsHandler.DTE.Windows).CreateToolWindow2(ActionsHandler.CalrivexAddInInstance,
                typeof(UserControl).Assembly.Location, typeof(UserControl).FullName, "MDX Designer", ToolWindowGuid, ref container);
            designer = ACE.CreateDesigner((Control)container);
            toolWindow.Visible = true;
        }

        public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
        {
            if (designer != null)
                designer.InvokeMethod(ActionsForInvoke.ADDIN_EXIT.ToString(), null);
            if (toolWindow != null)
                toolWindow.Close(vsSaveChanges.vsSaveChangesNo);
            ACE._addInInstance = null;
            ACE.analysisAddInInstance = null;
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }
    }
}
