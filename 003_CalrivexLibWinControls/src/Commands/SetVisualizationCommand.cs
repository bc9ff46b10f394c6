/*
 * Switches a report's visualization mode to the Mode it carries. OlapCommandHandler runs it at its
 * target rather than as a query, and Execute ignores its argument and returns null.
 */
using System;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Core;


namespace Calrivex.Lib.WinControls.Commands
{
    /// <summary>
    /// Without an access modifier this class is internal to its assembly.
    /// </summary>
    class SetVisualizationCommand : ExecuteCommand
    {
        public VisualizationModeEnum Mode;

        #region Constructors
        public SetVisualizationCommand()
            : base()
        {
            Key = "SetVisualizationCommand";
            Caption = i18n.Language.WINCTRL_SetVisCom_Capt;
            Description = i18n.Language.WINCTRL_SetVisCom_Des;
        }

        public SetVisualizationCommand(IExecutableObject exe, VisualizationModeEnum newMode, string caption)
            : this()
        {
            executable = exe;
            this.Key = exe.Key;
            this.Identification.Key = exe.Identification.Key;
            this.Caption = caption;
            Mode = newMode;
        }
        #endregion Constructors

        public override object Execute(Object args)
        {
            Execute();
            return null;
        }

        /// <summary>
        /// changes visualization of Report
        /// </summary>
        public void Execute()
        {
            // The executable must be a concrete Report, since the cast throws for any other type.
            Report r = (Report)executable;
            r.Mode = this.Mode;
        }
    }
}
