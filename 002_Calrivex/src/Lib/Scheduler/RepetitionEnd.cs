namespace Calrivex.Lib.Scheduler
{
    /// <summary>
    /// Interval when the task stops (next execution does NOT occur)
    /// </summary>
    public enum RepetitionEnd
    {
        /// <summary>
        /// next execution will always occur
        /// </summary>
        Never = 0,

        /// <summary>
        /// next execution will not occur if it's AFTER indicated date
        /// </summary>
        After = 1,

        /// <summary>
        /// next execution will not occur if it's EQUAL TO indicated date
        /// </summary>
        On = 2
    }
}
