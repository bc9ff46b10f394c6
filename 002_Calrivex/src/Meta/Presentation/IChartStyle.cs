using System.ComponentModel;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Chart style interface
    /// </summary>
    public interface IChartStyle : IPresentationStyle, ISupportInitialize
    {
        /// <summary>
        /// Gets or sets the additional color component for gradienting
        /// </summary>
        SimpleColor AdditionalBackColor { get; set; }

        /// <summary>
        /// Gets or sets the gradient type
        /// </summary>
        GradientTypeEnum Gradient { get; set; }

        /// <summary>
        /// Gets or sets the hatch pattern type
        /// </summary>
        HatchTypeEnum Hatch { get; set; }

        /// <summary>
        /// Gets or sets horizontal aligment
        /// </summary>
        HorizontalTypeEnum Horizontal { get; set; }

        /// <summary>
        /// Gets or sets vertical aligment
        /// </summary>
        VerticalTypeEnum Vertical { get; set; }

        /// <summary>
        /// Gets or sets rotation aligment
        /// </summary>
        RotationTypeEnum Rotation { get; set; }

        /// <summary>
        /// Gets or sets cell's border values
        /// </summary>
        Border Border { get; set; }
    }
}
