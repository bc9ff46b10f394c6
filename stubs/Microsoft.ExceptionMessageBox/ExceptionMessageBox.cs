// Stand-in for Microsoft.SqlServer.MessageBox.ExceptionMessageBox: shows an exception's message,
// and the messages of the exceptions inside it, in a WinForms message box.
using System;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.SqlServer.MessageBox
{
    public class ExceptionMessageBox
    {
        private readonly Exception exception;

        public ExceptionMessageBox(Exception exception)
        {
            this.exception = exception;
            Caption = Application.ProductName;
        }

        public string Caption { get; set; }

        /// <summary>The exception's message followed by those of its inner exceptions.</summary>
        public string Message
        {
            get
            {
                StringBuilder text = new StringBuilder();
                for (Exception ex = exception; ex != null; ex = ex.InnerException)
                {
                    if (text.Length > 0)
                        text.AppendLine();
                    text.Append(ex.Message);
                }
                return text.ToString();
            }
        }

        public DialogResult Show(IWin32Window owner)
        {
            return System.Windows.Forms.MessageBox.Show(owner, Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
