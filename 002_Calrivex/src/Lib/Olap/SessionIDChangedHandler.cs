namespace Calrivex.Lib.Olap
{

    /// <summary>
    /// Raised with the new server session ID when it changes, i.e. after OpenConnection receives a
    /// session ID from the server that differs from the one held.
    /// </summary>
    public delegate void SessionIDChangedHandler(string sessionID);
}
