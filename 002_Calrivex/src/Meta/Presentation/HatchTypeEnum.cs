namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Defines a type of hatch pattern for backcolor style
    /// </summary>
    public enum HatchTypeEnum
    {
        /// <summary>
        /// No hatch pattern super imposition (transparent)
        /// </summary>
        None = -1,

        /// <summary>
        /// BackwardDiagonal hatch pattern
        /// </summary>
        BackwardDiagonal = 0,

        /// <summary>
        /// Cross hatch pattern
        /// </summary>
        Cross = 1,

        /// <summary>
        /// DarkDownwardDiagonal hatch pattern
        /// </summary>
        DarkDownwardDiagonal = 2,

        /// <summary>
        /// DarkHorizontal hatch pattern
        /// </summary>
        DarkHorizontal = 3,

        /// <summary>
        /// DarkUpwardDiagonal hatch pattern
        /// </summary>
        DarkUpwardDiagonal = 4,

        /// <summary>
        /// DarkVertical hatch pattern
        /// </summary>
        DarkVertical = 5,

        /// <summary>
        /// DiagonalBrick hatch pattern
        /// </summary>
        DiagonalBrick = 6,

        /// <summary>
        /// DiagonalCross hatch pattern
        /// </summary>
        DiagonalCross = 7,

        /// <summary>
        /// Divot hatch pattern
        /// </summary>
        Divot = 8,

        /// <summary>
        /// DottedDiamond hatch pattern
        /// </summary>
        DottedDiamond = 9,

        /// <summary>
        /// DottedGrid hatch pattern
        /// </summary>
        DottedGrid = 10,

        /// <summary>
        /// ForwardDiagonal hatch pattern
        /// </summary>
        ForwardDiagonal = 11,

        /// <summary>
        /// Horizontal hatch pattern
        /// </summary>
        Horizontal = 12,

        /// <summary>
        /// HorizontalBrick hatch pattern
        /// </summary>
        HorizontalBrick = 13,

        /// <summary>
        /// LargeCheckerBoard hatch pattern
        /// </summary>
        LargeCheckerBoard = 14,

        /// <summary>
        /// LargeConfetti hatch pattern
        /// </summary>
        LargeConfetti = 15,

        /// <summary>
        /// LightDownwardDiagonal hatch pattern
        /// </summary>
        LightDownwardDiagonal = 16,

        /// <summary>
        /// LightHorizontal hatch pattern
        /// </summary>
        LightHorizontal = 17,

        /// <summary>
        /// LightUpwardDiagonal hatch pattern
        /// </summary>
        LightUpwardDiagonal = 18,

        /// <summary>
        /// LightVertical hatch pattern
        /// </summary>
        LightVertical = 19,

        /// <summary>
        /// NarrowHorizontal hatch pattern
        /// </summary>
        NarrowHorizontal = 20,

        /// <summary>
        /// NarrowVertical hatch pattern
        /// </summary>
        NarrowVertical = 21,

        /// <summary>
        /// OutlinedDiamond hatch pattern
        /// </summary>
        OutlinedDiamond = 22,

        /// <summary>
        /// Percent05 hatch pattern
        /// </summary>
        Percent05 = 23,

        /// <summary>
        /// Percent10 hatch pattern
        /// </summary>
        Percent10 = 24,

        /// <summary>
        /// Percent20 hatch pattern
        /// </summary>
        Percent20 = 25,

        /// <summary>
        /// Percent25 hatch pattern
        /// </summary>
        Percent25 = 26,

        /// <summary>
        /// Percent30 hatch pattern
        /// </summary>
        Percent30 = 27,

        /// <summary>
        /// Percent40 hatch pattern
        /// </summary>
        Percent40 = 28,

        /// <summary>
        /// Percent50 hatch pattern
        /// </summary>
        Percent50 = 29,

        /// <summary>
        /// Percent60 hatch pattern
        /// </summary>
        Percent60 = 30,

        /// <summary>
        /// Percent70 hatch pattern
        /// </summary>
        Percent70 = 31,

        /// <summary>
        /// Percent75 hatch pattern
        /// </summary>
        Percent75 = 32,

        /// <summary>
        /// Percent80 hatch pattern
        /// </summary>
        Percent80 = 33,

        /// <summary>
        /// Percent90 hatch pattern
        /// </summary>
        Percent90 = 34,

        /// <summary>
        /// Plaid hatch pattern
        /// </summary>
        Plaid = 35,

        /// <summary>
        /// Shingle hatch pattern
        /// </summary>
        Shingle = 36,

        /// <summary>
        /// SmallCheckerBoard hatch pattern
        /// </summary>
        SmallCheckerBoard = 37,

        /// <summary>
        /// SmallConfetti hatch pattern
        /// </summary>
        SmallConfetti = 38,

        /// <summary>
        /// SmallGrid hatch pattern
        /// </summary>
        SmallGrid = 39,

        /// <summary>
        /// SolidDiamond hatch pattern
        /// </summary>
        SolidDiamond = 40,

        /// <summary>
        /// Sphere hatch pattern
        /// </summary>
        Sphere = 41,

        /// <summary>
        /// Trellis hatch pattern
        /// </summary>
        Trellis = 42,

        /// <summary>
        /// Vertical hatch pattern
        /// </summary>
        Vertical = 43,

        /// <summary>
        /// Wave hatch pattern
        /// </summary>
        Wave = 44,

        /// <summary>
        /// Weave hatch pattern
        /// </summary>
        Weave = 45,

        /// <summary>
        /// WideDownwardDiagonal hatch pattern
        /// </summary>
        WideDownwardDiagonal = 46,

        /// <summary>
        /// WideUpwardDiagonal hatch pattern
        /// </summary>
        WideUpwardDiagonal = 47,

        /// <summary>
        /// ZigZag hatch pattern
        /// </summary>
        ZigZag = 48,
    }
}
