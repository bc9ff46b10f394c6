using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace Calrivex.Lib.WinControls.Editors.Mdx {
    internal class MdxEditorBase : SyntaxEditor { 
        /// <summary>
        /// Sets editor text.
        /// </summary>
        /// <param name="newText"></param>
        internal void SetText(string newText) {

            if (InvokeRequired) {
                Action<string> method = new Action<string>(SetText);
                // Invoke blocks until the UI thread reruns SetText, which then takes the direct
                // branch.
                Invoke(method, new object[] { newText });
            } else {
                Text = newText;
            }
            
        }    
    }
}
