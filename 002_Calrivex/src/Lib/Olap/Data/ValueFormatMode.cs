using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Data
{
    public enum ValueFormatMode
    {
        //default" | rounding to optimal number of decimals for each cell | disabled by ProcessArea (sada se ovo može isključiti u postavkama)
        Client,
        //shorting to nearest thousand with suffix | rounding to fixed 1 decimal by default | change
        ClientShort,
        //shorting to nearest thousand with suffix | rounding to fixed 3 decimals by default
        ClientShortDecimal,
        /// <summary>
        /// Formatting is left to the server rather than done by the client.
        /// </summary>
        Server
    }
}
