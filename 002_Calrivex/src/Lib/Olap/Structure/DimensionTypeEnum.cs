using System;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// Type of dimension
    /// </summary>
    [Serializable]
    public enum DimensionTypeEnum
    {
        /// <summary>
        /// Unknown type of dimension
        /// </summary>
        Unknown,

        /// <summary>
        /// Time dimension
        /// </summary>
        Time,

        /// <summary>
        /// Measure dimension
        /// </summary>
        Measure,

        /// <summary>
        /// Regular dimension
        /// </summary>
        Regular
    }
}
