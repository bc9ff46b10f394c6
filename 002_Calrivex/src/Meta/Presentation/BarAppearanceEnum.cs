namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Bar appearance affects a shape of cells in bar-based charts
    /// </summary>
    public enum BarAppearanceEnum
    {
        /// <summary>
        /// Simple type
        /// </summary>
        Default,

        /// <summary>
        /// Draw a cylindrical shape for bar chart
        /// </summary>
        Cylinder,

        /// <summary>
        /// Draw a conical shape for bar chart
        /// </summary>
        Cone,
        /// <summary>
        /// Draw a pyramidal shape for bar chart
        /// </summary>
        Pyramid
    }
}
