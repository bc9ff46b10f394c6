/*
 * Handler that is also a list of child handlers and returns a Boolean for each command it is
 * given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calrivex.Lib.Extensions
{
    public interface ICommandHandler : IList<ICommandHandler>
    {
        Boolean HandleCommand(IExecutableCommand cmd);
    }
}
