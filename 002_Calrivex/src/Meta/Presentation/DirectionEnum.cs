namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Defines the direction of the cell's gradient (horizontal, vertical, both)
    /// </summary>
    public enum DirectionEnum
    {
        /// <summary>
        /// do not define any direction - overriding value
        /// </summary>
        None,

        /// <summary>
        /// define the vertical direction
        /// </summary>
        Vertical,

        /// <summary>
        /// define the horizontal direction
        /// </summary>
        Horizontal,

        /// <summary>
        /// define the both directions (you can't chose) - overriding value)
        /// </summary>
        Both
    }
}
