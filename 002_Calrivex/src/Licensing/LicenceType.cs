namespace Calrivex.Licensing
{
    /// <summary>
    /// Licensing information for the product
    /// </summary>
    public enum LicenceType
    {
        /// <summary>
        /// Demo the software
        /// </summary>
        Demo = 0,

        /// <summary>
        /// Standard version
        /// </summary>
        Standard = 1,

        /// <summary>
        /// Professional version
        /// </summary>
        Professional = 2,

        /// <summary>
        /// Enterprise version
        /// </summary>
        Enterprise = 3,

        /// <summary>
        /// Unspecified licence state
        /// </summary>
        Unlicensed = 4,

        /// <summary>
        /// Trial version
        /// </summary>
        Trial = 5,

        /// <summary>
        /// DNN Dashboard version
        /// </summary>
        DNNEnterprise = 6
    }
}
