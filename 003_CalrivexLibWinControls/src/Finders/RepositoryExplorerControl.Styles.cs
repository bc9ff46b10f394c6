using System.Collections.Generic;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Objects;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Merlin;

namespace Calrivex.Lib.WinControls.Finders
{
    /// <summary>
    /// The documents of the file system roots that the host offers in its menus: a load command
    /// for each, keyed by the document's path.
    /// </summary>
    public partial class RepositoryExplorerControl
    {
        public Dictionary<string, IExecutableCommand> ControlPanels
        {
            get { return LoadCommands(NodeType.ControlPanel); }
        }

        public Dictionary<string, IExecutableCommand> ChartStyles
        {
            get { return LoadCommands(NodeType.GraphStyle); }
        }

        public Dictionary<string, IExecutableCommand> ChartColors
        {
            get { return LoadCommands(NodeType.GraphSetting); }
        }

        public Dictionary<string, IExecutableCommand> TableStyles
        {
            get { return LoadCommands(NodeType.TableStyle); }
        }

        private Dictionary<string, IExecutableCommand> LoadCommands(NodeType type)
        {
            Dictionary<string, IExecutableCommand> commands = new Dictionary<string, IExecutableCommand>();
            if (repository == null)
                return commands;
            foreach (RootNode root in repository.Settings)
            {
                if (root.SourceType != LocationTypeEnum.Disk)
                    continue;
                foreach (Node node in NeoRepo.AllDescendants(root))
                    if (node.Type == type && !commands.ContainsKey(node.Path))
                    {
                        LoadCommand command = LoadCommand.NewLoadCommand(node.Path);
                        command.Caption = node.Caption;
                        commands.Add(node.Path, command);
                    }
            }
            return commands;
        }
    }
}
