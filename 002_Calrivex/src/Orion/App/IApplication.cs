/*
 * Application root particle holding configuration, extensions, data-source connections and an
 * owner window, with ShowWindow for displaying a form.
 */
using System.Windows.Forms;
using Calrivex.Lib.Core;

namespace Calrivex.Orion.App {
    public interface IApplication : IParticle {
        IApplicationConfiguration Configuration { get; set; }
        ApplicationExtensions Extensions { get; set; }
        DataSources Connections { get; set; }
        IWin32Window UserInterface { get; set; }

        void ShowWindow(Form f);
    }
}
