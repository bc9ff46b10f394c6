namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// Provides IOlapStructure object
    /// </summary>
    public interface IOlapStructureProvider
    {
        /// <summary>
        /// Gets or sets the IOlapSTructure object
        /// </summary>
        IOlapStructure Structure { get; set; }
    }
}
