namespace Calrivex.Lib.Olap
{

    /// <summary>
    /// Raised with the new server session ID when it changes.
    /// </summary>
    public delegate void SessionIDChangedHandler(string sessionID);
}
