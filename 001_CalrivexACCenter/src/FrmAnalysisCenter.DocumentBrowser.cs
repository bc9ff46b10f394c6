using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Calrivex.i18n;
using Calrivex.Lib.WinControls.DocumentBrowser;
using ElementHost = System.Windows.Forms.Integration.ElementHost;

namespace Calrivex.AC.Center
{
    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        /// <summary>
        /// The "Opened documents" panel's browser, a DocumentBrowserHost; null where WPF is absent.
        /// It is held as an object so that the window's own type names no WPF type and loads
        /// without WPF's assemblies (Mono).
        /// </summary>
        private object documentBrowser;

        /// <summary>
        /// Puts the WPF document browser into the "Opened documents" panel. Where WPF's assemblies
        /// can't be loaded (Mono has no WPF and no WindowsFormsIntegration), the panel stays empty.
        /// </summary>
        private void CreateDocumentBrowser()
        {
            try
            {
                documentBrowser = NewDocumentBrowser(this.c1NavBarPanel1);
            }
            catch (TypeLoadException)
            {
            }
            catch (FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Compiled only when called, so a missing WPF type fails the call inside
        /// CreateDocumentBrowser's guard and not the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object NewDocumentBrowser(Control panel)
        {
            return new DocumentBrowserHost(panel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDocumentBrowserText()
        {
            ((DocumentBrowserHost)documentBrowser).elementHost1.Text = "elementHost1";
        }
    }

    /// <summary>
    /// The WPF DocumentBrowserControl hosted in an ElementHost, as the window's designer made them.
    /// </summary>
    internal class DocumentBrowserHost
    {
        internal ElementHost elementHost1;
        internal DocumentBrowserControl documentBrowserControl1;

        internal DocumentBrowserHost(Control panel)
        {
            this.elementHost1 = new ElementHost();
            this.documentBrowserControl1 = new DocumentBrowserControl();
            panel.Controls.Add(this.elementHost1);
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(199, 318);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.documentBrowserControl1;
        }
    }
}
