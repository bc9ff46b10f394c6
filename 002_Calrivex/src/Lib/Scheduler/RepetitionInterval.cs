namespace Calrivex.Lib.Scheduler
{
    /// <summary>
    /// Interval between each next execution 
    /// </summary>
    public enum RepetitionInterval
    {
        /// <summary>
        /// do not repeat
        /// </summary>
        Once = 0,

        /// <summary>
        /// repeat every day
        /// </summary>
        Daily = 1,

        /// <summary>
        /// repeat every week
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// repeat every month
        /// </summary>
        Monthly = 3
    }
}
