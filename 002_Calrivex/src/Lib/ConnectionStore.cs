using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap;

namespace Calrivex.Lib
{
    /// <summary>
    /// A process-wide store keyed by each connection's ToString text, so two connection objects
    /// count as the same when their strings match.
    /// </summary>
    public static class ConnectionStore
    {
        /// <summary>
        /// This list is used without locking, unlike FaultyConnections, and StoreConnectionData
        /// adds duplicates without checking.
        /// </summary>
        private static List<IConnectionData> Connections = new List<IConnectionData>();
        public static List<IConnectionData> FaultyConnections = new List<IConnectionData>();

        /// <summary>
        /// Fills the CredentialS (user and password!) of the supplied connection data.
        /// </summary>
        /// <param name="conData">The con data.</param>
        /// <returns>True if connection exists in storeage! False otherwise.</returns>
        /// <remarks>Supports only Olap(Sql Server, OLEDB, Adomd) and WinSoap connections at the moment.</remarks>
        public static bool FillConnectionDataCredentials(IConnectionData conData)
        {
            // Only the first match is used, so a login stored earlier wins over a later duplicate.
            var cd = (from x in Connections
                      where x.ToString() == conData.ToString()
                      select x).FirstOrDefault();

            if (cd != null)
            {
                // The cast of conData assumes it has the same concrete type as the stored entry; a
                // mismatch throws InvalidCastException.
                if (cd is OlapConnectionData) //We also cover OleDb and MSSql here as they are derived from it.
                {
                    ((OlapConnectionData)conData).Username = ((OlapConnectionData)cd).Username;
                    ((OlapConnectionData)conData).Password = ((OlapConnectionData)cd).Password;
                }
                else if (cd is SoapConnectionData)
                {
                    ((SoapConnectionData)conData).Username = ((SoapConnectionData)cd).Username;
                    ((SoapConnectionData)conData).Password = ((SoapConnectionData)cd).Password;
                }
                else if (cd is MicrosoftSqlConnectionData) //Might be obsolete.
                {
                    ((MicrosoftSqlConnectionData)conData).Username = ((MicrosoftSqlConnectionData)cd).Username;
                    ((MicrosoftSqlConnectionData)conData).Password = ((MicrosoftSqlConnectionData)cd).Password;
                }
            }
            else
                return false;

            // Returns true whenever a match exists, even when its type matches none of the
            // branches and nothing is copied.
            return true;
        }

        /// <summary>
        /// Stores the connection data.
        /// </summary>
        /// <param name="conData">The con data.</param>
        public static void StoreConnectionData(IConnectionData conData)
        {
            Connections.Add(conData);
        }

        /// <summary>
        /// Determines whether [has connection] [the specified connection data].
        /// </summary>
        /// <param name="connectionData">The connection data.</param>
        /// <returns>
        ///   <c>true</c> if [has connection] [the specified connection data]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool HasConnection(IConnectionData connectionData)
        {
            var cd = (from x in Connections
                      where x.ToString() == connectionData.ToString()
                      select x).FirstOrDefault();

            return cd != null;
        }

        private static object locker = new object();

        /// <summary>
        /// Adds the entry only when no entry with the same ToString text is already listed. Returns
        /// true when it was added and false when it was already there.
        /// </summary>
        public static bool AddFaultyConnection(IConnectionData connectionData)
        {
            lock (locker)
            {
                if (!FaultyConnections.Any(x => x.ToString() == connectionData.ToString()))
                {
                    FaultyConnections.Add(connectionData);
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Removes only the first entry with matching text, which is enough because
        /// AddFaultyConnection keeps the entries unique.
        /// </summary>
        public static void ClearFaultyConnection(IConnectionData connectionData)
        {
            lock (locker)
            {
                int i = FaultyConnections.FindIndex(x => x.ToString() == connectionData.ToString());

                if (i != -1)
                    FaultyConnections.RemoveAt(i);

            }
        }

    }
}
