/*
 * Groups commands into one executable list that runs each member with the same argument. It also
 * holds separate slots for the standard report commands, such as swap axes, configuration, print,
 * export, undo/redo, duplicate and cancel. The named slots only read and write their fields and do
 * not add to the list, so setting one does not make Execute run it. Target and CommandStatus are
 * stored as given and are not passed on to the member commands.
 */
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.WinControls.Commands
{
    public class CommandCollection : ExecutableCommands, IExecutableCommand, IParticle, ISubParticle, IOID, IPropertyChangedEventProvider, ICommandStatusProvider, ICommandTarget
    {
        private Commands.Mdx.MdxElementOperationCommand swapAxesCommand;
        private ChangeReportConfigurationCommand configurationCommand;
        private PrintPreviewCommand printCommand;
        private ExportCommand saveCommand;
        private ExportCommand saveAsStaticCommand;
        private Commands.Mdx.EditCommand mdxEditCommand;
        private Commands.Mdx.DesignCommand mdxDesignCommand;
        private HistoryCommand undoCommand;
        private HistoryCommand redoCommand;
        private DuplicateCommand duplicateCommand;
        private DuplicateDocumentCommand duplicateDocumentCommand;
        private CancelExecutionCommand cancelCommand;
        private object target;
        private CommandStatusEnum status;

        public CommandCollection()
        { }

        public CommandCollection(string caption)
        {
            // Only the caption is set here; the other command fields stay as the base type leaves
            // them.
            Caption = caption;
        }

        #region Properties

        public Commands.Mdx.MdxElementOperationCommand SwapAxesCommand { get { return swapAxesCommand; } set { swapAxesCommand = value; } }
        public ChangeReportConfigurationCommand ConfigurationCommand { get { return configurationCommand; } set { configurationCommand = value; } }
        public PrintPreviewCommand PrintCommand { get { return printCommand; } set { printCommand = value; } }
        public ExportCommand SaveCommand { get { return saveCommand; } set { saveCommand = value; } }
        public ExportCommand SaveAsStaticCommand { get { return saveAsStaticCommand; } set { saveAsStaticCommand = value; } }
        public Commands.Mdx.EditCommand MdxEditCommand { get { return mdxEditCommand; } set { mdxEditCommand = value; } }
        public Commands.Mdx.DesignCommand MdxDesignCommand { get { return mdxDesignCommand; } set { mdxDesignCommand = value; } }
        public HistoryCommand UndoCommand { get { return undoCommand; } set { undoCommand = value; } }
        public HistoryCommand RedoCommand { get { return redoCommand; } set { redoCommand = value; } }
        public DuplicateCommand DuplicateCommand { get { return duplicateCommand; } set { duplicateCommand = value; } }
        public DuplicateDocumentCommand DuplicateDocumentCommand { get { return duplicateDocumentCommand; } set { duplicateDocumentCommand = value; } }
        public CancelExecutionCommand CancelCommand { get { return cancelCommand; } set { cancelCommand = value; } }


        #endregion

        public object Target
        {
            get { return target; }
            set { target = value; }
        }

        public CommandStatusEnum CommandStatus
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Runs the commands in list order with the same args.
        /// </summary>
        public object Execute(object args)
        {
            // The foreach casts each member to IExecutableCommand, so an item of another type
            // throws InvalidCastException. An exception from one command stops the rest, every
            // return value is discarded, and the group itself returns null.
            foreach (IExecutableCommand cmd in this)
                cmd.Execute(args);
            return null;
        }
    }
}
