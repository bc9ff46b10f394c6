/*
 * An ExecuteCommand for running a given executable again. It copies the executable's key and
 * identification key onto itself, and OlapCommandHandler sends it down the same Execute path as an
 * ExecuteCommand.
 */
using System;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Commands
{
    public class RequeryCommand : ExecuteCommand
    {
        #region Constructors

        public RequeryCommand()
            : base()
        {
            Key = "RequeryCommand";
            Caption = i18n.Language.WINCTRL_reqCom_Capt;
            Description = i18n.Language.WINCTRL_reqCom_Des;
        }

        public RequeryCommand(IExecutableObject exe)
            : this()
        {
            // The executable must be non-null, since its keys are read next.
            executable = exe;
            this.Key = exe.Key;
            this.Identification.Key = exe.Identification.Key;
        }

        public RequeryCommand(IExecutableObject exe, Object target)
            : this(exe)
        {
            this.target = target;
        }
        #endregion Constructors
    }
}
