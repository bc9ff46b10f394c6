namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Defines the horizontal alignment within the cell of a table
    /// </summary>
    public enum HorizontalTypeEnum
    {
        /// <summary>
        /// Base align type
        /// </summary>
        General,

        /// <summary>
        /// Align near - left in most cases
        /// </summary>
        Near,

        /// <summary>
        /// Align center
        /// </summary>
        Center,

        /// <summary>
        /// Align far - right in most cases
        /// </summary>
        Far,

        /// <summary>
        /// Justify the text - no one uses this
        /// </summary>
        Justify,
    }
}
