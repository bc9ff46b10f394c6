/*
 * Document command slots for save, load and delete, plus ExecuteCommand, which takes any
 * IExecutableCommand.
 */
using Calrivex.Lib.Extensions;

namespace Calrivex.Orion.Documents {

    public interface IDocumentOperations {
        void ExecuteCommand(IExecutableCommand command);

        IExecutableCommand SaveCommand { get; set; }
        IExecutableCommand LoadCommand { get; set; }
        IExecutableCommand DeleteCommand { get; set; }
    }
}
