using System;
using System.Windows.Forms;
using Calrivex.Lib.Olap;
using Calrivex.MdxDesigner;

namespace Calrivex.Examples
{
    /// <summary>
    /// Shows ReportDesignerControl in a window on the sample cube of the OLAP stand-in, as the
    /// add-in's tool window shows it in Visual Studio / SSMS. The server's address is the first
    /// argument, else CALRIVEX_OLAP_URL, else http://127.0.0.1:18731/xmla.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0]
                : Environment.GetEnvironmentVariable("CALRIVEX_OLAP_URL") ?? "http://127.0.0.1:18731/xmla";

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ACE.Start();

            Form window = new Form() { Text = "MDX Designer", Width = 1024, Height = 720 };
            ReportDesignerControl designer = new ReportDesignerControl(
                new OlapConnectionData(url, "Sample", "Sales") { Caption = "Sample" }, window, null);
            designer.Dock = DockStyle.Fill;
            window.Controls.Add(designer);
            ACE.analysisAddInInstance = designer;

            Application.Run(window);
        }
    }
}
