namespace Calrivex.Licensing
{
    /// <summary>
    /// Mode of the product limitation
    /// In soft mode the product will run
    /// In hard mode the product will have some limitation
    /// It's up to the implementation to define what and how limitation is going to happen
    /// </summary>
    public enum LockMode
    {
        /// <summary>
        /// Soft mode - no limitation
        /// </summary>
        Soft,

        /// <summary>
        /// Limitation will occur
        /// </summary>
        Hard
    }
}
