using System;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Type of border on the layouter
    /// </summary>
    public enum BorderTypeEnum
    {
        /// <summary>
        /// Nonexisting (transparent) border
        /// </summary>
        None,

        /// <summary>
        /// Flat border style
        /// </summary>
        Flat ,

        /// <summary>
        /// Double border style/line
        /// </summary>
        Double ,

        /// <summary>
        /// Raised border style
        /// </summary>
        Raised ,

        /// <summary>
        /// Inset border style
        /// </summary>
        Inset ,

        /// <summary>
        /// Groove border style
        /// </summary>
        Groove,

        /// <summary>
        /// Fillet border style
        /// </summary>
        Fillet ,

        /// <summary>
        /// Dotted border style
        /// </summary>
        Dotted ,

        /// <summary>
        /// Empty border style
        /// </summary>
        Empty ,

        /// <summary>
        /// Solid border style
        /// </summary>
        Solid ,

        /// <summary>
        /// RaisedBevel border style
        /// </summary>
        RaisedBevel ,

        /// <summary>
        /// InsetBevel border style
        /// </summary>
        InsetBevel ,

        /// <summary>
        /// Dashed border style
        /// </summary>
        Dashed,

        Thin
    }
}
