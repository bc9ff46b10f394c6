namespace Calrivex.Lib.Extensions
{
    /// <summary>
    /// Svima bi trebala omogučiti promjena stanja
    /// </summary>
    public enum StateEnum
    {
        /// <summary>
        /// Numbered the same as CommandStatusEnum, so values match between the two enums.
        /// </summary>
        Unknown = 0,

        Initialized = 1,

        Executed = 100,

        Executing = 110,

        Aborted = 200,
        
        Disabled = 500,

        Error = 600,
    }
}
