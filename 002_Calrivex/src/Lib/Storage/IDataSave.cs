using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.Storage
{
    /// <summary>
    /// Base class for saving operations
    /// </summary>
    public interface IDataSave
    {
        /// <summary>
        /// Saves data
        /// </summary>
        void SaveData();

        /// <summary>
        /// Saving command
        /// </summary>
        IExecutableCommand SaveCommand { get; set; }
    }
}
