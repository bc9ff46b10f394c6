/*
 * Toggles a report's panel layout between vertical and horizontal. The second constructor stores
 * the report and copies its Key and Identification.Key, so the command is identified with that
 * report. Initialize sets the status from the report's mode, and Execute flips the direction.
 */
namespace Calrivex.Lib.WinControls.Commands
{
    public class ChangePanelOrientationCommand : Extensions.CommandBase, Extensions.IInitializationProvider
    {
        public Core.IReport Report;

        public ChangePanelOrientationCommand()
        {
            Key = "ChangePanelOrientationCommand";
            Caption = i18n.Language.WINCTRL_ChngPnlOrtCom_Capt;
            Description = i18n.Language.WINCTRL_ChngPnlOrtCom_Des;
        }

        public ChangePanelOrientationCommand(Core.IReport report, string caption)
            : this()
        {
            Report = report;
            this.Key = report.Key;
            Identification.Key = report.Identification.Key;
            Caption = caption;
        }

        public override object Execute(object args)
        {
            Execute();
            return null;
        }

        public void Execute()
        {
            // Report must be a CP3.Report, otherwise this cast throws InvalidCastException.
            var r = (CP3.Report)Report;
            // Any direction other than Vertical becomes Vertical, so Horizontal turns Vertical and
            // Vertical turns Horizontal.
            r.PanelDirection = r.PanelDirection == Meta.Presentation.DirectionEnum.Vertical ? Meta.Presentation.DirectionEnum.Horizontal : Meta.Presentation.DirectionEnum.Vertical;
        }

        private bool isInitialized;

        public void Initialize(object target)
        {
            this.Init();
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
            set { isInitialized = value; }
        }
        private void Init()
        {
            // Designer and Viewer modes disable the command; every other mode leaves it
            // initialized.
            if (Report.Mode == Core.VisualizationModeEnum.Designer ||
                Report.Mode == Core.VisualizationModeEnum.Viewer)
                CommandStatus = Extensions.CommandStatusEnum.Disabled;
            else
                CommandStatus = Extensions.CommandStatusEnum.Initialized;
        }
    }
}
