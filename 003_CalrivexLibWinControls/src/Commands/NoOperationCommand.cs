using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.WinControls.Controls;
using Calrivex.Lib.Query;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Calrivex.Lib.WinControls.Commands
{
    /// <summary>
    /// Placeholder command whose key, caption and description are all null.
    /// </summary>
    public class NoOperationCommand : CommandBase
    {
        public NoOperationCommand() : base()
        {
            this.Caption = this.Key = this.Description = null;
        }
    }
}
