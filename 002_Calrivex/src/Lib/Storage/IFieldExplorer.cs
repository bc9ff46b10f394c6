namespace Calrivex.Lib.Storage
{
    /// <summary>
    /// Field explorer interface
    /// </summary>
    public interface IFieldExplorer
    {
        /// <summary>
        /// Gets or sets xml selection
        /// </summary>
        string SelectedXml { get; set; }

        /// <summary>
        /// Gets or sets sql selection
        /// </summary>
        string SelectedSql { get; set; }
    }
}
