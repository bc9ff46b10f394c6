using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Commands.Mdx;

namespace Calrivex.Lib.WinControls.Table
{
    /// <summary>
    /// The pop-up menu of a table or chart: one item per command of the control's command
    /// collection (a nested collection gives a sub-menu, a NoOperationCommand a separator). A
    /// command is made ready for the clicked control before it shows (Properties for the clicked
    /// cell of a table instead, an element operation also for the clicked cell and the selected
    /// cells of a table); a disabled command, or an element
    /// operation that does not apply to them, shows greyed. Clicking an item raises OnExecutionRequested with the control as sender.
    /// </summary>
    public class OlapPopUpMenu : IPopUp, IDisposable
    {
        private ContextMenuStrip menu = new ContextMenuStrip();
        private CommandCollection commands;
        private object initiator;
        private int row;
        private int col;
        private bool enabled = true;

        public event ExecutionRequestedDelegate OnExecutionRequested;

        public CommandCollection Commands
        {
            get { return commands; }
            set { commands = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// The menu last built (its items stay until the next Show).
        /// </summary>
        public ContextMenuStrip Menu
        {
            get { return menu; }
        }

        public void Show(object initiator, int row, int col, Point point)
        {
            if (!enabled || commands == null || commands.Count == 0)
                return;
            this.initiator = initiator;
            this.row = row;
            this.col = col;
            menu.Items.Clear();
            AddItems(menu.Items, commands);
            if (menu.Items.Count > 0)
                menu.Show(point);
        }

        private void AddItems(ToolStripItemCollection items, IEnumerable<IExecutableCommand> list)
        {
            foreach (IExecutableCommand command in list)
            {
                if (command is NoOperationCommand)
                {
                    if (items.Count > 0 && !(items[items.Count - 1] is ToolStripSeparator))
                        items.Add(new ToolStripSeparator());
                    continue;
                }
                IInitializationProvider ip = command as IInitializationProvider;
                bool applies = true;
                if (ip != null)
                {
                    try
                    {
                        ip.Initialize(command is ShowPropertiesCommand && initiator is OlapTableControl && row >= 0 && col >= 0
                            ? ((OlapTableControl)initiator).GetCoord(row, col) : initiator);
                        IMdxTransformationProvider tp = command as IMdxTransformationProvider;
                        OlapTableControl table = initiator as OlapTableControl;
                        if (tp != null && table != null && row >= 0 && col >= 0)
                        {
                            Coords selected = new Coords();
                            CellRange sel = table.Selection;
                            for (int r = sel.TopRow; r <= sel.BottomRow; r++)
                                for (int c = sel.LeftCol; c <= sel.RightCol; c++)
                                    selected.Add(table.GetCoord(r, c));
                            applies = tp.Initialize(table.Structure, table.GetCoord(row, col), selected);
                        }
                    }
                    catch (Exception ex)
                    {
                        Utility.E(ex, false);
                    }
                }
                ToolStripMenuItem item = new ToolStripMenuItem(command.Caption);
                item.Tag = command;
                item.Enabled = applies && command.CommandStatus != CommandStatusEnum.Disabled;
                CommandCollection sub = command as CommandCollection;
                if (sub != null)
                {
                    AddItems(item.DropDownItems, sub);
                    if (item.DropDownItems.Count == 0)
                        continue;
                }
                else
                    item.Click += item_Click;
                items.Add(item);
            }
            if (items.Count > 0 && items[items.Count - 1] is ToolStripSeparator)
                items.RemoveAt(items.Count - 1);
        }

        private void item_Click(object sender, EventArgs e)
        {
            IExecutableCommand command = (IExecutableCommand)((ToolStripItem)sender).Tag;
            if (OnExecutionRequested != null)
                OnExecutionRequested(initiator, command);
        }

        public void Dispose()
        {
            menu.Dispose();
        }
    }
}
