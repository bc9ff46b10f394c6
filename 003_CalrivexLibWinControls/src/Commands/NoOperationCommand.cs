/*
 * Is a command that does nothing: Execute ignores its argument and returns null, and its key,
 * caption and description are all cleared to null.
 */
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Calrivex.Lib.WinControls.Commands
{
    public class NoOperationCommand : CommandBase
    {
        public NoOperationCommand() : base()
        {
            this.Caption = this.Key = this.Description = null;
        }

        public override object Execute(object args)
        {
            return null;
        }
    }
}
