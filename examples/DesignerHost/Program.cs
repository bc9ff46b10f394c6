using System;
using System.Windows.Forms;
using Calrivex.MdxDesigner;

namespace Calrivex.Examples
{
    /// <summary>
    /// Shows ReportDesignerControl in a window on the sample cube of the OLAP stand-in, as the
    /// add-in's tool window shows it in Visual Studio / SSMS (the host names the server, database
    /// and cube it has selected). The server's address is the first argument, else
    /// CALRIVEX_OLAP_URL, else http://127.0.0.1:18731/xmla.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ACE.TargetServer = args.Length > 0 ? args[0]
                : Environment.GetEnvironmentVariable("CALRIVEX_OLAP_URL") ?? "http://127.0.0.1:18731/xmla";
            ACE.TargetDatabase = "Sample";
            ACE.TargetCube = "Sales";

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // As the add-in: the designer opens only with a valid licence.
            if (!ACE.CheckLicence())
                return;
            ACE.Start();

            Form window = new Form() { Text = "MDX Designer", Width = 1024, Height = 720 };
            ACE.CreateDesigner(window);
            Application.Run(window);
        }
    }
}
