/*
 * Changes a report's chart settings. The sign of GraphType selects stacked (negative) or not, and
 * its absolute value is stored as the graph type in the executable's GraphSettings configuration.
 * Initialize enables the command only while the report is in Pie or Bar mode.
 */
using System;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.WinControls.Commands
{
    public class SetGraphTypeCommand : ExecuteCommand, IInitializationProvider
    {
        IReport report;

        public int GraphType;

        private bool isInitialized = false;

        #region Constructors
        public SetGraphTypeCommand() : base()
        {
            Key = "SetGraphTypeCommand";
            Caption = i18n.Language.WINCTRL_SetGrphCom_Capt;
            Description = i18n.Language.WINCTRL_SetGrphCom_Des;
        }

        public SetGraphTypeCommand(IExecutableObject exe, int graphType, string caption)
            : this()
        {
            executable = exe;
            report = (IReport)exe;
            Key = exe.Key;
            this.Identification.Key = exe.Identification.Key;
            this.Caption = caption;
            GraphType = graphType;
        }
        #endregion Constructors

        public override object Execute(Object args)
        {
            Execute();
            return null;
        }

        public void Execute()
        {
            // Examples: -3 stores GraphType 3 with ShowStacked true, 3 stores 3 with ShowStacked
            // false, and 0 is not stacked. int.MinValue makes Math.Abs throw an OverflowException.
            int g = Math.Abs(GraphType);   // get the enum value of the graph, direction (stacked/clustered) is handled by the home screen

            // The executable must be an ISettingsProvider whose settings hold a GraphSettings
            // entry.
            IGenericConfiguration settings = ((ISettingsProvider)executable).Settings.GetValue<IGenericConfiguration>("GraphSettings");
            settings.SetValue("ShowStacked", GraphType < 0);
            settings.SetValue("GraphType", g);
        }

        /// <summary>
        /// The new modifier hides the base Initialize, so only calls through a SetGraphTypeCommand
        /// reference reach this check; the argument is ignored. The report is set only by the
        /// three-argument constructor.
        /// </summary>
        public new void Initialize(Object target)
        {
            if (report.Mode == VisualizationModeEnum.Pie || report.Mode == VisualizationModeEnum.Bar)
                base.CommandStatus = CommandStatusEnum.Initialized;
            else
                base.CommandStatus = CommandStatusEnum.Disabled;
        }

        /// <summary>
        /// Initialize does not change this flag; it is only stored.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
            set
            {
                isInitialized = value;
            }
        }

    }
}
