using System;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// The connection a connection editor callback is about.
    /// </summary>
    public class ConnectionStringEditorEventArgs : EventArgs
    {
        public ConnectionStringEditorEventArgs(IConnectionData connectionData)
        {
            ConnectionData = connectionData;
        }

        public IConnectionData ConnectionData { get; set; }
    }
}
