/*
 * WPF user control whose code-behind builds its layout from the paired XAML and keeps a
 * document-window list field that starts out null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.DocumentBrowser
{
    /// <summary>
    /// DocumentBrowserControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DocumentBrowserControl : UserControl
    {
        private IList<IDocumentWindow> documentViewers = null;

        public DocumentBrowserControl()
        {
            // Loads the XAML-defined elements, so it must run before any named element is used.
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
