using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.Storage
{
    /// <summary>
    /// Interface for data loading
    /// </summary>
    public interface IDataLoad
    {
        /// <summary>
        /// Loads data
        /// </summary>
        void LoadData();

        /// <summary>
        /// Loading command
        /// </summary>
        IExecutableCommand LoadCommand { get; set; }
    }
}
