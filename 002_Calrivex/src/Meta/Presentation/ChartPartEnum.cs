namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Defines the chart part for color definition
    /// </summary>
    public enum ChartPartEnum
    {
        /// <summary>
        /// Empty area on the chart
        /// </summary>
        EmptyArea,

        /// <summary>
        /// X axis on the chart
        /// </summary>
        AxisX,

        /// <summary>
        /// Y axis of the chart
        /// </summary>
        AxisY,

        /// <summary>
        /// Header of chart composition
        /// </summary>
        Header,

        /// <summary>
        /// Footer part of the chart composition
        /// </summary>
        Footer,

        /// <summary>
        /// Legend of the chart
        /// </summary>
        Legend,

        /// <summary>
        /// Data label on the chart
        /// </summary>
        Label,

        /// <summary>
        /// Plot area of the chart
        /// </summary>
        PlotArea
    }
}
