namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Compass (axes positiones) enumeration
    /// </summary>
    public enum CompassEnum
    {
        /// <summary>
        /// Positioned North
        /// </summary>
        North = 1,

        /// <summary>
        /// Positioned South
        /// </summary>
        South = 2,

        /// <summary>
        /// Positioned East
        /// </summary>
        East = 3,

        /// <summary>
        /// Positioned West
        /// </summary>
        West = 4,

        /// <summary>
        /// Auto positioning
        /// </summary>
        Auto = 0,

        /// <summary>
        /// North-east positioning
        /// </summary>
        NorthEast = 5,

        /// <summary>
        /// North-west positioning
        /// </summary>
        NorthWest = 6,

        /// <summary>
        /// Orthogonal positioning (applies on pie charts only)
        /// </summary>
        Orthogonal = 9,

        /// <summary>
        /// Radial positioning (applies on pie charts only)
        /// </summary>
        Radial = 10,

        /// <summary>
        /// Southeast positioning
        /// </summary>
        SouthEast = 7,

        /// <summary>
        /// Southwest positioning
        /// </summary>
        SouthWest = 8
    }
}
