using System.ComponentModel;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// ColorsStyle interface must be implemented and must not change
    /// </summary>
    public interface IColorsStyle : IPresentationStyle, ISupportInitialize
    {
        /// <summary>
        /// Gets or sets the cell's backcolor
        /// </summary>
        SimpleColor BackColor { get; set; }

        /// <summary>
        /// Gets or sets the cell's forecolor
        /// </summary>
        SimpleColor ForeColor { get; set; }
    }
}
