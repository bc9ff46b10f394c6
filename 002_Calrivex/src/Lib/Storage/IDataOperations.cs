using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.Storage
{
    /// <summary>
    /// Combination of two interfaces (IDataSave and IDataLoad) and additional functions
    /// </summary>
    public interface IDataOperations : IDataSave, IDataLoad
    {
        /// <summary>
        /// Record identification
        /// </summary>
        RecordIdentification RecordID { get; set; }

        /// <summary>
        /// Add new row to the dataset
        /// </summary>
        void AddNew();

        /// <summary>
        /// Move to the first row of the dataset
        /// </summary>
        void MoveFirst();

        /// <summary>
        /// Move to the last row of the dataset
        /// </summary>
        void MoveLast();

        /// <summary>
        /// Move to the next row of the dataset
        /// </summary>
        void MoveNext();

        /// <summary>
        /// Move to the previous row of the dataset
        /// </summary>
        void MovePrevious();
    }

}
