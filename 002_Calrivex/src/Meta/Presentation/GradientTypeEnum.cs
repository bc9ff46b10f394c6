using System.Linq;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Gradient type enumeration
    /// </summary>
    public enum GradientTypeEnum
    {
        /// <summary>
        /// No gradient
        /// </summary>
        None,

        /// <summary>
        /// left to right gradient
        /// </summary>
        Horizontal,

        /// <summary>
        /// left to right gradient from center
        /// </summary>
        HorizontalCenter,

        /// <summary>
        /// top to bottom gradient
        /// </summary>
        Vertical,

        /// <summary>
        /// top to bottom gradient from center
        /// </summary>
        VerticalCenter,

        /// <summary>
        /// diagonal gradient
        /// </summary>
        Diagonal,

        /// <summary>
        /// diagonal gradient from center
        /// </summary>
        DiagonalCenter,

        /// <summary>
        /// diagonal gradient back 
        /// </summary>
        DiagonalBack,

        /// <summary>
        /// diagonal gradient from center
        /// </summary>
        DiagonalBackCenter,

        /// <summary>
        /// radial gradient starting from 0x0 going outwards
        /// </summary>
        Radial,

        /// <summary>
        /// radial gradient starting from center going outwards
        /// </summary>
        FromCenter
    }
}
