/*
 * Command bound to an OLAP control that is enabled only while the table's selection lies inside
 * the data area. It starts out Disabled. Initialize ignores its argument. It enables the command
 * only when the control is a ReportViewerControl with a non-null table whose selection passes the
 * bounds check. Execute(object) forwards to the parameterless Execute and returns null.
 */
namespace Calrivex.Lib.WinControls.Commands
{
	using Calrivex.Lib.Extensions;
	
    using Calrivex.Lib.WinControls.Viewers;

    internal class ShowSelectionAsGraph : CommandBase, IInitializationProvider
	{
        private IOlapControl ctrl;

        private bool isInitialized = false;

        internal ShowSelectionAsGraph( IOlapControl c)
		{
			this.Key = "ShowSelectionAsGraph";
			this.Caption = i18n.Language.WINCTRL_ShwSelAsGrph_Capt;
			this.Description = i18n.Language.WINCTRL_ShwSelAsGrph_Des;

            this.ctrl = c;

            CommandStatus = CommandStatusEnum.Disabled;
		}
		
		public override object Execute( object args)
		{
            this.Execute();

            return null;
		}

        public void Execute()
        {
        }

        #region IInitializationProvider Members

        /// <summary>
        /// Initialize never sets isInitialized, so IsInitialized changes only through its setter.
        /// </summary>
        public void Initialize(object target)
        {
            if (ctrl is ReportViewerControl)
            {
                WinControls.Table.OlapTableControl table = ((ReportViewerControl)ctrl).Table;

                if (table != null)
                {
                    // Left column and top row must fall in the half-open ranges [ColumnsDataFirst,
                    // ColumnsDataLast) and [RowsDataFirst, RowsDataLast), while the right column
                    // and bottom row may reach the Last values. For example, with ColumnsDataFirst
                    // 2 and ColumnsDataLast 10, a selection spanning columns 2 to 10 is enabled,
                    // but one starting at column 10 is not.
                    if (table.Selection.LeftCol < table.ColumnsDataFirst ||
                        table.Selection.LeftCol >= table.ColumnsDataLast ||
                        table.Selection.TopRow < table.RowsDataFirst ||
                        table.Selection.TopRow >= table.RowsDataLast ||
                        table.Selection.RightCol > table.ColumnsDataLast ||
                        table.Selection.BottomRow > table.RowsDataLast)
                    {
                        CommandStatus = CommandStatusEnum.Disabled;
                    }
                    else
                    {
                        CommandStatus = CommandStatusEnum.Initialized;
                    }
                }
                else
                {
                    CommandStatus = CommandStatusEnum.Disabled;
                }
            }
            else
            {
                CommandStatus = CommandStatusEnum.Disabled;
            }
        }

        public bool IsInitialized
        {
            get
            {
                return this.isInitialized;
            }
            set
            {
                this.isInitialized = value;
            }
        }

        #endregion
    }
}
