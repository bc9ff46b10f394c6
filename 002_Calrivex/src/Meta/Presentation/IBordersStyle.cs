using System.ComponentModel;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// BordersStyle Interface
    /// </summary>
    public interface IBordersStyle : IPresentationStyle, ISupportInitialize
    {
        /// <summary>
        /// Gets or sets the TopBorder property
        /// </summary>
        Border TopBorder { get; set; }

        /// <summary>
        /// Gets or sets the BottomBorder property
        /// </summary>
        Border BottomBorder { get; set; }

        /// <summary>
        /// Gets or sets the RightBorder property
        /// </summary>
        Border RightBorder { get; set; }

        /// <summary>
        /// Gets or sets the LeftBorder property
        /// </summary>
        Border LeftBorder { get; set; }
    }
}
