/*
 * Changes a report's configuration in one of two ways. Constructors that take a target open the
 * configuration dialog for the report, starting at a chosen tab and owned by the target's form.
 * The constructor that takes a setting name and value instead writes that one value into the
 * executable's "GraphSettings" configuration. Execute(object) stores its argument as the initiator
 * before running, and Initialize enables or disables the command depending on which way it was
 * built.
 */
using System;
using System.Linq;
using Calrivex.Lib.WinControls.Forms;

namespace Calrivex.Lib.WinControls.Commands
{
    public class ChangeReportConfigurationCommand : ExecuteCommand, Extensions.IInitializationProvider
    {
        private Core.IReport report;
        private string key;
        private object value;
        public int GraphType;
        private object initiator;
        /// <summary>
        /// -1 means no tab was requested, so Execute picks the tab from the initiator.
        /// </summary>
        public int InitialTab = -1;
        bool useDialog = false;


        public ChangeReportConfigurationCommand()
        {
            Key = "ChangeGraphSetting";
            Caption = i18n.Language.WINCTRL_ChngRepConfCom_Capt;
            Description = i18n.Language.WINCTRL_ChngRepConfCom_Des;
        }

        public ChangeReportConfigurationCommand(object target, Core.IExecutableObject exe, string caption, bool isGraph = false)
        {
            executable = exe;
            report = (Core.IReport)exe;
            Caption = caption;

            Target = target;
            useDialog = true;

            if(isGraph)
                InitialTab = 2;
        }
        public ChangeReportConfigurationCommand(object target, Core.IExecutableObject exe, string caption, bool isGraph = false, bool isApplicationConfiguration = false, bool isMapConfiguration = false)
        {
            executable = exe;
            Caption = caption;

            Target = target;

            useDialog = true;

            // If both flags are true, the map branch runs last and InitialTab ends as 4, not 5;
            // with neither flag it stays -1.
            if (isApplicationConfiguration)
                InitialTab = 5;

            if (isMapConfiguration)
            {
                report = (Core.IReport)exe;
                InitialTab = 4;
            }

            
        }

        public ChangeReportConfigurationCommand(object target, Core.IExecutableObject exe, string caption)
        {
            executable = exe;
            report = (Core.IReport)exe;
            Caption = caption;

            Target = target;
            useDialog = true;
        }

        public ChangeReportConfigurationCommand(Core.IExecutableObject exe, string settingName, object newValue, string caption)
        {
            Caption = caption;
            executable = exe;
            report = (Core.IReport)exe;
            // The command takes the executable's Key and Identification.Key, so it is identified
            // with that object; exe must implement IReport or the cast throws.
            this.Key = exe.Key;
            Identification.Key = exe.Identification.Key;
            value = newValue;
            key = settingName;
        }



        public override object Execute(object args)
        {
            initiator = args;
            Execute();
            return null;
        }

        public void Execute()
        {
            if (useDialog)
            {
                bool result = false;
                // Example: InitialTab -1 with a ChartControl initiator gives 2, and with any other
                // initiator 0; InitialTab 4 gives 4 whatever the initiator.
                int type = InitialTab > -1 ? InitialTab : initiator is Chart.ChartControl ? 2 : 0;
                var frm = new FrmConfiguration((CP3.Report)report, type, false);
                if (Target is System.Windows.Forms.Form)
                {
                    System.Windows.Forms.Form form = (System.Windows.Forms.Form)Target;
                    // ShowDialog runs on the form's own thread: directly when already there,
                    // otherwise through Invoke, which blocks until the dialog closes and hands
                    // back its result.
                    if (!form.InvokeRequired)
                    {
                        result = frm.ShowDialog(form) == System.Windows.Forms.DialogResult.OK;
                    }
                    else
                    {
                        result = (bool)form.Invoke(new Func<bool>(() => frm.ShowDialog(form) == System.Windows.Forms.DialogResult.OK));
                    }
                }
                else if (Target is System.Windows.Forms.Control)
                {
                    var c = ((System.Windows.Forms.Control)Target);
                    var f = c.FindForm();
                    if (f != null)
                    {
                        result = frm.ShowDialog(f) == System.Windows.Forms.DialogResult.OK;
                    }
                    else
                    {
                        // With no owning form, the dialog is placed at the control's centre in its
                        // parent's coordinates; for example, Left 100 and Width 200 give x = 200.
                        frm.Location = new System.Drawing.Point(c.Left + c.Width / 2, c.Top + c.Height / 2);
                        result = frm.ShowDialog(f) == System.Windows.Forms.DialogResult.OK;
                    }
                }
            }
            else
            {
                // Without an executable or a setting name there is nothing to write, so direct
                // mode returns quietly.
                if (executable == null || key == null)
                    return;
                var graphType = Math.Abs(GraphType);
                var settings = ((Core.ISettingsProvider)executable).Settings.GetValue<Configuration.IGenericConfiguration>("GraphSettings");

                // A dotted name addresses a property of a nested configuration value: "A.B" looks
                // up Values["A"] and passes property name B to Poly.SetPropertyValue. Only the
                // first two segments are used, so "A.B.C" also targets B.
                if (key.Contains("."))
                {
                    var s = key.Split('.');
                    var o = settings.Values[s[0]];
                    Poly.SetPropertyValue(o, s[1], value, null);

                }
                else
                {
                    // A plain name is stored directly on the configuration.
                    settings.SetValue(key, value);
                }

                settings.SetValue("GraphType", settings.GetValue<int>("GraphType"));
            }
        }

        #region IInitializationProvider Members
        private bool isInitialized;
        public void Initialize(object target)
        {

            // Dialog commands are always available. Direct-setting commands are available only in
            // designer or player mode, and only when a report was given.
            if (useDialog)
            {
                CommandStatus = Extensions.CommandStatusEnum.Initialized;
            }
            else
            {
                if (report != null && (report.Mode == Core.VisualizationModeEnum.Designer ||
                    report.Mode == Core.VisualizationModeEnum.Player))
                    CommandStatus = Extensions.CommandStatusEnum.Initialized;
                else
                    CommandStatus = Extensions.CommandStatusEnum.Disabled;
            }
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
            set { isInitialized = value; }
        }
        #endregion


    }
}
