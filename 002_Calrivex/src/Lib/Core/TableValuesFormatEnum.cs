namespace Calrivex.Lib.Core
{
    public enum TableValuesFormatEnum
    {
        // *default" | rounding to optimal number of decimals for each cell | disabled by Calrivex.Lib
        Server,
        
        /// rounding to fixed 2 decimals
        LocalRegional,
        
        /// shorting to nearest thousand with suffix | rounding to fixed 1 decimal
        LocalRegionalShort,

        /// shorting to nearest thousand with suffix | rounding to fixed 3 decimals
        LocalRegionalShortWithDecimals
    }
}
